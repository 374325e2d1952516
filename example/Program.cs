// The start: does the editor's part, building the game's two stages from its scripts, and plays them
// frame by frame on the stand-in engine until Stage 1 is won and Stage 2 is lost and loaded again.
using System;
using UnityEngine;

public static class Program {

	static int stagesBuilt;
	static EnemyHealth boss;
	static PlayerHealth player1, player2;

	static int Main() {
		// Health is the only difference between the stages.
		Engine.Play(("Stage 1", () => BuildStage(20, 30)), ("Stage 2", () => BuildStage(40, 20)));
		string lastHealth = null;
		for (int frame = 0; stagesBuilt < 3 && frame < 60 * 30; frame++) {
			Engine.Frame();
			string health = $"Enemy {boss.health}, Player 1 {player1.health}, Player 2 {player2.health}";
			if (health != lastHealth) Console.WriteLine("        health: " + health);
			lastHealth = health;
		}
		Console.WriteLine(stagesBuilt == 3 ? "Stage 1 won, Stage 2 lost and loaded again: the example stops." : "The stages did not play out.");
		return stagesBuilt == 3 ? 0 : 1;
	}

	static void BuildStage(float bossHealth, float playerHealth) {
		stagesBuilt++;
		Place("Floor", 0, -5.5f, 22, 1);
		Place("Roof", 0, 5.5f, 22, 1);
		Place("Left", -10.5f, 0, 1, 12);
		Place("Right", 10.5f, 0, 1, 12);
		Place("Lightning", 0, 0, 1, 1);
		boss = Boss(6, bossHealth);
		player1 = Player<Controller>("Player 1", -6, -3, playerHealth);
		player2 = Player<Controller2>("Player 2", -6, 3, playerHealth);

		var victory = new GameObject("Victory").AddComponent<Victory>();
		(victory.enemy, victory.level, victory.respawnDelay) = (boss.gameObject, "Stage 2", 1);
		var reload = new GameObject("ReloadLevel").AddComponent<ReloadLevel>();
		(reload.player1, reload.player2, reload.respawnDelay) = (player1.gameObject, player2.gameObject, 1);

		// Off the arena, to be copied where a shot ends.
		var impact = new GameObject("Impact");
		impact.transform.position = new Vector3(0, -20);
		// The players' shots: Projectile leaves Player 1 with a bounce off it, Projectile3 flies into
		// the Lightning.
		Shot<Projectile>(-6, -3, 20, impact);
		Shot<Projectile2>(-6, 3, 20, impact);
		Shot<Projectile3>(-6, 0, 0.1f, impact);
		// The boss's shots, from beside it, on paths clear of the players' shots.
		Shot<Projectile4>(6, -4, 10, impact);
		Shot<Projectile42>(6, 4, 10, impact);
		Shot<Projectile5>(6, -2, 0.1f, impact);
		Shot<Projectile52>(6, 2, 0.1f, impact);
	}

	public static GameObject Place(string name, float x, float y, float width, float height) {
		var thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y);
		thing.AddComponent<Collider2D>().size = new Vector3(width, height);
		return thing;
	}

	public static EnemyHealth Boss(float x, float health) {
		var enemy = Place("Enemy", x, 0, 2, 2);
		enemy.AddComponent<EnemyMovement>();
		var enemyHealth = enemy.AddComponent<EnemyHealth>();
		enemyHealth.health = health;
		return enemyHealth;
	}

	public static PlayerHealth Player<T>(string name, float x, float y, float health) where T : MonoBehaviour, new() {
		var player = Place(name, x, y, 1, 1);
		player.AddComponent<T>();
		var playerHealth = player.AddComponent<PlayerHealth>();
		playerHealth.health = health;
		return playerHealth;
	}

	// A shot dealing 10 that leaves a copy of impact where it ends. The shot classes share no type,
	// so their common fields are set by name. A homing shot has a Rigidbody2D and spins at 90.
	public static T Shot<T>(float x, float y, float speed, GameObject impact) where T : MonoBehaviour, new() {
		var thing = Place(typeof(T).Name, x, y, 0.5f, 0.5f);
		bool homing = typeof(T).GetField("rotationSpeed") != null;
		if (homing) thing.AddComponent<Rigidbody2D>();
		dynamic shot = thing.AddComponent<T>();
		(shot.speed, shot.damageToGive, shot.impactEffect) = (speed, 10, impact);
		if (homing) shot.rotationSpeed = 90;
		if (shot is Projectile) {
			thing.AddComponent<AudioSource>();
			shot.bounceSound = new AudioClip { name = "Bounce" };
		}
		return shot;
	}
}
