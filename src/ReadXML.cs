/*
 * Loads an XML text asset from Resources and turns each child of its root into a new T. Every
 * attribute whose name matches a public field of T is copied, converted to that field's type. T
 * needs a public parameterless constructor. The path and the instance being filled are kept in
 * static fields, one set per T.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using System.Reflection;

public static class ReadXML <T> where T : class 
{
	#region 路径初始化
	static string path;
	static T target = default(T);            // 解析当前数据用的
	static void SetXmlPath(string p)
	{
        path = p;
	}
	#endregion
	#region 读取 文件转换成XElement
	static XElement LoadXML()
	{
		if (path == null)
			return null;
        TextAsset xmlAssets = Resources.Load(path) as TextAsset;
       XElement xml =XElement.Parse(xmlAssets.text);
		return xml;
	}
	#endregion
	#region  创建实例化
	static void CreateInitiate()
	{
		System.Type type = typeof(T);

		ConstructorInfo ctor = type.GetConstructor(System.Type.EmptyTypes);

		target = (T)ctor.Invoke(null);
	}
	#endregion
	#region 读取节点
	static public List<T> ReadElements(string path)  // 读取节点
	{
		SetXmlPath(path);
		List<T> targetList = new List<T>();
		XElement xml = LoadXML();
		foreach (XElement node in xml.Elements())          // 每一个元素对应一个实例
		{
			targetList.Add(ReadElement(node));
		}
		return targetList;
	}
	static T ReadElement(XElement xml)           // 读取属性       
	{       
		if(target != null)
			target = null;
		CreateInitiate();

		System.Type targetType = target.GetType();

		FieldInfo[] fields = targetType.GetFields();
		string eleName = string.Empty;
		foreach (FieldInfo f in fields)
		{

			eleName = f.Name;
			// Attributes without a matching field are ignored, and fields without an attribute
			// keep their constructor value. For example, an attribute value "5" on an int field
			// becomes 5 through Convert.ChangeType; "2.5" is read as 2.5 on every locale.
			if (xml.Attribute(eleName) != null)   // 判断
				f.SetValue(target, System.Convert.ChangeType(xml.Attribute(eleName).Value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
	
		}
	
		return target;
	}
	#endregion
}
