// Stand-in for the Unity engine (namespace UnityEngine): the objects, components, maths, time,
// input, saved settings, sound and plain physics that the game's scripts call, so that they run
// without Unity. Nothing is drawn, heard or simulated: sounds, ads and addresses print a line, and
// the example program hands in contacts, keys and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>
		/// A new object belongs to the scene being built.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Finds an active object of the loaded scene by name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return SceneManager.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		/// <summary>
		/// Calls the method, public or not, on each script of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			{
				behaviour.Call(methodName, value);
			}
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public override string ToString()
		{
			return gameObject.name + " (" + GetType().Name + ")";
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Repeating
		{
			public string method;
			public float next, rate;
		}

		readonly List<Repeating> repeating = new List<Repeating>();
		readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeating.Add(new Repeating { method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			repeating.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			repeating.RemoveAll(r => r.method == methodName);
		}

		/// <summary>
		/// Runs the routine up to its first yield; each later frame resumes it once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		/// <summary>
		/// Runs the invokes that are due by Time.time and steps the coroutines of an active object.
		/// </summary>
		internal void Tick()
		{
			foreach (Repeating r in repeating.ToArray())
			{
				while (repeating.Contains(r) && r.next <= Time.time)
				{
					r.next += r.rate;
					Call(r.method);
				}
			}
			if (gameObject.activeSelf)
			{
				foreach (IEnumerator routine in coroutines.ToArray())
				{
					if (!routine.MoveNext())
					{
						coroutines.Remove(routine);
					}
				}
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		/// <summary>
		/// Turns about the object's own axes, z first, then x, then y, as Unity's Euler angles do.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.AngleAxis(yAngle, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(xAngle, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(zAngle, new Vector3(0, 0, 1));
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}

	/// <summary>
	/// Left-handed as in Unity: +x right, +y up, +z forward.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }

		public float magnitude { get { return numerics.Length(); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.numerics + b.numerics); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.numerics - b.numerics); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.numerics); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.numerics * d); }

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	/// <summary>
	/// Angles in degrees; a * b turns by b first, then by a.
	/// </summary>
	public struct Quaternion
	{
		N.Quaternion value;

		Quaternion(N.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.numerics), angle * MathF.PI / 180));
		}

		/// <summary>
		/// The turn that points +z along forward with +y kept up; a zero vector gives no turn.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude == 0)
			{
				return identity;
			}
			N.Vector3 f = N.Vector3.Normalize(forward.numerics);
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			N.Vector3 u = N.Vector3.Cross(f, r);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(N.Quaternion.Inverse(rotation.value));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.value * b.value); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return new Vector3(N.Vector3.Transform(point.numerics, rotation.value)); }

		public override string ToString()
		{
			return FormattableString.Invariant($"({value.X:0.###}, {value.Y:0.###}, {value.Z:0.###}, {value.W:0.###})");
		}
	}

	public static class Time
	{
		/// <summary>
		/// One frame of the stand-in lasts 1/60 s before timeScale.
		/// </summary>
		public const float frameStep = 1f / 60;
		public static float timeScale = 1;
		public static float time;
		public static float deltaTime { get { return frameStep * timeScale; } }
	}

	public static class Application
	{
		/// <summary>
		/// Set by Quit: the example ends once it is asked.
		/// </summary>
		public static bool quitRequested;

		public static string loadedLevelName { get { return SceneManager.loadedScene; } }
		public static int loadedLevel { get { return SceneManager.buildOrder.IndexOf(SceneManager.loadedScene); } }

		public static void LoadLevel(string name)
		{
			SceneManager.LoadScene(name);
		}

		public static void LoadLevel(int index)
		{
			SceneManager.LoadScene(SceneManager.buildOrder[index]);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("Quit asked");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>
	/// Saved settings, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum KeyCode
	{
		Escape,
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		/// <summary>
		/// The keys that the example holds down this frame.
		/// </summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal")
			{
				return 0;
			}
			return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// A box of size around its object's position, along the world's axes.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Collision
	{
		public readonly Collider collider;

		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box of an active object that the ray meets within maxDistance; a box that
		/// holds the origin is passed over.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			N.Vector3 from = origin.numerics, along = N.Vector3.Normalize(direction.numerics);
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in SceneManager.objects.Where(o => o.activeSelf))
			{
				foreach (BoxCollider box in o.GetComponents<BoxCollider>())
				{
					N.Vector3 min = o.transform.position.numerics - box.size.numerics / 2, max = min + box.size.numerics;
					if (N.Vector3.Clamp(from, min, max) == from)
					{
						continue;
					}
					float enter = 0, leave = float.MaxValue;
					for (int axis = 0; axis < 3; axis++)
					{
						float t1 = (min[axis] - from[axis]) / along[axis], t2 = (max[axis] - from[axis]) / along[axis];
						if (float.IsNaN(t1) || float.IsNaN(t2))
						{
							continue;
						}
						enter = Math.Max(enter, Math.Min(t1, t2));
						leave = Math.Min(leave, Math.Max(t1, t2));
					}
					if (enter <= leave && enter <= nearest)
					{
						nearest = enter;
						hitInfo = new RaycastHit { collider = box, point = new Vector3(from + along * enter) };
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// Keeps the destination; no path is found and nothing walks.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	/// <summary>
	/// An asset of the game: art and sound are blank placeholders with a name.
	/// </summary>
	public class Object
	{
		public string name;

		public Object(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) : base(name)
		{
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) : base(name)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("Sound: " + clip);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public struct Color
	{
		public float r, g, b;

		public static Color red { get { return new Color { r = 1 }; } }
		public static Color yellow { get { return new Color { r = 1, g = 1 }; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
