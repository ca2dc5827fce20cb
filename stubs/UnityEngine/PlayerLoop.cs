// Stand-in for the Unity engine (UnityEngine.dll): the player loop that Unity runs and
// a host calls here. A frame: advance the clock, Start what is new, Update, run the
// coroutines and Invokes that are due in time order, LateUpdate, then destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>True while a scene's objects are being built: nothing is awoken until it is whole.</summary>
		internal static bool Loading;

		/// <summary>Seconds of game time that one frame lasts.</summary>
		public static float FrameTime = 1f / 30f;

		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		/// <summary>Coroutines that other threads (timers) started: they begin on the player loop's thread, next frame.</summary>
		static readonly List<Coroutine> s_FromOtherThreads = new List<Coroutine>();
		static System.Threading.Thread s_LoopThread;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		/// <summary>Called by a scene loader: the scene's objects before their first frame.</summary>
		internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

		/// <summary>Ends the player as a quit does (each object is destroyed: OnDisable, OnDestroy), then forgets every object for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;	// a script a static still holds is gone too
			}
			GameObject.s_All.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			lock (s_FromOtherThreads) s_FromOtherThreads.Clear();
			s_LoopThread = System.Threading.Thread.CurrentThread;
			s_Invokes.Clear();
			s_Destroys.Clear();
			Time.Reset();
			Application.Reset();
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Runs one frame of the game.</summary>
		public static void RunFrame()
		{
			s_LoopThread = System.Threading.Thread.CurrentThread;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || !Live(mb) || !mb.enabled) continue;
				mb.m_Started = true;
				mb.CallMessage("Start");
			}
			// A frame here calls no FixedUpdate or OnGUI, both of which Unity also calls.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Live(mb) && mb.enabled) mb.CallMessage("Update");
			RunTimed();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Live(mb) && mb.enabled) mb.CallMessage("LateUpdate");
			RunDestroys();
			Application.LoadPendingLevel();
		}

		/// <summary>Runs frames until the condition holds; false if it did not within the seconds given (wall clock).
		/// A frame that waits on the network sleeps a little, as a paced player loop does.</summary>
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			while (watch.Elapsed.TotalSeconds < seconds)
			{
				if (done()) return true;
				RunFrame();
				if (WWW.Pending > 0) System.Threading.Thread.Sleep(2);
			}
			return done();
		}

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

		static void RunTimed()
		{
			lock (s_FromOtherThreads)
			{
				s_Coroutines.AddRange(s_FromOtherThreads);
				s_FromOtherThreads.Clear();
			}
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) { s_Coroutines.Remove(c); continue; }
				if (!Live(c.m_Owner)) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
				if (c.Waiting()) continue;
				Step(c);
			}
			s_Invokes.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.due > Time.time) break;
				if (e.target.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (e.repeat > 0f) e.due += e.repeat; else s_Invokes.Remove(e);
				if (!Live(e.target)) continue;
				e.target.CallMessage(e.method);
			}
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.m_Done = true; s_Coroutines.Remove(c); return; }
			c.SetWait(c.m_Routine.Current);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine(owner, routine, name);
			if (routine == null) { c.m_Done = true; return c; }
			if (s_LoopThread != null && System.Threading.Thread.CurrentThread != s_LoopThread)
			{
				lock (s_FromOtherThreads) s_FromOtherThreads.Add(c);
				return c;
			}
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && (name == null || c.m_Name == name)) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && c.m_Routine == routine) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
		}

		internal static void ScheduleDestroy(Object obj, float at) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
				go.transform.SetParentRaw(null);
				go.m_Destroyed = true;
				GameObject.s_All.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) { DestroyComponent(comp); comp.gameObject.m_Components.Remove(comp); return; }
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.CallMessage("OnDisable");
				if (mb.m_Awoken) mb.CallMessage("OnDestroy");
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		/// <summary>The script method that a message names: public or not, with no argument or with one that fits.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
					{
						if (found == null || ps.Length == 1) found = m;
					}
				}
			}
			s_Methods[key] = found;
			return found;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 is reported here, while Unity reports fractional progress as the operation
		/// runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_Name;
		internal bool m_Done;
		float m_WaitUntil;
		object m_WaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_Name = name;
		}

		/// <summary>
		/// WaitForEndOfFrame and WaitForFixedUpdate set no wait here, so the coroutine resumes at
		/// the next frame's coroutine step between Update and LateUpdate, whereas Unity resumes
		/// WaitForEndOfFrame at the end of the same frame after rendering and WaitForFixedUpdate
		/// after FixedUpdate.
		/// </summary>
		internal void SetWait(object y)
		{
			m_WaitFor = null;
			m_WaitUntil = 0f;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) m_WaitUntil = Time.time + w.m_Seconds;
			else if (y is Coroutine || y is WWW || y is AsyncOperation) m_WaitFor = y;
			else if (y is IEnumerator) m_WaitFor = PlayerLoop.StartCoroutine(m_Owner, (IEnumerator)y, null);
		}

		internal bool Waiting()
		{
			if (m_WaitUntil > Time.time) return true;
			if (m_WaitFor is Coroutine) return !((Coroutine)m_WaitFor).m_Done;
			if (m_WaitFor is WWW) return !((WWW)m_WaitFor).isDone;
			if (m_WaitFor is AsyncOperation) return !((AsyncOperation)m_WaitFor).isDone;
			return false;
		}
	}
}
