// Stand-in for the Unity engine's prefab assets: builds a prefab from a plain view file `<path>.prefab` (XML) in a Resources folder.
//
// <object name="N" active="false" layer="5" tag="T" pos="x,y,z">      one GameObject (the file holds the root one)
//   <component type="UILabel" enabled="false">                       a component, by class name
//     <field name="text" value="..."/>                                number, bool, enum, string, Vector2/3/4, Color, Rect
//     <field name="label" ref="Panel/Title:UILabel"/>                 object of the same view (path from the root, "." = root)
//     <field name="icon" asset="Textures/icon"/>                      Resources.Load(path, field type); blank if missing
//     <field name="cells"><item ref="A"/><item ref="B"/></field>      array or List
//     <field name="onClick"><item><field name="target" ref="."/><field name="methodName" value="OnOk"/></item></field>
//   </component>                                                      (a serializable class: its fields nested)
//   <object name="Child">...</object>
// </object>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
	public static partial class Resources
	{
		static Resources()
		{
			PrefabLoader = ViewReader.Load;
		}
	}

	/// <summary>Reads the view files (prefabs) of the Resources folders.</summary>
	public static class ViewReader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>The prefab at a Resources path (an object outside the scene), or null if there is no view file.</summary>
		public static GameObject Load(string path)
		{
			string file = FindFile(path.Replace('\\', '/').Trim('/') + ".prefab");
			if (file == null)
				return null;
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			return Build(doc.DocumentElement, Path.GetFileNameWithoutExtension(file), file);
		}

		static string FindFile(string relative)
		{
			string[] parts = relative.Split('/');
			foreach (string root in Resources.Roots)
			{
				string cur = root;
				for (int i = 0; i < parts.Length && cur != null; i++)
				{
					string exact = Path.Combine(cur, parts[i]);
					bool last = i == parts.Length - 1;
					if (last ? File.Exists(exact) : Directory.Exists(exact)) { cur = exact; continue; }
					string[] entries = !Directory.Exists(cur) ? new string[0] : last ? Directory.GetFiles(cur) : Directory.GetDirectories(cur);
					cur = Array.Find(entries, e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
				}
				if (cur != null)
					return cur;
			}
			return null;
		}

		/// <summary>Builds a view from its root element: objects and components first, then the fields (references need them all).</summary>
		public static GameObject Build(XmlElement rootElement, string defaultName, string source)
		{
			List<KeyValuePair<XmlElement, Component>> pending = new List<KeyValuePair<XmlElement, Component>>();
			GameObject root = BuildObject(rootElement, null, defaultName, pending, source);
			foreach (KeyValuePair<XmlElement, Component> p in pending)
				foreach (XmlElement f in Elements(p.Key, "field"))
					SetMember(p.Value, f, root, source);
			return root;
		}

		static GameObject BuildObject(XmlElement e, Transform parent, string defaultName, List<KeyValuePair<XmlElement, Component>> pending, string source)
		{
			string name = e.HasAttribute("name") ? e.GetAttribute("name") : defaultName;
			GameObject go = GameObject.CreateAsset(name);
			if ((object)parent != null)
				go.transform.SetParent(parent, false);
			if (e.HasAttribute("layer")) go.layer = int.Parse(e.GetAttribute("layer"), Inv);
			if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
			if (e.HasAttribute("pos")) go.m_Transform.m_LocalPosition = (Vector3)Parse(e.GetAttribute("pos"), typeof(Vector3));
			if (e.HasAttribute("active")) go.m_ActiveSelf = bool.Parse(e.GetAttribute("active"));
			foreach (XmlElement c in Elements(e, "component"))
			{
				string typeName = c.GetAttribute("type");
				Type t = EngineTypes.FindComponentType(typeName);
				if (t == null)
				{
					Debug.LogError("View " + source + ": no component class '" + typeName + "'");
					continue;
				}
				Component comp = typeof(Transform).IsAssignableFrom(t) ? go.m_Transform : go.AddComponent(t);
				if (comp is Behaviour && c.HasAttribute("enabled"))
					((Behaviour)comp).m_Enabled = bool.Parse(c.GetAttribute("enabled"));
				pending.Add(new KeyValuePair<XmlElement, Component>(c, comp));
			}
			foreach (XmlElement child in Elements(e, "object"))
				BuildObject(child, go.m_Transform, "GameObject", pending, source);
			return go;
		}

		static IEnumerable<XmlElement> Elements(XmlElement e, string name)
		{
			foreach (XmlNode n in e.ChildNodes)
				if (n is XmlElement && n.Name == name)
					yield return (XmlElement)n;
		}

		/// <summary>Sets one field (or property) of a component or a serializable value from a field element.</summary>
		static void SetMember(object target, XmlElement f, GameObject root, string source)
		{
			string name = f.GetAttribute("name");
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (fi != null)
				{
					fi.SetValue(target, Value(f, fi.FieldType, fi.GetValue(target), root, source));
					return;
				}
				PropertyInfo pi = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (pi != null && pi.CanWrite)
				{
					pi.SetValue(target, Value(f, pi.PropertyType, pi.CanRead ? pi.GetValue(target) : null, root, source));
					return;
				}
			}
			Debug.LogError("View " + source + ": " + target.GetType().Name + " has no field '" + name + "'");
		}

		/// <summary>The value an element gives a member of this type: ref, asset, value, items, or nested fields.</summary>
		static object Value(XmlElement e, Type type, object current, GameObject root, string source)
		{
			if (e.HasAttribute("ref"))
				return Ref(e.GetAttribute("ref"), type, root, source);
			if (e.HasAttribute("asset"))
				return Asset(e.GetAttribute("asset"), type);
			if (e.HasAttribute("value"))
				return Parse(e.GetAttribute("value"), type);
			Type element = type.IsArray ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			if (element != null)
			{
				List<object> items = new List<object>();
				foreach (XmlElement item in Elements(e, "item"))
					items.Add(Value(item, element, null, root, source));
				if (type.IsArray)
				{
					Array arr = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
					return arr;
				}
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object o in items) list.Add(o);
				return list;
			}
			object obj = current ?? (type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true));
			foreach (XmlElement f in Elements(e, "field"))
				SetMember(obj, f, root, source);
			return obj;
		}

		/// <summary>An object of the view by path from its root ("." = root), as the member type or the named component.</summary>
		static object Ref(string spec, Type type, GameObject root, string source)
		{
			string path = spec, comp = null;
			int colon = spec.LastIndexOf(':');
			if (colon >= 0) { path = spec.Substring(0, colon); comp = spec.Substring(colon + 1); }
			Transform t = path == "." || path == "" ? root.m_Transform : root.m_Transform.Find(path);
			if ((object)t == null)
			{
				Debug.LogError("View " + source + ": no object '" + path + "'");
				return null;
			}
			Type want = comp != null ? EngineTypes.FindComponentType(comp) : type;
			if (want == null || want == typeof(GameObject) || want == typeof(Object))
				return t.gameObject;
			Component c = t.gameObject.GetComponent(want);
			if ((object)c == null)
				Debug.LogError("View " + source + ": object '" + path + "' has no " + want.Name);
			return c;
		}

		/// <summary>An asset by Resources path; a component type is looked up on a prefab, else stands as a blank one.</summary>
		static object Asset(string path, Type type)
		{
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
				if ((object)go == null)
				{
					go = GameObject.CreateAsset(path.Substring(path.LastIndexOf('/') + 1));
					go.AddComponent(type);
				}
				return go.GetComponent(type);
			}
			if (type == typeof(GameObject))
				return Resources.Load(path, typeof(GameObject));
			return Resources.Load(path, type);
		}

		static object Parse(string s, Type type)
		{
			if (type == typeof(string) || type == typeof(object)) return s;
			if (type == typeof(bool)) return bool.Parse(s);
			if (type.IsEnum) return Enum.Parse(type, s, true);
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(s, type, Inv);
			float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x.Trim(), Inv));
			float At(int i, float d) { return i < v.Length ? v[i] : d; }
			if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
			if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
			if (type == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
			if (type == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
			if (type == typeof(Rect)) return new Rect(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
			throw new FormatException("View value '" + s + "' for " + type.Name);
		}
	}
}
