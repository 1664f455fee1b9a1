// A plain stand-in for the Unity engine, not Unity: only what src/ and the example (the host) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side: the loaded scene's objects, its coroutines and invokes, and the frame loop.
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static Action<string> builder;
		internal static string pendingScene;
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public string invoke; public int due; }

		public static void Load(string name)
		{
			scene.Clear();
			routines.Clear();
			pendingScene = null;
			Console.WriteLine("scene " + name);
			builder?.Invoke(name);
		}

		// Start for new behaviours, FixedUpdate, Update, due coroutines and invokes; then LoadLevel's scene.
		public static void Frame()
		{
			Send("Start");
			Send("FixedUpdate");
			Send("Update");
			// Coroutines and invokes keep running after their owner's object is deactivated,
			// whereas Unity stops them when the object is deactivated.
			foreach (Routine routine in routines.ToArray())
				if (routine.due <= frame && routines.Contains(routine))
					Step(routine);
			// The mouse phase and touches last one frame, so a held button reads as up in later
			// frames, unlike Unity, where GetMouseButton stays true until release.
			Input.mouse = null;
			Input.touches.Clear();
			if (pendingScene != null)
			{
				Load(pendingScene);
				Send("Start");
			}
			frame++;
		}

		static void Send(string method)
		{
			foreach (MonoBehaviour behaviour in scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started == (method != "Start"))
				{
					behaviour.started = true;
					behaviour.Call(method);
				}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body, string invoke = null)
		{
			Routine routine = new Routine { owner = owner, body = body, invoke = invoke };
			routines.Add(routine);
			Step(routine);
		}

		internal static void Cancel(MonoBehaviour owner, string invoke) => routines.RemoveAll(r => r.owner == owner && r.invoke == invoke);

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			// At most once a frame: a wait shorter than a frame lasts one.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = frame + Math.Max(1, wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime));
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// This gives the bare name, while Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		// This object first, then up its parents.
		public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
		/// <summary>
		/// A message that no script receives is ignored silently here; Unity by default logs an
		/// error for it.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
				behaviour.Call(method, value);
		}
		// Both find only objects active in the hierarchy.
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag no object has gives null here, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			// Setting null throws here, while Unity detaches the object to the root; the old
			// parent also keeps this child in its list, and position does not follow the parent.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Calls a method of the script by name, private ones too; an exception is logged, as Unity does.
		internal void Call(string method, params object[] args)
		{
			try
			{
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Console.WriteLine("error " + e.Message);
			}
		}

		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
		public void InvokeRepeating(string method, float time, float repeatRate) => Engine.Run(this, Repeat(method, time, repeatRate), method);
		public void CancelInvoke(string method) => Engine.Cancel(this, method);

		IEnumerator Repeat(string method, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(method);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed and unaffected by timeScale, unlike Unity, where deltaTime varies each frame and
		/// scales with timeScale.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingScene = name;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only; unlike Unity, nothing is written to disk.
		/// </summary>
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) => values.GetValueOrDefault(key) as int? ?? 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		// An object named after the file, when src/Resources/PATH.png is in the build output.
		public static T Load<T>(string path) where T : Object, new() =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip);
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; }

	// Set by the host for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static TouchPhase? mouse;
		public static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// The button argument is ignored here: every index reports the one simulated button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouse == TouchPhase.Began;
		public static bool GetMouseButton(int button) => mouse == TouchPhase.Began || mouse == TouchPhase.Moved;
		public static bool GetMouseButtonUp(int button) => mouse == TouchPhase.Ended;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.scene.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		// Orthographic: 100 screen pixels to a world unit, pixel (0, 0) on the camera's position.
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0) / 100, transform.forward);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		private Vector3 normal, point;
		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { normal = inNormal; point = inPoint; }
		public bool Raycast(Ray ray, out float enter)
		{
			float facing = Vector3.Dot(ray.direction, normal);
			enter = facing == 0 ? 0 : Vector3.Dot(point - ray.origin, normal) / facing;
			return facing != 0 && enter > 0;
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		// Each active collider is a sphere of its radius around its object; the nearest one hit wins.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider collider in Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
			{
				Vector3 toCenter = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				if (along > 0 && along < nearest && (toCenter - ray.direction * along).magnitude <= collider.radius)
				{
					nearest = along;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		private float fill = 1;
		// Kept within 0..1, starting at 1.
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Button : Component { }

	public class Slider : Component { }
}
