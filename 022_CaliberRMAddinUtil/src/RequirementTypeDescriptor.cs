/*
 * Presents one requirement's details as read-only entries. Six fixed fields go under a details
 * category, the validation text under its own category, and each custom attribute as its own entry
 * under an attributes category. All values arrive as arguments, so the descriptor keeps no link
 * back to a requirement object. Property requests return this fixed set; other metadata comes from
 * the default TypeDescriptor lookup for this object.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace CaliberRMAddin.Util
{
	public sealed class RequirementTypeDescriptor : ICustomTypeDescriptor
	{
		private PropertyDescriptorCollection propsCollection;
		private string Name;
		private IntegrationResources res = new IntegrationResources();

		public RequirementTypeDescriptor(string name, string version, string owner, string status, string priority, string description, string validation, Hashtable attributesHash)
		{
			propsCollection = new PropertyDescriptorCollection(null);

			Name = name;

			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_NAME"], name, res["LABEL_REQTYPEDESCCAT_DETAILS"], name));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_VERSION"], version, res["LABEL_REQTYPEDESCCAT_DETAILS"], version));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_OWNER"], owner, res["LABEL_REQTYPEDESCCAT_DETAILS"], owner));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_STATUS"], status, res["LABEL_REQTYPEDESCCAT_DETAILS"], status));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_PRIORITY"], priority, res["LABEL_REQTYPEDESCCAT_DETAILS"], priority));
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESC_DESCRIPTION"], description, res["LABEL_REQTYPEDESCCAT_DETAILS"], description));

			// The validation label doubles as its category name, which puts it in a group of its
			// own.
			propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(res["LABEL_REQTYPEDESCCAT_VALIDATION"], validation, res["LABEL_REQTYPEDESCCAT_VALIDATION"], validation));

			// Each key becomes an entry label; its value is shown through ToString but also passed
			// as the original object. The Hashtable gives no fixed key order, and a null table
			// would make the loop throw.
			foreach (string attrName in attributesHash.Keys)
				propsCollection.Add(new SimpleReadOnlyPropertyDescriptor(attrName, attributesHash[attrName].ToString(), res["LABEL_REQTYPEDESCCAT_ATTRIBUTES"], attributesHash[attrName]));
		}

		/// <summary>
		/// Returns the requirement name passed to the constructor.
		/// </summary>
		public string GetComponentName()
		{
			return Name;
		}

		public string GetClassName()
		{
			return res["LABEL_REQTYPEDESC_CLASSNAME"];
		}

		public PropertyDescriptorCollection GetProperties()   
		{   
			return propsCollection;
		}   
         
		/// <summary>
		/// Ignores the filter attributes and returns all entries.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attrs)   
		{   
			return GetProperties();   
		}   
         
		/// <summary>
		/// True skips the custom descriptor, so this lookup does not recurse into this class.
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
		/// Every entry is owned by this descriptor.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)   
		{   
			return this;   
		}
	}
}
