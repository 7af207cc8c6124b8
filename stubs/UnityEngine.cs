// Stands in for the Unity engine, which is not rebuilt: only what src/ calls and the host (example/) needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public Vector2 normalized { get { Vector3 v = this; v.Normalize (); return new Vector2 (v.x, v.y); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public void Normalize ()
		{
			float length = MathF.Sqrt (x * x + y * y + z * z);
			this = length > 1E-05f ? this * (1 / length) : new Vector3 ();
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion (q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion identity => N.Quaternion.Identity;
		// Unity's order, z then x then y, is roll, pitch and yaw.
		public static Quaternion Euler (Vector3 euler) => N.Quaternion.CreateFromYawPitchRoll (euler.y * Deg2Rad, euler.x * Deg2Rad, euler.z * Deg2Rad);
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp (a, b, Math.Clamp (t, 0, 1));
		internal const float Deg2Rad = MathF.PI / 180;
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		// About an axis in the object's own space.
		public void Rotate (Vector3 axis, float angle) => rotation = (N.Quaternion)rotation * N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (new N.Vector3 (axis.x, axis.y, axis.z)), angle * Quaternion.Deg2Rad);
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Atan2 (float y, float x) => MathF.Atan2 (y, x);
		public static float Abs (float f) => MathF.Abs (f);
		public static float Min (float a, float b) => MathF.Min (a, b);
		public static float Max (float a, float b) => MathF.Max (a, b);
	}

	public static class Input
	{
		// Set by the host.
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		/// <summary>
		/// An axis never set gives 0 here; Unity throws for an axis that is not set up in its input
		/// settings.
		/// </summary>
		public static float GetAxisRaw (string axisName) => axes.GetValueOrDefault (axisName);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color grey => new Color (0.5f, 0.5f, 0.5f, 1);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public void SetColor (string name, Color color) => colors[name] = color;
		public Color GetColor (string name) => colors.GetValueOrDefault (name);
	}

	public class Object
	{
		bool destroyed;
		public static implicit operator bool (Object obj) => obj != null && !obj.destroyed;
		/// <summary>
		/// Marks the object and removes it at once, while Unity delays destruction to the end of
		/// the frame. A Component is only marked and stays in its GameObject's list, whereas Unity
		/// removes it.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			Engine.objects.Remove (obj as GameObject);
		}
		public static T FindObjectOfType<T> () where T : Object => Engine.objects.SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		/// <summary>
		/// Only a GameObject can be copied here; Unity also takes a component and copies its whole
		/// GameObject.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject, copy = new GameObject { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.components.AddRange (source.components.Select (c => c.CopyTo (copy)));
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		public GameObject () { Engine.objects.Add (this); }
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		/// <summary>
		/// A tag that no object has gives null, as in Unity, but any string is accepted here, where
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component { }
	public class SpriteRenderer : Component { public Color color = new Color (1, 1, 1, 1); }
	public class TrailRenderer : Component { public Material material = new Material (); }
	public class ParticleSystem : Component { public Color startColor; }
	public class AudioSource : Component { public float volume = 1; }

	// The host's part: the live objects, and a frame that calls each new MonoBehaviour's Start, then each Update.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour behaviour in live.Where (b => !b.started).ToList ()) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live.Where (b => b.gameObject))
				Call (behaviour, "Update");
		}
		static void Call (MonoBehaviour behaviour, string method) => behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (behaviour, null);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
