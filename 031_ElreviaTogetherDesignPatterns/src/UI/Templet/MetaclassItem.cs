/*
 * Pairs display text with a metaclass string: ToString returns only the text, while the Metaclass
 * property returns the value kept behind it.
 */
namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Summary description for MetaclassItem.
	/// </summary>
	internal class MetaclassItem
	{
		private string m_sText;
		private string m_sMetaclass;
		
		internal MetaclassItem( string text, string metaclass )
		{
			m_sText = text;
			m_sMetaclass = metaclass;
		}

		public override string ToString()
		{
			return m_sText;
		}

		internal string Metaclass
		{
			get
			{
				return m_sMetaclass;
			}
		}
	}
}
