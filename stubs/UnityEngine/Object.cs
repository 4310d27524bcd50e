// Stand-in for Unity's engine: objects, components, scripts and transforms, as src and the example use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Engine.destroying.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		// Copies the object with its children and components; fields that point inside it point to the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (Component c in copies.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(Engine.Declared))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object inside))
							f.SetValue(c, inside);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.activeSelf = true;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(clone);
				copies[c] = clone;
			}
			foreach (Transform child in original.transform.children) {
				Transform childCopy = Copy(child.gameObject, copies).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			if (value && !Engine.loading)
				Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach (RequireComponentAttribute r in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if (!components.Any(r.type.IsInstanceOfType))
					AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading)
				Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// Calls the method on every script of the object that has it, as a UI button or Unity's messages do.
		public void SendMessage(string method, object value = null) {
			// A message that no script receives does nothing here. By default, Unity logs an error
			// in that case.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, method, value);
		}

		/// <summary>
		/// Compares names only, so a path like "a/b" finds nothing. Unity's GameObject.Find follows
		/// such paths through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Live().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(g => g.tag == tag).ToArray(); }
		static IEnumerable<GameObject> Live() { return Engine.objects.Where(g => g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string method, float time) { InvokeRepeating(method, time, -1); }

		public void InvokeRepeating(string method, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = method, due = Engine.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string method) { Engine.timers.RemoveAll(t => t.owner == this && t.method == method); }

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, steps = routine }); }

		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)Engine.Call(this, method)); }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		// Walks a path such as "info/Title" through the children, active or not.
		public Transform FindChild(string path) {
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null)
					return null;
			return t;
		}
	}
}
