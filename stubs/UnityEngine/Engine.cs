// Stand-in for the Unity 4 engine (UnityEngine): the host's side. Engine.Frame is the one
// stand-in-only call that runs a frame; Engine.Reset clears the scene and the input between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldedInFrame;
		internal bool done;
	}

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frameCount;

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float seconds) {
			// Unlike Unity, a frame here has no FixedUpdate call and no physics step.
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { mb.started = true; Call(mb, "Start", null, false); }
			foreach (MonoBehaviour mb in Running()) if (mb.started && Live(mb)) Call(mb, "Update", null, false);
			foreach (Coroutine c in coroutines.ToList()) Resume(c);
			foreach (MonoBehaviour mb in Running()) if (mb.started && Live(mb)) Call(mb, "LateUpdate", null, false);
			TriggerPass();
			foreach (Touch touch in Input.touches) {
				RaycastHit hit;
				if (touch.phase == TouchPhase.Began && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
					hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			foreach (GameObject go in objects.ToList()) {
				if (!go.activeInHierarchy) continue;
				foreach (Animation a in go.GetComponents(typeof(Animation))) a.Advance(Time.deltaTime);
				foreach (AudioSource s in go.GetComponents(typeof(AudioSource))) s.Advance(Time.deltaTime);
			}
			if (Application.levelToUnload) {
				Application.levelToUnload = false;
				destroyQueue.AddRange(objects.Where(go => go.transform.parent == null));
			}
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
		}

		/// <summary>Destroys every object and clears time, input and the dialogs, for a new run.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			destroyQueue.Clear();
			coroutines.Clear();
			touching.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Input.keys.Clear();
			Application.loadedLevelName = null;
			Application.levelToUnload = false;
		}

		/// <summary>Enabled behaviours of active objects.</summary>
		static List<MonoBehaviour> Running() {
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.GetComponents(typeof(MonoBehaviour)))
				.Cast<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken).ToList();
		}

		/// <summary>Still enabled and active: an earlier script of the frame may have switched it off.</summary>
		static bool Live(MonoBehaviour mb) { return mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void Wake(MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null, false);
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				StopCoroutines(go);
				foreach (Component c in go.components.ToList()) {
					if (active && c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).awoken) Call(c, "OnDisable", null, false);
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null, false);
					c.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			Component component = (Component)o;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				coroutines.RemoveAll(c => c.owner == behaviour);
				if (behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnDisable", null, false);
				if (behaviour.awoken) Call(behaviour, "OnDestroy", null, false);
			}
			component.gameObject.components.Remove(component);
			component.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withValue) {
			string key = type.FullName + "." + name + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name; one that returns IEnumerator is started as a coroutine.</summary>
		internal static bool Call(Component target, string name, object value, bool withValue) {
			MethodInfo method = FindMethod(target.GetType(), name, withValue);
			if (method == null) return false;
			try {
				object result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(GameObject go) {
			foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == go).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void Resume(Coroutine c) {
			if (c.done || !coroutines.Contains(c) || c.yieldedInFrame == frameCount) return;
			object w = c.waitingFor;
			if (w is WaitForSeconds && Time.time < c.resumeAt) return;
			if (w is Coroutine && !((Coroutine)w).done) return;
			if (w is WWW && !((WWW)w).isDone) return;
			Step(c);
		}

		static void Step(Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				coroutines.Remove(c);
				// Coroutines that wait for this one go on in the same frame.
				foreach (Coroutine waiting in coroutines.Where(o => o.waitingFor == c).ToList()) Step(waiting);
				return;
			}
			c.waitingFor = c.routine.Current;
			c.yieldedInFrame = frameCount;
			if (c.waitingFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingFor).seconds;
		}

		/// <summary>The enabled colliders of active objects, the ones that raycasts and triggers meet.</summary>
		internal static List<Collider> Colliders() {
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.GetComponents(typeof(Collider))).Cast<Collider>().Where(c => c.enabled).ToList();
		}

		static void TriggerPass() {
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			// Unity sends trigger messages only when one of the pair has a Rigidbody; this pass
			// needs just a trigger collider and an overlap.
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
						now.Add((colliders[i], colliders[j]));
			foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1 && pair.Item2) Touch(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Touch((Collider, Collider) pair, string message) {
			pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}
	}
}
