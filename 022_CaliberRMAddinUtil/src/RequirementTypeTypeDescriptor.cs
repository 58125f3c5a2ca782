/*
 * Presents a requirement type's name, tag and description as three read-only entries under one
 * localized details category. The constructor reads the type once and keeps only its name, which
 * serves as the component name; GetClassName returns a localized label. Property requests return
 * the fixed set, and other metadata falls back to TypeDescriptor defaults for this object.
 */
using System;
using System.ComponentModel;

using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Util
{
	public sealed class RequirementTypeTypeDescriptor : ICustomTypeDescriptor
	{
		private PropertyDescriptorCollection propsCollection;
		private string Name;
		private IntegrationResources res = new IntegrationResources();

		public RequirementTypeTypeDescriptor(RequirementType reqType)
		{
			propsCollection = new PropertyDescriptorCollection(null);

			// Cached because reqType is not kept after construction.
			Name = reqType.Name;

			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPETYPEDESC_NAME"], Name, res["LABEL_REQTYPETYPEDESCCAT_DETAILS"], Name));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPETYPEDESC_TAG"], reqType.Tag, res["LABEL_REQTYPETYPEDESCCAT_DETAILS"], reqType.Tag));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPETYPEDESC_DESCRIPTION"], reqType.Description, res["LABEL_REQTYPETYPEDESCCAT_DETAILS"], reqType.Description));
		}

		public string GetComponentName()
		{
			return Name;
		}

		public string GetClassName()
		{
			return res["LABEL_REQTYPETYPEDESC_CLASSNAME"];
		}

		public PropertyDescriptorCollection GetProperties()   
		{   
			return propsCollection;
		}   
         
		/// <summary>
		/// The attribute filter is ignored; all three entries are returned.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(System.Attribute[] attrs)   
		{   
			return GetProperties();   
		}   
         
		/// <summary>
		/// Passing true reads class metadata directly instead of re-entering this custom
		/// descriptor.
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
		/// Each entry reports this descriptor as its owner.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)   
		{   
			return this;   
		}
	}
}
