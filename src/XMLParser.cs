using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// Reads a level layout, Resources XML/NormalMode/Level-<id> (used by every mode but angel).
///
/// Shape (the root's name is free; every Object is read in document order):
///   <Level>
///     <Object name="Bow">                       any prefab under Resources/Prefabs, a p_Shape*/Platform2
///       <Position x="-6" y="-2" z="0"/>          shape under Resources/Shapes, or an *Arrow pickup.
///       <Rotation x="0" y="0" z="0"/>            Rotation and Scale may be left out (0,0,0 and 1,1,1).
///       <Scale x="1" y="1" z="1"/>               "Bow" must come before cameraXml.
///     </Object>
///     <Object name="cameraXml">
///       <Default Size="5"/>                     start camera size (required)
///       <MaxCameraSize Size="8"/>               max zoom; when left out it reads as Size "8"
///       <RemainingArrow Value="5"/>             arrows that may be used for 3 stars (optional)
///       <MultiScreen Value="2"/>                number of screens (optional; 2 gives max zoom 14)
///     </Object>
///     <Object name="LinePoints">                every element inside is a point: no Position here
///       <Point x="0" y="0" z="0"/> ...
///     </Object>
///     <Object name="GhostZombiePoints">         also ZombieShipPoints: only a Position, then the
///       <Position x="0" y="3" z="0"/>            points; the point readers skip the first element
///       <Point x="0" y="0" z="0"/> ...           (the Position); the k-th Point goes to child k-1
///     </Object>
///   </Level>
/// </summary>
public class XMLParser
{
	public static XMLParser XMLInst = new XMLParser();

	// The objects of the last level read, in document order.
	public static List<ObjectData> data = new List<ObjectData>();

	public class Point3
	{
		public string x, y, z;
		public Point3(string x, string y, string z) { this.x = x; this.y = y; this.z = z; }
	}

	public class SizeData
	{
		public string Size;
		public SizeData(string size) { Size = size; }
	}

	public class ValueData
	{
		public string Value;
		public ValueData(string value) { Value = value; }
	}

	// One Object of the level: its name and the values of its child elements, as strings. A child
	// that is absent is null, except those defaulted below.
	public class ObjectData
	{
		public string Name;
		public Point3 _Position, _Rotation, _Scale;
		public SizeData _Default, _MaxCameraSize;
		public ValueData _RemainingArrow, _MultiScreen;
	}

	public void FillData(XDocument doc)
	{
		data.Clear();
		foreach(XElement obj in doc.Descendants("Object"))
		{
			ObjectData entry = new ObjectData();
			entry.Name = (string)obj.Attribute("name");
			entry._Position = ReadPoint(obj.Element("Position"), null);
			entry._Rotation = ReadPoint(obj.Element("Rotation"), "0");
			entry._Scale = ReadPoint(obj.Element("Scale"), "1");
			if(obj.Element("Default") != null)
				entry._Default = new SizeData((string)obj.Element("Default").Attribute("Size"));
			// The normal, ship and top-to-bottom readers test the object, the balloon reader its
			// Size; both fall back to 8, so a missing MaxCameraSize reads as 8.
			if(entry.Name == "cameraXml")
				entry._MaxCameraSize = new SizeData(obj.Element("MaxCameraSize") != null ? (string)obj.Element("MaxCameraSize").Attribute("Size") : "8");
			if(obj.Element("RemainingArrow") != null)
				entry._RemainingArrow = new ValueData((string)obj.Element("RemainingArrow").Attribute("Value"));
			if(obj.Element("MultiScreen") != null)
				entry._MultiScreen = new ValueData((string)obj.Element("MultiScreen").Attribute("Value"));
			data.Add(entry);
		}
	}

	static Point3 ReadPoint(XElement e, string missing)
	{
		if(e == null)
			return missing == null ? null : new Point3(missing, missing, missing);
		return new Point3((string)e.Attribute("x"), (string)e.Attribute("y"), (string)e.Attribute("z"));
	}

	/// <summary>
	/// The index-th (from 0) element named elementName whose attribute attrName is attrValue, or null.
	/// </summary>
	public XElement GetDataFromField(XDocument doc, string elementName, string attrName, string attrValue, int index)
	{
		int found = 0;
		foreach(XElement e in doc.Descendants(elementName))
		{
			if((string)e.Attribute(attrName) == attrValue)
			{
				if(found == index)
					return e;
				found++;
			}
		}
		return null;
	}
}
