// A plain stand-in for the Unity engine's old 4.x API, not Unity itself: only the members that the
// game's scripts call, the reads a host needs under Unity's own names, and Engine, the host's side.
// Objects, components, messages, one frame of the engine's loop and a scene load work for real in
// the simplest way. There is no physics, rendering or sound: collisions, triggers, mouse clicks and
// button presses come from the host. Positions are not passed down a transform's children, and
// Rotate adds its angles to eulerAngles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// Takes the object and its children out of the scene at once.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go && GameObject.scene.Remove(go))
				foreach (var child in go.transform.children.ToList())
					Destroy(child.gameObject);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		// Calls the method of that name, public or private, on each component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToList())
				Call(component, methodName, value);
		}

		internal static void Call(Component component, string methodName, object value = null)
		{
			var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 eulerAngles { get; set; }
		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; } = new Material();
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color { get; set; } = new Color(1, 1, 1);
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
	}

	public class Texture : Object { }
	public class GUISkin : Object { }
	public class Collider : Component { }
	public class ParticleEmitter : Behaviour { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Matrix4x4
	{
		internal Vector3 scale;
		public static Matrix4x4 Scale(Vector3 vector) => new Matrix4x4 { scale = vector };
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Input
	{
		internal static int buttonDown = -1;
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) => button == buttonDown;
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }
		public static bool quitRequested { get; private set; }

		// Empties the scene, then the host's sceneLoader builds scene index.
		public static void LoadLevel(int index)
		{
			GameObject.scene.Clear();
			loadedLevel = index;
			Engine.sceneLoader?.Invoke(index);
		}
		public static void Quit() => quitRequested = true;
	}

	public static class GUI
	{
		// What DrawTexture drew in the last frame, with the colour it was drawn in.
		public static readonly List<(Rect position, Texture image, Color color)> drawn = new List<(Rect, Texture, Color)>();
		public static GUISkin skin { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.Scale(new Vector3(1, 1, 1));
		public static Color color { get; set; } = new Color(1, 1, 1);
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, color));

		// True when the left button went down in this frame with the mouse inside position.
		public static bool Button(Rect position, string text)
		{
			float x = Input.mousePosition.x / matrix.scale.x, y = (Screen.height - Input.mousePosition.y) / matrix.scale.y;
			return Input.GetMouseButtonDown(0) && x >= position.x && x < position.x + position.width
				&& y >= position.y && y < position.y + position.height;
		}
	}

	// The host's side: it plays frames and builds each scene that Application.LoadLevel asks for.
	public static class Engine
	{
		public static Action<int> sceneLoader;

		// One frame: Start once on each active behaviour before its first Update, then Update on all,
		// then OnGUI on all. mouseButton is down for this frame alone.
		public static void Frame(float deltaTime, int mouseButton = -1)
		{
			Time.deltaTime = deltaTime;
			Input.buttonDown = mouseButton;
			GUI.drawn.Clear();
			Each("Start", afterStart: false);
			Each("Update", afterStart: true);
			Each("OnGUI", afterStart: true);
			Input.buttonDown = -1;
		}

		static void Each(string methodName, bool afterStart)
		{
			foreach (var behaviour in GameObject.scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
				if (behaviour.started == afterStart && behaviour.enabled && behaviour.gameObject.activeSelf && GameObject.scene.Contains(behaviour.gameObject))
				{
					behaviour.started = true;
					GameObject.Call(behaviour, methodName);
				}
		}
	}
}
