/*
 * Gives file-based templates their common behaviour on top of PatternImpl. It loads the header
 * from a properties path and registers input parameters for the macros the template text uses. It
 * also checks their values before applying and expands the text. ElementText and CanApply read the
 * input parameters that Prepare registers, so they depend on it having run; Prepare also publishes
 * a parameter grid under "$ui". The template text is read from disk once and cached.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	//
	// TemplateImpl class.
	//
	public abstract class TemplateImpl : PatternImpl
	{
		/// <summary>
		/// Built-in macros; user-defined macros are found in the text by
		/// StringUtil.getAllUserDefinedMacros and handled in their own loop.
		/// </summary>
		public const String NAME_MACRO				= "%Name%";
		public const String TYPE_MACRO				= "%Type%";
		public const String CLASS_NAME_MACRO		= "%Class_Name%";
		public const String LINK_DESTINATION_MACRO	= "%Dst%";
		public const String LINK_SHORT_DESTINATION_MACRO	= "%Short_Dst%";
		
		public const string DO_NOT_KEEP_TAG = "doNotKeepTag";
		public const string LINK_PREFIX = "lnk";

		/// <summary>
		/// Loaded in _init; it supplies UPID, the "category" property and the parameter defaults
		/// and labels.
		/// </summary>
		private TemplateHeader	m_pHeader;
		
		private string m_sName;
		private string m_sFileName;
		private string m_sProperty;
		private string m_sText;

		public TemplateImpl(string name, string template, string property)
		{
			m_sName = name;
			m_sFileName = template;
			m_sProperty = property;
			this._init();
		}

		public override string UPID
		{
			get
			{
				// The "upid" header property is also the key under which TemplateAccess caches the
				// template.
				return m_pHeader.GetProperty("upid");
			}
		}

		internal override Header Header
		{
			get
			{
				return m_pHeader;
			}
		}

		private void _init()
		{
			try
			{
				// Exceptions are swallowed: if the TemplateHeader constructor throws, m_pHeader
				// stays null and every later header access, including UPID, throws
				// NullReferenceException.
				m_pHeader = new TemplateHeader(m_sName, m_sFileName);
				m_pHeader.Load(m_sProperty);
			}
			catch(Exception)
			{
			}
		}

		protected string Text
		{
			get
			{
				// A failed read leaves m_sText null, so the next access tries again and callers
				// receive null meanwhile.
				if (m_sText == null)
				{
					try
					{
						StreamReader sr = File.OpenText(m_sFileName);
						m_sText = sr.ReadToEnd();
						sr.Close();
					}
					catch (Exception)
					{
					}
				}
				return m_sText;
			}
		}

		protected string ElementText
		{
			get
			{
				string sTempletText = this.Text;

				//
				// Template macro replace
				//
				ArrayList lstMacros = StringUtil.getAllUserDefinedMacros(sTempletText);
				// User macros are replaced first with their input parameter values, then %Name%,
				// %Class_Name% and the category-specific macros.
				for(int i=0; i<lstMacros.Count; i++)
				{
					string sMacroName = lstMacros[i] as string;
					// Values are cast with as, so a non-string parameter value is passed on as
					// null.
					string sMacroValue = (this.Params.getInputParameter(sMacroName).Value) as string;
					sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
				}

				if (sTempletText.IndexOf(NAME_MACRO) >= 0)
				{
					string sMacroName = NAME_MACRO;
					string sMacroValue = (this.Params.getInputParameter(sMacroName).Value) as string;
					sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
				}

				if (sTempletText.IndexOf(CLASS_NAME_MACRO) >= 0)
				{
					string sMacroName = CLASS_NAME_MACRO;
					// %Class_Name% comes from the container element's "$name" property, not from a
					// parameter.
					string sMacroValue = ((PropertyMap)Container).getPropertyValue("$name");
					sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
				}

				// Category values other than "Member" and "Link" get no further substitution.
				switch (m_pHeader.GetProperty("category"))
				{
					case "Member":
						if (sTempletText.IndexOf(TYPE_MACRO) >= 0)
						{
							String sMacroName = TYPE_MACRO;
							string sMacroValue = (this.Params.getInputParameter(sMacroName).Value) as string;
							sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
						}
						break;

					case "Link":
					{
						String sMacroName = LINK_DESTINATION_MACRO;
						// With a supplier the destination is its "$name"; without one it is the
						// %Dst% parameter that Prepare registered in that case.
						if (Supplier != null)
						{
							if (sTempletText.IndexOf(sMacroName) >= 0)
							{
								string sMacroValue = ((PropertyMap)Supplier).getPropertyValue("$name");
								sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
							}
						}
						else
						{
							if (sTempletText.IndexOf(sMacroName) >= 0)
							{
								string sMacroValue = (this.Params.getInputParameter(sMacroName).Value) as string;
								sTempletText = StringUtil.replaceMacro(sTempletText, sMacroName, sMacroValue);
							}
						}
					}
						break;
				}


				return sTempletText;
			}
		}

		/// <summary>
		/// Each user macro gets a default, display name and description from the keys "default.",
		/// "display." and "description." followed by the macro in the template's properties file;
		/// e.g. "%Max_Size%" is shown as "Max Size" when no display key exists.
		/// </summary>
		private void _userDefinedParameters()
		{
			ArrayList lstMacros = StringUtil.getAllUserDefinedMacros(this.Text);
			for(int i=0; i<lstMacros.Count; i++)
			{
				string sMacroName = lstMacros[i] as string;
				string sDefaultAttrName = "default" + "." + lstMacros[i];
				String sMacroDefaultValue = "";
				if (m_pHeader.GetValue(sDefaultAttrName) != null)
				{
					sMacroDefaultValue = m_pHeader.GetValue(sDefaultAttrName);
				}
				String sDisplayAttrName = "display" + "." + lstMacros[i];
				// Substring drops the first and last character, so a macro name must be at least
				// two characters long.
				String sMacroDisplayName = sMacroName.Substring(1,(sMacroName.Length-2)).Replace("_", " ");
				if (m_pHeader.GetValue(sDisplayAttrName) != null)
				{
					sMacroDisplayName = m_pHeader.GetValue(sDisplayAttrName);
				}
				String sDescriptionAttrName = "description" + "." + lstMacros[i];
				// The description falls back to the display name, whether derived or read from the
				// header.
				String sMacroDescription = sMacroDisplayName;
				if (m_pHeader.GetValue(sDescriptionAttrName) != null)
				{
					sMacroDescription = m_pHeader.GetValue(sDescriptionAttrName);
				}
				// Every user macro becomes a string parameter, defaulting to an empty string when
				// no default key exists.
				this.Params.AddInputParameter(new TempletInputParameter(sMacroName, TempletVariableType.TVT_String, sMacroDisplayName, sMacroDescription, sMacroDefaultValue, null));
			}
		}

		private void _namedParameter()
		{
			// The parameter is registered only when the text contains the macro; its default comes
			// from header key "defaultName" or is empty.
			if (Text.IndexOf(NAME_MACRO) >= 0)
			{
				string sMacroName = NAME_MACRO;
				String sMacroDefaultValue = "";
				String sDefaultAttrName = "defaultName";
				if (m_pHeader.GetValue(sDefaultAttrName) != null)
				{
					sMacroDefaultValue = m_pHeader.GetValue(sDefaultAttrName);
				}
				
				String sMacroDisplayName = DPResources.Resources.GetString("$template_ui_name");
				String sMacroDescription = DPResources.Resources.GetString("$template_ui_name_description");

				this.Params.AddInputParameter(new TempletInputParameter(sMacroName, TempletVariableType.TVT_String, sMacroDisplayName, sMacroDescription, sMacroDefaultValue, null));
			}
		}

		private void _typedParameter()
		{
			// Works like _namedParameter with header key "defaultType"; Prepare calls it only for
			// the Member category.
			if (Text.IndexOf(TYPE_MACRO) >= 0)
			{
				string sMacroName = TYPE_MACRO;
				String sMacroDefaultValue = "";
				String sDefaultAttrName = "defaultType";
				if (m_pHeader.GetValue(sDefaultAttrName) != null)
				{
					sMacroDefaultValue = m_pHeader.GetValue(sDefaultAttrName);
				}
				
				String sMacroDisplayName = DPResources.Resources.GetString("$template_ui_type");
				String sMacroDescription = DPResources.Resources.GetString("$template_ui_type_description");

				this.Params.AddInputParameter(new TempletInputParameter(sMacroName, TempletVariableType.TVT_String, sMacroDisplayName, sMacroDescription, sMacroDefaultValue, null));
			}
		}

		private void _dstParameter()
		{
			// Prepare calls this only for links without a supplier; the default comes from
			// "defaultDst".
			if (Text.IndexOf(LINK_DESTINATION_MACRO) >= 0)
			{
				string sMacroName = LINK_DESTINATION_MACRO;
				String sMacroDefaultValue = "";
				String sDefaultAttrName = "defaultDst";
				if (m_pHeader.GetValue(sDefaultAttrName) != null)
				{
					sMacroDefaultValue = m_pHeader.GetValue(sDefaultAttrName);
				}
				
				String sMacroDisplayName = DPResources.Resources.GetString("$template_ui_supplier");
				String sMacroDescription = DPResources.Resources.GetString("$template_ui_supplier_description");

				this.Params.AddInputParameter(new TempletInputParameter(sMacroName, TempletVariableType.TVT_String, sMacroDisplayName, sMacroDescription, sMacroDefaultValue, null));
			}
		}

		internal string FileName
		{
			get
			{
				return m_sFileName;
			}
		}

		public override bool Prepare()
		{
			// If base preparation fails, no parameters are registered and false is returned.
			if(base.Prepare())
			{
				// Registration order is %Name%, then %Type% or %Dst% by category, then user
				// macros; all are added before the grid is built from Params.
				_namedParameter();
				switch (m_pHeader.GetProperty("category"))
				{
					case "Member":
						_typedParameter();
						break;

					case "Link":
						if (Supplier == null)
						{
							_dstParameter();
						}
						break;
				}
				_userDefinedParameters();
				TempletParametersGrid objParamGrid = new TempletParametersGrid(this.Params);
				this.GetProperties()["$ui"] = objParamGrid.UI;
                return true;
            }

            return false;
		}

		//
		// Checks whether the template can be applied on the specified destination element.
		//
		public override bool CanApply()
		{
			// Each failed check adds its own error and validation continues, so all problems are
			// reported together; the result is false if any check failed.
			bool result = base.CanApply();
			if(result)
			{
				bool bChecked = true;
				// Type and destination values are checked with NameUtil.checkType, the name with
				// NameUtil.checkName; a null or empty value gets its own error instead.
				if (Text.IndexOf(TYPE_MACRO) >= 0)
				{
					string sTypeValue = (Params.getInputParameter(TYPE_MACRO).Value) as string;
					if (sTypeValue == null || sTypeValue.Length == 0)
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_type_is_null"), "CanApply");
						bChecked = false;
					}
					else if (!NameUtil.checkType(sTypeValue))
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_type_bad_id", sTypeValue), "CanApply");
						bChecked = false;
					}
				}
				if (Text.IndexOf(NAME_MACRO) >= 0)
				{
					string sNameValue = (Params.getInputParameter(NAME_MACRO).Value) as string;
					if (sNameValue == null || sNameValue.Length == 0)
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_name_is_null"), "CanApply");
						bChecked = false;
					}
					else if (!NameUtil.checkName(sNameValue))
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_name_bad_id", sNameValue), "CanApply");
						bChecked = false;
					}
				}
				if (Text.IndexOf(LINK_DESTINATION_MACRO) >= 0 && !(m_pHeader.GetProperty("category") == "Link" && Supplier != null))
				{
					// The destination is checked as an input parameter whenever the macro appears,
					// except for links with a supplier, for which Prepare does not register that parameter.
					string sDstValue = (Params.getInputParameter(LINK_DESTINATION_MACRO).Value) as string;
					if (sDstValue == null || sDstValue.Length == 0)
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_destination_is_null"), "CanApply");
						bChecked = false;
					}
					else if (!NameUtil.checkType(sDstValue))
					{
						this.addError(TempletErrorType.Executor, DPResources.Resources.GetString("$error_pattern_destination_bad_id", sDstValue), "CanApply");
						bChecked = false;
					}
				}
				return bChecked;
			}

			return false;
		}
	}
}
