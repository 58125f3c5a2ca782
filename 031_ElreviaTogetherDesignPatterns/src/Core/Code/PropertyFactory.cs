/*
 * Central dispatch for reading and writing model properties. A lazily built table maps
 * "Metaclass-Property" keys to provider objects, and any property without a provider falls back to
 * the entity's own property storage. Each public method calls initialize first, so callers need no
 * setup step.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;

	public abstract class PropertyFactory
	{
		/// <summary>
		/// Built once by initialize. A provider is stored under one key for each metaclass it
		/// declares, so MethodVisibility alone fills five entries.
		/// </summary>
		private static System.Collections.Hashtable propertyProviders;
		
		private PropertyFactory()
		{
		}
		public static PropertyProvider getPropertyProvider(System.String metaclass, System.String property)
		{
			initialize();
			
			PropertyProvider ret = propertyProviders[metaclass + "-" + property] as PropertyProvider;
			
			return ret;
		}
		
		public static string GetPropertyValue(Entity entity, string property)
		{
			initialize();
			
			String key = entity.getUniqueName().getMetaclass() + "-" + property;
			
			PropertyProvider pp = propertyProviders[key] as PropertyProvider;
			if (pp != null)
			{
				return pp.GetProperty(entity);
			}
			
			return entity.getPropertyValue(property);
		}
		
		/// <summary>Calls the apropiate property provider to changle the property value
		/// Return 1 if value has been changed
		/// 0 if no change needed
		/// -1 in case of error
		///    </summary>
		public static int SetPropertyValue(Entity entity, string property, string val)
		{
			initialize();
			
			String key = entity.getUniqueName().getMetaclass() + "-" + property;
			
			PropertyProvider pp = propertyProviders[key] as PropertyProvider;
			if (pp != null)
			{
				String val1 = pp.GetProperty(entity);
				// A null value never counts as unchanged, so it always reaches the write.
				if (val != null && val.Equals(val1))
					return 0;
				if (pp.SetProperty(entity, val))
					return 1;
				else
					return -1;
			}
			
			String val0 = entity.getPropertyValue(property);
			if (val != null && val.Equals(val0))
				return 0;
			// Without a provider, a value the entity refuses raises an exception instead of
			// returning -1. An accepted write counts as 1 only when the stored value equals val.
			if (entity.canSetPropertyValue(property, val))
			{
				Property p = entity.setPropertyValue(property, val);
				if (p != null)
				{
					if (System.Object.Equals(val, p.getValue()))
						return 1;
					else
						return - 1;
				}
			}
			else
			{
				throw new System.Exception(DPResources.FormatString("$error_entity_set_property", entity.getUniqueName().getMetaclass(), property, val));
			}
			
			return - 1;
		}
		
		/// <summary>
		/// Registers three providers; MethodBody covers both the Operation-Body and the
		/// Property-Body keys.
		/// </summary>
		private static void initialize()
		{
			if (propertyProviders == null)
			{
				propertyProviders = new System.Collections.Hashtable();
				
				register(new MethodBody());
				register(new MethodVisibility());
				register(new PatternParameters());
			}
		}
		
		private static void  register(PropertyProvider pp)
		{
			String[] metaclasses = pp.Metaclasses;
			for (int i = 0; i < metaclasses.Length; i++)
			{
				// A later provider with the same key replaces the earlier one.
				propertyProviders[metaclasses[i] + "-" + pp.PropertyName] = pp;
			}
		}
	}
}
