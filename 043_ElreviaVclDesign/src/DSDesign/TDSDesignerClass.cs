namespace Elrevia.Vcl.Design.DSDesign
{
	using System;
	
	using Elrevia.Delphi.System;
	
	/// <summary>The designer associated with a dataset component or a subclass of a dataset.</summary>
	public class TDSDesignerClass : TAliasTypeBase
	{
		
		/// <summary>Gets the original type for this alias class.</summary>
		/// <returns>Returns the type.</returns>
		public System.Type GetOriginalType()
		{
			// The alias stands for the nested registration type, not for TDSDesigner itself.
			return typeof(TDSDesigner.DSDesignerRegistration);
		}
	}
}
