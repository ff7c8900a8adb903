// Stand-in for the Unity engine (UnityEngine): game objects and the components that the scripts use.
// It draws nothing and plays no sound; it prints what would be heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static void Destroy(Object obj)
		{
			// Destroying anything other than a GameObject does nothing in this stub; Unity also
			// destroys components and other objects.
			if (obj is GameObject gameObject) gameObject.destroyed = true;
		}
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Font : Object { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;
		public Camera camera => GetComponent(typeof(Camera)) as Camera;

		/// <summary>
		/// A behaviour gets Awake at once, as when Unity adds it.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.Send(behaviour, "Awake");
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
		public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, Engine.Send(this, methodName) as System.Collections.IEnumerator);
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public Vector3 right { get; private set; } = new Vector3(1, 0, 0);
		public Vector3 up { get; private set; } = Vector3.up;
		public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

		public Transform parent
		{
			get => parentTransform;
			// The child is not taken off its old parent's list, and a null parent throws. Unity
			// detaches the transform on null.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);

		/// <summary>
		/// Turns the object by angle degrees around an axis given in world space.
		/// </summary>
		public void Rotate(Vector3 axis, float angle)
		{
			// Unity's Rotate with an axis and angle turns in local space by default; this stub
			// always uses world space.
			right = Turn(right, axis, angle);
			up = Turn(up, axis, angle);
			forward = Turn(forward, axis, angle);
		}

		static Vector3 Turn(Vector3 v, Vector3 axis, float angle)
		{
			Vector3 k = axis * (1 / axis.magnitude);
			float radians = angle * MathF.PI / 180, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
			Vector3 kv = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			return v * cos + kv * sin + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
		}
	}

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
		public Texture GetTexture(string propertyName) => textures.GetValueOrDefault(propertyName);
	}

	public class Renderer : Component
	{
		public Material material { get; } = new Material();
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine(gameObject.name + " plays " + clip.name);
	}

	public class Camera : Component
	{
		public float aspect => (float)Screen.width / Screen.height;
	}

	public class GUIText : Component
	{
		public string text { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class GUITexture : Component
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}
}
