// Stands in for the Unity engine (not run here): its object model. Objects, components and the
// transform hierarchy, with Unity's null rules for destroyed objects and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool dead => false;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.dead;
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>The object and its children leave the scene at the end of the frame; a texture holds no engine memory here.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
				SceneManager.destroying.Add(g);
		}

		public static Object[] FindObjectsOfType(System.Type type)
		{
			var found = SceneManager.Active().SelectMany<GameObject, Object>(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType)).ToArray();
			var typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		/// <summary>
		/// Clones the object with its children and components. Fields that point into the original's
		/// hierarchy are pointed at the clone's own, and lists and arrays are copied, as Unity does.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = Clone(original as GameObject, null, map);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<Component>())
				Remap(c, map);
			clone.Woken(new List<Behaviour>());
			return clone as T;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is Behaviour b)
					b.awoken = b.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var m)) {
						f.SetValue(c, m);
					} else if (v is IList list) {
						var copy = list is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < copy.Count; i++)
							if (copy[i] is Object e && map.TryGetValue(e, out var n))
								copy[i] = n;
						f.SetValue(c, copy);
					} else if (v is IDictionary) {
						f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
					}
				}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		/// <summary>Set by the host before adding components: a prefab original, held outside the scene.</summary>
		public bool prefab;
		internal bool active = true, destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			SceneManager.objects.Add(this);
		}

		internal override bool dead => destroyed;
		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is Transform p ? p.gameObject.activeInHierarchy : !prefab);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy)
				SceneManager.Wake(b);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value)
		{
			var before = Behaviours();
			active = value;
			foreach (var b in before)
				if (b.enabled && !b.gameObject.activeInHierarchy)
					SceneManager.Send(b, "OnDisable");
			Woken(before);
		}

		/// <summary>Awake and OnEnable for the behaviours that have just come into the scene.</summary>
		internal void Woken(List<Behaviour> before)
		{
			foreach (var b in Behaviours().Except(before))
				SceneManager.Wake(b);
		}

		List<Behaviour> Behaviours() => Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree()));

		/// <summary>Calls the named method on every MonoBehaviour of this object, enabled or not.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in GetComponents<MonoBehaviour>())
				SceneManager.Send(b, methodName, value);
		}

		public static GameObject FindWithTag(string tag) => SceneManager.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => gameObject.destroyed;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component GetComponent(System.Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;
		internal bool Live => enabled && gameObject.activeInHierarchy;

		public bool enabled {
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				if (awoken && gameObject.activeInHierarchy)
					SceneManager.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield; it goes on once its WaitForSeconds is over in scaled time.</summary>
		public void StartCoroutine(IEnumerator routine) => SceneManager.Resume(this, routine);
	}

	public enum Space { World, Self }

	/// <summary>Position, scale and a rotation about z. A child's world position is its parent's plus the parent's scale times its local position.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		/// <summary>Set by the host; the local position is kept.</summary>
		public Transform parent {
			get => up;
			set {
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
			}
		}

		internal Vector3 scale => up == null ? localScale : Vector3.Scale(up.scale, localScale);

		public Vector3 position {
			get => up == null ? localPosition : up.position + Vector3.Scale(up.scale, localPosition);
			set => localPosition = up == null ? value : Vector3.Scale(value - up.position, new Vector3(1 / up.scale.x, 1 / up.scale.y, 1 / up.scale.z));
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				translation = rotation.Turn(translation);
			position = position + translation;
		}

		public void Rotate(Vector3 axis, float angle) => rotation.angle += axis.z * angle;
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.angle += zAngle;

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
