// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform and
// Behaviour, with Instantiate copying a whole tree as Unity does. Not Unity's code: written from
// what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// No == is defined, so a destroyed object still differs from null here, whereas Unity's Object
	/// compares equal to null once it has been destroyed.
	/// </summary>
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			return Copier.Copy (Source (original), null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Copier.Copy (Source (original), t => { t.position = position; t.rotation = rotation; });
		}

		static GameObject Source (Object original)
		{
			// Only a GameObject can be copied here, and anything else throws; Unity also
			// instantiates a component by cloning its GameObject and returning the copy's
			// component.
			GameObject source = original as GameObject;
			if (source == null) {
				throw new ArgumentException ("The Object you want to instantiate is null or not a GameObject.");
			}
			return source;
		}

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy (Object obj)
		{
			if (obj != null) {
				Scene.destroyQueue.Add (obj);
			}
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool template;
		internal bool live;
		bool active = true;

		/// <summary>
		/// Any string is kept here, while Unity throws when a tag not defined in the project is
		/// set. FindGameObjectsWithTag likewise gives an empty array for such a tag, where Unity
		/// throws.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name) : this (name, true)
		{
			Scene.Register (this);
		}

		/// <summary>An object not yet in the scene: Instantiate registers the copied tree whole.</summary>
		internal GameObject (string name, bool unregistered)
		{
			this.name = name;
			transform = new Transform ();
			transform.Attach (this);
			components.Add (transform);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				Transform parent = transform.parent;
				return active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		internal bool running { get { return live && !Root.template && activeInHierarchy; } }

		GameObject Root {
			get {
				Transform t = transform;
				while (t.parent != null) {
					t = t.parent;
				}
				return t.gameObject;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			bool wasRunning = running;
			active = value;
			if (wasRunning && !running) {
				Scene.Disable (this);
			} else if (!wasRunning && running) {
				Scene.Enable (this);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			T c = (T)AddComponent (typeof (T));
			Scene.Added (c);
			return c;
		}

		internal Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.Attach (this);
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> (bool includeInactive)
		{
			return GetComponentsInChildren<T> (includeInactive).FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentInChildren<T> (false);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> found = new List<T> ();
			Collect (found, includeInactive);
			return found.ToArray ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return GetComponentsInChildren<T> (false);
		}

		void Collect<T> (List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			found.AddRange (components.OfType<T> ());
			foreach (Transform child in transform.children) {
				child.gameObject.Collect (found, includeInactive);
			}
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default (T);
		}

		public void SendMessage (string methodName)
		{
			bool found = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				found |= Messages.Send (b, methodName);
			}
			if (!found) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>The first active object with the tag, or null.</summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Scene.AllObjects ().Where (g => g.tag == tag && g.running).ToArray ();
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal virtual void Attach (GameObject go)
		{
			owner = go;
			name = go.name;
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public new string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return owner.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }

		/// <summary>
		/// Copies the component's state onto its copy: for the engine's own components every field
		/// below Component but fixed ones, arrays and dictionaries copied too.
		/// </summary>
		internal virtual void CopyTo (Component copy, Func<object, object> remap)
		{
			CopyFields (copy, remap, typeof (Component), BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Copies the fields declared below the stop type that are visible as asked, fixed ones left out.</summary>
		internal void CopyFields (Component copy, Func<object, object> remap, Type stop, BindingFlags visibility)
		{
			for (Type t = GetType (); t != stop; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (visibility | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					if (!f.IsInitOnly) {
						f.SetValue (copy, Copier.CopyValue (f.GetValue (this), remap));
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && gameObject.running && b.awoken) {
					Messages.Send (b, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.running; } }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		internal Transform parentTransform;

		/// <summary>
		/// These are fields rather than Unity's properties, so a member such as localPosition.x can
		/// be set in place here, which does not compile against Unity.
		/// </summary>
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value, true); }
		}

		public int childCount { get { return children.Count; } }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			Scene.Reparented (gameObject);
			// Only the world position and rotation are kept; Unity also adjusts localScale so the
			// world scale stays, which this stub leaves unchanged.
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		public void SetParent (Transform newParent)
		{
			SetParent (newParent, true);
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint (point);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void Rotate (Vector3 eulers)
		{
			Rotate (eulers.x, eulers.y, eulers.z);
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			Transform t = (Transform)copy;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
		}
	}

	/// <summary>
	/// Instantiate: copies a GameObject tree, its components and their serialized (public) fields,
	/// and points references into the tree at the copies.
	/// </summary>
	static class Copier
	{
		internal static GameObject Copy (GameObject source, Action<Transform> place)
		{
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject root = CopyTree (source, null, map);
			root.name = source.name + "(Clone)";
			Func<object, object> remap = o => o != null && map.ContainsKey (o) ? map [o] : o;
			foreach (KeyValuePair<object, object> pair in map.ToList ()) {
				Component from = pair.Key as Component;
				if (from != null) {
					from.CopyTo ((Component)pair.Value, remap);
				}
			}
			if (place != null) {
				place (root.transform);
			}
			Scene.Register (root);
			return root;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name, true);
			copy.tag = source.tag;
			copy.SetActive (source.activeSelf);
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components.Skip (1)) {
				map [c] = copy.AddComponent (c.GetType ());
			}
			if (parent != null) {
				parent.children.Add (copy.transform);
				copy.transform.parentTransform = parent;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		internal static object CopyValue (object value, Func<object, object> remap)
		{
			Array array = value as Array;
			if (array != null) {
				Array clone = (Array)array.Clone ();
				for (int i = 0; i < clone.Length; i++) {
					clone.SetValue (remap (clone.GetValue (i)), i);
				}
				return clone;
			}
			Dictionary<string, object> dictionary = value as Dictionary<string, object>;
			if (dictionary != null) {
				return new Dictionary<string, object> (dictionary);
			}
			// Any other reference, such as a List or a plain class instance, is shared with the
			// original unless it maps into the copied tree, while Unity gives the clone its own
			// copy of serialized lists and classes.
			return remap (value);
		}
	}
}
