namespace Elrevia.Vcl.Design.FldProp
{
	using System;
	
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Design.DesignIntf;
	using Elrevia.Vcl.Design.DesignEditors;
	
	/// <summary>The <c>TPropertyEditor</c> that lists dataset values.</summary>
	/// <remarks><para><c>TDBStringProperty</c> is the ancestor property editor for <c>String</c>-type properties that apply to dataset components.</para>
	/// </remarks>
	public partial class TDBStringProperty : TStringProperty
	{
		
		static TDBStringProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldProp.Unit).TypeHandle);
		}
		
		/// <summary>Returns attribute settings for a property.</summary>
		/// <returns>A sorted pull-down list of values that supports multiple selected components.</returns>
		/// <inheritdoc cref="TPropertyEditor.GetAttributes" />
		public override TPropertyAttributes GetAttributes()
		{
			// The values come from a sorted pull-down list, and the property can be edited when
			// several components are selected.
			return (TPropertyAttributes)((1 << (int)TPropertyAttribute.paValueList) | (1 << (int)TPropertyAttribute.paMultiSelect) | (1 << (int)TPropertyAttribute.paSortList));
		}
		
		/// <summary>Fills in the list of values offered for the property.</summary>
		/// <param name="List">The string list that receives the values.</param>
		public virtual void GetValueList(global::Elrevia.Vcl.Classes.TStrings List)
		{
		}
		
		/// <summary>Provides a list of valid values from the dataset to a pull-down list.</summary>
		/// <param name="Proc">Receives each value from <c>GetValueList</c>.</param>
		/// <remarks>
		/// <para>Uses a string list of available values to populate the pull-down.</para>
		/// </remarks>
		public override void GetValues(TGetStrProc Proc)
		{
			// Subclasses fill SI through GetValueList, and the list is freed even if the fill or a
			// callback throws.
			TStringList SI = new TStringList();
			try
			{
				GetValueList(SI);
				for (int I = 0; I < SI.Count; I++)
				{
					Proc(SI[I]);
				}
			} finally
			{
				SI.Free();
			}
		}
		
		/// <summary>Creates a <c>TDBStringProperty</c> editor.</summary>
		public TDBStringProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
	}
}
