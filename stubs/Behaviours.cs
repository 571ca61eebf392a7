// Stand-in for Unity's MonoBehaviour (UnityEngine): messages found by name, coroutines, Invoke,
// and Time and Debug. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!gameObject.running) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine (this, routine);
			Scene.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			IEnumerator routine = Messages.Call (this, methodName) as IEnumerator;
			Coroutine c = routine == null ? null : StartCoroutine (routine);
			if (c != null) {
				c.methodName = methodName;
			}
			return c;
		}

		public void StopCoroutine (Coroutine routine)
		{
			if (routine != null) {
				routine.Stop ();
			}
		}

		public void StopCoroutine (IEnumerator routine)
		{
			StopWhere (c => c.routine == routine);
		}

		public void StopCoroutine (string methodName)
		{
			StopWhere (c => c.methodName == methodName);
		}

		public void StopAllCoroutines ()
		{
			StopWhere (c => true);
		}

		void StopWhere (Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in Scene.coroutines.Where (c => c.owner == this && match (c)).ToList ()) {
				c.Stop ();
			}
		}

		/// <summary>Calls the method by name after time seconds of scaled time.</summary>
		public void Invoke (string methodName, float time)
		{
			Scene.invokes.Add (new InvokeCall { owner = this, methodName = methodName, due = Time.now + time, repeatRate = -1f });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Scene.invokes.Add (new InvokeCall { owner = this, methodName = methodName, due = Time.now + time, repeatRate = repeatRate });
		}

		public void CancelInvoke ()
		{
			Scene.invokes.RemoveAll (i => i.owner == this);
		}

		public void CancelInvoke (string methodName)
		{
			Scene.invokes.RemoveAll (i => i.owner == this && i.methodName == methodName);
		}

		/// <summary>Unity copies a script's serialized state: its enabled flag and public fields.</summary>
		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			((Behaviour)copy).isEnabled = isEnabled;
			CopyFields (copy, remap, typeof (MonoBehaviour), BindingFlags.Public);
		}
	}

	class InvokeCall
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal double due;
		internal float repeatRate;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitUntil
	{
		internal readonly Func<bool> predicate;

		public WaitUntil (Func<bool> predicate)
		{
			this.predicate = predicate;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal string methodName;
		internal bool done;
		double resumeAt;
		Func<bool> until;
		int steppedFrame = -1;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Stop ()
		{
			done = true;
			Scene.coroutines.Remove (this);
		}

		/// <summary>Runs on when what it waits for has come: a frame, scaled seconds, or a condition.</summary>
		internal void Resume ()
		{
			if (done || steppedFrame == Time.frameCount || Time.now < resumeAt) {
				return;
			}
			if (until != null && !until ()) {
				return;
			}
			Step ();
		}

		internal void Step ()
		{
			steppedFrame = Time.frameCount;
			until = null;
			resumeAt = 0;
			bool more;
			try {
				more = routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			}
			if (!more) {
				Stop ();
				return;
			}
			// Only WaitForSeconds and WaitUntil change when the routine resumes; any other yielded
			// value, a Coroutine included, resumes it on a later frame, unlike Unity, where
			// yielding a Coroutine waits until that coroutine has finished.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			WaitUntil condition = routine.Current as WaitUntil;
			if (wait != null) {
				resumeAt = Time.now + wait.seconds;
			} else if (condition != null) {
				until = condition.predicate;
			}
		}
	}

	/// <summary>Finds a script's message by name on its class and base classes, private ones too.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo> ();

		static MethodInfo Find (Type type, string name)
		{
			MethodInfo m;
			if (!cache.TryGetValue ((type, name), out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				}
				cache [(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls the message if the script has it; an exception is logged and the frame goes on.</summary>
		internal static bool Send (MonoBehaviour b, string name, object argument = null)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null) {
				return false;
			}
			Invoke (b, m, argument);
			return true;
		}

		internal static object Call (MonoBehaviour b, string name)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null) {
				Debug.LogError ("Trying to Invoke method: " + b.GetType ().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Invoke (b, m, null);
		}

		static object Invoke (MonoBehaviour b, MethodInfo m, object argument)
		{
			try {
				return m.Invoke (b, m.GetParameters ().Length == 1 ? new object[] { argument } : null);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
				return null;
			}
		}
	}

	public static class Time
	{
		internal static float frameDelta;
		internal static bool inFixedStep;
		internal static double now;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
	}

	/// <summary>Writes to standard error, so the example's screen on standard output stays readable.</summary>
	public static class Debug
	{
		/// <summary>Set by a host that wants no log lines (the tests).</summary>
		public static bool quiet;

		public static void Log (object message)
		{
			if (!quiet) {
				Console.Error.WriteLine (message);
			}
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}

		public static void LogException (Exception exception)
		{
			Console.Error.WriteLine (exception.GetType ().Name + ": " + exception.Message + "\n" + exception.StackTrace);
		}
	}
}
