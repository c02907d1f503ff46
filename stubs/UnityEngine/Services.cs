// Stand-in for Unity's PlayerPrefs, Debug, WWW and Camera, and for the parts that need a sound
// device, a renderer or a GPU (AudioSource, AudioClip, GUI, Texture, Texture2D, Font, MeshFilter,
// ParticleSystem, BoxCollider): those keep their state and do nothing else.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Kept in playerprefs.txt in the current folder, one "key<TAB>kind<TAB>value" a line, read at
	// start, so what the game saves lasts from run to run.
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";
		static readonly Dictionary<string, string> values = Read();

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> read = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (string[] parts in File.ReadAllLines(FileName).Select(line => line.Split('\t')).Where(parts => parts.Length == 3))
					read[parts[0] + "\t" + parts[1]] = parts[2];
			return read;
		}

		static string Get(string key, string kind, string defaultValue)
		{
			string value;
			return values.TryGetValue(key + "\t" + kind, out value) ? value : defaultValue;
		}

		static void Set(string key, string kind, string value)
		{
			foreach (string other in new[] { "int", "float", "string" })
				values.Remove(key + "\t" + other);
			values[key + "\t" + kind] = value;
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(Get(key, "int", defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { return float.Parse(Get(key, "float", defaultValue.ToString("R", CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string", defaultValue); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }

		public static void Save()
		{
			File.WriteAllLines(FileName, values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// A real HTTP GET through System.Net.Http, which honours the http_proxy setting. A failed request
	// or a reply other than 2xx sets error.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		string body;
		string failure;

		public WWW(string url)
		{
			request = client.GetAsync(url);
		}

		// A frame lasts a 60th of a second of real time while the request is out, so the reply
		// comes in game time as it would on a device.
		public bool isDone { get { return ((IAsyncResult)request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1.0 / 60.0)); } }
		public string text { get { Finish(); return body; } }
		public string error { get { Finish(); return failure; } }

		void Finish()
		{
			if (body != null || failure != null)
				return;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					failure = ((int)response.StatusCode).ToString() + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				body = "";
				failure = e.Message;
			}
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		// The active camera tagged "MainCamera".
		public static Camera main
		{
			get { return Engine.LiveObjects().Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null); }
		}

		// A plain orthographic projection onto the screen.
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3((local.x / halfWidth + 1f) / 2f * Screen.width, (local.y / orthographicSize + 1f) / 2f * Screen.height, local.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Font : Object
	{
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
	}

	public class MeshFilter : Component
	{
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class BoxCollider : Component
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type required) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class HideInInspector : Attribute
	{
	}
}
