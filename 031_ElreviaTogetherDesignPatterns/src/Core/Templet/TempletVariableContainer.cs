using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// This is an ordered, name-indexed collection: the list keeps the insertion order for index
	/// access, and the hashtable gives lookup by name.
	/// </summary>
	internal class TempletVariableContainer
	{
		private ArrayList	m_buffer				= new ArrayList();
		private Hashtable	m_hashtable				= new Hashtable();
		
		/**
		 * Constructor
		 */	
		public TempletVariableContainer()
		{
		}

		/**
		 * Return the number of variables in container
		 * @return the number of variables in container
		 */
		public int Count 
		{
			get { return m_buffer.Count; }
		}
		
		/**
		 * Return the variable by index.
		 * @param nIndex Index to get
		 * @return the variable instance in container
		 */
		public object this[int nIndex]
		{
			get { return m_buffer[nIndex]; }
		}

		/**
		 * Return the variable by name.
		 * @param strName Name to get
		 * @return the variable instance in container
		 */
		public object GetByName(string sName)
		{
			object objReturnValue = null;
			// A missing name gives null rather than throwing.
			if (m_hashtable.ContainsKey(sName))
			{
				objReturnValue = m_hashtable[sName];
			}
			return objReturnValue;
		}
	

		/**
		 * Append a variable to the container.
		 * @param strName Name
		 * @param objVariable An instance for Variable
		 */
		public void Add(string sName, object objVariable)
		{
			// Both structures change together or not at all, so Count and index access stay
			// consistent with name lookup.
			if (!m_hashtable.ContainsKey(sName))
			{
				m_buffer.Add(objVariable);
				m_hashtable.Add(sName, objVariable);
			}
		}
	}
}
