// Stand-in for the Unity engine (not Unity's code): the object model the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		static bool Dead(Object o) => o is null || o.destroyed;

		/// <summary>False for null and, as in the engine, for an object that has been destroyed.</summary>
		public static implicit operator bool(Object o) => !Dead(o);

		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Carried out at the end of the frame, with the object's children.</summary>
		public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

		/// <summary>Copies a prefab or scene object, with its components and children, into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool keep;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) { }

		/// <summary>Prefab templates are built outside the scene.</summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name, true) { tag = tag, layer = layer };
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			copy.transform.position = parent is null ? transform.position : parent.position + transform.localPosition;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				copy.Attach(c.Clone());
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		/// <summary>A copy of the inspector values, for Instantiate.</summary>
		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Engine.FindMethod(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.Run(this, (IEnumerator)method.Invoke(this, args), methodName);
		}

		/// <summary>Stops the coroutines this behaviour started by that name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == methodName))
			{
				c.done = true;
			}
		}

		/// <summary>Stops every coroutine this behaviour started.</summary>
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this))
			{
				c.done = true;
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>A child's position is its parent's plus its own offset; parents' rotation and scale are left out.</summary>
		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform is null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform root => parentTransform is null ? this : parentTransform.root;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public int GetChildCount() => childCount;

		public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);

		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;

		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		object wait;
		int frame;
		double since;

		/// <summary>Runs to the next yield; an exception is written out and ends the coroutine.</summary>
		internal void Advance()
		{
			try
			{
				done = !routine.MoveNext();
				wait = routine.Current;
				frame = Engine.Frame;
				since = Engine.time;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				done = true;
			}
		}

		/// <summary>Never in the frame it yielded; seconds are scaled time; a coroutine waits for the one it yielded.</summary>
		internal bool Ready => Engine.Frame > frame && (wait is WaitForSeconds w
			? Engine.time + 1e-6 >= since + w.seconds
			: !(wait is Coroutine c) || c.done);
	}
}
