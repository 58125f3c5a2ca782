using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// This is one templet statement: an action, a number that is unique per templet, a reuse flag
	/// and named in/out properties.
	/// </summary>
	internal class TempletStatement : ITempletStatement
	{
		private TempletStatementAction			m_enActionType;
		private bool							m_bUseExistent;
		private TempletVariableContainer		m_objInProperties		= new TempletVariableContainer();
		private TempletVariableContainer		m_objOutProperties		= new TempletVariableContainer();
		private TempletImpl						m_objOwner;
		/// <summary>
		/// "0" holds only until the constructor runs, which always overwrites it.
		/// </summary>
		private string							m_sNumber				= "0";

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="enAction">Action type</param>
		public TempletStatement(TempletStatementAction enAction, string sNumber, bool bUseExistent, TempletImpl objOwner)
		{
			m_enActionType	= enAction;
			m_sNumber		= sNumber;
			m_bUseExistent	= bUseExistent;
			m_objOwner		= objOwner;
		}

		/// <summary>
		/// Return the type of action this statement is specifies.
		/// </summary>
		public TempletStatementAction Action 
		{ 
			get { return m_enActionType; }
		}

		/// <summary>
		/// Return the number of current statement.
		/// </summary>
		public string Number 
		{
			get { return m_sNumber; }
		}

		/// <summary>
		/// Return the reuse flag of current statement.
		/// </summary>
		public bool UseExistent 
		{
			get { return m_bUseExistent; }
		}

		/// <summary>
		/// Return the number of input property for current statement.
		/// </summary>
		public int InPropertyCount 
		{
			get { return m_objInProperties.Count; }
		}

		/// <summary>
		/// Return the input property for current statement by index.
		/// </summary>
		/// <param name="nIndex">Property index</param>
		public ITempletStatementProperty getInProperty(int nIndex)
		{
			return m_objInProperties[nIndex] as ITempletStatementProperty;
		}		

		/// <summary>
		/// Return the input property for current statement by name.
		/// </summary>
		/// <param name="sName">Property name</param>
		public ITempletStatementProperty getInProperty(string sName)
		{
			return m_objInProperties.GetByName(sName) as ITempletStatementProperty;
		}

		/// <summary>
		/// Return the number of output property for current statement.
		/// </summary>
		public int OutPropertyCount 
		{
			get { return m_objOutProperties.Count; }
		}

		/// <summary>
		/// Return the output property for current statement by index.
		/// </summary>
		/// <param name="nIndex">Property index</param>
		public ITempletStatementProperty getOutProperty(int nIndex) 
		{
			return m_objOutProperties[nIndex] as ITempletStatementProperty;
		}

		/// <summary>
		/// Return the output property for current statement by name.
		/// </summary>
		/// <param name="sName">Property name</param>
		public ITempletStatementProperty getOutProperty(string sName)
		{
			return m_objOutProperties.GetByName(sName) as ITempletStatementProperty;
		}

		internal void AddInProperty(TempletStatementProperty objStatementProperty)
		{
			// As with the templet containers, a repeated property name is ignored, and the first
			// one wins.
			m_objInProperties.Add(objStatementProperty.Name, objStatementProperty);
		}
		
		internal void AddOutProperty(TempletStatementProperty objStatementProperty)
		{
			m_objOutProperties.Add(objStatementProperty.Name, objStatementProperty);
		}

		internal TempletContext Context
		{
			// The context is reached through the owning templet, so the owner must not be null.
			get { return m_objOwner.Context; }
		}

		internal TempletImpl Owner
		{ 
			get { return m_objOwner; }
		}
	}
}
