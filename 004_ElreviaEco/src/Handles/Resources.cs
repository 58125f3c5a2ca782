/*
 * Looks up strings in the HandlesResources resource set of this assembly, returning the key in
 * square brackets when no entry exists. The description attribute treats its text as a key and
 * replaces it with the looked-up string on first read, while the category attribute looks up its
 * stored key once and caches the result.
 */
namespace Elrevia.Eco.Handles
{
	using System;
	using System.ComponentModel;
	using System.Resources;

	internal class HandlesResources
	{
		static ResourceManager resmgr = null;
		static HandlesResources()
		{
			resmgr = new ResourceManager("HandlesResources", typeof(HandlesResources).Assembly);
		}

		public static string GetString(string Key)
		{
			string str = resmgr.GetString(Key);
			if(str == null)
			{
				// A missing key such as Title yields "[Title]", so untranslated text still shows
				// and callers never get null.
				str = "[" + Key + "]";
			}
			return str;
		}
	}

	[AttributeUsage(
		AttributeTargets.Assembly | 
		AttributeTargets.Module | 
		AttributeTargets.Class | 
		AttributeTargets.Constructor | 
		AttributeTargets.Enum | 
		AttributeTargets.Event | 
		AttributeTargets.Field | 
		AttributeTargets.Method | 
		AttributeTargets.Property | 
		AttributeTargets.Struct |
		AttributeTargets.Interface |
		AttributeTargets.Parameter |
		AttributeTargets.Delegate |
		AttributeTargets.ReturnValue
		)	
	]
	internal class LocalizableDescriptionAttribute : DescriptionAttribute
	{
		private bool bLocalized = false;
		public LocalizableDescriptionAttribute(string description) : base(description) {}
		public override  string Description
		{
			get
			{
				// The flag limits the lookup to one; without it the translated text would be
				// looked up again as a key.
				if(!bLocalized)
				{
					DescriptionValue = HandlesResources.GetString(DescriptionValue);
					bLocalized = true;
				}
				return DescriptionValue;
			}
		}
	}

	[AttributeUsage(
		AttributeTargets.Assembly | 
		AttributeTargets.Module | 
		AttributeTargets.Class | 
		AttributeTargets.Constructor | 
		AttributeTargets.Enum | 
		AttributeTargets.Event | 
		AttributeTargets.Field | 
		AttributeTargets.Method | 
		AttributeTargets.Property | 
		AttributeTargets.Struct |
		AttributeTargets.Interface |
		AttributeTargets.Parameter |
		AttributeTargets.Delegate |
		AttributeTargets.ReturnValue
		)	
	]
	internal class LocalizableCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		private string sKey;
		private string sLocalized;

		public LocalizableCategoryAttribute(string key) : base()
		{
			sKey = key;
		}
		
		/// <summary>
		/// The passed value is ignored: the key from the constructor is looked up on the first call
		/// only.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			if(sLocalized == null)
				sLocalized = HandlesResources.GetString(sKey);

			return sLocalized;
		}
	}
}
