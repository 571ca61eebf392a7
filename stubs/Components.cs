// Stand-in for Unity's data components and services (UnityEngine): camera, light, renderers,
// materials, animator, audio, assets, input, PlayerPrefs and the application. No rendering or
// sound: values are kept so the host can show them. Not Unity's code: written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		Material () { }

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault (g => g.GetComponent<Camera> () != null);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2f); } }

		/// <summary>A plain perspective projection; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float depth = Math.Abs (p.z) < 1e-4f ? 1e-4f : p.z;
			return new Vector3 (Screen.width / 2f + p.x / depth * Focal, Screen.height / 2f + p.y / depth * Focal, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 p = new Vector3 ((position.x - Screen.width / 2f) * position.z / Focal, (position.y - Screen.height / 2f) * position.z / Focal, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		public bool enabled = true;
		bool instanced;

		/// <summary>As in Unity, reading materials gives this renderer its own copies.</summary>
		public Material[] materials {
			get {
				if (!instanced) {
					sharedMaterials = sharedMaterials.Select (m => m == null ? null : new Material (m)).ToArray ();
					instanced = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}

		public Material material {
			get { return materials.FirstOrDefault (); }
			set { materials [0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class ParticleSystem : Component
	{
		public int emitted;

		public void Emit (int count)
		{
			emitted += count;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetTrigger (string name) { parameters [name] = true; }

		public bool GetBool (string name)
		{
			object value;
			return parameters.TryGetValue (name, out value) && (bool)value;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>The last clip played, kept so the host can tell what was heard.</summary>
		public AudioClip lastClip { get; private set; }

		public void Play () { isPlaying = true; lastClip = clip; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip oneShot) { lastClip = oneShot; }
	}

	public static class Resources
	{
		/// <summary>A blank placeholder named as asked: the game's art and sound are not here.</summary>
		public static T Load<T> (string path) where T : Object
		{
			T asset = (T)Activator.CreateInstance (typeof (T), true);
			asset.name = path;
			return asset;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, D, J, K, Q, T, W }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>No touch screen or keyboard is attached.</summary>
	public static class Input
	{
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch (int index)
		{
			throw new ArgumentException ("Index out of bounds.");
		}

		public static bool GetKey (KeyCode key) { return false; }
		public static bool GetKeyDown (KeyCode key) { return false; }
		public static bool GetKeyUp (KeyCode key) { return false; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>There is one scene; a load is recorded.</summary>
		public static string loadedLevelName = "Main";

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Kept in a small file, as on a phone, so values last between runs: the file named by the
	/// PLAYERPREFS_FILE variable, or PlayerPrefs.txt in the user's local application data.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty (path) ? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt") : path;
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath)) {
						foreach (string line in File.ReadAllLines (FilePath)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0) {
								values [line.Substring (0, tab)] = line.Substring (tab + 1);
							}
						}
					}
				}
				return values;
			}
		}

		static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (FilePath)));
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}

		public static int GetInt (string key)
		{
			string s;
			int v;
			return Values.TryGetValue (key, out s) && s.StartsWith ("i:") && int.TryParse (s.Substring (2), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static float GetFloat (string key)
		{
			string s;
			float v;
			return Values.TryGetValue (key, out s) && s.StartsWith ("f:") && float.TryParse (s.Substring (2), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = "i:" + value.ToString (CultureInfo.InvariantCulture);
			Save ();
		}

		public static void SetFloat (string key, float value)
		{
			Values [key] = "f:" + value.ToString ("R", CultureInfo.InvariantCulture);
			Save ();
		}

		/// <summary>Empties the values and their file.</summary>
		public static void DeleteAll ()
		{
			values = new Dictionary<string, string> ();
			Save ();
		}
	}
}
