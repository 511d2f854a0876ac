// Not a Unity type: the stand-in's host API, playing the part of the Unity player. A host program (or a
// test) registers the prefabs and scenes that stand for Unity's asset data, then runs the game one frame
// at a time: Start, Update, Invoke calls, coroutines, LateUpdate, then the objects destroyed this frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float time)> s_destroys = new List<(Object, float)>();
		static readonly List<(string level, bool additive, AsyncOperation op)> s_levelLoads = new List<(string, bool, AsyncOperation)>();
		static readonly Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_assets = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The folder holding the project's Resources text assets (Unity's asset data): Resources/PATH loads as a text
		/// asset the file PATH.* in it; null when the host has none.</summary>
		public static string ResourcesFolder { get; set; }

		/// <summary>True once the game called Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Says which components the prefab (or scene) at a resource path carries: Unity's asset data, which is not here.</summary>
		public static void RegisterPrefab(string resourcePath, params Type[] components)
		{
			RegisterPrefab(resourcePath, () => {
				GameObject go = new GameObject(resourcePath.Substring(resourcePath.LastIndexOf('/') + 1));
				foreach (Type t in components) {
					go.AddComponent(t);
				}
				return go;
			});
		}

		/// <summary>Says how to build the prefab at a resource path; what the builder makes stays out of the scene until instantiated.</summary>
		public static void RegisterPrefab(string resourcePath, Func<GameObject> build)
		{
			s_prefabs[resourcePath] = build;
			s_assets.Remove(resourcePath);
		}

		internal static bool BuildingAsset { get; private set; }

		/// <summary>Runs one frame of the game (OnGUI once, after LateUpdate).</summary>
		public static void Frame(float deltaTime = 1f / 30f)
		{
			// A frame in Unity takes wall time: while a request is under way a frame waits for it up
			// to its own length, so a time-out counted in game time (the file list's 15 s) is not
			// over before the server can answer.
			var frameWatch = System.Diagnostics.Stopwatch.StartNew();
			while (WWW.AnyPending && frameWatch.Elapsed.TotalSeconds < deltaTime) {
				System.Threading.Thread.Sleep(1);
			}
			Time.Advance(deltaTime);
			LoadLevels();
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) {
				if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled) {
					mb.m_started = true;
					if (Call(mb, "Start", null) is IEnumerator e) {
						StartCoroutine(mb, e);
					}
				}
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			foreach (var inv in s_invokes.ToArray()) {
				if (inv.time <= Time.time && s_invokes.Remove(inv) && !inv.owner.m_destroyed) {
					Call(inv.owner, inv.method, null);
				}
			}
			// again while any ran: one that waited on a coroutine finished in this pass resumes this frame
			for (bool ran = true; ran; ) {
				ran = false;
				foreach (Coroutine c in s_coroutines.ToArray()) {
					if (!c.m_done && c.m_lastFrame != Time.frameCount && c.Ready) {
						c.Step();
						ran = true;
					}
				}
			}
			s_coroutines.RemoveAll(c => c.m_done);
			CallAll("LateUpdate");
			CallAll("OnGUI");
			foreach (var d in s_destroys.ToArray()) {
				if (d.time <= Time.time && s_destroys.Remove(d)) {
					DestroyNow(d.obj);
				}
			}
		}

		/// <summary>Forgets every object, coroutine, registration and saved-prefs cache, and sets the clock back (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects) {
				go.m_destroyed = true;
				foreach (Component c in go.m_components) {
					c.m_destroyed = true;
				}
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_levelLoads.Clear();
			s_prefabs.Clear();
			s_assets.Clear();
			QuitRequested = false;
			Time.Reset();
			PlayerPrefs.Reset();
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) {
				if (mb.m_started && mb.isActiveAndEnabled) {
					Call(mb, message, null);
				}
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
				if (found != null) {
					break;
				}
			}
			s_methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message method by name (private ones too); an exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToArray()) {
				if (FindMethod(mb.GetType(), name) != null) {
					received = true;
					if (Call(mb, name, arg) is IEnumerator e) {
						StartCoroutine(mb, e);
					}
				}
			}
			return received;
		}

		// ---- lifecycle ----

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return s_objects.Where(g => !g.m_isAsset && !g.m_destroyed).ToArray();
		}

		internal static IEnumerable<Object> LiveComponents()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.Cast<Object>().Prepend(g));
		}

		internal static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_children) {
				CollectTree(child.m_gameObject, tree);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) {
				s_behaviours.Add(mb);
				if (c.m_gameObject.activeInHierarchy) {
					Awake(mb);
					if (mb.isActiveAndEnabled) {
						Call(mb, "OnEnable", null);
					}
				}
			}
		}

		static void Awake(MonoBehaviour mb)
		{
			if (!mb.m_awoken) {
				mb.m_awoken = true;
				Call(mb, "Awake", null);
			}
		}

		/// <summary>The GameObject went active or inactive in the hierarchy: so did its children that are active themselves.</summary>
		internal static void Propagate(GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToArray()) {
				if (nowActive) {
					Awake(mb);
					if (mb.isActiveAndEnabled) {
						Call(mb, "OnEnable", null);
					}
				} else {
					if (mb.m_awoken && mb.enabled) {
						Call(mb, "OnDisable", null);
					}
					StopCoroutines(mb, c => true);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray()) {
				if (child.m_gameObject.m_activeSelf) {
					Propagate(child.m_gameObject, nowActive);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasActiveAndEnabled)
		{
			if (b is MonoBehaviour mb && mb.m_awoken && mb.isActiveAndEnabled != wasActiveAndEnabled) {
				Call(mb, wasActiveAndEnabled ? "OnDisable" : "OnEnable", null);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_destroys.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) {
				return;
			}
			if (obj is GameObject go) {
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				List<MonoBehaviour> mbs = tree.SelectMany(g => g.m_components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour mb in mbs) {
					if (mb.m_awoken && mb.isActiveAndEnabled) {
						Call(mb, "OnDisable", null);
					}
				}
				foreach (MonoBehaviour mb in mbs) {
					if (mb.m_awoken) {
						Call(mb, "OnDestroy", null);
					}
				}
				go.transform.m_parent?.m_children.Remove(go.transform);
				foreach (GameObject g in tree) {
					g.m_destroyed = true;
					g.m_components.ForEach(c => c.m_destroyed = true);
					s_objects.Remove(g);
				}
				Forget(mbs);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (obj is Component c) {
				if (c is MonoBehaviour mb) {
					if (mb.m_awoken && mb.isActiveAndEnabled) {
						Call(mb, "OnDisable", null);
					}
					if (mb.m_awoken) {
						Call(mb, "OnDestroy", null);
					}
					Forget(new List<MonoBehaviour> { mb });
				}
				c.m_gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			} else {
				obj.m_destroyed = true;
			}
		}

		static void Forget(List<MonoBehaviour> mbs)
		{
			HashSet<MonoBehaviour> gone = new HashSet<MonoBehaviour>(mbs);
			s_behaviours.RemoveAll(gone.Contains);
			s_invokes.RemoveAll(i => gone.Contains(i.owner));
			foreach (Coroutine c in s_coroutines) {
				if (gone.Contains(c.m_owner)) {
					c.m_done = true;
				}
			}
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) {
				return null;
			}
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_coroutines) {
				if (c.m_owner == (object)owner && which(c)) {
					c.m_done = true;
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			s_invokes.Add((owner, method, Time.time + time));
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, string name = null)
		{
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
			if (src == null) {
				return original.CloneShallow();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = name ?? src.name + "(Clone)";
			// the copy has no parent and stands where the original stands, unless told otherwise
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			foreach (Object o in map.Values) {
				if (o is Component c && !(c is Transform)) {
					Remap(c, map);
				}
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(copy, tree);
			tree.ForEach(g => g.m_isAsset = false);
			if (copy.activeInHierarchy) {
				Propagate(copy, true);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject n = new GameObject(g.name, true);
			n.m_activeSelf = g.m_activeSelf;
			n.tag = g.tag;
			n.layer = g.layer;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			map[g] = n;
			map[g.transform] = n.transform;
			if (parent != null) {
				n.transform.m_parent = parent;
				parent.m_children.Add(n.transform);
			}
			foreach (Component c in g.m_components) {
				if (c is Transform) {
					continue;
				}
				Component k = (Component)c.CloneShallow();
				k.m_gameObject = n;
				n.m_components.Add(k);
				map[c] = k;
				if (k is MonoBehaviour mb) {
					mb.m_awoken = false;
					mb.m_started = false;
					FreshUnserialized(mb);
					s_behaviours.Add(mb);
				}
			}
			foreach (Transform child in g.transform.m_children) {
				CloneTree(child.m_gameObject, n.transform, map);
			}
			return n;
		}

		// Points the copy's references into the copied tree, as Unity does; lists and arrays are copied, not shared.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object v = f.GetValue(c);
					if (v is Object o) {
						if (map.TryGetValue(o, out Object n)) {
							f.SetValue(c, n);
						}
					} else if (v is Array a) {
						f.SetValue(c, CopyItems(a, map, 0));
					} else if (v != null && !(v is Delegate) && v.GetType().IsClass && v.GetType().Assembly == c.GetType().Assembly && !v.GetType().IsSerializable
						&& !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && v.GetType().GetConstructor(Type.EmptyTypes) != null) {
						// an object of the game's that Unity does not serialize is the copy's own, made anew as its field's
						// initializer makes it
						f.SetValue(c, Activator.CreateInstance(v.GetType()));
					} else if (v != null && !(v is Delegate) && v.GetType().IsClass && v.GetType().IsSerializable && v.GetType().Assembly == c.GetType().Assembly) {
						// a [Serializable] class of the game's is copied too, its objects pointed into the copy
						object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
						foreach (FieldInfo g in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
							if (g.GetValue(copy) is Object go && map.TryGetValue(go, out Object n)) {
								g.SetValue(copy, n);
							}
						}
						f.SetValue(c, copy);
					} else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) {
							copy.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
						}
						f.SetValue(c, copy);
					} else if (v != null && !(v is string) && !(v is Delegate) && v.GetType().IsClass && v.GetType().IsSerializable
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !v.GetType().Assembly.GetName().Name.StartsWith("System")) {
						// A serializable class the component holds is copied by value, its references remapped.
						object group = MemberwiseCloneOf(v);
						foreach (FieldInfo g in group.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
							if (g.GetValue(group) is Object o2 && map.TryGetValue(o2, out Object n2)) {
								g.SetValue(group, n2);
							}
						}
						f.SetValue(c, group);
					}
				}
			}
		}

		// An array of a copy is its own, its objects pointed into the copy; its items of a [Serializable]
		// class are copies too, with their own objects and arrays (as deep as Unity serializes).
		static Array CopyItems(Array a, Dictionary<Object, Object> map, int depth)
		{
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++) {
				object e = copy.GetValue(i);
				if (e is Object o) {
					if (map.TryGetValue(o, out Object n)) {
						copy.SetValue(n, i);
					}
				} else if (e != null && !(e is string) && e.GetType().IsClass && e.GetType().IsSerializable && depth < 10
					&& !e.GetType().Assembly.GetName().Name.StartsWith("System")) {
					object item = MemberwiseCloneOf(e);
					foreach (FieldInfo g in item.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (g.GetValue(item) is Object go && map.TryGetValue(go, out Object n2)) {
							g.SetValue(item, n2);
						} else if (g.GetValue(item) is Array inner && (g.IsPublic || g.IsDefined(typeof(SerializeField)))) {
							g.SetValue(item, CopyItems(inner, map, depth + 1));
						}
					}
					copy.SetValue(item, i);
				}
			}
			return copy;
		}

		// What Unity does not serialize (private fields without SerializeField, and dictionaries and
		// the like however marked) a copy holds as a new object holds it: plain objects, lists and
		// delegates are its own, not the original's.
		static void FreshUnserialized(MonoBehaviour mb)
		{
			object fresh = null;
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					bool unserializable = f.FieldType.IsGenericType && f.FieldType.Namespace == "System.Collections.Generic" && f.FieldType.GetGenericTypeDefinition() != typeof(List<>);
					if (((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField))) && !unserializable || f.FieldType.IsValueType
						|| typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(string)) {
						continue;
					}
					fresh = fresh ?? Activator.CreateInstance(mb.GetType(), true);
					f.SetValue(mb, f.GetValue(fresh));
				}
			}
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object MemberwiseCloneOf(object v) => s_memberwiseClone.Invoke(v, null);

		// ---- assets and scenes: a registered path gives its components, any other a blank placeholder ----

		internal static Object LoadAsset(string path, Type type)
		{
			if (type == null || type == typeof(Object)) {
				type = GuessType(path);
			}
			// A text asset shipped beside the host program (Resources/<path>.txt) gives its text.
			string text_file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type == typeof(TextAsset) && System.IO.File.Exists(text_file)) {
				return new TextAsset(System.IO.File.ReadAllText(text_file)) { name = path.Substring(path.LastIndexOf('/') + 1) };
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
				if (!s_assets.TryGetValue(path, out GameObject go) || go.m_destroyed) {
					if (s_prefabs.TryGetValue(path, out Func<GameObject> build)) {
						// A prefab may load another while it is built (a cell it makes its rows from).
						bool outer = BuildingAsset;
						BuildingAsset = true;
						try {
							go = build();
						} finally {
							BuildingAsset = outer;
						}
					} else {
						go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
						go.m_activeSelf = false;
					}
					s_assets[path] = go;
				}
				if (type == typeof(GameObject)) {
					return go;
				}
				return go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
			}
			string file = (type == typeof(TextAsset)) ? ResourceFile(path) : null;
			if (file != null) {
				return new TextAsset(System.IO.File.ReadAllText(file)) { name = path.Substring(path.LastIndexOf('/') + 1) };
			}
			try {
				ConstructorInfo blank = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				Object asset = (Object)(blank != null ? blank.Invoke(null) : type.GetConstructor(new[] { typeof(int), typeof(int) })?.Invoke(new object[] { 2, 2 }));
				if (asset != null) {
					asset.name = path.Substring(path.LastIndexOf('/') + 1);
				}
				return asset;
			} catch (Exception) {
				return null;
			}
		}

		// The file standing for the Resources path (any extension), null when there is none.
		static string ResourceFile(string path)
		{
			string dir = (ResourcesFolder == null) ? null : System.IO.Path.Combine(ResourcesFolder, System.IO.Path.GetDirectoryName(path));
			if (dir == null || !System.IO.Directory.Exists(dir)) {
				return null;
			}
			return System.IO.Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == System.IO.Path.GetFileName(path));
		}

		// An untyped load: a bundle's asset name may tell text or image by its extension, a Resources path (which has none) by
		// its Textures folder; anything else is a prefab.
		internal static Type GuessType(string path)
		{
			if (path.StartsWith("Textures/") || path.Contains("/Textures/")) {
				return typeof(Texture2D);
			}
			switch (System.IO.Path.GetExtension(path).ToLowerInvariant()) {
			case ".txt":
			case ".bytes":
			case ".csv":
			case ".json":
			case ".xml":
				return typeof(TextAsset);
			case ".png":
			case ".jpg":
				return typeof(Texture2D);
			default:
				return typeof(GameObject);
			}
		}

		internal static AsyncOperation LoadLevel(string level, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			s_levelLoads.Add((level, additive, op));
			return op;
		}

		// A level loads at the start of the next frame; a full load first destroys the scene's objects.
		static void LoadLevels()
		{
			foreach (var load in s_levelLoads.ToArray()) {
				s_levelLoads.Remove(load);
				if (!load.additive) {
					foreach (GameObject root in SceneObjects().Where(g => g.transform.m_parent == null && !g.m_dontDestroyOnLoad)) {
						DestroyNow(root);
					}
				}
				Clone(LoadAsset(load.level, typeof(GameObject)), null, null, load.level);
				load.op.m_done = true;
			}
		}
	}
}
