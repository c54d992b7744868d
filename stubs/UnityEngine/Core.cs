// Stand-in for the Unity engine: the objects and components that src/ uses, and the host's part
// (Engine) that runs a scene built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool(Object o) => o is not null;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>()
			.Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		// Unity sends its messages (Awake, Start, Update...) and invoked methods by name, private ones too.
		internal void Send(string message) => GetType()
			.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.calls.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.calls.RemoveAll(c => c.target == this && c.method == methodName);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type componentType)
		{
			foreach (var required in componentType.GetCustomAttributes<RequireComponent>(true).Where(r => !components.Any(r.type.IsInstanceOfType)))
			{
				AddComponent(required.type);
			}
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			// As Unity's serializer leaves them, a new component's public lists are empty, not null.
			foreach (var list in componentType.GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
			{
				list.SetValue(component, list.GetValue(component) ?? Activator.CreateInstance(list.FieldType));
			}
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
				SetActive(activeSelf);
			}
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
			{
				Engine.Wake(this);
			}
			else
			{
				Engine.Sleep(this);
			}
		}
	}

	public class Transform : Component
	{
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		// Positions and rotations are world ones: a parent does not carry its children.
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			(parent = p)?.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			// CreateWorld's forward is right-handed (-z) and Unity's +z, so it is given the reverse direction.
			var q = System.Numerics.Quaternion.CreateFromRotationMatrix(System.Numerics.Matrix4x4.CreateWorld(default,
				new System.Numerics.Vector3(position.x - worldPosition.x, position.y - worldPosition.y, position.z - worldPosition.z),
				new System.Numerics.Vector3(worldUp.x, worldUp.y, worldUp.z)));
			rotation = new Quaternion(q.X, q.Y, q.Z, q.W);
		}
	}

	// Steps frames of game time and sends the scripts their messages, as the Unity player does.
	public static class Engine
	{
		internal class Call { public MonoBehaviour target; public string method; public float due, rate; }

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> calls = new List<Call>();
		internal static float time;
		const float Frame = 0.02f;

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += Frame)
			{
				Time.deltaTime = Frame * Time.timeScale;
				time += Time.deltaTime;
				foreach (var b in behaviours.ToArray().Where(b => b.live && b.enabled))
				{
					if (!b.started)
					{
						b.started = true;
						b.Send("Start");
					}
					b.Send("Update");
				}
				foreach (var call in calls.ToArray().Where(c => c.due <= time && calls.Contains(c)))
				{
					call.due += call.rate;
					if (call.rate <= 0)
					{
						calls.Remove(call);
					}
					call.target.Send(call.method);
				}
			}
		}

		// As the editor's scene view does.
		public static void DrawGizmos()
		{
			foreach (var b in behaviours.Where(b => b.live).ToArray())
			{
				b.Send("OnDrawGizmos");
			}
		}

		// Unloads the scene and starts time, the main camera and PlayerPrefs afresh.
		public static void Clear()
		{
			Disable(behaviours);
			behaviours.Clear();
			calls.Clear();
			time = 0;
			Time.timeScale = 1;
			Camera.main = null;
			Screen.sleepTimeout = 0;
			PlayerPrefs.ints.Clear();
		}

		// Awake once, then OnEnable, on an object that became active and on its active children.
		internal static void Wake(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awake)
				{
					b.awake = true;
					b.Send("Awake");
				}
				if (!b.live && b.enabled)
				{
					b.live = true;
					b.Send("OnEnable");
				}
			}
			foreach (var child in go.transform.children.ToArray().Where(c => c.gameObject.activeSelf))
			{
				Wake(child.gameObject);
			}
		}

		internal static void Sleep(GameObject go) => Disable(go.transform.GetComponentsInChildren<MonoBehaviour>());

		static void Disable(IEnumerable<MonoBehaviour> list)
		{
			foreach (var b in list.Where(b => b.live).ToArray())
			{
				b.live = false;
				b.Send("OnDisable");
			}
		}
	}
}
