// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), which can't be had here: just the members the game's scripts call.
// Nothing is rendered; Engine.cs plays the engine's part of the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// a destroyed object equals null, as in the engine
		internal static bool alive(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => alive(a) ? ReferenceEquals(a, b) : !alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => alive(o);
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equals(null) in this stub.
		/// Unity's Equals, like its ==, treats a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original)
		{
			if (!alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			// This stub can only clone a GameObject, and passing a component throws
			// InvalidCastException. Unity also accepts a component: it clones that component's
			// GameObject and returns the matching component on the copy.
			return Engine.clone((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			if (alive(obj))
				Engine.destroying.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		internal bool kept;

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			attach(transform, false);
			Engine.objects.Add(this);
		}

		internal void attach(Component component, bool awake)
		{
			component.gameObject = this;
			components.Add(component);
			if (awake && component is MonoBehaviour behaviour && activeInHierarchy && !asset)
				Engine.awake(behaviour);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			attach(component, true);
			return component;
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
				Engine.awaken(this);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && alive(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		// itself and its active descendants
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = components.Where(c => type.IsInstanceOfType(c) && alive(c)).ToList();
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public void SendMessage(string methodName) => Engine.send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.send(this, methodName, value, true);

		// active scene objects only
		public static GameObject Find(string name) => Engine.scene().FirstOrDefault(go => go.name == name);
		/// <summary>
		/// A tag that was never defined gives an empty array here, whereas Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene().Where(go => go.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

		// "name (UnityEngine.SpriteRenderer)", as the engine prints a component
		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		// runs to the first yield now, then one step a frame after Update
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Transform root => parentTransform is null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform is null ? value : Vector3.Scale(inverse(parentTransform.lossyScale), Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position));
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		// setting the parent keeps the world position, rotation and scale
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				setParent(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value is null ? worldScale : Vector3.Scale(worldScale, inverse(value.lossyScale));
			}
		}

		internal void setParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		private static Vector3 inverse(Vector3 v) => new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);

		public Vector3 up => rotation * Vector3.up;

		// moves in the transform's own rotated space
		public void Translate(Vector3 translation) => position += rotation * translation;

		// a direct child by name
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name && alive(c.gameObject));
		/// <summary>
		/// Like Find, this matches only a direct child's exact name. Unity's Find also follows
		/// slash-separated paths through grandchildren.
		/// </summary>
		public Transform FindChild(string name) => Find(name);
	}
}
