// Stand-in for the Unity engine: the members that the game's scripts call, plus Engine, which does
// the player loop's part for a host. It follows the engine's rules as the scripts rely on them and
// draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Clones a GameObject into the scene, with a new component of each of its types.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.components)
				clone.AddComponent(component.GetType());
			return clone;
		}

		/// <summary>
		/// The stand-in loads no other scene, so every object stays.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{

		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private readonly bool inScene;

		public GameObject(string name) : this(name, true)
		{

		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			if (inScene)
				scene.Add(this);
		}

		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (activeSelf)
				Awake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			foreach (Component component in components.ToArray())
				if (activeSelf)
					Awake(component);
		}

		public static GameObject Find(string name)
		{
			return scene.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
				Engine.Message(component, methodName);
		}

		private void Awake(Component component)
		{
			if (!inScene || component.awoken)
				return;

			component.awoken = true;
			Engine.Message(component, "Awake");
		}

		internal void Frame()
		{
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (!activeSelf || behaviour == null || !behaviour.enabled)
					continue;

				if (!behaviour.started)
				{
					behaviour.started = true;
					Engine.Message(behaviour, "Start");
				}
				Engine.Message(behaviour, "Update");
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public sealed class Transform : Component
	{

	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeSelf; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, methodName, time, () => Engine.Message(this, methodName));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(timer => timer.owner == this && timer.name == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;

			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Engine.Later(this, null, wait == null ? 0f : wait.seconds, () => StartCoroutine(routine));
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{

	}

	/// <summary>
	/// Plays for a clip length that the scene sets.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		public float length;
		private float end;

		public bool isPlaying { get { return Time.unscaledTime < end; } }

		public void Play()
		{
			end = Time.unscaledTime + length;
		}

		public void Stop()
		{
			end = 0f;
		}
	}

	public static class Time
	{
		public static float unscaledTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Set by the host, as the device's connection would.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; }
	}

	/// <summary>
	/// Keeps its values in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A prefab: a GameObject outside the scene that holds the component type of that name.
		/// </summary>
		public static Object Load(string path)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic)
				.SelectMany(assembly => assembly.GetTypes())
				.First(candidate => candidate.Name == path && typeof(Component).IsAssignableFrom(candidate));
			GameObject prefab = new GameObject(path, false);
			prefab.AddComponent(type);
			return prefab;
		}
	}

	/// <summary>
	/// The player loop, for the host: each frame advances the time, starts and updates the enabled
	/// behaviours of active GameObjects, then runs the invokes and coroutines that are due.
	/// </summary>
	public static class Engine
	{
		public const float FRAME = 0.1f;
		internal static readonly List<(MonoBehaviour owner, string name, float due, Action run)> timers =
			new List<(MonoBehaviour owner, string name, float due, Action run)>();

		public static void Run(float seconds)
		{
			for (float time = FRAME; time < seconds + FRAME / 2f; time += FRAME)
				Frame();
		}

		public static void Frame()
		{
			Time.unscaledTime += FRAME;
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				gameObject.Frame();

			// A timer cancelled earlier in this frame is no longer in the list and does not run.
			foreach (var timer in timers.ToArray())
				if (timer.due <= Time.unscaledTime && timers.Remove(timer))
					timer.run();
		}

		internal static void Later(MonoBehaviour owner, string name, float delay, Action run)
		{
			timers.Add((owner, name, Time.unscaledTime + delay, run));
		}

		/// <summary>
		/// Calls a method found by name, private ones declared in base classes included.
		/// </summary>
		internal static void Message(object target, string methodName)
		{
			const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, FLAGS, null, Type.EmptyTypes, null);
				if (method == null)
					continue;

				method.Invoke(target, null);
				return;
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public sealed class UnityEvent
	{
		private UnityAction listeners;

		public void AddListener(UnityAction call)
		{
			listeners += call;
		}

		public void Invoke()
		{
			if (listeners != null)
				listeners();
		}
	}
}

namespace UnityEngine.UI
{
	public sealed class Button : MonoBehaviour
	{
		public bool interactable = true;
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();

		/// <summary>
		/// The player's click: it reaches only an interactable button that is on screen.
		/// </summary>
		public void Click()
		{
			if (interactable && isActiveAndEnabled)
				onClick.Invoke();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public sealed class PointerEventData
	{

	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
