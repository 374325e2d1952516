// A plain stand-in for the Unity engine: its objects, components and behaviours, only as far as the
// game's scripts, the example and the tests use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable 660, 661 // == compares liveness as Unity does; Equals stays by reference
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object equals null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		static Object Live(Object o) => o is null || o.destroyed ? null : o;

		// The copy takes no components: the game's impact effects have none.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log($"{copy.name} appears at {position}");
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
	}
#pragma warning restore 660, 661

	public class GameObject : Object {
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		// A new object is part of the running scene.
		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		internal void Send(string message, object argument) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Send(message, argument);
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		// Unity calls a script's messages by name, private or not.
		internal object Send(string message, params object[] arguments) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);

		public void StartCoroutine(string methodName) {
			var coroutine = new Coroutine { owner = this, routine = (IEnumerator)Send(methodName) };
			if (coroutine.Next()) Engine.coroutines.Add(coroutine);
		}
	}
}
