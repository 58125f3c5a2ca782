/*
 * Holds one named property of a templet statement: its raw value string, its kind and the
 * statement that owns it.
 */
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	internal class TempletStatementProperty : ITempletStatementProperty
	{
		private string									m_sName;
		private string									m_sValue;
		private TempletStatementPropertyKind			m_enKind;
		private TempletStatement						m_objOwner;
		private TempletOperation					m_objOperation;

		public TempletStatementProperty(string sName, string sValue, TempletStatementPropertyKind enKind, TempletStatement objOwner)
		{
			m_sName			= sName;
			m_sValue		= sValue;
			m_enKind		= enKind;
			m_objOwner		= objOwner;
		}

		/**
		 * Return the propery's name.
		 */
		public string Name
		{
			get { return m_sName; }
		}

		/**
		 * Return the propery's value
		 */
		public string Value
		{ 
			get { return m_sValue; }
		} 

		/**
		 * Return the property's Kind
		 */
		public TempletStatementPropertyKind Kind
		{ 
			get { return m_enKind; }
		}

		public ITempletOperation Operation
		{ 
			get { return m_objOperation; }
		}

		/// <summary>
		/// The operation is attached after construction; until this is called, Operation returns
		/// null.
		/// </summary>
		internal void SetOperation(TempletOperation m_objOperation)
		{
			this.m_objOperation = m_objOperation;
		}

		/// <summary>
		/// The context is resolved through the owning statement, which takes it from its templet.
		/// </summary>
		internal TempletContext Context
		{ 
			get { return m_objOwner.Context; }
		}

		internal TempletStatement Owner
		{ 
			get { return m_objOwner; }
		}
	}
}
