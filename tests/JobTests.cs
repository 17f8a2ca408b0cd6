/*
 * Checks each job on a fresh scene from Play.Load, stepped at 1/64 s, by asserting on what the
 * engine keeps: positions, Animation.playing, AudioSource.played, GUI.drawn and the static flags.
 * Across ignores height, so following the terrain never counts as movement; killedBear outlives
 * each test, so tests read it after Load and compare the change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test a job of ../shared/JOBS.md, through the scene as the example joins it.
public class JobTests
{
	[Fact]
	public void BearsStandOnTheTerrain()
	{
		var scene = Load();
		foreach (var bear in new Component[] { scene.idle, scene.walker })
		{
			var before = bear.transform.position;
			Engine.Step(dt);
			// Expects y to be the terrain height where the bear stood before the step, plus 1,
			// matched exactly.
			Assert.Equal(Terrain.activeTerrain.SampleHeight(before) + 8 / 8f, bear.transform.position.y);
		}
	}

	[Fact]
	public void IdleBearWaitsThenCharges()
	{
		var scene = Load();
		var start = scene.idle.transform.position;
		Run(1);
		Assert.Equal("idle4Legs", scene.idle.animation.playing);
		Input.held.Add("Fire1");
		// Run(1.59f) steps 102 frames, 1.594 s, and Run(0.05f) four more, 1.656 s in all, so the
		// charge must begin between these times after the button goes down.
		Run(1.59f);
		Assert.Equal("2LegsRoar", scene.idle.animation.playing);
		Assert.Equal(0, Across(start, scene.idle.transform.position));
		Run(0.05f);
		Assert.Equal("run", scene.idle.animation.playing);
		var before = scene.idle.transform.position;
		Engine.Step(dt);
		// One charging frame covers movespeed times dt across the ground, to four places.
		Assert.Equal(scene.idle.movespeed * dt, Across(before, scene.idle.transform.position), 4);
		Run(10);
		Assert.InRange((scene.player.transform.position - scene.idle.transform.position).magnitude, 9, 10);
	}

	[Fact]
	public void WalkingBearPatrols()
	{
		var scene = Load();
		var frames = new List<(double time, float leg, string clip, float step)>();
		for (int i = 0; i < 40 * 64; i++)
		{
			float leg = scene.walker.number;
			var before = scene.walker.transform.position;
			Engine.Step(dt);
			frames.Add((Engine.time, leg, scene.walker.animation.playing, Across(before, scene.walker.transform.position)));
		}
		var legs = frames.Where((f, i) => i == 0 || f.leg != frames[i - 1].leg).Select(f => f.leg);
		Assert.Equal(new float[] { 0, 1, 2, 3, 4, 1, 2 }, legs.Take(7));
		// Leg 1 begins 2.02 s after the roar clip first appears, or up to two frames later.
		Assert.InRange(frames.First(f => f.leg == 1).time - frames.First(f => f.clip == "4LegsRoar").time, 2.02, 2.02 + 2 * dt);
		Assert.Contains(frames, f => f.leg == 2 && f.clip == "4LegsRoar");
		Assert.Equal(scene.walker.movespeed * dt, frames.Where(f => f.leg == 1).Max(f => f.step), 3);
		// On the fourth leg the fastest frame covers 3 units a second, not movespeed.
		Assert.Equal(3 * dt, frames.Where(f => f.leg == 4).Max(f => f.step), 3);
	}

	[Fact]
	public void WalkingBearChargesOnceHit()
	{
		var scene = Load();
		Run(1);
		Scene.Shoot(scene.walker);
		Run(0.28f);
		Assert.Equal("4LegsGetHit", scene.walker.animation.playing);
		// 18 frames after the shot, 0.281 s, the hit clip still plays; four more, 0.344 s, and the
		// charge has begun.
		Run(0.06f);
		Assert.Equal("run", scene.walker.animation.playing);
		var before = scene.walker.transform.position;
		Engine.Step(dt);
		Assert.Equal(10 * dt, Across(before, scene.walker.transform.position), 3);
		Run(8);
		Assert.InRange((scene.player.transform.position - scene.walker.transform.position).magnitude, 9, 10);
	}

	[Fact]
	public void TwoShotsKillABear()
	{
		var scene = Load();
		int killed = BearCounter.killedBear;
		Scene.Shoot(scene.walker);
		Engine.Step(dt);
		Assert.Equal("BearWAlk", Hit_Body.killedname);
		// Shoot adds a Bullet-tagged object to Engine.objects, so this expects a script to have
		// destroyed it within the frame.
		Assert.DoesNotContain(Engine.objects, o => o.tag == "Bullet");
		Assert.Equal("4LegsGetHit", scene.walker.animation.playing);
		Run(0.5f);
		Scene.Shoot(scene.walker);
		Run(0.5f);
		var at = scene.walker.transform.position;
		Run(2);
		Assert.Equal("4LegsDeath", scene.walker.animation.playing);
		Assert.Equal(killed + 1, BearCounter.killedBear);
		Assert.Equal(new[] { scene.walker.roarsound, scene.walker.deathsound }, scene.walker.audio.played);
		Assert.Equal(0, Across(at, scene.walker.transform.position));
	}

	[Fact]
	public void BearAttackFailsTheMission()
	{
		var scene = Load();
		Bite(scene);
		GUI_Controller.missioncomplete = true;
		var matrix = Matrix4x4.TRS(new Vector3(1, 2, 0), Quaternion.identity, new Vector3(1, 1, 1));
		GUI.matrix = matrix;
		Engine.Step(dt);
		Assert.Equal(new Rect(424, 268, 1200, 1000), GUI.drawn.Last());
		// Matrix4x4 equality compares its array by reference, so GUI.matrix must end the frame
		// holding this same matrix.
		Assert.Equal(matrix, GUI.matrix);
		Run(1.9f);
		Assert.False(GUI_Controller.missionfailed);
		// The mission fails between 123 and 136 frames after the bite began, about 1.92 s to 2.13
		// s.
		Run(0.2f);
		Assert.True(GUI_Controller.missionfailed);
		Assert.False(GUI_Controller.missioncomplete);
		int drawn = GUI.drawn.Count;
		Run(0.5f);
		Assert.Equal(drawn, GUI.drawn.Count);
		Assert.Equal(new[] { scene.walker.roarsound, scene.walker.playersound }, scene.walker.audio.played);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void BulletInATriggerFailsTheMission(int which)
	{
		var scene = Load();
		var bear = new MonoBehaviour[] { scene.idle, scene.walker }[which];
		var bullet = new GameObject("Bullet") { tag = "Bullet" };
		bear.gameObject.SendMessage("OnTriggerEnter", bullet.AddComponent<Collider>());
		Engine.Step(dt);
		Assert.DoesNotContain(bullet, Engine.objects);
		Assert.True(which == 0 ? BearIdle.triggerenter : BearWAlk.triggerenter);
		// Run(1 - 2 * dt) steps 62 frames, so with the step above the mission holds for 63 frames
		// and fails on the 64th, one second after the trigger.
		Run(1 - 2 * dt);
		Assert.False(GUI_Controller.missionfailed);
		Engine.Step(dt);
		Assert.True(GUI_Controller.missionfailed);
	}
}
