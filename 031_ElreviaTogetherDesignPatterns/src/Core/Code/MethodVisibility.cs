/*
 * Translates visibility between the entity's stored form and C# keywords such as "protected
 * internal", using the shared PropConverter instance in both directions. SetProperty decodes a
 * keyword before writing, and GetProperty encodes the stored value back.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.ModelBasics.BasicPerformers;
	///<summary> class MethodVisibility</summary>
	public class MethodVisibility : PropertyProvider
	{
		public const string PUBLIC = "public";
		public const string INTERNAL = "internal";
		public const string PROTECTED = "protected";
		public const string PROTECTED_INTERNAL = "protected internal";
		public const string PRIVATE = "private";
		public override string[] Metaclasses
		{
			get	
			{
				return new string[] {"Operation","Attribute","Property","Class","Interface"};
			}
		}

		public override string PropertyName
		{
			get	
			{
				return "Visibility";
			}
		}

		public override bool  SetProperty(Entity entity, string propertyValue)
		{
			string decoded = decode(propertyValue);
			// Returns false without writing when the entity rejects the decoded value.
			if (!entity.canSetPropertyValue(PropertyName, decoded))
				return false;
			entity.setPropertyValue(PropertyName, decoded);
			return true;
		}

		public override string GetProperty(Entity entity)
		{
			return code(entity.getPropertyValue(PropertyName));
		}
	
		/// <summary>
		/// Null or empty entity visibility maps to an empty string without reaching the converter;
		/// MemberText's Visibility setter goes through this method.
		/// </summary>
		public static string code(string entityVisibility)
		{
			if (entityVisibility==null || entityVisibility.Length==0)
				return "";
			return PropConverter.getInstance().Str2Access(entityVisibility);
		}
		public static string decode(string templetVisibility)
		{
			return PropConverter.getInstance().Access2Str(templetVisibility);
		}
	}
}
