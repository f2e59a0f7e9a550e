// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Game objects register with Engine when constructed, and destroyed objects compare equal to
	/// null and convert to false, as in Unity.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool mDestroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.mDestroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object o)
		{
			if (!Engine.mDoomed.Contains(o))
				Engine.mDoomed.Add(o);
		}

		public static void DestroyImmediate(Object o) => Engine.Kill(o);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Copy(original, position, rotation, true);
		public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, default, default, false);

		public static T[] FindObjectsOfType<T>() => Engine.mObjects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<T>()).ToArray();
		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			mComponents.Add(transform);
			Engine.mObjects.Add(this);
		}

		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			if (was && !value)
				Engine.Propagate(this, false);
			mActive = value;
			if (!was && activeInHierarchy)
				Engine.Propagate(this, true);
		}

		/// <summary>
		/// The name must match exactly, whereas Unity's GameObject.Find also accepts a
		/// slash-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.mObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			mComponents.Add(c);
			if (activeInHierarchy && !Engine.mLoading)
				Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => mComponents.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>
		/// The object's own component is returned even when the object is inactive, whereas Unity's
		/// GetComponentInChildren only returns components found on active game objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			foreach (Transform child in transform.mChildren)
				if (c == null && child.gameObject.activeInHierarchy)
					c = child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Send(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Components receive the message whatever the object's activity, whereas Unity sends no
		/// messages to inactive objects; the receiving method is the first one with that name and
		/// at most one parameter.
		/// </summary>
		bool Send(string methodName, object value)
		{
			bool got = false;
			foreach (var c in mComponents.ToArray())
				if (c is MonoBehaviour && !c.mDestroyed)
					got |= Engine.Call(c, methodName, value, out _);
			return got;
		}

		bool Broadcast(string methodName, object value)
		{
			bool got = Send(methodName, value);
			foreach (Transform child in transform.mChildren.ToArray())
				if (child.gameObject.activeInHierarchy)
					got |= child.gameObject.Broadcast(methodName, value);
			return got;
		}
	}

	public class Component : Object
	{
		internal bool mAwoken, mStarted, mOnEnabled;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				mEnabled = value;
				if (mAwoken && gameObject.activeInHierarchy)
				{
					if (value)
						Engine.Wake(this);
					else
						Engine.Sleep(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.mRoutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines() => Engine.mRoutines.ForEach(c => c.done |= c.owner == this);
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			// World position and rotation are kept across the reparent but local scale is not
			// adjusted, whereas Unity's parent setter also tries to keep the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				mParent?.mChildren.Remove(this);
				mParent = value;
				value?.mChildren.Add(this);
				position = p;
				rotation = r;
				if (was != gameObject.activeInHierarchy && !Engine.mLoading)
					Engine.Propagate(gameObject, !was);
			}
		}

		public Transform root => mParent == null ? this : mParent.root;
		public int childCount => mChildren.Count;
		public Transform GetChild(int index) => mChildren[index];

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return mParent == null ? p : mParent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((mParent == null ? point : mParent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}
}
