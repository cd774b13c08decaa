// A stand-in for the Unity engine, not the engine: only the members the scripts call, plus the
// host's part (Engine.Frame, Input.axes and keysDown, Application.levels). It is no physics engine
// and no renderer: velocity does not move a body, and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	public class Text { }
}

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static Vector2 left => new(-1, 0);
		public static Vector2 right => new(1, 0);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * MathF.PI / 360, s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new(r.x, r.y, r.z);
		}
	}

	public record struct Color32(byte r, byte g, byte b, byte a);

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new() { value = value };
	}

	public enum KeyCode { S, W, UpArrow, DownArrow }

	public record WaitForSeconds(float seconds);

	public class Object
	{
		public string name;
		internal bool destroyed, kept;

		public static implicit operator bool(Object o) => o is { destroyed: false };

		/// <summary>
		/// Destruction takes effect at once, mid-frame, whereas Unity delays it until after the
		/// current frame's update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			var gameObject = (GameObject)o;
			Engine.objects.Remove(gameObject);
			gameObject.components.ForEach(c => c.destroyed = true);
			foreach (var child in Engine.objects.Where(g => g.transform.parent == gameObject.transform).ToArray())
				Destroy(child);
		}

		public static void DontDestroyOnLoad(Object o) => o.kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		public int layer;
		public readonly Transform transform;

		public GameObject(string name = null)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		// Awake runs as the component is added, as Unity does for AddComponent.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// A message no behaviour handles is dropped silently here; Unity's SendMessage by default
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				if (!destroyed && behaviour) behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t; t = t.parent)
				if (t.GetComponent<T>() is T found) return found;
			return default;
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		Quaternion rotation => parent ? parent.rotation * localRotation : localRotation;

		public Vector3 position
		{
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}

		public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Component
	{
		public Vector2 size = new(1, 1);
	}

	public class SpriteRenderer : Component
	{
		public Color32 color;
		public int sortingOrder;
	}

	public class Camera : Component
	{
		public float orthographicSize;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { behaviour = this, name = methodName, at = Engine.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.behaviour == this && t.name == methodName);

		public bool IsInvoking(string methodName) => Engine.timers.Exists(t => t.behaviour == this && t.name == methodName);

		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
	}

	public static class Physics2D
	{
		// A collider on a layer in the mask whose box the circle touches.
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Engine.objects.Where(g => (layerMask >> g.layer & 1) != 0).SelectMany(g => g.components.OfType<Collider2D>()).FirstOrDefault(c =>
			{
				// Every collider is an axis-aligned box of its size at its transform's position,
				// ignoring rotation and scale, unlike Unity's real collider shapes.
				Vector2 centre = c.transform.position;
				float dx = MathF.Max(MathF.Abs(point.x - centre.x) - c.size.x / 2, 0);
				float dy = MathF.Max(MathF.Abs(point.y - centre.y) - c.size.y / 2, 0);
				return dx * dx + dy * dy <= radius * radius;
			});
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		public static HashSet<KeyCode> keysDown = new();

		/// <summary>
		/// Returns the value as set, with none of the smoothing Unity can apply to GetAxis.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Application
	{
		public static List<Action> levels = new();
		public static int loadedLevel;
		public static bool quit;

		// An index with no builder loads nothing, as Unity only logs an error.
		public static void LoadLevel(int index)
		{
			if (index >= levels.Count) return;
			foreach (var g in Engine.objects.Where(g => !g.kept).ToArray()) Object.Destroy(g);
			loadedLevel = index;
			// The builder runs within the call, so the level exists on return; Unity loads it at a
			// later frame.
			levels[index]();
		}

		public static void Quit() => quit = true;
	}

	// The engine's own loop, which the scripts never call: the host runs it frame by frame.
	public static class Engine
	{
		public static float time;
		internal static List<GameObject> objects = new();
		internal static List<Timer> timers = new();

		internal class Timer
		{
			public MonoBehaviour behaviour;
			public string name;
			public float at, rate;
			public IEnumerator routine;
		}

		internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
		{
			// Only WaitForSeconds yields are handled; Unity also accepts null, which resumes the
			// next frame, and this cast does not.
			if (routine.MoveNext())
				timers.Add(new Timer { behaviour = behaviour, at = time + ((WaitForSeconds)routine.Current).seconds, routine = routine });
		}

		static void Each(string methodName, bool started = true)
		{
			foreach (var b in objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()))
				if (b && b.started == started)
				{
					b.started = true;
					b.Call(methodName);
				}
		}

		public static void Frame(float deltaTime)
		{
			Each("Start", false);
			// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
			// depending on the fixed timestep.
			Each("FixedUpdate");
			time += deltaTime;
			for (Timer t; (t = timers.Where(x => x.at <= time).MinBy(x => x.at)) != null;)
			{
				if (t.rate > 0 && t.behaviour) t.at += t.rate;
				else timers.Remove(t);
				if (!t.behaviour) continue;
				if (t.routine == null) t.behaviour.Call(t.name);
				else Step(t.behaviour, t.routine);
			}
			Each("Update");
			Input.keysDown.Clear();
		}
	}
}
