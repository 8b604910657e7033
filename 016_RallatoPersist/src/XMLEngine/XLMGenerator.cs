/*
 * ToXML builds an XmlDocument around one recursive Write of the source, and ToClass parses the
 * text and hands its root element to a recursive Read. The class keeps no state, so one instance
 * can serve any number of calls. Both directions walk the same MarkedProperties sequence, so each
 * property is looked for under the name and mark it was written with. Both use IsSimple to choose
 * between plain text and a nested element, and ToText and FromText form the matching conversion
 * pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Rallato.XMLEngine
{
	/// <summary>
	/// Writes an object whose class carries XMLDocument as XML, and reads it back: each property
	/// marked XMLSingleNode becomes a child element, XMLSingleNodeAttribute an attribute (a child
	/// element when its value is such an object), XMLList a
	/// child element holding the items, XMLListAttribute an attribute of comma-separated values.
	/// Properties without these marks are skipped. Values are written in the invariant culture;
	/// enums by name, dates in round-trip form.
	/// </summary>
	public class XLMGenerator
	{
		public XLMGenerator()
		{
		}

		public string ToXML(object source)
		{
			XmlDocument doc = new XmlDocument();
			// The element Write returns becomes the document root, named from the source's class,
			// with every marked property below it.
			doc.AppendChild(Write(doc, source));
			return doc.OuterXml;
		}

		public object ToClass(Type type, string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			// The root's own name is not compared with the type; only its attributes and children
			// are read.
			return Read(type, doc.DocumentElement);
		}

		/// <summary>
		/// Only a mark of exactly the XMLDocument class names the element; otherwise the type name
		/// is used, so an unmarked class Visit is written as a Visit element.
		/// </summary>
		private static string ElementName(Type type)
		{
			XMLDocument mark = (XMLDocument)Attribute.GetCustomAttribute(type, typeof(XMLDocument), true);
			return mark != null && mark.GetType() == typeof(XMLDocument) ? mark.Name : type.Name;
		}

		/// <summary>
		/// Public instance properties come first, then those of each implemented interface, so a
		/// class property wins over an interface one with the same mark. Indexers are skipped. The
		/// duplicate key joins the mark's class name and its Name, so two XMLSingleNode marks named
		/// Id yield only the first property, while an XMLSingleNode Id and an
		/// XMLSingleNodeAttribute Id both pass.
		/// </summary>
		private static IEnumerable<KeyValuePair<PropertyInfo, XMLDocument>> MarkedProperties(Type type)
		{
			List<PropertyInfo> properties = new List<PropertyInfo>(type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
			foreach (Type face in type.GetInterfaces())
				properties.AddRange(face.GetProperties());
			HashSet<string> seen = new HashSet<string>();
			foreach (PropertyInfo property in properties)
			{
				if (property.GetIndexParameters().Length > 0)
					continue;
				XMLDocument mark = (XMLDocument)Attribute.GetCustomAttribute(property, typeof(XMLDocument), true);
				if (mark != null && seen.Add(mark.GetType().Name + "/" + mark.Name))
					yield return new KeyValuePair<PropertyInfo, XMLDocument>(property, mark);
			}
		}

		/// <summary>
		/// Any class or struct without an XMLDocument mark also counts as simple, so it is turned
		/// into text by its TypeConverter rather than nested.
		/// </summary>
		private static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
				|| !Attribute.IsDefined(type, typeof(XMLDocument), true);
		}

		/// <summary>
		/// Dates use the round-trip pattern so that FromText can restore their Kind; every other
		/// value goes through its type's converter in the invariant culture, so 1.5 stays "1.5"
		/// whatever the machine's culture.
		/// </summary>
		private static string ToText(object value)
		{
			if (value is DateTime)
				return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
		}

		private static object FromText(string text, Type type)
		{
			if (type == typeof(DateTime))
				return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
		}

		/// <summary>
		/// The first generic type up the base chain supplies the item type: List&lt;int&gt; gives
		/// int, and a class deriving from List&lt;Tooth&gt; gives Tooth. Failing that, an
		/// IEnumerable&lt;T&gt; interface supplies it, else object.
		/// </summary>
		private static Type ItemType(Type listType)
		{
			for (Type t = listType; t != null; t = t.BaseType)
				if (t.IsGenericType)
					return t.GetGenericArguments()[0];
			foreach (Type face in listType.GetInterfaces())
				if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IEnumerable<>))
					return face.GetGenericArguments()[0];
			return typeof(object);
		}

		/// <summary>
		/// A null property value is skipped, so nothing is written for it, and Read then leaves
		/// that property as the constructor set it.
		/// </summary>
		private XmlElement Write(XmlDocument doc, object source)
		{
			XmlElement element = doc.CreateElement(ElementName(source.GetType()));
			foreach (KeyValuePair<PropertyInfo, XMLDocument> marked in MarkedProperties(source.GetType()))
			{
				object value = marked.Key.GetValue(source, null);
				if (value == null)
					continue;
				string name = marked.Value.Name;
				// An attribute mark whose value is a marked object falls through to the last
				// branch and is written as a child element instead.
				if (marked.Value is XMLSingleNodeAttributeAttribute && IsSimple(value.GetType()))
				{
					element.SetAttribute(name, ToText(value));
				}
				else if (marked.Value is XMLListAttributeAttribute)
				{
					// Each item goes through ToText and the texts are joined by commas, so a list
					// holding 1, 2 and 3 gives "1,2,3".
					List<string> texts = new List<string>();
					foreach (object item in (IEnumerable)value)
						texts.Add(ToText(item));
					element.SetAttribute(name, string.Join(",", texts.ToArray()));
				}
				else if (marked.Value is XMLList)
				{
					// Each item is written as its own element, named from the item's class, inside
					// one element named by the mark.
					XmlElement list = doc.CreateElement(name);
					foreach (object item in (IEnumerable)value)
						list.AppendChild(Write(doc, item));
					element.AppendChild(list);
				}
				else
				{
					// XMLSingleNode marks, and any mark not matched above, land here: simple
					// values become the element's text, and marked objects a nested element.
					XmlElement child = doc.CreateElement(name);
					if (IsSimple(value.GetType()))
						child.InnerText = ToText(value);
					else
						child.AppendChild(Write(doc, value));
					element.AppendChild(child);
				}
			}
			return element;
		}

		private object Read(Type type, XmlElement element)
		{
			// The second argument lets a non-public parameterless constructor be used; the type
			// must have one.
			object target = Activator.CreateInstance(type, true);
			foreach (KeyValuePair<PropertyInfo, XMLDocument> marked in MarkedProperties(type))
			{
				PropertyInfo property = marked.Key;
				if (!property.CanWrite)
					continue;
				string name = marked.Value.Name;
				Type propertyType = property.PropertyType;
				// A property that names an interface is read as the class of the object the target holds.
				object current = propertyType.IsInterface && property.CanRead ? property.GetValue(target, null) : null;
				Type valueType = current != null ? current.GetType() : propertyType;
				object value;
				// This test mirrors Write's choice of branch, so a value is looked for where Write
				// put it; a missing attribute or child leaves the property untouched.
				if ((marked.Value is XMLSingleNodeAttributeAttribute && IsSimple(valueType)) || marked.Value is XMLListAttributeAttribute)
				{
					if (!element.HasAttribute(name))
						continue;
					string text = element.GetAttribute(name);
					if (marked.Value is XMLSingleNodeAttributeAttribute)
					{
						// The text is parsed as the declared property type, not as valueType.
						value = FromText(text, propertyType);
					}
					else
					{
						IList list = NewList(propertyType);
						// Empty parts are dropped, so "1,,2" reads as 1 and 2, and an empty
						// attribute gives an empty list.
						foreach (string part in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
							list.Add(FromText(part, ItemType(propertyType)));
						value = list;
					}
				}
				else
				{
					// The indexer returns the first child element with this name, or null when
					// there is none.
					XmlElement child = element[name];
					if (child == null)
						continue;
					if (marked.Value is XMLList)
					{
						IList list = NewList(propertyType);
						// Only element children are read, each as the list's item type; the item
						// element's name is not checked.
						foreach (XmlNode node in child.ChildNodes)
							if (node is XmlElement)
								list.Add(Read(ItemType(propertyType), (XmlElement)node));
						value = list;
					}
					else if (IsSimple(valueType))
						value = FromText(child.InnerText, propertyType);
					else
						value = child.FirstChild is XmlElement ? Read(valueType, (XmlElement)child.FirstChild) : null;
				}
				// The built value replaces whatever the constructor had put in the property.
				property.SetValue(target, value, null);
			}
			return target;
		}

		/// <summary>
		/// A concrete list type is created as itself; an interface or abstract one becomes a
		/// List&lt;T&gt; of its item type, so IList&lt;string&gt; gives List&lt;string&gt;.
		/// </summary>
		private static IList NewList(Type listType)
		{
			if (!listType.IsInterface && !listType.IsAbstract)
				return (IList)Activator.CreateInstance(listType, true);
			return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ItemType(listType)));
		}
	}
}
