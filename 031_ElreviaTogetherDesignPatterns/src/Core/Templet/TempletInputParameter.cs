using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// This adds the wizard metadata to a variable: display name, description, default and a
	/// validation expression checked in CanApply.
	/// </summary>
	internal class TempletInputParameter:
		TempletVariable,
		ITempletInputParameter
	{
		private string								m_sDisplayName;
		private string								m_sDescription;
		private object								m_objDefaultValue;
		private string								m_sValid;
		
		/**
		 * Constructor
		 * @param strName Name
		 * @param enType Type
		 * @param strDisplayName DisplayName
		 * @param strDescription Description
		 * @param strDefaultValue DefaultValue
		 * @param strValid Valid
		 */
		public TempletInputParameter(string sName, TempletVariableType enType, string sDisplayName, string sDescription, object objDefaultValue, string sValid):
			base(sName, enType)
		{
			m_sDisplayName			= sDisplayName;
			m_sDescription			= sDescription;
			// The default is stored separately and is not copied into Value here.
			m_objDefaultValue		= objDefaultValue;
			m_sValid				= sValid;
		}

		/**
		 * Return the input parameter's display name.
		 * @see ITempletInputParameter#DisplayName
		 */
		public string DisplayName
		{
			get { return m_sDisplayName; }
		}

		/**
		 * Return the input parameter's description.
		 * @see ITempletInputParameter#Description
		 */
		public string Description
		{
			get { return m_sDescription; }
		}

		/**
		 * Return the input parameter's default value.
		 * @see ITempletInputParameter#DefaultValue
		 */
		public object DefaultValue
		{
			get { return m_objDefaultValue; }
		}

		/**
		 * Return the input parameter's validation expression.
		 * @see ITempletInputParameter#Validation
		 */
		public string Validation
		{ 
			get { return m_sValid; }
		}
	}
}
