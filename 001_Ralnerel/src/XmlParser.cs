using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// 오브젝트 목록을 XML 로 읽고 쓴다.
/// Document: a root element with one element per object, named after its type, holding one child element per public
/// field or property (properties with a non-public setter included).
/// persistent: the path is a file under Application.persistentDataPath. Otherwise Read takes a Resources path
/// (TextAsset, no extension) and Write a file path as given. append: the objects already in the file are kept.
/// log: each object read or written is logged.
/// </summary>
public static class XmlParser
{
	private const string ROOT = "root";

	public static List<T> Read<T>(string path, bool persistent, bool log) where T : new()
	{
		List<T> list = new List<T>();
		string text = null;

		if (persistent)
		{
			string file = Path.Combine(Application.persistentDataPath, path);
			if (File.Exists(file))
			{
				text = File.ReadAllText(file);
			}
		}
		else
		{
			TextAsset asset = Resources.Load(path) as TextAsset;
			if (asset != null)
			{
				text = asset.text;
			}
		}

		if (string.IsNullOrEmpty(text))
		{
			PDebug.Log("XmlParser : nothing to read at " + path);
			return list;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(text);
		ReadItems(doc, list, log);
		return list;
	}

	public static void Write<T>(List<T> list, string path, bool persistent, bool append, bool log) where T : new()
	{
		string file = persistent ? Path.Combine(Application.persistentDataPath, path) : path;

		List<T> items = new List<T>();
		if (append && File.Exists(file))
		{
			XmlDocument old = new XmlDocument();
			old.XmlResolver = null;
			old.Load(file);
			ReadItems(old, items, false);
		}
		items.AddRange(list);

		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement(ROOT);
		doc.AppendChild(root);

		foreach (T item in items)
		{
			XmlElement element = doc.CreateElement(typeof(T).Name);
			foreach (MemberInfo member in Members(typeof(T)))
			{
				object value = GetValue(member, item);
				XmlElement child = doc.CreateElement(member.Name);
				child.InnerText = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
				element.AppendChild(child);
			}
			root.AppendChild(element);

			if (log)
			{
				Debug.Log("XmlParser write : " + element.OuterXml);
			}
		}

		string dir = Path.GetDirectoryName(file);
		if (string.IsNullOrEmpty(dir) == false)
		{
			Directory.CreateDirectory(dir);
		}
		doc.Save(file);
	}

	private static void ReadItems<T>(XmlDocument doc, List<T> list, bool log) where T : new()
	{
		if (doc.DocumentElement == null)
		{
			return;
		}

		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			if (node.NodeType != XmlNodeType.Element || node.Name != typeof(T).Name)
			{
				continue;
			}

			T item = new T();
			object boxed = item;
			foreach (MemberInfo member in Members(typeof(T)))
			{
				XmlNode child = node.SelectSingleNode(member.Name);
				if (child != null)
				{
					SetValue(member, boxed, child.InnerText);
				}
			}
			item = (T)boxed;
			list.Add(item);

			if (log)
			{
				Debug.Log("XmlParser read : " + node.OuterXml);
			}
		}
	}

	private static List<MemberInfo> Members(Type type)
	{
		List<MemberInfo> members = new List<MemberInfo>();
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			members.Add(field);
		}
		foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (property.CanRead && property.GetSetMethod(true) != null && property.GetIndexParameters().Length == 0)
			{
				members.Add(property);
			}
		}
		return members;
	}

	private static object GetValue(MemberInfo member, object item)
	{
		FieldInfo field = member as FieldInfo;
		if (field != null)
		{
			return field.GetValue(item);
		}
		return ((PropertyInfo)member).GetValue(item, null);
	}

	private static void SetValue(MemberInfo member, object item, string text)
	{
		FieldInfo field = member as FieldInfo;
		Type type = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;

		object value;
		if (type.IsEnum)
		{
			value = Enum.Parse(type, text);
		}
		else
		{
			value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		if (field != null)
		{
			field.SetValue(item, value);
		}
		else
		{
			((PropertyInfo)member).GetSetMethod(true).Invoke(item, new object[] { value });
		}
	}
}
