// Stand-in for the Unity player loop (UnityEngine): holds the scene's objects and runs a frame the
// way Unity orders one. The host (the example, or a test) builds the scene, marks prefabs as
// templates, then calls Frame for each frame and Clear to start afresh.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Scene
	{
		static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		static bool loaded;
		static double fixedTime;
		static List<GameObject> all;

		/// <summary>Empties the scene and resets time, so a new run or a test starts fresh.</summary>
		public static void Clear ()
		{
			roots.Clear ();
			all = null;
			behaviours.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			destroyQueue.Clear ();
			Physics.Clear ();
			loaded = false;
			fixedTime = 0;
			Time.now = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}

		/// <summary>A prefab: a template that Instantiate copies and that takes no part in the frame loop.</summary>
		public static GameObject MakePrefab (GameObject go)
		{
			go.template = true;
			return go;
		}

		/// <summary>
		/// Runs one frame of the given length in seconds: Start, fixed steps with physics, Update,
		/// Invoke, coroutines, then the objects destroyed in the frame.
		/// </summary>
		public static void Frame (float seconds)
		{
			if (!loaded) {
				loaded = true;
				foreach (MonoBehaviour b in behaviours.ToList ()) {
					if (b.gameObject.running) {
						Wake (b);
					}
				}
			}
			Time.frameCount++;
			Time.frameDelta = seconds * Time.timeScale;
			Time.now += Time.frameDelta;
			RunStarts ();
			while (fixedTime + Time.fixedDeltaTime <= Time.now) {
				fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Send ("FixedUpdate");
				Physics.Step (Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			RunStarts ();
			Send ("Update");
			foreach (InvokeCall call in invokes.Where (i => i.due <= Time.now).ToList ()) {
				if (call.repeatRate > 0) {
					call.due += call.repeatRate;
				} else {
					invokes.Remove (call);
				}
				Messages.Call (call.owner, call.methodName);
			}
			foreach (Coroutine c in coroutines.ToList ()) {
				c.Resume ();
			}
			foreach (Object o in destroyQueue.ToList ()) {
				Remove (o);
			}
			destroyQueue.Clear ();
		}

		static void RunStarts ()
		{
			foreach (MonoBehaviour b in behaviours.ToList ()) {
				if (!b.started && b.awoken && b.isActiveAndEnabled) {
					b.started = true;
					Messages.Send (b, "Start");
				}
			}
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour b in behaviours.ToList ()) {
				if (b.started && b.isActiveAndEnabled) {
					Messages.Send (b, message);
				}
			}
		}

		/// <summary>Every object of the scene, prefabs included; made anew after the tree changes.</summary>
		internal static List<GameObject> AllObjects ()
		{
			if (all == null) {
				all = roots.SelectMany (r => r.GetComponentsInChildren<Transform> (true)).Select (t => t.gameObject).ToList ();
			}
			return all;
		}

		internal static void Register (GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform> (true)) {
				t.gameObject.live = true;
				behaviours.AddRange (t.gameObject.components.OfType<MonoBehaviour> ());
			}
			if (root.transform.parent == null) {
				roots.Add (root);
			}
			all = null;
			if (loaded) {
				Enable (root);
			}
		}

		internal static void Added (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && c.gameObject.live) {
				behaviours.Add (b);
				if (loaded && c.gameObject.running) {
					Wake (b);
				}
			}
		}

		internal static void Reparented (GameObject go)
		{
			roots.Remove (go);
			if (go.transform.parent == null && go.live) {
				roots.Add (go);
			}
			all = null;
		}

		/// <summary>Awake once, then OnEnable, as Unity does for a script that becomes active.</summary>
		internal static void Wake (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Messages.Send (b, "Awake");
			}
			if (b.enabled && b.gameObject.running) {
				Messages.Send (b, "OnEnable");
			}
		}

		/// <summary>The object and those of its children that are active themselves.</summary>
		static List<GameObject> ActiveTree (GameObject go)
		{
			List<GameObject> tree = new List<GameObject> { go };
			for (int i = 0; i < tree.Count; i++) {
				tree.AddRange (tree [i].transform.children.Select (t => t.gameObject).Where (g => g.activeSelf));
			}
			return tree;
		}

		internal static void Enable (GameObject go)
		{
			if (!loaded || !go.running) {
				return;
			}
			foreach (GameObject g in ActiveTree (go)) {
				foreach (Component c in g.components.ToList ()) {
					Wake (c);
				}
			}
		}

		/// <summary>OnDisable for every running script below, and their coroutines end.</summary>
		internal static void Disable (GameObject go)
		{
			foreach (GameObject g in ActiveTree (go)) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
					if (b.awoken && b.enabled) {
						Messages.Send (b, "OnDisable");
					}
					b.StopAllCoroutines ();
				}
			}
		}

		static void Remove (Object o)
		{
			GameObject go = o as GameObject;
			if (go != null) {
				if (go.running) {
					Disable (go);
				}
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove (go.transform);
				}
				roots.Remove (go);
				all = null;
				foreach (Transform t in go.GetComponentsInChildren<Transform> (true)) {
					t.gameObject.live = false;
					behaviours.RemoveAll (b => b.gameObject == t.gameObject);
				}
				return;
			}
			Component c = o as Component;
			if (c != null && !(c is Transform)) {
				c.gameObject.components.Remove (c);
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					if (b.isActiveAndEnabled && b.awoken) {
						Messages.Send (b, "OnDisable");
					}
					b.StopAllCoroutines ();
					behaviours.Remove (b);
				}
			}
		}
	}
}
