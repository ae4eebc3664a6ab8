// Stand-in for the Unity engine, which runs nowhere here and is not rebuilt: only the members that
// the scripts and the start call, with a small player loop (Engine.Step) in place of Unity's.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add (clone);
			}
			return copy;
		}

		/// <summary>
		/// This stub accepts only GameObjects, since anything else fails the cast, and it removes
		/// the object at once. Unity also destroys components and waits until the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive (false);
			Engine.scene.Remove (gameObject);
			Engine.invokes.RemoveAll (i => i.target.gameObject == gameObject);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent (typeof(Renderer)) as Renderer; } }

		public T GetComponentInParent<T> () where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent (typeof(T)) as T;
				if (found != null)
					return found;
			}
			return null;
		}

		internal void Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, null);
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Invocation { target = this, methodName = methodName, time = Time.time + time });
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			activeSelf = true;
			Engine.scene.Add (this);
		}

		public static GameObject Find (string name)
		{
			return Engine.scene.Find (g => g.activeSelf && g.name == name);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			return components.Find (c => type.IsInstanceOfType (c));
		}

		/// <summary>
		/// Turning an object on sends no OnEnable here, and children are left untouched. Unity
		/// sends OnEnable and deactivates the whole hierarchy.
		/// </summary>
		public void SetActive (bool value)
		{
			if (activeSelf && !value)
				SendMessage ("OnDisable");
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			foreach (Component component in components.ToArray ())
				component.Call (methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		Transform parentTransform;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 kept = position; parentTransform = value; position = kept; }
		}

		public void Translate (Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator * (Vector2 v, float d) { return new Vector2 (v.x * d, v.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static float Range (float min, float max) { return min + (max - min) * (float)generator.NextDouble (); }
		public static int Range (int min, int max) { return generator.Next (min, max); }
	}

	public static class Mathf
	{
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key) { int value; values.TryGetValue (key, out value); return value; }
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>
		/// The old scene is cleared at once in this stub. In Unity, LoadLevel completes in the next
		/// frame.
		/// </summary>
		public static void LoadLevel (string name)
		{
			foreach (GameObject g in Engine.scene.ToArray ())
				if (!g.kept)
					Object.Destroy (g);
			loadedLevelName = name;
		}
	}

	public class TextMesh : Component { public string text; }

	public class Renderer : Component { public Material sharedMaterial; }

	public class BoxCollider2D : Component { public Vector2 size; }

	public class Material
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Vector2 GetTextureOffset (string propertyName) { Vector2 offset; offsets.TryGetValue (propertyName, out offset); return offset; }
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	// The player loop: what Unity does each frame, in the order the scripts rely on.
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string methodName; public float time; }

		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();

		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject g in scene)
				if (g.activeSelf)
					foreach (Component c in g.components)
						if (c is MonoBehaviour)
							scripts.Add ((MonoBehaviour)c);
			foreach (MonoBehaviour script in scripts)
				if (!script.started)
				{
					script.started = true;
					script.Call ("Start");
				}
			foreach (MonoBehaviour script in scripts)
				script.Call ("FixedUpdate");
			foreach (MonoBehaviour script in scripts)
				script.Call ("Update");
			Time.time += deltaTime;
			foreach (Invocation invocation in invokes.ToArray ())
				if (invocation.time <= Time.time && invokes.Remove (invocation))
					invocation.target.Call (invocation.methodName);
		}
	}
}
