// A plain stand-in for the Unity engine: the scenes, the frame loop that calls the scripts as Unity
// would, time, coroutines and sound. Where a player would see or hear something it prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		public const float deltaTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int? loading;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static int frame;

		// Registers the scenes in build order and loads the first, as the game starts.
		public static void Play(params (string name, Action build)[] buildOrder) {
			scenes.Clear();
			scenes.AddRange(buildOrder);
			Time.timeScale = 1;
			frame = 0;
			Load(0);
		}

		// Plays one frame.
		public static void Frame() {
			frame++;
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.awoken)) {
				behaviour.awoken = true;
				behaviour.Send("Awake");
			}
			foreach (var behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (var behaviour in behaviours) behaviour.Send("Update");

			// A paused game's physics stands still.
			if (Time.timeScale != 0) {
				var components = objects.SelectMany(o => o.components).ToList();
				foreach (var body in components.OfType<Rigidbody2D>()) body.Step(deltaTime);
				var colliders = components.OfType<Collider2D>().ToList();
				for (int i = 0; i < colliders.Count; i++) {
					for (int j = i + 1; j < colliders.Count; j++) {
						var (a, b) = (colliders[i], colliders[j]);
						if (!a.Overlaps(b)) {
							touching.Remove((a, b));
						} else if (touching.Add((a, b))) {
							a.gameObject.Send("OnTriggerEnter2D", b);
							b.gameObject.Send("OnTriggerEnter2D", a);
						}
					}
				}
			}

			foreach (var coroutine in coroutines.ToList()) {
				coroutine.wait -= deltaTime * Time.timeScale;
				if (coroutine.wait <= 0 && !coroutine.Next()) coroutines.Remove(coroutine);
			}

			foreach (var gameObject in destroying.Where(o => !o.destroyed).Distinct().ToList()) {
				Remove(gameObject);
				Log($"{gameObject.name} is gone");
			}
			destroying.Clear();

			if (loading is int level) Load(level);
		}

		// A GameObject goes with its components.
		static void Remove(GameObject gameObject) {
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			gameObject.components.ForEach(c => c.destroyed = true);
			// A destroyed behaviour's coroutines stop.
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		// Removes every object and builds the scene.
		static void Load(int level) {
			loading = null;
			objects.ToList().ForEach(Remove);
			touching.Clear();
			Application.loadedLevel = level;
			Log($"Scene {scenes[level].name} loaded");
			scenes[level].build();
		}

		internal static void Log(string text) =>
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:0.00}s  {1}", frame * deltaTime, text));
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// Loads at the end of the frame.
		public static void LoadLevel(int index) => Engine.loading = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.name == name));
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		// Runs the routine to its next yield; false once it has ended.
		internal bool Next() {
			if (!routine.MoveNext()) return false;
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) => Engine.Log($"{name} plays {clip.name}");
	}
}
