// Stand-in for Unity's scene objects (UnityEngine is not served by any registry): Object,
// GameObject, Component, Transform, MonoBehaviour and BoxCollider, with only what src/ calls.
// Objects made with `new GameObject()` are in the scene; Engine plays their frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}
		public static bool operator ==(Object a, Object b) {
			if(!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals(object o) {
			return base.Equals(o);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Copies a GameObject into the scene: name, layer and active state, as an empty prefab has.
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			return copy;
		}

		public static void Destroy(Object obj) {
			if(!obj) return;
			GameObject go = obj as GameObject;
			if(go != null) {
				go.transform.parent = null;
				go.destroyAll();
				return;
			}
			Component c = (Component)obj;
			c.gameObject.components.Remove(c);
			c.destroyed = true;
			Engine.forget(c);
		}
	}

	public class GameObject : Object {
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject() : this("New Game Object") {
		}
		public GameObject(string name) : this(name, true) {
		}
		// A GameObject outside the scene, such as a prefab loaded from Resources.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.transform = new Transform();
			this.transform.gameObject = this;
			if(inScene) Engine.scene.Add(this);
		}

		public bool activeSelf {
			get { return this.active; }
		}
		public bool activeInHierarchy {
			get { return this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			this.active = value;
		}

		// Runs the constructor, then Awake; Start follows in the first frame the object is active.
		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			this.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null) {
				Engine.call(mb, "Awake");
				Engine.unstarted.Add(mb);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in this.components) {
				if(c is T) return (T)c;
			}
			return null;
		}

		// Depth first, this object first.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
			List<T> found = new List<T>();
			this.collect(found, includeInactive);
			return found.ToArray();
		}
		private void collect<T>(List<T> found, bool includeInactive) where T : Component {
			if(!includeInactive && !this.activeInHierarchy) return;
			foreach(Component c in this.components) {
				if(c is T) found.Add((T)c);
			}
			foreach(Transform child in this.transform.children) {
				child.gameObject.collect(found, includeInactive);
			}
		}

		// By name among active objects, or by path from a root object: "A/B/C".
		public static GameObject Find(string name) {
			string[] parts = name.Split('/');
			foreach(GameObject go in Engine.scene) {
				if(!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while(i > 0 && t.parent != null && t.parent.name == parts[i - 1]) {
					t = t.parent;
					i--;
				}
				if(parts.Length == 1 || (i == 0 && t.parent == null)) return go;
			}
			return null;
		}

		internal void destroyAll() {
			this.destroyed = true;
			Engine.scene.Remove(this);
			foreach(Component c in this.components) {
				c.destroyed = true;
				Engine.forget(c);
			}
			foreach(Transform child in this.transform.children) {
				child.gameObject.destroyAll();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform {
			get { return this.gameObject.transform; }
		}
		public override string name {
			get { return this.gameObject.name; }
			set { this.gameObject.name = value; }
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
			return this.gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return this.parentTransform; }
			set {
				if(this.parentTransform != null) this.parentTransform.children.Remove(this);
				this.parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}
	}

	public class BoxCollider : Component {
		public Vector3 center;
		public Vector3 size;
	}

	public class MonoBehaviour : Component {
		// Runs the iterator up to its first yield now; Engine resumes it a frame at a time.
		public void StartCoroutine(IEnumerator routine) {
			Engine.startCoroutine(this, routine);
		}
		// Starts the iterator method of that name, non-public too, with its one argument.
		public void StartCoroutine(string methodName, object value) {
			MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			this.StartCoroutine((IEnumerator)method.Invoke(this, new object[] { value }));
		}
		// Stops the coroutines made by the iterator method of that name.
		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(r => r.owner == this && r.method == methodName);
		}
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, rate = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}
		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.owner == this);
		}
		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}
}
