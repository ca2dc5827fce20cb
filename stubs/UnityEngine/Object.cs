// Stand-in for the Unity engine (UnityEngine.dll): the object model. Object, GameObject,
// Component, Behaviour and MonoBehaviour keep a live tree of objects with tags and
// components; messages, Instantiate and Destroy act on it. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// This is the runtime's default hash of the reference, so two live objects can share it,
		/// while Unity gives each live object its own instance ID.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Null to the engine: no object, a destroyed one, or a component made with new that no game object holds.</summary>
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed || (o is Component && ReferenceEquals(((Component)o).m_GameObject, null)); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }

		public override int GetHashCode() { return GetInstanceID(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			PlayerLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }

		/// <summary>
		/// allowAssets is ignored here, so any object is destroyed, whereas Unity refuses to
		/// destroy an asset unless allowAssets is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowAssets) { DestroyImmediate(obj); }

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Clone(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		static Object Clone(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject) return ((GameObject)original).CloneTree();
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject copy = c.gameObject.CloneTree();
				// Unity returns the copy of that very component, while this stub returns the first
				// component of its type on the copied object, which is a different one when the
				// object holds two or more of that type.
				return copy.GetComponent(c.GetType());
			}
			Object o = (Object)original.MemberwiseClone();
			o.name = original.name + "(Clone)";
			return o;
		}

		/// <summary>
		/// Asked for the GameObject type, this finds nothing, since GetComponent looks only at
		/// components, whereas Unity's FindObjectOfType can return a game object.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				else foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_KeepOnLoad;
		internal bool m_IsPrefab;
		Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			s_All.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf || m_IsPrefab) return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Unity 4's old name for activeSelf / SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) PropagateActive(now);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in m_Transform.Children()) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		internal void PropagateActive(bool now)
		{
			if (PlayerLoop.Loading) return;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (now) { mb.EnsureAwake(); if (mb.enabled) mb.CallMessage("OnEnable"); }
				else if (mb.m_Awoken && mb.enabled) { mb.CallMessage("OnDisable"); mb.StopAllCoroutines(); }
			}
			foreach (Transform child in m_Transform.Children())
				if (child.gameObject.m_ActiveSelf) child.gameObject.PropagateActive(now);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// A tag that is not defined simply compares false here, while Unity logs an error for it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type && !c.m_Destroyed) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return m_Components.FindAll(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		}

		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in m_Transform.Children())
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in m_Transform.Children()) child.gameObject.Collect(type, includeInactive, list);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy && !PlayerLoop.Loading)
			{
				MonoBehaviour mb = (MonoBehaviour)c;
				mb.EnsureAwake();
				if (mb.enabled) mb.CallMessage("OnEnable");
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className) ?? a.GetType("UnityEngine." + className);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.Invoke1(methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>
		/// options is only passed down the tree and never checked, because each object is sent
		/// DontRequireReceiver, so RequireReceiver logs no error when nothing receives the message,
		/// unlike Unity.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_Transform.Children()) child.gameObject.BroadcastMessage(methodName, parameter, options);
		}

		/// <summary>
		/// options is ignored here, so no error is logged when no object on the way up receives the
		/// message, unlike Unity with RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = m_Transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Finds an active object by name, or by a path "root/child/child".</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in s_All.ToArray())
				{
					if (go.m_Transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					Transform t = go.m_Transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in s_All.ToArray()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in s_All.ToArray()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_All.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject CloneTree()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyShape(map);
			copy.name = name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component src = pair.Key as Component;
				if (src == null || src is Transform) continue;
				CopyFields(src, (Component)pair.Value, map);
			}
			copy.m_ActiveSelf = false;
			copy.SetActive(m_ActiveSelf);
			return copy;
		}

		/// <summary>Makes this tree an asset: out of the scene, never found, awoken or updated; Instantiate copies it.</summary>
		/// <summary>After a scene is built: Awake and OnEnable of what is active and not yet awoken.</summary>
		internal static void WakeScene()
		{
			foreach (GameObject go in s_All.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Awoken || mb.m_Destroyed) continue;
					mb.EnsureAwake();
					if (mb.enabled && !mb.m_Destroyed) mb.CallMessage("OnEnable");
				}
			}
		}

		internal void MakePrefab()
		{
			m_IsPrefab = true;
			s_All.Remove(this);
			foreach (Transform child in m_Transform.Children()) child.gameObject.MakePrefab();
		}

		GameObject CopyShape(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.m_ActiveSelf = false;
			map[this] = copy;
			map[m_Transform] = copy.m_Transform;
			copy.m_Transform.localPosition = m_Transform.localPosition;
			copy.m_Transform.localRotation = m_Transform.localRotation;
			copy.m_Transform.localScale = m_Transform.localScale;
			foreach (Component c in m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = copy;
				copy.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in m_Transform.Children())
			{
				GameObject cc = child.gameObject.CopyShape(map);
				cc.m_ActiveSelf = child.gameObject.m_ActiveSelf;
				cc.m_Transform.SetParentRaw(copy.m_Transform);
			}
			return copy;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// Every instance field is copied here, private and non-serialized ones included,
			// except dictionaries and the names skipped below, while Unity's Instantiate copies
			// only serialized fields and leaves the rest at what the new script's initializers
			// set.
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "m_GameObject" || f.Name == "m_Awoken" || f.Name == "m_Started" || f.Name.StartsWith("<m_Run")) continue;	// a copy's scripts are new: they wake and start
					object v = f.GetValue(src);
					if (v is IDictionary) continue;	// never serialized: a copy keeps what its own initializer made
					f.SetValue(dst, Remap(v, map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Array arr = v as Array;
			if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				// a list is serialized as an array: the copy has its own, its objects remapped and its serializable items copied
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v)
					list.Add(item is Object || item == null || item is string || item is Delegate || !item.GetType().IsClass || !item.GetType().IsSerializable
						? Remap(item, map) : s_MemberwiseClone.Invoke(item, null));
				return list;
			}
			// Arrays of non-Object elements and fields holding other class instances come back as
			// the same reference, so original and copy share them, whereas Unity gives the copy
			// its own serialized copy.
			return v;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public virtual Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool CompareTag(string t) { return m_GameObject.tag == t; }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_Awoken && gameObject != null && gameObject.activeInHierarchy)
					mb.CallMessage(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		public bool useGUILayout = true;

		internal void EnsureAwake()
		{
			if (m_Awoken) return;
			m_Awoken = true;
			PlayerLoop.Register(this);
			CallMessage("Awake");
		}

		internal void CallMessage(string method) { Invoke1(method, null); }

		/// <summary>Calls a message method (no or one argument) if this script has one.</summary>
		internal bool Invoke1(string method, object arg)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), method, arg);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			object ret;
			try { ret = m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			IEnumerator routine = ret as IEnumerator;
			if (routine != null) StartCoroutine(routine);
			return true;
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

		public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return PlayerLoop.StartCoroutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, methodName); }

		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }

		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }
	}
}
