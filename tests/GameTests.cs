using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

// The engine's state is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Collects what Program and the engine print, for the log checks below.
	/// </summary>
	readonly StringWriter seen = new StringWriter();
	readonly GameObject impact;
	/// <summary>
	/// Counts runs of the Arena build: 1 after the constructor, and 2 once the level loads again.
	/// </summary>
	int built;

	public GameTests() {
		Console.SetOut(seen);
		// LoadLevel("Stage 2") finds index 1 here, which the victory test reads back from
		// loadedLevel.
		Engine.Play(("Arena", () => built++), ("Stage 2", () => { }));
		// Made after Play, whose Load removes every object already there, so this one stays in the
		// scene.
		impact = new GameObject("Impact");
	}

	// Homing shots are pushed with 20, straight ones move 0.1 a frame.
	T Shot<T>(float x, float y) where T : MonoBehaviour, new() =>
		Program.Shot<T>(x, y, typeof(T).GetField("rotationSpeed") != null ? 20 : 0.1f, impact);

	static PlayerHealth Player1(float x, float y, float health = 30) => Player<Controller>("Player 1", x, y, health);
	static PlayerHealth Player2(float x, float y, float health = 30) => Player<Controller2>("Player 2", x, y, health);

	static void Play(int frames) {
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	[Fact]
	public void ProjectileHomesOnTheBossAndHitsIt() {
		var boss = Boss(5, 30);
		var shot = Shot<Projectile>(0, 0);
		Play(1);
		// After one frame the shot has moved right, toward the boss at x 5, without leaving y 0.
		Assert.True(shot.transform.position.x > 0 && shot.transform.position.y == 0);
		Assert.Equal(90, shot.GetComponent<Rigidbody2D>().angularVelocity);
		Play(60);
		// The boss lives on because 30 minus the shot's 10 is still above 0.
		Assert.True(shot == null && boss != null);
		Assert.Equal(20, boss.health);
		Assert.Contains("Impact(Clone) appears", seen.ToString());
		Assert.DoesNotContain("Bounce", seen.ToString());
	}

	[Fact]
	public void Projectile2HomesOnTheBossAndHitsIt() {
		var boss = Boss(5, 30);
		var shot = Shot<Projectile2>(0, 0);
		Play(60);
		Assert.True(shot == null);
		Assert.Equal(20, boss.health);
		Assert.Contains("Impact(Clone) appears", seen.ToString());
	}

	[Fact]
	public void Projectile3MovesStraightAtTheBossAndHitsIt() {
		var boss = Boss(5, 30);
		var shot = Shot<Projectile3>(0, 0);
		Play(1);
		Assert.Equal(0.1f, shot.transform.position.x, 0.0001f);
		// The shot's 0.5 box meets the boss's 2 box once they are less than 1.25 apart, which is
		// at x above 3.75: about 38 frames at 0.1 a frame, inside the 61 played.
		Play(60);
		Assert.True(shot == null);
		Assert.Equal(20, boss.health);
	}

	[Fact]
	public void BossHomingShotsHitTheirPlayers() {
		var (player1, player2) = (Player1(-5, -2), Player2(-5, 2));
		var shots = (Shot<Projectile4>(0, -2), Shot<Projectile42>(0, 2));
		Play(60);
		Assert.True(shots.Item1 == null && shots.Item2 == null);
		Assert.Equal(20, player1.health);
		Assert.Equal(20, player2.health);
		Assert.Contains("Impact(Clone) appears", seen.ToString());
	}

	[Fact]
	public void BossStraightShotsHitTheirPlayers() {
		var (player1, player2) = (Player1(-5, -2), Player2(-5, 2));
		var shots = (Shot<Projectile5>(0, -2), Shot<Projectile52>(0, 2));
		Play(1);
		Assert.Equal(-0.1f, shots.Item1.transform.position.x, 0.0001f);
		Assert.Equal(-0.1f, shots.Item2.transform.position.x, 0.0001f);
		// Shot and player boxes meet when less than 0.75 apart, so heading from x 0 toward x -5
		// that is x below -4.25: about 43 frames at 0.1 a frame.
		Play(60);
		Assert.True(shots.Item1 == null && shots.Item2 == null);
		Assert.Equal(20, player1.health);
		Assert.Equal(20, player2.health);
	}

	[Fact]
	public void VictoryLoadsTheLevelOnceTheBossIsGone() {
		var boss = Boss(0, 10);
		var victory = new GameObject("Victory").AddComponent<Victory>();
		(victory.enemy, victory.level, victory.respawnDelay) = (boss.gameObject, "Stage 2", 0.5f);
		// Placed inside the boss, it overlaps from the first frame, and one hit of 10 takes the
		// boss's 10 health to 0.
		Shot<Projectile3>(0, 0);
		Play(20);
		Assert.True(boss == null);
		// Twenty frames are fewer than the 30 that the 0.5 delay lasts, so no load is expected
		// yet; by frame 40 there is one.
		Assert.Equal(0, Application.loadedLevel);
		Play(20);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Scene Stage 2 loaded", seen.ToString());
	}

	[Fact]
	public void ReloadLevelRestartsOnceBothPlayersAreGone() {
		var (player1, player2) = (Player1(-5, -2, 10), Player2(5, 2, 10));
		var reload = new GameObject("ReloadLevel").AddComponent<ReloadLevel>();
		(reload.player1, reload.player2, reload.respawnDelay) = (player1.gameObject, player2.gameObject, 0.5f);
		Shot<Projectile5>(-5, -2);
		// Player 2 falls a second after player 1, past the delay.
		Shot<Projectile52>(5, -4.75f);
		Play(50);
		Assert.True(player1 == null && player2 != null);
		Assert.Equal(1, built);
		Play(60);
		// Loading again removes every object, the ReloadLevel one too, and runs the Arena build a
		// second time.
		Assert.True(player2 == null && reload == null);
		Assert.Equal(2, built);
	}

	[Fact]
	public void LightningAbsorbsThePlayersShots() {
		var boss = Boss(5, 30);
		// A 4 by 4 box at the origin holds all three shots from the first frame, far from the boss
		// at x 5.
		Place("Lightning", 0, 0, 4, 4);
		var shots = (Shot<Projectile>(-1, -1), Shot<Projectile2>(0, 0), Shot<Projectile3>(1, 1));
		Play(1);
		Assert.True(shots.Item1 == null && shots.Item2 == null && shots.Item3 == null);
		Assert.Equal(30, boss.health);
		Assert.DoesNotContain("Bounce", seen.ToString());
	}

	[Fact]
	public void ArenaEdgesEndProjectile2AndBounceProjectile() {
		Boss(0, 30);
		foreach (var (edge, x, y) in new[] { ("Floor", 0f, -10f), ("Roof", 0f, 10f), ("Left", -10f, 0f), ("Right", 10f, 0f) }) {
			Place(edge, x, y, 2, 2);
			Shot<Projectile2>(x, y);
		}
		// An offset of 0.75 is inside the Floor's reach of (2 + 0.5) / 2 = 1.25, but not inside
		// the 0.5 needed to touch the Projectile2 there.
		var shot = Shot<Projectile>(0.75f, -10);
		Play(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Projectile2>());
		Assert.True(shot != null);
		Assert.Contains("Projectile plays Bounce", seen.ToString());
	}

	[Fact]
	public void SpinIsMirroredWhenTheBossStartsToTheLeft() {
		Boss(-5, 30);
		var shots = (Shot<Projectile>(0, 0), Shot<Projectile2>(0, 2));
		Play(1);
		Assert.Equal(-90, shots.Item1.GetComponent<Rigidbody2D>().angularVelocity);
		Assert.Equal(-90, shots.Item2.GetComponent<Rigidbody2D>().angularVelocity);
	}

	[Fact]
	public void BossShotsPassTheBossAndEndOnAnythingElse() {
		Boss(0, 30);
		// Spans x -9 to -3, between the shots and the players, whose boxes start at -10.5 and end
		// at -9.5.
		Place("Left", -6, 0, 6, 6);
		var (player1, player2) = (Player1(-10, -1), Player2(-10, 1));
		// Inside the boss, each straight shot ahead of a homing one.
		MonoBehaviour[] shots = { Shot<Projectile5>(-0.5f, -0.5f), Shot<Projectile4>(0.5f, -0.5f), Shot<Projectile52>(-0.5f, 0.5f), Shot<Projectile42>(0.5f, 0.5f) };
		Play(5);
		Assert.All(shots, shot => Assert.True(shot != null));
		Play(60);
		Assert.All(shots, shot => Assert.True(shot == null));
		Assert.Equal(30, player1.health);
		Assert.Equal(30, player2.health);
	}

	/// <summary>
	/// One shot of each kind, 1 apart on y 0, so no two 0.5 boxes overlap.
	/// </summary>
	MonoBehaviour[] AllShots() => new MonoBehaviour[] { Shot<Projectile>(0, 0), Shot<Projectile2>(1, 0), Shot<Projectile3>(2, 0),
		Shot<Projectile4>(3, 0), Shot<Projectile42>(4, 0), Shot<Projectile5>(5, 0), Shot<Projectile52>(6, 0) };

	/// <summary>
	/// Vector3 is a struct, so the array keeps the positions as they were when taken.
	/// </summary>
	static Vector3[] Positions(MonoBehaviour[] shots) => Array.ConvertAll(shots, s => s.transform.position);

	[Fact]
	public void APausedGameNeitherMovesNorPushesAnyShot() {
		Boss(20, 30);
		Player1(-20, -5);
		Player2(-20, 5);
		var shots = AllShots();
		var start = Positions(shots);
		Time.timeScale = 0;
		Play(10);
		Assert.Equal(start, Positions(shots));
		// Straight shots have no Rigidbody2D, so their spin reads as 0.
		Assert.All(shots, s => Assert.Equal(0, s.GetComponent<Rigidbody2D>()?.angularVelocity ?? 0));
		Time.timeScale = 1;
		Play(1);
		// One unpaused frame moves every shot, which shows that the pause was what held them.
		Assert.All(Positions(shots), (position, i) => Assert.NotEqual(start[i], position));
	}

	[Fact]
	public void ShotsWithNoTargetInTheSceneStayPut() {
		var shots = AllShots();
		var start = Positions(shots);
		Play(10);
		Assert.Equal(start, Positions(shots));
	}
}
