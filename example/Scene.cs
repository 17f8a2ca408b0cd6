using System;
using UnityEngine;

/// <summary>
/// The scene that Unity would load: a terrain, the player, the game's screen flags, an idle bear
/// and a walking bear with its four waypoints.
/// </summary>
public class Scene
{
	public GameObject player;
	public BearIdle idle;
	public BearWAlk walker;

	public Scene()
	{
		Engine.Clear();
		PlayerPrefs.SetInt("sound", 1);
		Screen.width = 2048;
		Screen.height = 1536;
		Terrain.activeTerrain = new Terrain((x, z) => 3 * MathF.Sin(x / 25) + 2 * MathF.Cos(z / 40));
		player = Put("Player", 0, 0);
		player.AddComponent<FPSInputController>();
		new GameObject("GUI").AddComponent<GUI_Controller>();

		idle = Bear("BearIdle", 0, -70).AddComponent<BearIdle>();
		idle.myTransform = idle.transform;
		idle.target = player.transform;
		idle.deathsound = new AudioClip { name = "death" };
		idle.roarsound = new AudioClip { name = "roar" };
		idle.playersound = new AudioClip { name = "player" };
		idle.bloodtext = new Texture();

		walker = Bear("BearWAlk", 40, 0).AddComponent<BearWAlk>();
		walker.myTransform = walker.transform;
		walker.player = player.transform;
		walker.starttarget = Put("Waypoint1", 40, 30).transform;
		walker.target2 = Put("Waypoint2", 70, 30).transform;
		walker.target3 = Put("Waypoint3", 70, 60).transform;
		walker.target4 = Put("Waypoint4", 40, 60).transform;
		walker.deathsound = new AudioClip { name = "death" };
		walker.roarsound = new AudioClip { name = "roar" };
		walker.playersound = new AudioClip { name = "player" };
		walker.bloodtext = new Texture();
	}

	//an object laid on the terrain
	static GameObject Put(string name, float x, float z)
	{
		var put = new GameObject(name);
		put.transform.position = new Vector3(x, Terrain.activeTerrain.SampleHeight(new Vector3(x, 0, z)), z);
		return put;
	}

	//a bear's body: scale, hit detection, animation and sound
	static GameObject Bear(string name, float x, float z)
	{
		var bear = Put(name, x, z);
		bear.transform.localScale = new Vector3(8, 8, 8);
		bear.AddComponent<Hit_Body>();
		bear.AddComponent<Animation>();
		bear.AddComponent<AudioSource>();
		return bear;
	}

	//a bullet's hit, as the physics would report it to every script of the bear
	public static void Shoot(Component bear)
	{
		bear.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Bullet") { tag = "Bullet" } });
	}
}
