using System.Collections;

using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// This holds one parsed templet: parameters and variables in declaration order, and statements
	/// both in a list and mapped by number.
	/// </summary>
	internal class TempletImpl : ITemplet, IInputParameters
	{
		private IPatternRegistryItem			m_objRegistryItem;
		private TempletVariableContainer		m_objInputParameters;
		private TempletVariableContainer		m_objOutputParameters;
		private TempletVariableContainer		m_objVariableList;
		private ArrayList						m_objTemplateStatements;
		private Hashtable						m_objTemplateStatementMap;
		private TempletContext					m_objContext;

		// Constructor ------------------------------------------------------------
		public TempletImpl(IPatternRegistryItem objRegistryItem, TempletContext objContext)
		{
			m_objRegistryItem						= objRegistryItem;
			m_objInputParameters		= new TempletVariableContainer();
			m_objOutputParameters		= new TempletVariableContainer();
			m_objVariableList			= new TempletVariableContainer();
			m_objTemplateStatements		= new ArrayList();
			m_objTemplateStatementMap	= new Hashtable();
			m_objContext				= objContext;
		}

		/**
		 * Return the registry item of the *.xtemplet descriptor.
		 * @see ITemplet#RegistryItem
		 */
		public IPatternRegistryItem RegistryItem
		{
			get { return m_objRegistryItem; }
		}

		/**
		 * Return the number of input parameters the *.xtemplet descriptor contains.
		 * @see ITemplet#getInputParametersCount()
		 */
		public int InputParametersCount
		{ 
			get { return m_objInputParameters.Count; }
		}
		
		/**
		 * Return the input parameter by index.
		 * @see ITemplet#getInputParameter(int)
		 */
		public ITempletInputParameter getInputParameter(int nIndex)
		{
			// The index must be in range, because ArrayList throws when it is not.
			return m_objInputParameters[nIndex] as ITempletInputParameter;
		}
		
		/**
		 * Return the input parameter by name.
		 * @see ITemplet#getInputParameter(string)
		 */
		public ITempletInputParameter getInputParameter(string sName)
		{
			return m_objInputParameters.GetByName(sName) as ITempletInputParameter;
		}

		/**
		 * Return the number of output parameters the *.xtemplet descriptor contains.
		 * @see ITemplet#OutputParametersCount
		 */
		public int OutputParametersCount
		{ 
			get { return m_objOutputParameters.Count; }
		}
		
		/**
		 * Return the output parameter by index.
		 * @see ITemplet#getOutputParameter(int)
		 */
		public ITempletOutputParameter getOutputParameter(int nIndex)
		{
			return m_objOutputParameters[nIndex] as ITempletOutputParameter;
		}
		
		/**
		 * Return the output parameter by name.
		 * @see ITemplet#getOutputParameter(string)
		 */
		public ITempletOutputParameter getOutputParameter(string sName)
		{
			return m_objOutputParameters.GetByName(sName) as ITempletOutputParameter;
		}

		/**
		 * Return the number of variables in descriptor.
		 * @see ITemplet#VariableCount
		 */
		public int VariableCount
		{ 
			get { return m_objVariableList.Count; }
		}
		
		/**
		 * Return the variable by index.
		 * @see ITemplet#getVariable(int)
		 */
		public ITempletVariable getVariable(int nIndex)
		{
			return m_objVariableList[nIndex] as ITempletVariable;
		}
		
		/**
		 * Return the variable by name.
		 * @see ITemplet#getVariable(string)
		 */
		public ITempletVariable getVariable(string sName)
		{
			return m_objVariableList.GetByName(sName) as ITempletVariable;
		}

		/**
		 * Return the number of statements in *.xtemplet descriptor.
		 * @see ITemplet#StatementCount
		 */
		public int StatementCount 
		{
			get { return m_objTemplateStatements.Count; }
		}
		
		/**
		 * Return the statement by index.
		 * @see ITemplet#getStatement(int)
		 */
		public ITempletStatement getStatement(int nIndex)
		{
			return m_objTemplateStatements[nIndex] as ITempletStatement;
		}
		
		#region Internal Methods

		internal void AddInputParameter(TempletInputParameter objInputParameter)
		{
			// Names are unique within each container. A second Add with the same name is silently
			// ignored, and the first entry is kept.
			m_objInputParameters.Add(objInputParameter.Name, objInputParameter);
		}
		
		internal void AddOutputParameter(TempletOutputParameter objOutputParameter)
		{
			m_objOutputParameters.Add(objOutputParameter.Name, objOutputParameter);
		}
		
		internal void AddVariable(TempletVariable objVariable)
		{
			m_objVariableList.Add(objVariable.Name, objVariable);
		}
		
		internal void AddStatement(TempletStatement objTemplateStatement)
		{
			m_objTemplateStatements.Add(objTemplateStatement);
			// A duplicate number is appended to the list again, but the map keeps only the last
			// one added; IsStatementExist is how a caller can avoid that.
			m_objTemplateStatementMap[objTemplateStatement.Number] = objTemplateStatement;
		}
		
		/// <summary>
		/// Inputs, outputs and variables share one namespace, so a name taken in any of them counts
		/// as existing.
		/// </summary>
		internal bool IsIdentifierExist(string sName)
		{
			if (m_objInputParameters.GetByName(sName) != null)
			{
				return true;
			}
			
			if (m_objOutputParameters.GetByName(sName) != null)
			{
				return true;
			}
			
			if (m_objVariableList.GetByName(sName) != null)
			{
				return true;
			}
			
			return false;
		}
		
		internal bool IsStatementExist(string sNumber)
		{
			return m_objTemplateStatementMap.ContainsKey(sNumber);
		}

		internal TempletContext Context
		{
			get { return m_objContext; }
		}

		#endregion
	}
}
