// Stands in for the engine's Resources and its serialisation: prefab and data files read from
// Resources/<path>.json, blank art placeholders listed in Resources/placeholders.txt, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();
		static Dictionary<string, string> placeholders;

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A prefab asked for by a component type gives that component of its root, as in the engine.
		public static Object Load(string path, Type type)
		{
			// A path with no file but listed in placeholders.txt gives a blank object in this
			// stub, unlike Unity, whose Resources.Load returns null for a path it cannot find.
			Object obj = LoadFile(path) ?? Blank(path, type);
			if (obj is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			return type.IsInstanceOfType(obj) ? obj : null;
		}

		internal static void Clear() { loaded.Clear(); blanks.Clear(); placeholders = null; }

		static Object LoadFile(string path)
		{
			if (loaded.TryGetValue(path, out Object obj)) return obj;
			string file = Engine.ResourcesPath == null ? null : Path.Combine(Engine.ResourcesPath, path + ".json");
			if (file == null || !File.Exists(file)) return null;
			JsonElement root = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).RootElement;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (root.TryGetProperty("type", out JsonElement typeName))
			{
				Type t = Serial.FindType(typeName.GetString());
				if (t == null) { Debug.LogError("Resources: unknown type " + typeName.GetString() + " in " + path); return null; }
				obj = (Object)Serial.Create(t);
				obj.name = last;
				loaded[path] = obj;
				Serial.Fill(obj, root, null);
				return obj;
			}
			Scene.templateDepth++;
			try
			{
				List<KeyValuePair<object, JsonElement>> fills = new List<KeyValuePair<object, JsonElement>>();
				GameObject go = Build(root, null, last, fills);
				loaded[path] = go;
				foreach (KeyValuePair<object, JsonElement> f in fills) Serial.Fill(f.Key, f.Value, go);
				return go;
			}
			finally { Scene.templateDepth--; }
		}

		static GameObject Build(JsonElement e, Transform parent, string defaultName, List<KeyValuePair<object, JsonElement>> fills)
		{
			GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName);
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
			if (e.TryGetProperty("active", out JsonElement active)) go.isActive = active.GetBoolean();
			Transform t = go.transform;
			t.SetParentRaw(parent);
			if (e.TryGetProperty("position", out JsonElement p)) t.lp = (Vector3)Serial.Convert(p, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out JsonElement r)) t.lr = (Quaternion)Serial.Convert(r, typeof(Quaternion), null);
			if (e.TryGetProperty("scale", out JsonElement s)) t.ls = (Vector3)Serial.Convert(s, typeof(Vector3), null);
			if (e.TryGetProperty("components", out JsonElement comps))
				foreach (JsonElement c in comps.EnumerateArray())
				{
					string name = c.GetProperty("type").GetString();
					Type type = Serial.FindType(name);
					if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("Resources: unknown component " + name + " on " + go.name); continue; }
					Component comp = type == typeof(Transform) ? t : go.AddComponent(type);
					fills.Add(new KeyValuePair<object, JsonElement>(comp, c));
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement c in children.EnumerateArray()) Build(c, t, "GameObject", fills);
			return go;
		}

		static Dictionary<string, string> Placeholders
		{
			get
			{
				if (placeholders != null) return placeholders;
				placeholders = new Dictionary<string, string>();
				string file = Engine.ResourcesPath == null ? null : Path.Combine(Engine.ResourcesPath, "placeholders.txt");
				if (file != null && File.Exists(file))
					foreach (string raw in File.ReadAllLines(file))
					{
						string line = raw.Trim();
						if (line == "" || line.StartsWith("#")) continue;
						int sp = line.LastIndexOf(' ');
						if (sp > 0 && Serial.FindType(line.Substring(sp + 1)) != null) placeholders[line.Substring(0, sp).Trim()] = line.Substring(sp + 1);
						else placeholders[line] = "";
					}
				return placeholders;
			}
		}

		// A blank object of the type asked for (or listed), named by the path's last part; null if not listed.
		static Object Blank(string path, Type type)
		{
			if (!Placeholders.TryGetValue(path, out string listed)) return null;
			string key = path + "|" + type.FullName;
			if (blanks.TryGetValue(key, out Object obj)) return obj;
			Type t = type;
			Type lt = listed == "" ? null : Serial.FindType(listed);
			if (lt != null && type.IsAssignableFrom(lt)) t = lt;
			else if (type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) t = typeof(GameObject);
			if (t.IsAbstract) t = typeof(Object).Assembly.GetTypes().FirstOrDefault(x => !x.IsAbstract && t.IsAssignableFrom(x)) ?? t;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (t == typeof(GameObject))
			{
				Scene.templateDepth++;
				try
				{
					GameObject go = new GameObject(name);
					if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && !type.IsAbstract) go.AddComponent(type);
					obj = go;
				}
				finally { Scene.templateDepth--; }
			}
			else { obj = (Object)Serial.Create(t); obj.name = name; }
			return blanks[key] = obj;
		}
	}

	// The engine's serialisation rules, shared by the file loader and Instantiate: public or [SerializeField]
	// fields of serialisable types; an engine component's whole state.
	static class Serial
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Assembly engine = typeof(Object).Assembly;

		// By simple name, the game's classes first; the game's assembly is loaded if nothing has loaded it yet.
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			try { Assembly.Load("Game"); } catch (Exception) { }
			IEnumerable<Type> all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } });
			Type[] found = all.Where(x => x.Name == name && typeof(Object).IsAssignableFrom(x)).ToArray();
			return types[name] = found.FirstOrDefault(x => x.Assembly != engine) ?? found.FirstOrDefault();
		}

		internal static object Create(Type t)
		{
			if (t.IsValueType || t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(t, true);
			ConstructorInfo c = t.GetConstructors(Declared).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (c == null) return RuntimeHelpers.GetUninitializedObject(t);
			return c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
		}

		static bool Stop(Type t) { return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType); }

		static bool SerialType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == engine)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && SerialType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerialType(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true && !typeof(Delegate).IsAssignableFrom(t);
		}
		static bool Serialized(FieldInfo f)
		{
#pragma warning disable SYSLIB0050 // [NonSerialized] is how the engine's scripts opt out
			return (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerialType(f.FieldType);
#pragma warning restore SYSLIB0050
		}

		// ---- Instantiate's copy: references into the copied hierarchy are remapped, others kept.
		internal static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			bool all = src.GetType().Assembly == engine;
			for (Type t = src.GetType(); !Stop(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (all ? !f.IsLiteral : Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate || depth > 8) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList l && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) n.Add(CopyValue(x, map, depth + 1));
				return n;
			}
			if (v is IDictionary d && t.IsGenericType)
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry x in d) n[x.Key] = CopyValue(x.Value, map, depth + 1);
				return n;
			}
			if (t.Assembly == engine || SerialType(t))
			{
				object n = Create(t);
				Copy(v, n, map, depth + 1);
				return n;
			}
			return v;
		}

		// ---- The file loader: members of an object from a JSON object.
		internal static void Fill(object target, JsonElement e, GameObject root)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type") continue;
				Type mt = null;
				FieldInfo field = null;
				PropertyInfo prop = null;
				for (Type t = target.GetType(); t != null && field == null; t = t.BaseType)
					field = t.GetFields(Declared).FirstOrDefault(f => f.Name == p.Name && !f.IsStatic && (Serialized(f) || (t.Assembly == engine && !f.IsLiteral)));
				if (field != null) mt = field.FieldType;
				else if ((prop = target.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public)) != null && prop.CanWrite) mt = prop.PropertyType;
				if (mt == null) { Debug.LogWarning("Resources: no field " + p.Name + " on " + target.GetType().Name); continue; }
				try
				{
					object value = Convert(p.Value, mt, root);
					if (field != null) field.SetValue(target, value); else prop.SetValue(target, value);
				}
				catch (Exception x) when (!(x is TargetInvocationException)) { Debug.LogError("Resources: " + target.GetType().Name + "." + p.Name + ": " + x.Message); }
			}
		}

		internal static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (v.ValueKind == JsonValueKind.Object)
			{
				if (v.TryGetProperty("ref", out JsonElement r)) return Ref(r.GetString(), t, root);
				if (v.TryGetProperty("resource", out JsonElement res)) return Resources.Load(res.GetString(), typeof(Object).IsAssignableFrom(t) ? t : typeof(Object));
				object n = Create(t);
				Fill(n, v, root);
				return n;
			}
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString().Replace('|', ','), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				object[] items = v.EnumerateArray().Select(x => Convert(x, et, root)).ToArray();
				if (!t.IsArray) { IList l = (IList)Activator.CreateInstance(t); foreach (object x in items) l.Add(x); return l; }
				Array a = Array.CreateInstance(et, items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
				return a;
			}
			if (v.ValueKind == JsonValueKind.Array)
			{
				float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				float F(int i, float d = 0f) { return i < f.Length ? f[i] : d; }
				if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
				if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
				if (t == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
				if (t == typeof(Color)) return new Color(F(0), F(1), F(2), F(3, 1f));
				if (t == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
			}
			Debug.LogError("Resources: cannot read " + v.GetRawText() + " as " + t.Name);
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		// {"ref":"Child/Grandchild"}: a name path from the file's root ("" is the root).
		static object Ref(string path, Type t, GameObject root)
		{
			Transform found = root == null ? null : path == "" ? root.transform : root.transform.Find(path);
			if (found == null) { Debug.LogError("Resources: no object '" + path + "' for a " + t.Name + " reference"); return null; }
			if (t.IsAssignableFrom(typeof(GameObject))) return found.gameObject;
			if (typeof(Component).IsAssignableFrom(t)) return found.gameObject.GetComponent(t);
			Debug.LogError("Resources: a reference cannot be a " + t.Name);
			return null;
		}
	}

	static class Cloner
	{
		// A deep copy of the object's whole GameObject hierarchy; returns the copy of the object given.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object copy = (Object)Serial.Create(original.GetType());
				copy.name = original.name + "(Clone)";
				Serial.Copy(original, copy, map);
				return copy;
			}
			List<GameObject> made = new List<GameObject>();
			GameObject dst = CopyTree(src, null, map, made);
			dst.name = src.name + "(Clone)";
			dst.transform.lp = position ?? src.transform.position;
			dst.transform.lr = rotation ?? src.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map.ToArray())
				if (p.Key is Component c && !(c is Transform)) Serial.Copy(c, p.Value, map);
			foreach (GameObject g in made)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Scene.Awake(mb, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.isActive = src.isActive;
			made.Add(g);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.SetParentRaw(parent);
			g.transform.lp = src.transform.lp;
			g.transform.lr = src.transform.lr;
			g.transform.ls = src.transform.ls;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = g.Attach((Component)Serial.Create(c.GetType()));
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, g.transform, map, made);
			return g;
		}
	}
}
