// Stand-in for the Unity engine, not rebuilt: nothing is drawn, each visible change is a console line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static void Destroy(Object obj)
		{
			// The object leaves the scene at once, unlike in Unity, which delays destruction until
			// after the current Update loop.
			Engine.scene.Remove(obj as GameObject);
			Debug.Log(obj.name + " destroyed");
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public bool activeSelf = true;
		List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}
		public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value)
		{
			if (activeSelf != value) Debug.Log(name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
		/// <summary>
		/// Inactive objects are returned too, unlike Unity, which returns only active ones and
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(obj => obj.tag == tag).ToArray();
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components)
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// When no component has the method, nothing happens, whereas Unity's SendMessage
				// by default logs an error.
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		// The stand-in keeps no hierarchy: an object is its own only child.
		public T GetComponentInChildren<T>() => GetComponent<T>();
	}

	public class Transform : Component { public Quaternion rotation; public Vector3 eulerAngles => rotation.eulerAngles; }
	public class RectTransform : Transform { }
	public class Camera : Component { }
	public class Collider : Component { }
	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public record struct Vector3(float x, float y, float z);
	// Nothing is drawn, so a rotation keeps the three angles it is made from.
	public record struct Quaternion(Vector3 eulerAngles)
	{
		public static Quaternion Euler(float x, float y, float z) => new(new(x, y, z));
	}
	public record struct Color(float r, float g, float b)
	{
		public static Color red => new(1, 0, 0);
	}
	public record WaitForSeconds(float seconds);
	public class AsyncOperation { public bool isDone; }
	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode keyDown;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application
	{
		public static bool isPlaying = true;
		public static void Quit()
		{
			Debug.Log("quit");
			isPlaying = false;
		}
		public static void OpenURL(string url) => Debug.Log("URL opened: " + url);
		public static AsyncOperation LoadLevelAsync(int index)
		{
			Debug.Log("scene " + index + " loading");
			// The operation never becomes done and no scene changes, unlike in Unity, where the
			// level loads.
			return new AsyncOperation();
		}
	}

	// Its ints live in a file in the working folder, so they outlive a run.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> Load() => File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new();
		public static int GetInt(string key) => Load().GetValueOrDefault(key);
		public static void SetInt(string key, int value)
		{
			var prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// Each call goes to the platform that was made active: here only Play Games can be.
	public static class Social
	{
		public static GooglePlayGames.PlayGamesPlatform Active;
		public static GooglePlayGames.PlayGamesPlatform localUser => Active;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}

	// The engine's own part: the scene, and the frame loop on its own clock.
	public static class Engine
	{
		static float time;
		public static List<GameObject> scene = new();
		static List<(IEnumerator routine, float wake)> waiting = new();
		public static void NewScene()
		{
			scene.Clear();
			waiting.Clear();
		}
		public static void Begin()
		{
			foreach (var obj in scene.ToArray()) obj.SendMessage("Awake");
			foreach (var obj in scene.ToArray()) obj.SendMessage("Start");
		}
		public static void Frame()
		{
			time += 0.125f;
			foreach (var obj in scene.ToArray()) if (obj.activeSelf) obj.SendMessage("Update");
			foreach (var coroutine in waiting.ToArray().Where(coroutine => time >= coroutine.wake))
			{
				waiting.Remove(coroutine);
				Run(coroutine.routine);
			}
			Input.keyDown = KeyCode.None;
		}
		public static void Wait(float seconds)
		{
			for (float end = time + seconds; time < end;) Frame();
		}
		public static void Run(IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// value is kept as given, so damage 80 stores 80, while Unity's Slider clamps it to
	/// minValue..maxValue, which is 0 to 1 by default.
	/// </summary>
	public class Slider : Component { public float value; public RectTransform fillRect; }

	public class Text : Component
	{
		public string text { get; set { field = value; Debug.Log(name + " text: " + value); } }
	}

	public class Image : Component
	{
		public Color color { get; set { if (field != value) Debug.Log(name + " colour: " + value); field = value; } }
	}
}
