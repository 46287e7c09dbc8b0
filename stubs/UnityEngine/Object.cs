// Stand-in for the game engine (UnityEngine): objects, components and the messages the engine sends
// them. Not the engine; only what the game's scripts call, for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool isDestroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False once destroyed.</summary>
		public static implicit operator bool(Object o) { return (object)o != null && !o.isDestroyed; }

		/// <summary>Destroys the object with its children now; live scripts get OnDisable.</summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null || go.isDestroyed) return;
			Kill(go);
			Engine.Refresh(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			Engine.objects.RemoveAll(o => o.isDestroyed);
		}

		static void Kill(GameObject go) {
			go.isDestroyed = true;
			foreach (Component c in go.components) c.isDestroyed = true;
			foreach (Transform t in go.transform.children) Kill(t.gameObject);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		/// <summary>The components of that type on active objects, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy) found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result[i] = found[i];
			return result;
		}

		/// <summary>Copies a prefab (a GameObject or one of its components) with its components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				Behaviour b = clone as Behaviour;
				if (b != null) b.awake = b.live = b.started = false;
				copy.components.Add(clone);
			}
			copy.SetActive(source.activeSelf);
			return part != null ? copy.components[source.components.IndexOf(part)] : copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept, inScene = true;

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return inScene && !isDestroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>Calls the named method on every script of this object, enabled or not.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}

		/// <summary>The first active object with that name.</summary>
		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Position and rotation about z, kept relative to the parent.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		float localAngle;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Rotate(localPosition, parentTransform.rotation.angle); }
			set { localPosition = parentTransform == null ? value : Rotate(value - parentTransform.position, -parentTransform.rotation.angle); }
		}

		public Quaternion rotation {
			get { return new Quaternion(parentTransform == null ? localAngle : parentTransform.rotation.angle + localAngle); }
			set { localAngle = parentTransform == null ? value.angle : value.angle - parentTransform.rotation.angle; }
		}

		public Vector3 right { get { return Rotate(new Vector3(1, 0, 0), rotation.angle); } }
		public Vector3 up { get { return Rotate(new Vector3(0, 1, 0), rotation.angle); } }

		public Transform FindChild(string name) { return children.Find(t => t.name == name); }

		static Vector3 Rotate(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awake, live, started;

		/// <summary>Turning a live script off calls its OnDisable, turning it on its OnEnable.</summary>
		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; Engine.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) {
			Engine.timers.Add(new Engine.Timer(this, null, methodName, time));
		}

		/// <summary>Runs the routine to its first yield now, and on in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(new Engine.Timer(this, routine, null, 0));
		}
	}
}
