/*
 * Presents a CaliberRM project as five read-only entries under one localized category for any
 * ICustomTypeDescriptor consumer: name, description, security, description mapping and description
 * sharing. Values are read from the project once, in the constructor. Boolean flags become
 * localized words, and the cached name serves as the component name. Property requests return that
 * fixed set, while other metadata lookups fall back to TypeDescriptor defaults for this object.
 */
using System;
using System.ComponentModel;

using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Util
{
	public sealed class ProjectTypeDescriptor : ICustomTypeDescriptor
	{
		private PropertyDescriptorCollection propsCollection;
		private string Name;
		private IntegrationResources res = new IntegrationResources();

		public ProjectTypeDescriptor(Project project)
		{
			propsCollection = new PropertyDescriptorCollection(null);
			// Kept in a field because GetComponentName returns it and the project itself is not
			// stored.
			Name = project.Name;

			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_PROJECTTYPEDESCRIPTOR_NAME"], Name, res["LABEL_PROJECTTYPEDESCRIPTORCAT_PROJECTINFO"], Name));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_PROJECTTYPEDESCRIPTOR_DESCRIPTION"], project.Description, res["LABEL_PROJECTTYPEDESCRIPTORCAT_PROJECTINFO"], project.Description));
			// A true SecurityDisabled shows the disabled word and false shows the enforced word;
			// the same text fills both value arguments.
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_PROJECTTYPEDESCRIPTOR_SECURITY"], project.SecurityDisabled ? res["VALUE_DISABLED"] : res["VALUE_ENFORCED"], res["LABEL_PROJECTTYPEDESCRIPTORCAT_PROJECTINFO"], project.SecurityDisabled ? res["VALUE_DISABLED"] : res["VALUE_ENFORCED"]));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_PROJECTTYPEDESCRIPTOR_DESCRIPTIONMAPPING"], project.AllowsDescriptionMapping ? res["VALUE_TRUE"] : res["VALUE_FALSE"], res["LABEL_PROJECTTYPEDESCRIPTORCAT_PROJECTINFO"], project.AllowsDescriptionMapping ? res["VALUE_TRUE"] : res["VALUE_FALSE"]));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_PROJECTTYPEDESCRIPTOR_DESCRIPTIONSHARING"], project.AllowsDescriptionSharing ? res["VALUE_TRUE"] : res["VALUE_FALSE"], res["LABEL_PROJECTTYPEDESCRIPTORCAT_PROJECTINFO"], project.AllowsDescriptionSharing ? res["VALUE_TRUE"] : res["VALUE_FALSE"]));
		}

		public string GetComponentName()
		{
			return Name;
		}

		public string GetClassName()
		{
			// The class name shown is a localized label, not the CLR type name.
			return res["LABEL_PROJECTTYPEDESCRIPTOR_CLASSNAME"];
		}

		public PropertyDescriptorCollection GetProperties()   
		{   
			return propsCollection;
		}   
         
		/// <summary>
		/// Attributes are ignored; the full set is returned.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(System.Attribute[] attrs)   
		{   
			return GetProperties();   
		}   
         
		/// <summary>
		/// True bypasses this custom descriptor, so the default lookup does not call back into it.
		/// </summary>
		public AttributeCollection GetAttributes()   
		{   
			return TypeDescriptor.GetAttributes(this, true);   
		}   
         
		public TypeConverter GetConverter()   
		{   
			return TypeDescriptor.GetConverter(this, true);   
		}   
         
		public EventDescriptor GetDefaultEvent()   
		{   
			return TypeDescriptor.GetDefaultEvent(this, true);   
		}   
         
		public PropertyDescriptor GetDefaultProperty()   
		{   
			return TypeDescriptor.GetDefaultProperty(this, true);   
		}   
         
		public object GetEditor(Type editorBaseType)   
		{   
			return TypeDescriptor.GetEditor(this, editorBaseType, true);   
		}   
         
		public EventDescriptorCollection GetEvents()   
		{   
			return TypeDescriptor.GetEvents(this, true);   
		}   
         
		public EventDescriptorCollection GetEvents(System.Attribute[] attrs)   
		{   
			return TypeDescriptor.GetEvents(this, attrs, true);   
		}   
         
		/// <summary>
		/// Reports this descriptor as the owner of every entry.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)   
		{   
			return this;   
		}
	}
}
