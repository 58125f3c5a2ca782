using System.Web.UI.WebControls;
using System.Web.UI;

namespace Elrevia.Data.Web
{
    /// <summary>
    /// A <see cref="DBWebColumnLink" /> extension class that contains a lookup column.
    /// </summary>
	public class DBWebLookupColumnLink : DBWebColumnLink, IDBWebLookupColumnLink
	{
		private string sLookupTableName;
		private string sDataTextField;
		private string sDataValueField;
	
        /// <summary>
        /// A constructor which calls the base class constructor.
        /// </summary>
        /// <param name="control"></param>
		public DBWebLookupColumnLink(WebControl control) : base(control)
		{
		}

		///<summary>
		/// Gets or sets the name of the Table that data is to be looked-up in.
		/// </summary>
		string IDBWebLookupColumnLink.LookupTableName
		{
			get
			{
				return sLookupTableName;
			}

			set
			{
				sLookupTableName = value;
			}
		}
	
		///<summary>
		/// Gets or sets the property or column name of table to be looked-up in.
		/// </summary>
		string IDBWebLookupColumnLink.DataTextField
		{
			get
			{
				return sDataTextField;
			}

			set
			{
				sDataTextField = value;
			}
		}
	
		///<summary>
		/// Gets or sets the property or column name in the look-up table that 
		/// corresponds to a property or column name in the calling table/control.
		/// </summary>
		string IDBWebLookupColumnLink.DataValueField
		{
			get
			{
				return sDataValueField;
			}

			set
			{
				sDataValueField = value;
			}
		}

        /// <summary>
        /// A subroutine that determines whether a data control is bound to a data source.
        /// </summary>
		public override bool IsDataBound 
		{
			get
			{
                if (!base.IsDataBound ||
                    ClassUtils.IsEmpty(sLookupTableName) ||
                    ClassUtils.IsEmpty(sDataTextField))
                    return false;

                return true;
			}
		}

	}

}
