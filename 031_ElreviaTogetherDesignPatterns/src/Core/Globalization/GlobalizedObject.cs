/*
 * Base for objects shown through a custom type descriptor whose properties get localized names.
 * Every descriptor query except properties is passed to the standard TypeDescriptor with the
 * component's own type info. GetProperties instead wraps each real property in a
 * GlobalizedPropertyDescriptor keyed by the subclass's GetPrefix. The wrapped collection is built
 * once and cached in a field that both GetProperties overloads share.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Elrevia.Together.DesignPatterns.Core.Globalization
{
	public abstract class GlobalizedObject : ICustomTypeDescriptor 
	{
		/// <summary>
		/// Cache of wrapped descriptors; null until the first GetProperties call, after which both
		/// overloads return it as built, whatever attributes are passed later.
		/// </summary>
		private PropertyDescriptorCollection properties;

		#region Required methods..

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true );
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true );
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true );
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true );
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true );
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true );
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true );
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true );
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true );
		}

		#endregion

		/// <summary>
		/// Supplied by subclasses; prepended to each property key when resource strings are looked
		/// up.
		/// </summary>
		public abstract string GetPrefix();

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			if(properties == null)
			{
				PropertyDescriptorCollection coll = TypeDescriptor.GetProperties(this, attributes, true);
				properties = new PropertyDescriptorCollection(null);

				foreach( PropertyDescriptor pd in coll )
				{
					properties.Add( new GlobalizedPropertyDescriptor(GetPrefix(), pd) );
				}
			}

			return properties;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			if(properties == null)
			{
				PropertyDescriptorCollection coll = TypeDescriptor.GetProperties(this, true);
				properties = new PropertyDescriptorCollection(null);

				foreach( PropertyDescriptor pd in coll )
				{
					properties.Add( new GlobalizedPropertyDescriptor(GetPrefix(), pd) );
				}
			}

			return properties;
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Property values live on this object itself, so it owns every wrapped property.
			return this;
		}
	}
}
