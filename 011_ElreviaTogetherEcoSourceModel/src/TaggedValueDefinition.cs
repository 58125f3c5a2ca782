/*
 * Holds one tag's name, value type and default value. It can only be built within this assembly,
 * e.g. by DefaultTaggedValues from the XML attributes tag, type and default.
 */
using System;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for TaggedValueDefinition.
	/// </summary>
	public class TaggedValueDefinition
	{
		private string m_Tag;
		private string m_Type;
		private string m_DefaultValue;

		internal TaggedValueDefinition(string tag, string type, string defaultvalue)
		{
			m_Tag = tag;
			m_Type = type;
			m_DefaultValue = defaultvalue;
		}

		public string Tag
		{
			get { return m_Tag; }
		}

		public string Type
		{
			get { return m_Type; }
		}

		public string DefaultValue
		{
			get { return m_DefaultValue; }
		}
	}
}
