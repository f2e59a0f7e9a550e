// Stand-in for the Unity engine: the life cycle, messages, coroutines, scenes, and the host's part
// (Engine: register a scene builder, load a level, run a frame, set the next frame's input, edit mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host drives time: Load clears every object and runs a registered scene builder, and each
	/// Frame runs Start, then exactly one FixedUpdate with the given deltaTime, Update, coroutines,
	/// LateUpdate and queued destroys. Unity instead runs FixedUpdate on its own fixed timestep,
	/// zero or several times per frame.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<Object> mDoomed = new List<Object>();
		internal static List<Coroutine> mRoutines = new List<Coroutine>();
		internal static bool mLoading;
		static Dictionary<int, Action> mScenes = new Dictionary<int, Action>();
		static Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();
		internal static int mFrame, mLevelToLoad = -1;
		public static bool editMode, quit;

		public static void Register(int level, Action build) => mScenes[level] = build;

		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Input.mTouches.Clear();
			Screen.showCursor = true;
			editMode = quit = false;
			mLevelToLoad = -1;
		}

		static void Clear()
		{
			foreach (GameObject g in mObjects.ToArray())
				Kill(g);
			mDoomed.Clear();
			mRoutines.Clear();
		}

		public static void Load(int level)
		{
			Clear();
			Application.loadedLevel = level;
			mLoading = true;
			mScenes[level]();
			mLoading = false;
			foreach (GameObject g in mObjects.ToArray())
				if (g.transform.mParent == null && g.mActive)
					Propagate(g, true);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			mFrame++;
			foreach (Behaviour b in Live())
				if (!b.mStarted)
				{
					b.mStarted = true;
					if (Life(b, "Start") is IEnumerator e)
						((MonoBehaviour)b).StartCoroutine(e);
				}
			Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in mRoutines.ToArray())
				if (!c.done && c.frame < mFrame && Time.time >= c.wakeTime)
					c.Step();
			mRoutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			foreach (Object o in mDoomed.ToArray())
				Kill(o);
			mDoomed.Clear();
			Input.EndFrame();
			if (mLevelToLoad >= 0)
			{
				int level = mLevelToLoad;
				mLevelToLoad = -1;
				Load(level);
			}
		}

		public static void Touch(int fingerId, TouchPhase phase, float x, float y)
		{
			Input.mTouches.RemoveAll(t => t.fingerId == fingerId);
			Input.mTouches.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
		}

		public static void Key(string name) => Input.mDown.Add(name);

		public static void Mouse(float dx, float dy)
		{
			Input.mMouse = new Vector2(dx, dy);
		}

		static IEnumerable<Behaviour> Live() => mObjects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).Where(b => b.enabled && b.mAwoken).ToArray();

		static void Each(string message)
		{
			foreach (Behaviour b in Live())
				if (b.mStarted && !b.mDestroyed && b.enabled && b.gameObject.activeInHierarchy)
					Life(b, message);
		}

		static object Life(Behaviour b, string message)
		{
			if (editMode && !b.GetType().IsDefined(typeof(ExecuteInEditMode), true))
				return null;
			Call(b, message, null, out object result);
			return result;
		}

		internal static bool Call(object target, string name, object value, out object result)
		{
			result = null;
			Type type = target.GetType();
			if (!mMethods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= 1);
				mMethods[(type, name)] = m;
			}
			if (m == null)
				return false;
			try
			{
				result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			return true;
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b))
				return;
			if (!b.mAwoken)
			{
				b.mAwoken = true;
				Life(b, "Awake");
			}
			if (b.enabled && !b.mOnEnabled && !b.mDestroyed && b.gameObject.activeInHierarchy)
			{
				b.mOnEnabled = true;
				Life(b, "OnEnable");
			}
		}

		internal static void Sleep(Component c)
		{
			if (c.mOnEnabled)
			{
				c.mOnEnabled = false;
				Life((Behaviour)c, "OnDisable");
			}
		}

		internal static void Propagate(GameObject g, bool on)
		{
			if (!g.mActive)
				return;
			foreach (Component c in g.mComponents.ToArray())
			{
				if (on)
					Wake(c);
				else
				{
					Sleep(c);
					mRoutines.ForEach(r => r.done |= r.owner == c);
				}
			}
			foreach (Transform child in g.transform.mChildren.ToArray())
				Propagate(child.gameObject, on);
		}

		internal static void Kill(Object o)
		{
			if (o.mDestroyed)
				return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.mChildren.ToArray())
					Kill(child.gameObject);
				foreach (Component c in g.mComponents.ToArray())
					Kill(c);
				g.transform.mParent?.mChildren.Remove(g.transform);
				mObjects.Remove(g);
			}
			else if (o is Component c)
			{
				Sleep(c);
				if (c.mAwoken)
					Life((Behaviour)c, "OnDestroy");
				mRoutines.ForEach(r => r.done |= r.owner == c);
				c.gameObject.mComponents.Remove(c);
			}
			o.mDestroyed = true;
		}

		internal static T Copy<T>(T original, Vector3 position, Quaternion rotation, bool place) where T : Object
		{
			var map = new Dictionary<object, object>();
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Clone(source, null, map);
			// Only references to objects inside the copied hierarchy are remapped; lists, and
			// arrays holding no such references, are assigned by reference, so the clone shares
			// them with the original, whereas Unity's Instantiate gives the clone its own
			// serialized lists and arrays.
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.Name.EndsWith("k__BackingField"))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			copy.name += "(Clone)";
			if (place)
			{
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			if (!mLoading)
				Propagate(copy, true);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, mActive = source.mActive };
			Transform s = source.transform, t = g.transform;
			map[source] = g;
			map[s] = t;
			t.mParent = parent;
			parent?.mChildren.Add(t);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in source.mComponents.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.mComponents.Add(n);
				map[c] = n;
			}
			foreach (Transform child in s.mChildren)
				Clone(child.gameObject, t, map);
			return g;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value != null && map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Object[] array && array.Any(o => o != null && map.ContainsKey(o)))
			{
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy[i] = (Object)Remap(copy[i], map);
				return copy;
			}
			return value;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float wakeTime;

		internal void Step()
		{
			if (done || owner.mDestroyed || !routine.MoveNext())
			{
				done = true;
				return;
			}
			frame = Engine.mFrame;
			// Any yielded value other than WaitForSeconds, including a Coroutine from
			// StartCoroutine, just resumes the next frame, whereas Unity waits for a yielded
			// Coroutine to finish.
			wakeTime = routine.Current is WaitForSeconds w ? Time.time + w.mSeconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, A, D, Escape }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> mTouches = new List<Touch>();
		internal static HashSet<string> mDown = new HashSet<string>(), mUp = new HashSet<string>();
		internal static Vector2 mMouse;

		public static Touch[] touches => mTouches.ToArray();
		public static int touchCount => mTouches.Count;
		public static Touch GetTouch(int index) => mTouches[index];
		/// <summary>
		/// GetKey and GetKeyDown both report only names passed to Engine.Key since the last frame,
		/// because EndFrame clears them, whereas Unity's GetKey stays true while a key is held;
		/// GetKeyUp here is true in the frame after the press.
		/// </summary>
		public static bool GetKey(string name) => mDown.Contains(name);
		public static bool GetKeyDown(string name) => mDown.Contains(name);
		public static bool GetKeyUp(KeyCode key) => mUp.Contains(key.ToString().ToLowerInvariant());
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mMouse.x : axisName == "Mouse Y" ? mMouse.y : 0;

		internal static void EndFrame()
		{
			mTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < mTouches.Count; i++)
				mTouches[i] = new Touch { fingerId = mTouches[i].fingerId, phase = TouchPhase.Stationary, position = mTouches[i].position };
			mUp = mDown;
			mDown = new HashSet<string>();
			mMouse = Vector2.zero;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying => !Engine.editMode;
		public static void LoadLevel(int index) => Engine.mLevelToLoad = index;

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
