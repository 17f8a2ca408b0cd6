/*
 * Steps the scene in 0.02 s frames, staging the fire button and bullet hits between runs, and
 * after each frame prints only what changed: each bear's clip and new sounds, the kill count, the
 * first blood overlay and missionfailed, after which Run stops stepping.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: plays one scene through the real scripts, frame by frame as Unity would, and prints
// what they do.
var scene = new Scene();
var bears = new MonoBehaviour[] { scene.idle, scene.walker };
var clips = new string[2];
var sounds = new int[2];
int kills = BearCounter.killedBear;
bool drawn = false, failed = false;

Console.WriteLine("The walking bear patrols; the idle bear waits.");
Run(45);
Console.WriteLine("The player holds the fire button and misses.");
Input.held.Add("Fire1");
Run(2);
Input.held.Remove("Fire1");
Run(1);
Console.WriteLine("Two bullets hit the charging bear.");
Scene.Shoot(scene.idle);
Run(1);
Scene.Shoot(scene.idle);
Run(1);
Console.WriteLine("A bullet hits the walking bear.");
Scene.Shoot(scene.walker);
Run(60);

//steps frames until the time is up or the mission has failed
void Run(float seconds)
{
	// The 0.001 margin absorbs rounding: 0.02f widened to double sits just under 0.02, so fifty
	// steps from zero reach 0.99999998, which would otherwise let Run(1) step a fifty-first frame.
	for (var end = Engine.time + seconds - 0.001; Engine.time < end && !failed;)
	{
		Engine.Step(0.02f);
		var at = $"{Engine.time,6:0.00}s";
		for (int i = 0; i < bears.Length; i++)
		{
			if (bears[i].animation.playing != clips[i])
				Console.WriteLine($"{at}  {bears[i].name} plays {clips[i] = bears[i].animation.playing}");
			// sounds[i] counts the clips already printed for that bear, so only the ones added
			// this frame appear.
			foreach (var clip in bears[i].audio.played.Skip(sounds[i]))
				Console.WriteLine($"{at}  {bears[i].name} sounds {clip.name}");
			sounds[i] = bears[i].audio.played.Count;
		}
		if (BearCounter.killedBear != kills)
			Console.WriteLine($"{at}  bears killed: {kills = BearCounter.killedBear}");
		if (!drawn && (drawn = GUI.drawn.Count > 0))
			Console.WriteLine($"{at}  blood overlay drawn at {GUI.drawn[0].x}, {GUI.drawn[0].y}, {GUI.drawn[0].width} x {GUI.drawn[0].height} on the {Screen.width}x{Screen.height} screen");
		if (GUI_Controller.missionfailed != failed)
			Console.WriteLine($"{at}  missioncomplete {GUI_Controller.missioncomplete}, missionfailed {failed = GUI_Controller.missionfailed}");
	}
}
