/*
 * Wraps an existing property descriptor so a property grid shows a translated name, description
 * and category, while reads, writes, resets and type queries go straight to the wrapped
 * descriptor. Resource keys are the prefix given at construction joined directly to a key. That
 * key comes from the property's GlobalizedPropertyAttribute or, failing that, from its plain
 * display name.
 */
using System;
using System.ComponentModel;
using System.Resources;	

namespace Elrevia.Together.DesignPatterns.Core.Globalization 
{
	public class GlobalizedPropertyDescriptor : PropertyDescriptor 
	{
		private PropertyDescriptor basePropertyDescriptor;

		private string displayName = "";
		private string description = "";
		private string table = "";

		public GlobalizedPropertyDescriptor( string prefix, PropertyDescriptor basePropertyDescriptor ) : base( basePropertyDescriptor )
		{
			// The prefix is stored as the key table and concatenated with no separator, so prefix
			// "Proxy." and name "Target" look up "Proxy.Target".
			this.table = prefix;
			this.basePropertyDescriptor = basePropertyDescriptor;
		}

		public override bool CanResetValue(object component)
		{
			return basePropertyDescriptor.CanResetValue( component );
		}

		public override Type ComponentType 
		{
			get { return basePropertyDescriptor.ComponentType; }
		}

		public override string DisplayName 
		{
			get 
			{
				string outTable = "";
				string name = "";

				// If several GlobalizedPropertyAttribute instances are present the last one wins;
				// subclasses of that attribute fail the exact type check and are ignored.
				foreach (Attribute attr in basePropertyDescriptor.Attributes)
				{
					if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						name = ((GlobalizedPropertyAttribute) attr).Name;
						outTable = ((GlobalizedPropertyAttribute) attr).Table;
					}
				}
			
				if (outTable.Length == 0)
				{
					outTable = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name;
				}

				if (name.Length == 0)
				{
					name = basePropertyDescriptor.DisplayName;
				}

				displayName = GetLocalizedName(name);

				// Falls back to the untranslated display name when the resource lookup returns
				// null.
				if(displayName == null) 
					displayName = basePropertyDescriptor.DisplayName;

				return displayName; 
			}
		}

		protected virtual string GetLocalizedName( string key )
		{
			return DPResources.GetString( table + key );
		}

		public override string Description 
		{
			get 
			{
				string outTable = "";
				string desc = "";

				foreach (Attribute attr in basePropertyDescriptor.Attributes)
				{
					if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						desc = ((GlobalizedPropertyAttribute) attr).Description;
						outTable = ((GlobalizedPropertyAttribute) attr).Table;
					}
				}
			
				if (outTable.Length == 0)
				{
					outTable = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name;
				}

				if (desc.Length == 0)
				{
					// Without an attribute description the display name serves as the key, giving
					// a lookup of prefix + name + "_description".
					desc = basePropertyDescriptor.DisplayName;
				}

				description = GetLocalizedDescription(desc);

				// A missing resource yields an empty description rather than null.
				if(description == null) 
					description = "";
				
				return description; 
			}
		}

		protected virtual string GetLocalizedDescription( string key )
		{
			return DPResources.GetString( table + key + "_description" );
		}

		public override object GetValue(object component) 
		{
			return basePropertyDescriptor.GetValue(component);
		}

		public override bool IsReadOnly 
		{
			get { return basePropertyDescriptor.IsReadOnly; }
		}

		public override string Name 
		{
			get { return basePropertyDescriptor.Name; }
		}

		public override string Category 
		{
			get 
			{
				string baseCategory = base.Category;
				// Only the default "General" category is translated; any other category name is
				// passed through as declared.
				if("General".Equals(baseCategory))
				{
					return DPResources.GetString("$category_general");
				}
				else
				{
					return baseCategory;
				}
			}
		}

		public override Type PropertyType 
		{
			get { return basePropertyDescriptor.PropertyType; }
		}

		public override void ResetValue(object component) 
		{
			basePropertyDescriptor.ResetValue(component);
		}

		public override bool ShouldSerializeValue(object component) 
		{
			return basePropertyDescriptor.ShouldSerializeValue(component);
		}

		public override void SetValue(object component, object value) 
		{
			basePropertyDescriptor.SetValue(component, value);
		}
	}
}
