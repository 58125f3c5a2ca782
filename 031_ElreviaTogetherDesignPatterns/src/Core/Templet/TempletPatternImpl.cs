/*
 * Runs a templet-based pattern for a caller that communicates through one shared property table.
 * The constructor asks the templet engine for a context by UPID and publishes the error list under
 * "$out_errors". Prepare builds the parameter grid and stores its UI under "$ui". CanApply
 * resolves the "$container" element, checks its metaclass against the registry item, copies the
 * input parameters into the table and compiles. Apply executes the compiled context and stores the
 * new element's ID under "$out_element". A step that fails copies the context's errors into the
 * shared list and returns false.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// For IPattern interface
	/// </summary>
	public class TempletPatternImpl: IPattern
	{
		/// <summary>
		/// GetProperties returns this table itself, so caller inputs such as "$container" or
		/// "$in_linkclient" (element IDs as boxed ints) and the outputs written here are seen by
		/// both sides.
		/// </summary>
		private Hashtable				m_objProperties;
		private ITempletContext			m_objContext;
		private Entity					m_objContainer;
		private ArrayList				m_objErrorList					= new ArrayList();
		private TempletParametersGrid	m_objTemplateUI					= null;

		public TempletPatternImpl(string sUPID)
		{
			m_objProperties				= new Hashtable();
			m_objContext				= TempletEngineAccess.Engine.CreateContext(sUPID);
			m_objProperties["$out_errors"] = m_objErrorList;
		}

		public Hashtable GetProperties()
		{
			return m_objProperties;
		}

		public bool Prepare()
		{
			bool bResult = false;

			if (m_objContext.IsLoaded)
			{
				m_objTemplateUI			= new TempletParametersGrid(m_objContext.Templet);
				m_objProperties["$ui"]		= m_objTemplateUI.UI;
				bResult = true;
			}

			if (!bResult)
			{
				CollectErrors();
			}

			return bResult;
		}

		public bool CanApply()
		{
			bool bResult = false;

			if (!m_objContext.IsLoaded)
			{
				m_objErrorList.Add(
					new PatternError(
						new TempletError(
						TempletErrorType.Loader,
						m_objContext.Templet.RegistryItem.UPID,
						DPResources.GetString("$error_conext_not_load"),
						this.GetType().FullName,
						"CanApply")));
			}
			else if (CanApplyForElement() 
				&& InitializeInputParameters()
				&& TempletEngineAccess.Engine.Compile(m_objContext))
			{
				// Reached only when the container check, input validation and compilation all
				// succeed; because of the && order, a bad container skips parameter copying and
				// compilation.
				bResult = true;
			}

			if (!bResult)
			{
				CollectErrors();
			}

			return bResult;
		}

		public bool Apply()
		{
			bool bResult = false;

			try
			{
				// Nothing runs unless CanApply compiled the context; execution failures are then
				// taken from the context by CollectErrors.
				if (m_objContext.IsCompiled && TempletEngineAccess.Engine.Execute(m_objContext))
				{
					CompleteApply();
					bResult = true;
				}
			}
			catch (Exception ex)
			{
				// Unexpected exceptions are recorded with type name, message and stack trace in
				// one string.
				this.m_objErrorList.Add(new PatternError(
											new TempletError(
												TempletErrorType.Executor,
												m_objContext.Templet.RegistryItem.UPID,
												ex.GetType().FullName + " " + ex.Message + " " + ex.StackTrace.ToString(),
												this.GetType().FullName,
												"Apply"))) ;
			}
			if (!bResult)
			{
				CollectErrors();
			}

			return bResult;
		}

		private bool CanApplyForElement()
		{
			bool bResult = false;
			
			object element = m_objProperties["$container"];
			if (element == null)
			{
				this.m_objErrorList.Add(
					new PatternError(
					new TempletError(
					TempletErrorType.Loader,
					m_objContext.Templet.RegistryItem.UPID,
					DPResources.GetString("$error_container_is_null"),
					this.GetType().FullName,
					"CanApply")));
			}
			else
			{
				// The container entry must be a boxed int element ID; a value of another type
				// makes this cast throw.
				int nElementID = (int)element;
				m_objContainer = ModelAccess.getInstance().findElement(nElementID) as Entity;
				if (m_objContainer == null)
				{
					this.m_objErrorList.Add(
						new PatternError(
						new TempletError(
						TempletErrorType.Loader,
						m_objContext.Templet.RegistryItem.UPID,
						DPResources.GetString("$error_container_cannot_find_container", nElementID.ToString()),
						this.GetType().FullName,
						"CanApply")));
				}
				else 
				{
					string sMetaclass = m_objContainer.getUniqueName().getMetaclass();

					// The container is accepted when the registry item supports its metaclass
					// either as a diagram or as a shape type.
					bool isSupport = 
						m_objContext.Templet.RegistryItem.IsSupportDiagram(sMetaclass) ||
						m_objContext.Templet.RegistryItem.IsSupportShapetype(sMetaclass);

					if (!isSupport)
					{
						this.m_objErrorList.Add(
							new PatternError(
							new TempletError(
							TempletErrorType.Loader,
							m_objContext.Templet.RegistryItem.UPID,
							DPResources.GetString("$error_container_metaclass_not_support", sMetaclass),
							this.GetType().FullName,
							"CanApply")));
					}
					else
					{
						bResult = true;
					}
				}
			}
			return bResult;
		}

		private bool InitializeInputParameters()
		{
			bool bResult			= true;

			// The context receives the container, the optional link ends, the class diagram and
			// the invocation rectangle before any parameter is read.
			m_objContext.ApplyFor	= m_objContainer;
			m_objContext.Client		= LinkClient;
			m_objContext.Supplier	= LinkSupplier;
			m_objContext.ClassDiagram = ClassDiagram;
			m_objContext.InvocationRectangle = InvocationRectangle;

			for (int index = 0; index < m_objContext.Templet.InputParametersCount; index ++)
			{
				ITempletInputParameter parameter
					= ((IInputParameters)m_objContext.Templet).getInputParameter(index);

				// Each parameter's value is copied into the shared table under its own name,
				// whether or not it validates.
				m_objProperties[parameter.Name]	= parameter.Value;

				// Only string values with a non-empty validation expression are checked; the loop
				// continues after a failure so every invalid parameter is reported.
				if (parameter.Validation != null 
					&& parameter.Validation.Length > 0
					&& parameter.Value is string)
				{
					string sValue = parameter.Value as string;
					if (!Elrevia.Together.DesignPatterns.Model.Utils.NameUtil.checkTemplateType(sValue, parameter.Validation))
					{
						this.m_objErrorList.Add(
							new PatternError(
							new TempletError(
							TempletErrorType.Loader,
							m_objContext.Templet.RegistryItem.UPID,
							DPResources.GetString("$error_input_parameter", parameter.Name),
							sValue,
							"CanApply")));
						bResult				= false;
					}
				}
			}
			
			return bResult;
		}

		private void CompleteApply()
		{
			// When execution created no element, nothing is written and "$out_element" keeps any
			// earlier value.
			if (m_objContext.CreatedElement != null)
			{
                m_objProperties["$out_element"] = m_objContext.CreatedElement.getUniqueName().getID();
			}
		}

		private void CollectErrors()
		{
			for (int index = 0; index < m_objContext.ErrorCount; index ++)
			{
				ITempletError error = m_objContext.getError(index);
				this.m_objErrorList.Add(new PatternError(error));
			}
		}

		/**
		 * The LinkClient used to create a new link target.
		 */
		private Entity LinkClient
		{
			get { return GetSpecialElement("$in_linkclient"); }
		}

		/**
		 * The LinkSupplier used to create a new link target.
		 */
		private Entity LinkSupplier
		{
			get { return GetSpecialElement("$in_linksupplier"); }
		}

		private Entity ClassDiagram
        {
            get { return GetSpecialElement("$class_diagram"); }
        }

        private Rectangle InvocationRectangle
		{
			get 
			{
				// A missing or non-Rectangle entry yields Rectangle.Empty.
				object objRectangle = m_objProperties["$invocation_rectangle"];
				if (objRectangle is Rectangle)
				{
					return (Rectangle)objRectangle;
				}
				return Rectangle.Empty;
			}
		}

		private Entity GetSpecialElement(string sInKey)
		{
			// An absent key gives null; otherwise the value is cast to an int ID, and a lookup
			// that finds nothing or finds a non-Entity also gives null.
			object container = m_objProperties[sInKey];
			if (container == null)
			{
				return null;
			}
			int nElementID = (int)container;
			Entity element 
				= ModelAccess.getInstance().findElement(nElementID) as Entity;
			return element;
		}
	}
}
