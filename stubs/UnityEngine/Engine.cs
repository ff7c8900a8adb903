// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, input, screen, application and log.
// The example drives it: it builds a scene, sets the input and calls Engine.Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const int framesPerSecond = 60;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		/// <summary>
		/// One frame as Unity runs it: Start once, physics, Update, coroutines, then OnGUI.
		/// </summary>
		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (Rigidbody body in Components<Rigidbody>()) body.Move();
			SendToAll("Update");
			foreach ((MonoBehaviour owner, IEnumerator routine) coroutine in coroutines.ToList())
			{
				if (coroutine.routine.Current is WaitForSeconds wait && --wait.frames > 0) continue;
				if (coroutine.owner.gameObject.destroyed || !Resume(coroutine.routine)) coroutines.Remove(coroutine);
			}
			GUI.BeginFrame();
			SendToAll("OnGUI");
			Input.Clear();
			objects.RemoveAll(o => o.destroyed);
		}

		/// <summary>
		/// Unloads the scene: every object is destroyed and its coroutines stop.
		/// </summary>
		public static void Clear()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			coroutines.Clear();
		}

		public static List<T> Components<T>() => objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();

		public static void SendToAll(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>()) Send(behaviour, message, args);
		}

		/// <summary>
		/// Calls a message by name, public or private, as Unity does; what it throws is printed on one line.
		/// </summary>
		internal static object Send(MonoBehaviour target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || target.gameObject.destroyed) return null;
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine != null && Resume(routine)) coroutines.Add((owner, routine));
		}

		static bool Resume(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
		}

		static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);
	}

	public class WaitForSeconds
	{
		internal int frames;

		public WaitForSeconds(float seconds)
		{
			frames = (int)Math.Round(seconds * Engine.framesPerSecond);
		}
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// Input for one frame; Engine.Frame clears it after OnGUI.
	/// </summary>
	public static class Input
	{
		/// <summary>
		/// A device lying still, face up.
		/// </summary>
		static readonly Vector3 rest = new Vector3(0, 0, -1);
		public static Vector3 acceleration = rest;
		public static Vector3? tap;
		public static string inputString = "";
		public static string keyDown;

		public static bool GetKeyDown(string name) => keyDown == name;
		public static bool GetKeyDown(KeyCode key) => keyDown == key.ToString().ToLowerInvariant();

		internal static void Clear()
		{
			acceleration = rest;
			tap = null;
			inputString = "";
			keyDown = null;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dicegame");

		/// <summary>
		/// What the scripts asked for, kept for the example: the level to load next (-1 for none) and whether to quit.
		/// </summary>
		public static int requestedLevel = -1;
		public static bool quitRequested;

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set => dataPath = value;
		}

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

		public static void LoadLevel(int index)
		{
			Console.WriteLine("Application.LoadLevel: " + index);
			requestedLevel = index;
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// From min up to max, max left out.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
