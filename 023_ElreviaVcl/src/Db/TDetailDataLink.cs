using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
namespace Elrevia.Vcl.Db
{
	/// <summary>Links components to the master table in a master/detail relationship.</summary>
	/// <remarks>
	/// TDetailDataLink links components to the master table of a master/detail relationship. Descendants of this class pass scrolling and field information different for local and remote data.
	/// </remarks>
	public partial class TDetailDataLink : TDataLink
	{
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Returns nil in this class; descendants return the detail dataset.</para></remarks>
		protected internal virtual TDataSet GetDetailDataSet()
		{
			// The base link has no detail dataset; descendants supply one.
			return null;
		}

		
		#region Property implementors
		
		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Returns the detail dataset if the data link's DataSet is a master dataset.
		/// </summary>
		/// <remarks>
		/// DetailDataSet returns the result of GetDetailDataSet.
		/// </remarks>
		[Browsable(false)]
		public TDataSet DetailDataSet
		{
			get
			{
				// Reads go through the virtual method, so the result depends on the descendant.
				return this.GetDetailDataSet();
			}
		}
		#endregion

		static TDetailDataLink()
		{
			// Unit-level initialization must run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		/// <summary> 
		/// Initializes a new instance of the TDetailDataLink class.
		/// </summary>
		public TDetailDataLink()
		{
		}

		#region Nested type: DetailDataLinkFactory
		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks>
		/// <para>Meta-class of TDetailDataLink.</para>
		/// </remarks>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class DetailDataLinkFactory : DataLinkMetaclass
		{
			public DetailDataLinkFactory()
			{
				FInstanceTypeHandle = typeof(TDetailDataLink).TypeHandle;
				FClassParent = DataLinkMetaclass.nr;
			}

			public static DetailDataLinkFactory oh;
			static DetailDataLinkFactory()
			{
				// The singleton factory is registered before the link's class constructor runs.
				oh = new TDetailDataLink.DetailDataLinkFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TDetailDataLink).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns a new instance of TDetailDataLink.
			/// </summary>
			/// <returns>A new instance of TDetailDataLink.</returns>
			public override object CreateInstance()
			{
				return new TDetailDataLink();
			}
		}
		#endregion
	}
}
