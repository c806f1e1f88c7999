// Stand-in for the Unity engine: the player loop that a host drives. It builds levels, sends the
// messages by name, runs coroutines, invokes, triggers and the GUI pass, and destroys objects at the
// end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		private static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		private static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool building;
		private static int levelToLoad = -1;

		private class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		/// <summary>Exceptions thrown by the game's messages; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>The level last loaded.</summary>
		public static int LoadedLevel { get; private set; }

		#region Host side

		/// <summary>Clears every object and all static engine state, for a new start.</summary>
		public static void Reset()
		{
			Objects.Clear(); levels.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); Errors.Clear();
			building = false; levelToLoad = -1; QuitRequested = false;
			Time.Reset(); Input.Reset(); GUI.Reset(); Resources.Reset(); Audio.Played.Clear(); Physics.Reset();
			RenderSettings.skybox = null;
			Social.Active = null;
		}

		/// <summary>Registers the code that builds level n, as its scene file would.</summary>
		public static void RegisterLevel(int n, Action build) { levels[n] = build; }

		internal static void RequestLoad(int n) { levelToLoad = n; }
		internal static bool IsLoading { get { return levelToLoad >= 0 || building; } }

		/// <summary>Destroys what is not kept on load and builds level n; Awake and OnEnable wait until it is built.</summary>
		public static void LoadLevel(int n)
		{
			levelToLoad = -1;
			foreach (var go in Objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			building = true;
			try { levels[n](); }
			finally { building = false; }
			LoadedLevel = n;
			foreach (var go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) Awaken(c);
			// As in Unity, what Awake destroyed during the load is gone before the first Update.
			DestroyDue();
		}

		/// <summary>Takes a built object out of the scene: it gets no messages and serves as a prefab to Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (var t in go.transform.Subtree())
			{
				t.gameObject.inScene = false;
				Objects.Remove(t.gameObject);
			}
			return go;
		}

		/// <summary>A tap at a GUI point (y from the top), given in the next GUI pass.</summary>
		public static void Tap(Vector2 guiPoint) { GUI.QueueTap(guiPoint); }
		/// <summary>What the last GUI pass drew, in order.</summary>
		public static IList<DrawnElement> Drawn { get { return GUI.drawn; } }
		/// <summary>The engine's mouse raycast hit this object: OnMouseDown, then OnMouseUp unless that made it inactive (inactive objects get no messages).</summary>
		public static void Click(GameObject go)
		{
			// Both messages are sent in this one call, so OnMouseUp follows OnMouseDown at once in
			// this stub; in Unity, OnMouseUp comes only when the mouse button is released, which
			// can be frames later.
			foreach (var message in new[] { "OnMouseDown", "OnMouseUp" })
				if (go.activeInHierarchy) SendToObject(go, message);
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			if (Time.deltaTime > 0)
			{
				// In this stub, FixedUpdate runs exactly once in each frame that advances time,
				// with no fixed timestep, and it also reaches behaviours that have not had Start
				// yet. Unity runs FixedUpdate zero or more times per frame at its fixed timestep,
				// and calls Start before a behaviour's first FixedUpdate.
				foreach (var b in LiveBehaviours()) Call(b, "FixedUpdate");
				Physics.Step();
			}
			var live = LiveBehaviours();
			foreach (var b in live)
				if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
			foreach (var b in live)
				if (b.started) Call(b, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (var b in LiveBehaviours()) if (b.started) Call(b, "LateUpdate");
			GUI.BeginPass();
			// In this stub, each live behaviour gets one OnGUI call per frame; Unity calls OnGUI
			// at least twice a frame, for the layout and repaint events, and once more for each
			// input event.
			foreach (var b in LiveBehaviours()) { GUI.BeginScript(); Call(b, "OnGUI"); }
			GUI.EndPass();
			RunCoroutines(true);
			DestroyDue();
			Input.EndFrame();
			if (levelToLoad >= 0) LoadLevel(levelToLoad);
		}

		private static void DestroyDue()
		{
			foreach (var pair in toDestroy.ToArray())
				if (pair.Value <= Time.time) { toDestroy.Remove(pair); DestroyNow(pair.Key); }
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		private static bool IsLive(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

		private static void Call(MonoBehaviour b, string message)
		{
			if (IsLive(b)) Send(b, message);
		}

		#endregion

		#region Objects

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			Objects.Add(go);
		}

		/// <summary>A component just added: awake at once when its object is active and no level is being built.</summary>
		internal static void Added(Component c)
		{
			if (!building && c.go.activeInHierarchy) Awaken(c);
		}

		private static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed || !c.go.activeInHierarchy) return;
			c.awoken = true;
			Send(c, "Awake");
			var b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed) Send(c, "OnEnable");
		}

		/// <summary>Changes activation and sends Awake/OnEnable or OnDisable to each object whose state changed.</summary>
		internal static void ChangeActivation(GameObject root, Action<GameObject> change)
		{
			var subtree = root.transform.Subtree().Select(t => t.gameObject).ToList();
			var before = subtree.Select(g => g.activeInHierarchy).ToList();
			change(root);
			for (int i = 0; i < subtree.Count; i++)
			{
				var go = subtree[i];
				bool now = go.activeInHierarchy;
				if (now == before[i] || building) continue;
				foreach (var c in go.components.ToArray())
				{
					if (now)
					{
						if (!c.awoken) Awaken(c);
						else if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
					}
					else
					{
						if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
					}
				}
			}
		}

		internal static void KeepOnLoad(Object obj)
		{
			var go = obj is Component ? ((Component)obj).go : obj as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				var all = go.transform.Subtree().ToList();
				foreach (var t in all)
					foreach (var c in t.gameObject.components.ToArray())
						DestroyComponent(c, t.gameObject.activeInHierarchy);
				foreach (var t in all)
				{
					t.gameObject.destroyed = true;
					Objects.Remove(t.gameObject);
				}
				go.transform.SetParentKeepLocal(null);
				return;
			}
			var comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp, comp.go.activeInHierarchy);
				comp.go.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyComponent(Component c, bool active)
		{
			if (active && c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
			if (c.awoken) Send(c, "OnDestroy");
			if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c); CancelInvokes((MonoBehaviour)c); }
			c.destroyed = true;
		}

		/// <summary>Deep copy of the object's hierarchy, its components and their serialized fields.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var comp = original as Component;
			var srcGo = comp != null ? comp.go : original as GameObject;
			if (srcGo == null)
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(srcGo, null, map);
			root.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var t in root.transform.Subtree()) Register(t.gameObject);
			if (!building)
				foreach (var t in root.transform.Subtree())
					if (t.gameObject.activeInHierarchy)
						foreach (var c in t.gameObject.components.ToArray()) Awaken(c);
			return comp != null ? (Object)map[comp] : root;
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentKeepLocal(parent);
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		private static IEnumerable<FieldInfo> CopiedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
					    && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
						yield return f;
		}

		private static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (var f in CopiedFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map));
		}

		private static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Material) return Clone((Object)v, null, null);
			if (v is Object) return v;
			var array = v as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
				return copy;
			}
			var list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) copy.Add(CloneValue(item, map));
				return copy;
			}
			if (v.GetType().IsSerializable && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(v.GetType());
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}

		/// <summary>As after a scene load: serialized fields of a [Serializable] class, list, array, string or GUIStyle are never null.</summary>
		internal static void FillSerialized(object target, int depth = 0)
		{
			if (depth > 7) return;
			for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == typeof(Engine).Assembly) break;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null) continue;
					var ft = f.FieldType;
					object value = null;
					if (ft == typeof(string)) value = "";
					else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
					else if (ft == typeof(GUIStyle)) value = new GUIStyle();
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft)
					         && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(ft);
						FillSerialized(value, depth + 1);
					}
					if (value != null) f.SetValue(target, value);
				}
			}
		}

		#endregion

		#region Messages

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		/// <summary>Calls the message on the component when its class has it, private ones too; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			var m = FindMethod(c.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				var result = m.Invoke(c, args);
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Sends the message to every component of the object.</summary>
		internal static void SendToObject(GameObject go, string message, params object[] args)
		{
			foreach (var c in go.components.ToArray())
				if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) Send(c, message, args);
		}

		#endregion

		#region Coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Errors.Add(e); Debug.LogError(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			var current = co.routine.Current;
			co.yieldedFrame = Time.frameCount;
			co.waitingFor = current;
			if (current is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)current);
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				var w = co.waitingFor;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = Time.frameCount > co.yieldedFrame;
				if (ready) Advance(co);
			}
		}

		private static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.ToArray())
				if (co.owner == owner) { co.done = true; coroutines.Remove(co); }
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		private static void CancelInvokes(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => i.owner == owner);
		}

		private static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (!i.owner.destroyed && i.owner.go.activeInHierarchy) Send(i.owner, i.method);
			}
		}

		#endregion
	}
}
