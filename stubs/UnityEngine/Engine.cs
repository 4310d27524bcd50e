// Stand-in for Unity's player loop: levels, the frame, scripts called by name, timers, coroutines, bodies and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Every frame lasts exactly 0.02 s and runs FixedUpdate once. In Unity, frame time varies
		/// and FixedUpdate can run zero or several times per frame.
		/// </summary>
		public const float step = 0.02f;
		internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Routine> routines = new List<Routine>();
		internal static bool loading;
		internal static int level = -1, frame;
		internal static double time;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public double until; }

		// Runs one frame; answers whether a level was loaded at its end.
		public static bool Frame() {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Bodies();
			}
			Each("Update");
			foreach (Timer t in timers.ToArray())
				if (t.due <= time && timers.Contains(t)) {
					if (t.repeat < 0)
						timers.Remove(t);
					else
						t.due += t.repeat;
					if (Call(t.owner, t.method) is IEnumerator steps)
						t.owner.StartCoroutine(steps);
				}
			foreach (Routine r in routines.ToArray())
				if (r.frame < frame && r.until <= time && r.owner)
					Resume(r);
			Each("OnGUI");
			Input.up.Clear();
			foreach (Object o in destroying.ToArray())
				Remove(o);
			destroying.Clear();
			if (level < 0)
				return false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
				Remove(g);
			loading = true;
			Application.levels[level]();
			level = -1;
			loading = false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
				Wake(g);
			return true;
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray())
				if (b.enabled && b.gameObject.activeInHierarchy) {
					if (!b.started) {
						b.started = true;
						Call(b, "Start");
					}
					Call(b, method);
				}
		}

		// Awake, once, for the scripts of an object that is active in the level, and of its children.
		internal static void Wake(GameObject g) {
			if (!g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray()) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (Transform child in g.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static void Remove(Object o) {
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray())
					Remove(child.gameObject);
				g.transform.parentTransform?.children.Remove(g.transform);
				objects.Remove(g);
				foreach (Component c in g.components)
					c.destroyed = true;
			} else
				((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
			timers.RemoveAll(t => t.owner == null);
			routines.RemoveAll(r => r.owner == null);
		}

		internal static void Resume(Routine r) {
			if (!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
			if (!routines.Contains(r))
				routines.Add(r);
		}

		// Calls a script's method by name, whatever its access, as Unity does.
		internal static object Call(MonoBehaviour b, string name, object value = null) {
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name);
				methods[(b.GetType(), name)] = m;
			}
			if (m == null)
				return null;
			return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static IEnumerable<T> Live<T>() where T : Behaviour {
			return Object.FindObjectsOfType<T>().Where(c => c.enabled);
		}

		// The body and contact step: bodies move by velocity, agents toward their destination, spheres touch.
		static void Bodies() {
			// Bodies only move by their velocity, with no gravity or forces, whereas a Unity
			// Rigidbody falls under gravity by default.
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			foreach (NavMeshAgent agent in Live<NavMeshAgent>())
				agent.Step();
			Collider[] colliders = Live<Collider>().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (a.transform.root == b.transform.root)
						continue;
					// Every collider is tested as a sphere of its radius, so a capsule's height is
					// ignored, unlike Unity's real shapes.
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) {
						if (trigger && touching.Contains((a, b))) {
							a.gameObject.SendMessage("OnTriggerExit", b);
							b.gameObject.SendMessage("OnTriggerExit", a);
						}
					} else if (now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { transform = b.transform });
						b.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { transform = a.transform });
					}
				}
			touching = now;
		}
	}
}
