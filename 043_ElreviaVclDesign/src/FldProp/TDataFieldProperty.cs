namespace Elrevia.Vcl.Design.FldProp
{
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Design.DesignIntf;
	using Elrevia.Vcl.Design.FldProp;
	using Elrevia.Vcl.TypInfo;
	
	/// <summary>The property editor for dataset fields.</summary>
	/// <remarks><para><c>TDataFieldProperty</c> is the property editor for the <c>DataField</c> property used by data-aware controls. It creates a list of fields based on the <see cref="TDataSet">TDataSet</see> component from which the control receives its data.</para>
	/// </remarks>
	public partial class TDataFieldProperty : TDBStringProperty
	{
		
		static TDataFieldProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldProp.Unit).TypeHandle);
		}
		
		/// <summary>Gets the datasource property name.</summary>
		/// <returns>Returns the name of the control's property that holds its data source.</returns>
		/// <remarks>
		/// <para>Override the <c>GetDataSourcePropName</c> method to return the specific datasource property from your custom control on which a component is being edited or viewed.</para>
		/// </remarks>
		public virtual string GetDataSourcePropName()
		{
			return "DataSource";
		}
		
		/// <summary>Fills in a list with the dataset's field names.</summary>
		/// <param name="List">The string list object that will contain the field names.</param>
		/// <remarks><c>GetValueList</c> adds all the field names of the <c>TDataSet</c> component to the list that <see cref="TDataFieldProperty">TDataFieldProperty</see>'s <c>GetValues</c> method uses as the list of values for the property.</remarks>
		/// <inheritdoc cref="TDBStringProperty.GetValueList" />
		public override void GetValueList(TStrings List)
		{
			// Only the first selected component supplies the data source, and a null ClassRef
			// skips the class check on the object read from the property.
			TDataSource ADataSource = (TDataSource)Elrevia.Vcl.TypInfo.Unit.GetObjectProp(GetComponent(0), GetDataSourcePropName(), (ClassReference)null);
			// With no data source or no dataset the list stays empty.
			if (((ADataSource != null) && (ADataSource.DataSet != null))) {
				ADataSource.DataSet.GetFieldNames(List);
			}
		}
		
		/// <summary>Creates a <c>TDataFieldProperty</c> editor.</summary>
		public TDataFieldProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
	}
}
