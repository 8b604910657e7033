using System;

namespace Rallato.XMLEngine
{
	/// <summary>The element name of a class that XLMGenerator writes.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class XMLDocument : Attribute
	{
		private readonly string m_name;

		public XMLDocument(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}
	}

	/// <summary>A property written as a child element of its object.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XMLSingleNode : XMLDocument
	{
		public XMLSingleNode(string name) : base(name)
		{
		}
	}

	/// <summary>A property written as an XML attribute of its object's element.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XMLSingleNodeAttributeAttribute : XMLDocument
	{
		public XMLSingleNodeAttributeAttribute(string name) : base(name)
		{
		}
	}

	/// <summary>A list property written as a child element holding one element for each item.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XMLList : XMLDocument
	{
		public XMLList(string name) : base(name)
		{
		}
	}

	/// <summary>A list of simple values written as one XML attribute, the values separated by commas.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XMLListAttributeAttribute : XMLDocument
	{
		public XMLListAttributeAttribute(string name) : base(name)
		{
		}
	}
}
