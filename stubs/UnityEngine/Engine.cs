// Stand-in for the Unity engine's own loop, the host's part: it holds the scene's objects and the
// prefabs, and plays frames as the engine would (Start, mouse events, Update, coroutine steps, then
// pending destroys and level loads). Scenes are not written: a host (the example, a test) builds
// the objects a scene holds, in LoadScene, and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static string levelToLoad;
		internal static bool mouseHeld;
		internal static Vector3 mousePosition;
		internal static KeyCode keyDown;
		private static bool mouseWasHeld;
		private static GameObject mouseTarget;
		private static KeyCode keyNext;
		private static string dataPath;
		private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// builds the scene of that name when a level load takes effect
		public static Action<string> LoadScene;

		// set by Application.Quit
		public static bool QuitCalled;

		// the folder behind Application.persistentDataPath
		public static string DataPath
		{
			get => dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "logic-gates");
			set => dataPath = value;
		}

		// the active objects of the scene
		internal static IEnumerable<GameObject> scene() => objects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy);

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			keyDown = keyNext;
			keyNext = KeyCode.None;
			for (MonoBehaviour[] starting = behaviours(false); starting.Length > 0; starting = behaviours(false))
				foreach (MonoBehaviour behaviour in starting)
				{
					behaviour.started = true;
					run(behaviour, "Start");
				}
			if (mouseHeld && !mouseWasHeld)
			{
				mouseTarget = BoxCollider2D.at(Camera.main.ScreenToWorldPoint(mousePosition))?.gameObject;
				if (mouseTarget != null)
					run(mouseTarget, "OnMouseDown");
			}
			else if (!mouseHeld && mouseWasHeld && mouseTarget != null)
				run(mouseTarget, "OnMouseUp");
			mouseWasHeld = mouseHeld;
			foreach (MonoBehaviour behaviour in behaviours(true))
				if (Object.alive(behaviour) && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					run(behaviour, "Update");
			foreach (var coroutine in coroutines.ToArray())
			{
				bool going = Object.alive(coroutine.owner) && coroutine.owner.gameObject.activeInHierarchy;
				try
				{
					going = going && coroutine.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					going = false;
				}
				if (!going)
					coroutines.Remove(coroutine);
			}
			foreach (Object obj in destroying.ToArray())
				destroy(obj);
			destroying.Clear();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent is null && !go.kept)
						destroy(go);
				Application.loadedLevelName = level;
				LoadScene?.Invoke(level);
			}
		}

		private static MonoBehaviour[] behaviours(bool started) => scene()
			.SelectMany(go => go.components.OfType<MonoBehaviour>())
			.Where(b => b.started == started && b.enabled).ToArray();

		public static void Run(float seconds, float deltaTime = 1f / 60)
		{
			for (int frame = (int)Math.Ceiling(seconds / deltaTime - 0.001); frame > 0; frame--)
				Frame(deltaTime);
		}

		// the pointer for the next frames
		public static void Mouse(bool held, Vector3 screenPosition)
		{
			mouseHeld = held;
			mousePosition = screenPosition;
		}

		// that key goes down in the next frame
		public static void Key(KeyCode key) => keyNext = key;

		// the pointer on the centre of the target's collider, held for one frame, released in the next
		public static void Click(GameObject target)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(target.GetComponent<BoxCollider2D>().bounds.center);
			Mouse(true, point);
			Frame(1f / 60);
			Mouse(false, point);
			Frame(1f / 60);
		}

		// makes go an asset: out of the scene, returned by Resources.Load(path)
		public static GameObject Prefab(string path, GameObject go)
		{
			foreach (GameObject part in tree(go))
			{
				part.asset = true;
				objects.Remove(part);
			}
			prefabs[path] = go;
			return go;
		}

		// drops every object, prefab, pointer and key state and the PlayerPrefs held in memory
		public static void Reset()
		{
			foreach (GameObject go in objects.Concat(prefabs.Values.SelectMany(tree)).ToArray())
				destroy(go);
			objects.Clear();
			prefabs.Clear();
			destroying.Clear();
			coroutines.Clear();
			levelToLoad = null;
			mouseHeld = mouseWasHeld = false;
			mouseTarget = null;
			keyDown = keyNext = KeyCode.None;
			QuitCalled = false;
			Application.loadedLevelName = "";
			PlayerPrefs.forget();
		}

		private static IEnumerable<GameObject> tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(child => tree(child.gameObject)));

		private static void destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject target = (GameObject)obj;
			foreach (GameObject go in tree(target).ToArray())
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			target.transform.setParent(null);
		}

		internal static void awake(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			run(behaviour, "Awake");
		}

		// Awake for what wakes up when an object becomes active
		internal static void awaken(GameObject go)
		{
			if (go.asset || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				if (!behaviour.awoken)
					awake(behaviour);
			foreach (Transform child in go.transform.children.ToArray())
				awaken(child.gameObject);
		}

		internal static GameObject clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject root = copy(original, null, copies);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!field.IsInitOnly)
							field.SetValue(pair.Value, remap(field.GetValue(pair.Key), copies));
			awaken(root);
			return root;
		}

		private static GameObject copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.transform.setParent(parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			copies[original] = go;
			copies[original.transform] = go.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component twin = (Component)Activator.CreateInstance(component.GetType(), true);
				go.attach(twin, false);
				copies[component] = twin;
			}
			foreach (Transform child in original.transform.children)
				copy(child.gameObject, go.transform, copies);
			return go;
		}

		// a reference inside the cloned hierarchy points at its clone
		private static object remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object obj)
				return copies.TryGetValue(obj, out Object twin) ? twin : obj;
			if (value is Array array)
			{
				Array twins = (Array)array.Clone();
				for (int i = 0; i < twins.Length; i++)
					twins.SetValue(remap(array.GetValue(i), copies), i);
				return twins;
			}
			return value;
		}

		private static MethodInfo[] find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// calls the method of that name at any visibility; false when the object has none
		private static bool call(Component target, string name, object value, bool hasValue)
		{
			MethodInfo[] found = find(target.GetType(), name);
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? found.FirstOrDefault();
			if (method == null)
				return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// a lifecycle or mouse call: an exception is logged and the frame goes on, as in the engine
		private static void run(Component target, string name)
		{
			try
			{
				call(target, name, null, false);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		private static void run(GameObject target, string name)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				run(behaviour, name);
		}

		internal static void send(GameObject target, string name, object value, bool hasValue)
		{
			if (!target.activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				received |= call(behaviour, name, value, hasValue);
			if (!received)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
