/*
 * Stores a templet variable's fixed name and type together with a value that can be replaced at
 * any time.
 */
using System;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	internal class TempletVariable : Elrevia.Together.DesignPatterns.InternalAPI.Templet.ITempletVariable
	{
		private string								m_sName;
		private Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType		m_enType;
		private object								m_objValue;
		
		public TempletVariable(string sName, Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType enType)
		{
			m_sName			= sName;
			m_enType		= enType;
		}
		
		public string Name
		{
			get { return m_sName; }
		}

		public Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType Type
		{
			get { return m_enType; }
		}

		public object Value
		{
			get { return m_objValue; }
			set { m_objValue = value; }
		}

		/// <summary>
		/// True while Value is non-null; assigning null makes the variable unassigned again.
		/// </summary>
		public bool IsAssigned
		{
			get { return !(m_objValue == null); }
		}
	}
}
