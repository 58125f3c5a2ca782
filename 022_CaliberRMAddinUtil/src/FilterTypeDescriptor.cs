/*
 * Exposes a filter's owner, status, priority and responsibility settings as four read-only entries
 * under one localized category. It serves any consumer that reads properties through
 * ICustomTypeDescriptor, such as a property grid. The filter is read only in the constructor.
 * Property requests return that fixed collection. Attribute, converter, event and editor requests
 * fall back to the default TypeDescriptor lookup for this object.
 */
using System;
using System.ComponentModel;

using CaliberRM.RequirementTreeControl;

namespace CaliberRMAddin.Util
{
	public sealed class FilterTypeDescriptor : ICustomTypeDescriptor
	{
		private PropertyDescriptorCollection propsCollection;
		private IntegrationResources res = new IntegrationResources();

		public FilterTypeDescriptor(FilterSettings filter)
		{
			propsCollection = new PropertyDescriptorCollection(null);

			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_OWNER"], filter.OwnerFilter, res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], filter.OwnerFilter));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_STATUS"], filter.StatusFilter, res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], filter.StatusFilter));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_PRIORITY"], filter.PriorityFilter, res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], filter.PriorityFilter));

			// Responsibility is one entry chosen by case. If both are empty, the value is empty.
			// If a group is set, it wins even when a user is also set, and is formatted with the
			// group label. Otherwise the user label is used.
			if (filter.ResponsibleGroupFilter.Equals("") && filter.ResponsibleUserFilter.Equals(""))
				propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY"], "", res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], ""));
			else if (!filter.ResponsibleGroupFilter.Equals(""))
				propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY"], String.Format(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY_GROUP"], filter.ResponsibleGroupFilter), res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], String.Format(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY_GROUP"], filter.ResponsibleGroupFilter)));
			else
				propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY"], String.Format(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY_USER"], filter.ResponsibleUserFilter), res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"], String.Format(res["LABEL_FILTERTYPEDESCRIPTOR_RESPONSIBILITY_USER"], filter.ResponsibleUserFilter)));
		}

		/// <summary>
		/// The component name is the category label, not a filter value.
		/// </summary>
		public string GetComponentName()
		{
			return res["LABEL_FILTERTYPEDESCRIPTORCAT_FILTERSETTINGS"];
		}

		public string GetClassName()
		{
			return "";
		}

		public PropertyDescriptorCollection GetProperties()   
		{   
			return propsCollection;
		}   
         
		/// <summary>
		/// The attribute filter is ignored; all four entries come back whatever is asked for.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attrs)   
		{   
			return GetProperties();   
		}   
         
		/// <summary>
		/// Passing true skips this object's custom descriptor, so the lookup reads the class's own
		/// metadata instead of calling back into this class.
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
         
		public EventDescriptorCollection GetEvents(Attribute[] attrs)   
		{   
			return TypeDescriptor.GetEvents(this, attrs, true);   
		}   
         
		/// <summary>
		/// Every entry's owner is this descriptor itself.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)   
		{   
			return this;   
		}
	}
}
