/*
 * Drives the Action scene as a player would and checks the kitty, the spawner, the score, saved
 * settings and console output. Each test loads a fresh scene, then advances time through Run.Wait
 * or single-frame Run.Pointer calls, so every timing counts 1/30 s frames.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class ActionTests {
	private static ActionRoot Action() {
		Run.Scene("Action");
		return Game.Roots.ActionRoot;
	}

	[Fact]
	public void AimStaysInTheConeAndShowsWhileThePointerIsDown() {
		var aim = Action().Kitty.GetComponent<KittyAim>();
		var line = Run.Find<LineRenderer>("AimLine");
		Run.Pointer(true, 1080, 960);
		// A press at (1080, 960) is expected to aim at 355 degrees with distance |(2.8125, 4)| ≈
		// 4.89.
		Assert.Equal(355, aim.GetAimData().Angle, 3);
		Assert.Equal(new Vector2(2.8125f, 4).magnitude, aim.GetAimData().Distance, 3);
		Assert.True(line.enabled);
		Assert.Equal(0.1f, line.startWidth);
		// Release hides the line by zero width, not by disabling it, and at Common time scale 0 a
		// press must not widen it.
		Run.Pointer(false, 1080, 960);
		Assert.Equal(0, line.startWidth);
		Game.TimeScale.SetScale(TimeScaleLayer.Common, 0, 0);
		Run.Pointer(true, 540, 1500);
		Assert.Equal(0, line.startWidth);
	}

	[Fact]
	public void ShootingDeploysFiresAndReloads() {
		var kitty = Action().Kitty.GetComponent<SkeletonAnimation>();
		Run.Pointer(true, 540, 1500);
		var arrow = Run.Find<Arrow>("Arrow");
		Assert.Equal(kitty.Skeleton.FindBone("bow").GetWorldPosition(kitty.transform), arrow.transform.position);
		Assert.Contains("PlayOneShot Sounds/Meomi_Shoot_Bow_VO 1", Run.Log(() => Run.Pointer(false, 540, 1500)));
		// A press straight after a shot must not draw; after 0.5 s the arrow bone is back at scale
		// 1.
		Run.Pointer(true, 540, 1500);
		Assert.Equal("Idle", kitty.AnimationName);
		Run.Pointer(false, 540, 1500);
		Run.Wait(0.5f);
		Assert.Equal(1, kitty.Skeleton.FindBone("arrow").ScaleY);
		Run.Pointer(true, 540, 1500);
		Assert.Equal("String", kitty.AnimationName);
	}

	[Fact]
	public void ArrowKillsTheBlobItReachesForScore() {
		var root = Action();
		// After 1.1 s the first blob is out, and one shot turns 10 points into score and best
		// score.
		Run.Wait(1.1f);
		Run.Pointer(true, 540, 1500);
		Run.Pointer(false, 540, 1500);
		Run.Wait(0.5f);
		Assert.Empty(root.SpawnManager.Enemies);
		Assert.Equal((10, 10), (root.Score, Game.Settings.BestScore));
	}

	[Fact]
	public void EnemiesSpawnInWavesAndHurtTheKitty() {
		var root = Action();
		var spawner = root.SpawnManager;
		// Block 1 of the current wave becomes a Destroyer, whose death effect the end of the test
		// expects.
		spawner.CurrentWave.Blocks[1] = new EnemyData { Type = EnemyType.Destroyer };
		Run.Wait(1.05f);
		var blob = Assert.Single(spawner.Enemies);
		Assert.InRange(blob.transform.position.y, 5.4f, 5.5f);
		Run.Wait(3);
		// The blob drops from about 5.45 to 2.5 in 3 s, roughly 1 unit per second.
		Assert.InRange(blob.transform.position.y, 2.4f, 2.6f);
		Assert.Equal((2, 1), (spawner.CurrentWave.Index, spawner.CurrentBlockIndex));
		Run.Wait(3);
		Assert.Equal((2, 1), (spawner.CurrentWave.Index, spawner.CurrentBlockIndex));
		Run.Wait(2.6f);
		Assert.False(blob.gameObject.activeSelf);
		Assert.True(root.Kitty.IsAlive);
		Run.Wait(1.1f);
		Assert.False(root.Kitty.IsAlive);
		Assert.True(Run.Find<ParticleSystem>("DestroyerDeath").isPlaying);
	}

	[Theory]
	[InlineData(0, "Tracking MaxScore: 0")]
	[InlineData(5, "Tracking Score: 0")]
	public void KittyDiesAtNoHealthUnlessImmortalAndTheGameOverIsTracked(int bestScore, string tracked) {
		var root = Action();
		Game.Settings.BestScore = bestScore;
		// Immortality lets 10 s of enemies pile up; then death comes between 1.6 s and 2.7 s
		// later.
		root.DebugSettings.IsImmortal = true;
		Run.Wait(10);
		root.DebugSettings.IsImmortal = false;
		Run.Wait(1.6f);
		Assert.True(root.Kitty.IsAlive);
		var log = Run.Log(() => Run.Wait(1.1f));
		Assert.False(root.Kitty.IsAlive);
		Assert.Equal("Death", root.Kitty.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.Equal(1, Game.Settings.SessionsPlayed);
		Assert.Contains(tracked, log);
		Assert.Contains("Tracking WaveKiller: 2", log);
		Assert.Contains("Tracking BlobKiller: Blob", log);
	}

	[Fact]
	public void ReviveClearsTheFieldAndRestoresHealth() {
		var root = Action();
		Run.Wait(11.6f);
		Game.Events.ActionResume.Invoke();
		// After revive only immune enemies remain and the score resets; the kitty then survives
		// three hits and dies on the fourth.
		Assert.True(root.Kitty.IsAlive);
		Assert.Equal(1, root.Kitty.GetRevivesAmountForThisSession());
		Assert.Equal(0, root.Score);
		Assert.All(root.SpawnManager.Enemies, enemy => Assert.True(enemy.EnemyData.IsMeomiImmune));
		root.Kitty.TakeDamage(null);
		Run.Wait(1.05f);
		root.Kitty.TakeDamage(null);
		root.Kitty.TakeDamage(null);
		Assert.True(root.Kitty.IsAlive);
		root.Kitty.TakeDamage(null);
		Assert.False(root.Kitty.IsAlive);
	}

	[Fact]
	public void UltimateKillsAllButTheImmuneForScore() {
		var root = Action();
		Run.Wait(5.05f);
		// UltimateAttack returns 5 here; a second after the kills the Enemy scale and camera size
		// are restored.
		Assert.Equal(5, root.Kitty.UltimateAttack());
		Assert.Equal(0.05f, Game.TimeScale.GetScale(TimeScaleLayer.Enemy));
		Run.Wait(1.05f);
		Assert.True(Assert.Single(root.SpawnManager.Enemies).EnemyData.IsMeomiImmune);
		Assert.Equal(40, root.Score);
		Run.Wait(1);
		Assert.Equal((1, 5), (Game.TimeScale.GetScale(TimeScaleLayer.Enemy), Camera.main.orthographicSize));
	}

	[Fact]
	public void TutorialCallsAimAndAnimateWithoutAnArrow() {
		var kitty = Action().Kitty;
		// Fake calls aim and animate without input or an arrow; a (1, 0) aim stretches the line
		// past x = 4.
		kitty.FakeAim(new Vector2(1, 0));
		Assert.True(Run.Find<LineRenderer>("AimLine").GetPosition(1).x > 4);
		kitty.FakePointerDown(Input.mousePosition);
		Assert.Equal("String", kitty.GetComponent<SkeletonAnimation>().AnimationName);
		kitty.FakePointerUp(Input.mousePosition);
		Assert.Equal("Idle", kitty.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.Null(GameObject.Find("Arrow"));
	}
}
