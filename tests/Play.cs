using System;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene frame by frame, as Unity would.
static class Play
{
	public const float dt = 1 / 64f;

	// The example's scene after its first frame, with what an earlier test left in the statics cleared.
	public static Scene Load()
	{
		Hit_Body.killedname = string.Empty;
		Input.held.Clear();
		GUI.drawn.Clear();
		var scene = new Scene();
		Engine.Step(dt);
		return scene;
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += dt)
			Engine.Step(dt);
	}

	// Two bullets, half a second apart.
	public static void Kill(Component bear)
	{
		Scene.Shoot(bear);
		Run(0.5f);
		Scene.Shoot(bear);
		Run(0.5f);
	}

	// Hits the walking bear beside the player and plays on until it bites.
	public static void Bite(Scene scene)
	{
		scene.walker.transform.position = new Vector3(0, 0, 5);
		Scene.Shoot(scene.walker);
		for (int i = 0; i < 64 && scene.walker.animation.playing != "2LegsBiteAttack"; i++)
			Engine.Step(dt);
	}

	public static float Across(Vector3 from, Vector3 to) => MathF.Sqrt((to.x - from.x) * (to.x - from.x) + (to.z - from.z) * (to.z - from.z));
}
