/*
 * Holds a model element's explicit tagged values by tag and falls back to default definitions on
 * lookup. StartUpdate and EndUpdate nest a counter, and the owner is notified when the outermost
 * EndUpdate brings it back to zero. SetTaggedValue notifies on every call, while InternalAdd never
 * does.
 */
using System.Collections;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for TaggedValueDictionary.
	/// </summary>
	public class TaggedValueDictionary : DictionaryBase
	{
		IDictionary m_DefaultValueDictionary;
		EcoElement m_Owner;

		internal void StartUpdate()
		{
			m_UpdateCount++;
		}

		internal void EndUpdate()
		{
			m_UpdateCount--;
			if(m_UpdateCount == 0)
				m_Owner.TaggedValueChanged();
		}

		private int m_UpdateCount = 0;

		internal TaggedValueDictionary(EcoElement owner, IDictionary defaultValues)
		{
			m_Owner = owner;
			m_DefaultValueDictionary = defaultValues;
		}

		/// <summary>
		/// An explicit non-null value wins. Otherwise the default table's TaggedValueDefinition
		/// supplies DefaultValue, and a tag in neither gives an empty string.
		/// </summary>
		public string GetTaggedValue(string tag)
		{
			object val = Dictionary[tag];
			if (val != null)
			{
				return (string)val;
			}
			
			TaggedValueDefinition tvd = (TaggedValueDefinition)m_DefaultValueDictionary[tag];

			val = m_DefaultValueDictionary[tag];
			if (tvd != null)
			{
				return tvd.DefaultValue;
			}
			return "";
		}

		public bool GetTaggedValueBool(string tag)
		{
			string s = GetTaggedValue(tag);

			// Only the exact strings "true" and "True" count; "TRUE" or "1" read as false.
			return s == "true" || s == "True";
		}

		public void SetTaggedValueBool(string tag, bool value)
		{
			if (value)
				SetTaggedValue(tag, "true");
			else
				SetTaggedValue(tag, "false");
		}

		/// <summary>
		/// Writes the values to the source once, after they were set one by one.
		/// </summary>
		internal void Commit()
		{
			m_Owner.TaggedValueChanged();
		}

		internal void InternalAdd(string tag, string val)
		{
			// Dictionary.Add throws if the tag is already present.
			Dictionary.Add(tag, val);
		}

		public void SetTaggedValue(string tag, string value)
		{
			Dictionary[tag] = value;
			m_Owner.TaggedValueChanged();
		}
	}
}
