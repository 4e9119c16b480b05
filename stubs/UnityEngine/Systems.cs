// Stand-in for Unity's engine services and built-in components: time, input, prefs, screen,
// quality, physics raycasts, cameras, audio, animators, yield instructions and the rest the game
// calls. Nothing is drawn or heard; state is kept so the host can show it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time
		{
			get { return (float)now; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (float)now; }
		}

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		None,
		A,
		D,
		S,
		W,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>
	/// Set by the host for one frame; the mouse buttons stay held until released.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<string> buttonsDown = new List<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<Touch> touches = new List<Touch>();
		static bool[] held = new bool[3];
		static bool[] down = new bool[3];
		static bool[] up = new bool[3];

		public static void SetMouseButton(int button, bool pressed)
		{
			if(held[button] != pressed)
			{
				down[button] = pressed;
				up[button] = !pressed;
			}
			held[button] = pressed;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
			axes.Clear();
			touches.Clear();
			down = new bool[3];
			up = new bool[3];
		}

		public static bool anyKey
		{
			get { return keysDown.Count > 0 || buttonsDown.Count > 0 || held[0] || held[1] || held[2]; }
		}

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetMouseButton(int button)
		{
			return held[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up[button];
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}

	/// <summary>
	/// Kept in the text file FilePath, one "key TAB value" a line, written at every change.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string FilePath = "playerprefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if(values == null || loadedFrom != FilePath)
			{
				values = new Dictionary<string, string>();
				loadedFrom = FilePath;
				if(File.Exists(FilePath))
				{
					foreach(string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if(tab > 0)
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return values;
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> entry in values)
				lines.Add(entry.Key + "\t" + entry.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// Set by Quit; the host ends after the frame.
		/// </summary>
		public static bool hasQuit;

		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;

		public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
		{
			width = newWidth;
			height = newHeight;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2F, 0.2F, 0.2F, 1F);
	}

	/// <summary>
	/// Only box colliders exist: a box at its transform's position, scaled by localScale.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			bool found = false;
			foreach(GameObject obj in Engine.All())
			{
				BoxCollider box = obj.GetComponent<BoxCollider>();
				if(box == null || !obj.activeInHierarchy || obj.prefab || ((1 << obj.layer) & layerMask) == 0)
					continue;
				float distance = box.Intersect(ray);
				if(distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					found = true;
					hitInfo.point = ray.origin + ray.direction * distance;
					hitInfo.transform = obj.transform;
				}
			}
			return found;
		}
	}

	public class BoxCollider : Component
	{
		/// <summary>
		/// Distance along the ray to the box, or -1 when the ray misses it.
		/// </summary>
		internal float Intersect(Ray ray)
		{
			float near = float.MinValue;
			float far = float.MaxValue;
			for(int i = 0; i < 3; i++)
			{
				float low = transform.position[i] - transform.localScale[i] / 2F;
				float high = transform.position[i] + transform.localScale[i] / 2F;
				if(ray.direction[i] == 0F)
				{
					if(ray.origin[i] < low || ray.origin[i] > high)
						return -1;
					continue;
				}
				float t1 = (low - ray.origin[i]) / ray.direction[i];
				float t2 = (high - ray.origin[i]) / ray.direction[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far && far >= 0 ? Mathf.Max(near, 0) : -1;
		}
	}

	/// <summary>
	/// An orthographic camera: it looks along its transform's forward, its view orthographicSize
	/// high on each side of the centre, within rect of the screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public float depth;
		public bool orthographic = true;
		public float orthographicSize = 5F;
		public float nearClipPlane = 0.3F;
		public Rect rect = new Rect(0, 0, 1, 1);

		float HalfWidth()
		{
			return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = ((position.x / Screen.width - rect.x) / rect.width * 2F - 1F) * HalfWidth();
			float y = ((position.y / Screen.height - rect.y) / rect.height * 2F - 1F) * orthographicSize;
			Quaternion turn = transform.rotation;
			return new Ray(transform.position + turn * new Vector3(x, y, nearClipPlane), turn * new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			Quaternion turn = transform.rotation;
			float x = Vector3.Dot(offset, turn * new Vector3(1, 0, 0)) / HalfWidth();
			float y = Vector3.Dot(offset, turn * new Vector3(0, 1, 0)) / orthographicSize;
			return new Vector3((rect.x + (x + 1F) / 2F * rect.width) * Screen.width, (rect.y + (y + 1F) / 2F * rect.height) * Screen.height, Vector3.Dot(offset, turn * new Vector3(0, 0, 1)));
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1F;
		public AudioClip clip;

		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp01(value); }
		}

		public void Play()
		{
		}

		public void PlayDelayed(float delay)
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color GetColor(string propertyName)
		{
			Color color;
			colors.TryGetValue(propertyName, out color);
			return color;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	/// <summary>
	/// Remembers the state last played and the bools set; nothing is animated.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state = "";

		public void Play(string stateName, int layer, float normalizedTime = 0F)
		{
			state = stateName;
		}

		public void SetBool(string boolName, bool value)
		{
			bools[boolName] = value;
		}

		public bool GetBool(string boolName)
		{
			bool value;
			bools.TryGetValue(boolName, out value);
			return value;
		}
	}

	public class LODGroup : Component
	{
		public int forcedLOD = -1;

		public void ForceLOD(int index)
		{
			forcedLOD = index;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Resumes in the next frame.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone;
	}
}
