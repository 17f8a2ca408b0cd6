/*
 * Exercises the branches the jobs rest on, each from a fresh Load: when the idle bear's hits
 * sound, whether a kill stops a pending failure, what a collision with no Bullet tag leaves
 * untouched, and the sound preference silencing every clip.
 */
using UnityEngine;
using Xunit;
using static Play;

// The rules and branches that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void IdleBearInItsIdleStateTakesHitsWhileTheFireButtonIsHeld()
	{
		var scene = Load();
		int killed = BearCounter.killedBear;
		Input.held.Add("Fire1");
		Kill(scene.idle);
		Assert.Equal("4LegsDeath", scene.idle.animation.playing);
		Assert.Equal(killed + 1, BearCounter.killedBear);
		Assert.Equal(new[] { scene.idle.roarsound, scene.idle.deathsound }, scene.idle.audio.played);
	}

	[Fact]
	public void IdleBearOutOfItsIdleStateDiesWithoutASound()
	{
		var scene = Load();
		int killed = BearCounter.killedBear;
		Input.held.Add("Fire1");
		// Two seconds of held fire pass before the shots, unlike the test above, and then no clip
		// at all may sound.
		Run(2);
		Kill(scene.idle);
		Assert.Equal("4LegsDeath", scene.idle.animation.playing);
		Assert.Equal(killed + 1, BearCounter.killedBear);
		Assert.Empty(scene.idle.audio.played);
	}

	[Fact]
	public void BearKilledWithinTwoSecondsOfItsBiteDoesNotFailTheMission()
	{
		var scene = Load();
		Bite(scene);
		Run(1);
		// Bite already landed one bullet, so this second one kills, about a second before the bite
		// would fail the mission.
		Scene.Shoot(scene.walker);
		Run(2);
		Assert.Equal("4LegsDeath", scene.walker.animation.playing);
		Assert.False(GUI_Controller.missionfailed);
	}

	[Fact]
	public void CollisionWithAnythingNotTaggedBulletChangesNothing()
	{
		var scene = Load();
		var rock = new GameObject("Rock");
		scene.idle.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rock });
		scene.walker.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rock });
		Engine.Step(dt);
		Assert.Contains(rock, Engine.objects);
		Assert.Equal(string.Empty, Hit_Body.killedname);
		// Load cleared killedname, and count and hitstatus must stay zero and false on both bears.
		Assert.Equal(0, scene.idle.count + scene.walker.count);
		Assert.False(scene.idle.hitstatus || scene.walker.hitstatus);
	}

	[Fact]
	public void NothingSoundsWhenSoundIsOff()
	{
		var scene = Load();
		// Set after Load, whose first frame ran with the scene's sound value of 1.
		PlayerPrefs.SetInt("sound", 0);
		Input.held.Add("Fire1");
		Kill(scene.idle);
		Assert.Equal("4LegsDeath", scene.idle.animation.playing);
		Input.held.Clear();
		Bite(scene);
		Scene.Shoot(scene.walker);
		Run(0.5f);
		Assert.Equal("4LegsDeath", scene.walker.animation.playing);
		Assert.Empty(scene.idle.audio.played);
		Assert.Empty(scene.walker.audio.played);
	}
}
