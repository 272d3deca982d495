// Stands in for the Unity engine (not run here): the loaded scene and the player loop that steps it,
// sending Unity's messages by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		/// <summary>The host starts each scene with this: the last scene's objects are destroyed, time and input start afresh.</summary>
		public static void NewScene()
		{
			foreach (var g in objects)
				g.destroyed = true;
			objects.Clear();
			destroying.Clear();
			routines.Clear();
			Animator.pending.Clear();
			Physics2D.contacts.Clear();
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Input.Reset();
		}

		/// <summary>One frame of 1/60 s, in Unity's order.</summary>
		public static void Step()
		{
			Time.realtimeSinceStartup += 1 / 60f;
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Starts();
			if (Time.deltaTime > 0) {
				Each("FixedUpdate");
				Physics2D.Simulate(Time.deltaTime);
			}
			Starts();
			Each("Update");
			foreach (var r in routines.Where(r => Time.time >= r.due).ToList()) {
				routines.Remove(r);
				if (r.owner)
					Resume(r.owner, r.routine);
			}
			Animator.Tick();
			foreach (var b in Scripts())
				if (b.Live && b.started && b.GetComponent<Camera>() is Camera c && c.enabled)
					Send(b, "OnPostRender");
			Each("OnGUI");
			foreach (var g in destroying.SelectMany(g => g.Subtree()).ToList()) {
				g.destroyed = true;
				objects.Remove(g);
			}
			destroying.Clear();
			Input.NextFrame();
		}

		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);
		static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Start, once, before a behaviour's first FixedUpdate or Update: objects made during physics start before this frame's Update.</summary>
		static void Starts()
		{
			foreach (var b in Scripts())
				if (b.Live && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
		}

		static void Each(string message)
		{
			foreach (var b in Scripts())
				if (b.Live && b.started)
					Send(b, message);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled)
				Send(b, "OnEnable");
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (Guard(routine.MoveNext))
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		/// <summary>Calls a MonoBehaviour's method of that name, private or public, if it has one.</summary>
		internal static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour))
				return;
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Guard(() => {
					m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
					return true;
				});
		}

		/// <summary>As Unity does, an exception in a script is printed and the frame goes on.</summary>
		static bool Guard(Func<bool> call)
		{
			try {
				return call();
			} catch (Exception e) {
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e));
				return false;
			}
		}
	}
}
