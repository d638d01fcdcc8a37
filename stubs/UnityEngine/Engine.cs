// Stand-in for the Unity engine (not rebuilt). `Engine` is the stand-in's own entry, not Unity API: the
// example and the tests register scenes (code that builds their objects), and run frames with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool creatingAsset;
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Object> destroyQueue = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<KeyValuePair<string, int>> asyncLoads = new List<KeyValuePair<string, int>>();
		static string pendingLevel;
		static int building;
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static Dictionary<Collider, HashSet<Collider>> touching = new Dictionary<Collider, HashSet<Collider>>();

		// Every Debug.Log line goes here (and to stdout unless quiet); errors and exceptions also to errors.
		public static Action<string> onLog;
		public static bool quiet;
		public static List<string> errors = new List<string>();
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "space-runner");
		internal static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void registerScene(string name, Action build) { scenes[name] = build; }

		// A template ("prefab asset"): it never runs, and Instantiate gives a live copy.
		public static GameObject prefab(string name, Transform parent = null)
		{
			creatingAsset = true;
			GameObject go = new GameObject(name);
			creatingAsset = false;
			if (!ReferenceEquals(parent, null))
			{
				go.transform.parent = parent;
			}
			return go;
		}

		public static void setMouse(Vector3 position, bool down) { Input.set(position, down); }

		public static void run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0f; t < seconds; t += dt)
			{
				step(dt);
			}
		}

		// One frame: due loads, Start, collisions, Update, then destroys and a level change.
		public static void step(float dt = 1f / 60f)
		{
			Time.advance(dt);
			Input.advance();
			foreach (KeyValuePair<string, int> load in asyncLoads.ToArray())
			{
				if (load.Value < Time.frameCount)
				{
					asyncLoads.Remove(load);
					loadScene(load.Key);
				}
			}
			bool more = true;
			while (more)
			{
				more = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (!b.started && b.awoken && running(b))
					{
						b.started = true;
						more = true;
						call(b, "Start");
					}
				}
			}
			collide();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && running(b))
				{
					call(b, "Update");
				}
			}
			flushDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray())
				{
					if (ReferenceEquals(go.transform.parent, null) && !go.keep)
					{
						destroyNow(go);
					}
				}
				loadScene(level);
			}
		}

		public static void pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					call(b, "OnApplicationPause", paused);
				}
			}
		}

		// Drops every object, kept ones too, and all pending work; registered scenes stay.
		public static void reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			asyncLoads.Clear();
			pendingAwake.Clear();
			touching.Clear();
			pendingLevel = null;
			building = 0;
			errors.Clear();
			Resources.clear();
			Input.set(Vector3.zero, false);
			Time.reset();
		}

		internal static void requestLevel(string name, bool additive, bool async)
		{
			if (async)
			{
				asyncLoads.Add(new KeyValuePair<string, int>(name, Time.frameCount));
			}
			else if (additive)
			{
				loadScene(name);
			}
			else
			{
				pendingLevel = name;
			}
		}

		// Awake of what the scene builds runs after the build, as if the scene were deserialized.
		static void loadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Application.loadedLevelName = name;
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				List<MonoBehaviour> awake = new List<MonoBehaviour>(pendingAwake);
				pendingAwake.Clear();
				foreach (MonoBehaviour b in awake)
				{
					if (!b.destroyed && b.gameObject.activeInHierarchy)
					{
						awaken(b);
					}
				}
			}
		}

		static bool running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.isAsset)
			{
				return;
			}
			behaviours.Add(b);
			if (building > 0)
			{
				pendingAwake.Add(b);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				awaken(b);
			}
		}

		static void awaken(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				call(b, "Awake");
			}
		}

		internal static void awakeTree(GameObject go)
		{
			if (go.isAsset || building > 0)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && go.activeInHierarchy)
				{
					awaken((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					awakeTree(child.gameObject);
				}
			}
		}

		internal static void makeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
				{
					behaviours.Remove((MonoBehaviour)c);
					pendingAwake.Remove((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				makeAsset(child.gameObject);
			}
		}

		internal static Type findType(string name)
		{
			Type t;
			if (!types.TryGetValue(name, out t))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (Type candidate in a.GetTypes())
					{
						if (candidate.Name == name && typeof(Component).IsAssignableFrom(candidate))
						{
							t = candidate;
						}
					}
				}
				types[name] = t;
			}
			return t;
		}

		// The methods of that name on the most derived class that declares one, private ones too.
		static MethodInfo[] find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					List<MethodInfo> list = new List<MethodInfo>();
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1)
						{
							list.Add(m);
						}
					}
					if (list.Count > 0)
					{
						found = list.ToArray();
						break;
					}
				}
				methods[key] = found;
			}
			return found;
		}

		static bool call(MonoBehaviour b, string name) { return invoke(b, name, null, false); }
		static bool call(MonoBehaviour b, string name, object value) { return invoke(b, name, value, true); }

		static bool invoke(Component c, string name, object value, bool hasValue)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in find(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					none = m;
				}
				else if (!hasValue || (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					one = m;
				}
			}
			MethodInfo chosen = hasValue ? one ?? none : none ?? one;
			if (chosen == null)
			{
				return false;
			}
			object[] args = null;
			if (chosen == one)
			{
				Type pt = one.GetParameters()[0].ParameterType;
				args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			try
			{
				chosen.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		// SendMessage to one object: every component with a method of that name takes it.
		internal static bool deliver(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					received |= invoke(c, name, value, value != null);
				}
			}
			return received;
		}

		internal static void destroyLater(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		static void flushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in queue)
				{
					if (obj is GameObject)
					{
						destroyNow((GameObject)obj);
					}
					else if (obj is Component && !obj.destroyed)
					{
						removeComponent((Component)obj);
					}
					else
					{
						obj.destroyed = true;
					}
				}
			}
		}

		static void destroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				destroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				removeComponent(c);
			}
			Transform parent = go.transform.parent;
			if (!ReferenceEquals(parent, null))
			{
				parent.children.Remove(go.transform);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void removeComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				call(b, "OnDestroy");
			}
			c.destroyed = true;
			if (b != null)
			{
				behaviours.Remove(b);
			}
			if (c is Collider)
			{
				touching.Remove((Collider)c);
			}
			if (!(c is Transform))
			{
				c.gameObject.components.Remove(c);
			}
		}

		internal static Object instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (ReferenceEquals(source, null))
			{
				return original;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			GameObject copy = cloneTree(source, map, created);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					copyFields(pair.Key, pair.Value, map);
				}
			}
			foreach (MonoBehaviour b in created)
			{
				added(b);
			}
			return map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map, List<MonoBehaviour> created)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf_ = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component cc = Engine.create(c.GetType());
					cc.attach(copy);
					copy.components.Add(cc);
					map[c] = cc;
					if (cc is MonoBehaviour)
					{
						created.Add((MonoBehaviour)cc);
					}
				}
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = cloneTree(child.gameObject, map, created);
				childCopy.transform.parentAttach(copy.transform);
			}
			return copy;
		}

		// A new component; as in Unity, its serialized strings and arrays start empty, not null.
		internal static Component create(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
					{
						if (f.FieldType == typeof(string))
						{
							f.SetValue(c, string.Empty);
						}
						else if (f.FieldType.IsArray && serialized(f.FieldType))
						{
							f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
						}
					}
				}
			}
			return c;
		}

		// Copies what Unity serializes: public and [SerializeField] fields; private state starts fresh.
		static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && serialized(f.FieldType))
					{
						f.SetValue(to, remap(f.GetValue(from), map));
					}
				}
			}
		}

		static bool serialized(Type t)
		{
			if (t.IsArray)
			{
				return serialized(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return serialized(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" || t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			System.Collections.IList list = value as System.Collections.IList;
			if (list != null && value.GetType().IsGenericType)
			{
				System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(remap(item, map));
				}
				return copy;
			}
			// Any other object, such as an instance of a [Serializable] class, is shared by
			// reference between the original and the clone, whereas Unity's Instantiate gives the
			// clone its own copy.
			return value;
		}

		// OnTriggerEnter reaches both objects when two colliders' world boxes start to overlap.
		static void collide()
		{
			// Unlike Unity, any two enabled colliders on different objects whose axis-aligned
			// world boxes start to overlap raise OnTriggerEnter on both: isTrigger and rigidbodies
			// are not consulted, and there is no OnTriggerStay or OnTriggerExit.
			List<Collider> live = new List<Collider>();
			foreach (GameObject go in objects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider && ((Collider)c).enabled)
						{
							((Collider)c).updateBounds();
							live.Add((Collider)c);
						}
					}
				}
			}
			live.Sort((a, b) => a.min.x.CompareTo(b.min.x));
			Dictionary<Collider, HashSet<Collider>> now = new Dictionary<Collider, HashSet<Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
			{
				Collider a = live[i];
				for (int j = i + 1; j < live.Count && live[j].min.x <= a.max.x; j++)
				{
					Collider b = live[j];
					if (a.gameObject != b.gameObject && a.overlaps(b))
					{
						pair(now, a, b);
						pair(now, b, a);
						HashSet<Collider> before;
						if (!touching.TryGetValue(a, out before) || !before.Contains(b))
						{
							entered.Add(new KeyValuePair<Collider, Collider>(a, b));
						}
					}
				}
			}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> e in entered)
			{
				trigger(e.Key, e.Value);
				trigger(e.Value, e.Key);
			}
		}

		static void pair(Dictionary<Collider, HashSet<Collider>> set, Collider a, Collider b)
		{
			HashSet<Collider> s;
			if (!set.TryGetValue(a, out s))
			{
				set[a] = s = new HashSet<Collider>();
			}
			s.Add(b);
		}

		static void trigger(Collider self, Collider other)
		{
			if (!self.destroyed && self.gameObject.activeInHierarchy)
			{
				deliver(self.gameObject, "OnTriggerEnter", other);
			}
		}
	}

	public static class Time
	{
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		internal static void advance(float dt)
		{
			deltaTime = dt * scale;
			time += deltaTime;
			// Advances by the unscaled step rather than by the wall clock as in Unity, so it moves
			// only when a frame is stepped.
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void reset()
		{
			scale = 1f;
			deltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { write(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message)
		{
			string line = "Error: " + message;
			Engine.errors.Add(line);
			write(line);
		}

		static void write(string line)
		{
			if (!Engine.quiet)
			{
				Console.WriteLine(line);
			}
			if (Engine.onLog != null)
			{
				Engine.onLog(line);
			}
		}
	}

	/// <summary>
	/// Has none of Unity's members such as isDone or progress, so a caller cannot poll the load.
	/// </summary>
	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = string.Empty;

		public static string persistentDataPath { get { return Engine.persistentDataPath; } }

		// Replaces every object not kept by DontDestroyOnLoad, at the end of the frame.
		public static void LoadLevel(string name) { Engine.requestLevel(name, false, false); }

		public static void LoadLevelAdditive(string name) { Engine.requestLevel(name, true, false); }

		// Added on a later frame.
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Engine.requestLevel(name, true, true);
			return new AsyncOperation();
		}

		/// <summary>
		/// Only logs the URL, where Unity would open it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen, where Unity reports the real resolution.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// One fixed identifier for every run, where Unity gives each device its own.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
	}

	public static class LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>
		/// Only built-in layer names are known, so a layer the project defines gives -1 here, where
		/// Unity returns its index.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Reads the game's data files from the Resources folder shipped beside the build; art that is
	// missing is a blank placeholder.
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// Unity returns null when nothing of the asked type is at the path; here a missing path
		/// gives a blank Texture or an empty template object, and a text file comes back as a
		/// TextAsset whatever type is asked for.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + ":" + systemTypeInstance.Name;
			Object found;
			if (!loaded.TryGetValue(key, out found))
			{
				string name = Path.GetFileName(path);
				foreach (string ext in new string[] { ".json", ".txt" })
				{
					string file = Path.Combine(Engine.resourcesPath, path + ext);
					if (File.Exists(file))
					{
						found = new TextAsset { text = File.ReadAllText(file), name = name };
					}
				}
				if (ReferenceEquals(found, null))
				{
					found = typeof(Texture).IsAssignableFrom(systemTypeInstance) ? (Object)new Texture { name = name } : Engine.prefab(name);
				}
				loaded[key] = found;
			}
			return found;
		}

		internal static void clear() { loaded.Clear(); }
	}

	public static class Input
	{
		static Vector3 nextPosition;
		static bool nextDown;
		static bool wasDown;
		static bool isDown;

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is modelled; any other button never reads as pressed here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && isDown && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !isDown && wasDown; }

		internal static void set(Vector3 position, bool down)
		{
			nextPosition = position;
			nextDown = down;
		}

		internal static void advance()
		{
			wasDown = isDown;
			isDown = nextDown;
			mousePosition = nextPosition;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// The stand-in has no sound device to hand the clip to.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }

		/// <summary>
		/// Copies only the name and the colour, where Unity's copy constructor takes every property
		/// of the source material.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		/// <summary>
		/// Ignores both arguments, where Unity would set the texture on that shader property.
		/// </summary>
		public void SetTexture(string propertyName, Texture texture) { }
	}

	public class Renderer : Component
	{
		[SerializeField]
		Material[] sharedMaterials = new Material[0];
		bool instanced;
		public bool enabled = true;

		// Like Unity, the first read gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					instanced = true;
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m));
				}
				return sharedMaterials;
			}
			set
			{
				sharedMaterials = value;
				instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Vector3 min;
		internal Vector3 max;

		/// <summary>
		/// A collider type with no bounds of its own is a single point at its object's position
		/// here, not its real shape as in Unity.
		/// </summary>
		internal virtual void updateBounds() { min = max = transform.position; }

		internal bool overlaps(Collider o)
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The world box around the rotated, scaled box.
		internal override void updateBounds()
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			// Rotated boxes count as overlapping whenever their enclosing axis-aligned boxes do, a
			// looser test than Unity's.
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}
}
