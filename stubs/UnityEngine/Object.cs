// Stand-in for the Unity 4 engine (UnityEngine): the object model. Not Unity's code; only the members
// that src/ calls, doing their work plainly. The frame itself is run by Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		/// <summary>
		/// The menu name is ignored here; in Unity it places the script under that path in the
		/// editor's Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Null and destroyed objects compare alike, as in the engine.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj) Engine.destroyQueue.Add(obj);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner.activeInHierarchy && this is MonoBehaviour && ((MonoBehaviour)this).awoken)
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo method = Engine.FindMethod(GetType(), methodName, value != null);
			if (method == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
			return StartCoroutine((System.Collections.IEnumerator)method.Invoke(this, args));
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool isActive = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy {
			get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponents(required.type).Count == 0) AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour) Engine.Wake((MonoBehaviour)component);
			return component;
		}

		internal List<Component> GetComponents(Type type) {
			return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponents(typeof(T)).FirstOrDefault();
		}

		/// <summary>This object and its children, depth first.</summary>
		internal IEnumerable<GameObject> Tree(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Tree(includeInactive)) yield return go;
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			return Tree(includeInactive).SelectMany(go => go.GetComponents(typeof(T))).Cast<T>().ToArray();
		}

		public void SetActive(bool value) {
			if (isActive == value) return;
			List<GameObject> before = Tree(false).ToList();
			isActive = value;
			if (value) {
				foreach (GameObject go in Tree(false))
					foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour)))
						Engine.Wake(mb);
			} else {
				foreach (GameObject go in before) {
					Engine.StopCoroutines(go);
					foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour)))
						if (mb.enabled && mb.awoken) Engine.Call(mb, "OnDisable", null, false);
				}
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in GetComponents(typeof(MonoBehaviour)))
					received |= Engine.Call(c, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only a whole-name match is tried here; Unity's Find also takes a slash-separated path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws for a tag
		/// missing from the tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}
}
