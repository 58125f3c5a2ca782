/*
 * Describes one template parameter built from a model entity and its reference, with its name,
 * display name, default value and description filled in from the entity's "$name" property and its
 * localized shape type. UseExistent starts true only for five metaclasses. The Category and
 * Description attributes from System.ComponentModel group the editable properties for any property
 * grid that shows the object.
 */
using System;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Summary description for TemplateUIParameter.
	/// </summary>
	public class TemplateUIParameter
	{		
		private Entity m_Entity;
		private Reference m_Reference;
		private string m_Name;
		private string m_DisplayName;
		private string m_DefaultValue;
		private string m_Description;
		private bool m_UseExistent;
		
		public TemplateUIParameter( Entity entity, Reference reference )
		{
			m_Entity = entity;
			m_Reference = reference;
			m_Name = entity.getPropertyValue( "$name" );
			
			// The entity must be an Element: the cast gives null otherwise, and the call on it
			// throws. The metaclass becomes a resource key, so "Class" looks up
			// "$pattern_shapetype_Class".
			string shapeType = (entity as Element).getUniqueName().getMetaclass();
			shapeType = DPResources.getString( "$pattern_shapetype_" + shapeType );
			// The resource string is formatted with the localized shape type and the entity name.
			m_DisplayName = DPResources.getString(
				"$dlg_save_template_col_display_new",
				shapeType,
				entity.getPropertyValue( "$name" ) );
			m_DefaultValue = entity.getPropertyValue( "$name" );
			m_Description = DPResources.getString(
				"$dlg_save_template_col_description_new",
				shapeType,
				entity.getPropertyValue( "$name" ) );
			m_UseExistent = false;

			// The metaclass is read again because shapeType now holds the localized text, not the
			// raw metaclass.
			string metaclass = (entity as Element).getUniqueName().getMetaclass();
			// The comparisons are case-sensitive: "Class" sets UseExistent true, while "class" or
			// any other metaclass leaves it false.
			if ( "Interface".Equals(metaclass) || "Class".Equals(metaclass) ||
				"Operation".Equals(metaclass) || "Attribute".Equals(metaclass) ||
				"Property".Equals(metaclass) )
			{
				m_UseExistent = true;
			}
		}
		
		public Entity Entity
		{
			get
			{
				return m_Entity;
			}
		}

		public Reference Reference
		{
			get
			{
				return m_Reference;
			}
		}

		[System.ComponentModel.Category("Gneral")]
		[System.ComponentModel.DescriptionAttribute("Parameter name")]
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		[System.ComponentModel.Category("Gneral")]
		[System.ComponentModel.DescriptionAttribute("Parameter display name")]
		public string DisplayName
		{
			get
			{
				return m_DisplayName;
			}
			set
			{
				m_DisplayName = value;
			}
		}

		[System.ComponentModel.Category("Gneral")]
		[System.ComponentModel.DescriptionAttribute("Parameter default value")]
		public string DefaultValue
		{
			get
			{
				return m_DefaultValue;
			}
			set
			{
				m_DefaultValue = value;
			}
		}

		[System.ComponentModel.Category("Gneral")]
		[System.ComponentModel.DescriptionAttribute("Parameter description")]
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}
		
		[System.ComponentModel.Category("Gneral")]
		[System.ComponentModel.DescriptionAttribute("Use existent")]
		public bool UseExistent
		{
			get
			{
				return m_UseExistent;
			}
			set
			{
				m_UseExistent = value;
			}
		}
	}
} // end of namespace
