/*
 * Shows a list of TemplateUIParameter objects as a DataTable with five columns, one row per
 * parameter in list order. Edits made in the table stay in its rows until GetTemplateUIParameter
 * copies them back into the matching object, found by the Name cell. The Name column is read-only,
 * so it stays a reliable key for that match.
 */
using System;
using System.Data;
using System.Collections;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Summary description for TemplateUIParameterTable.
	/// </summary>
	internal class TemplateUIParameterTable : DataTable
	{
		private ArrayList m_UIParameters = new ArrayList();
		/// <summary>
		/// These instance initializers use the static column names, which are already set because
		/// static fields are initialized before any instance is built.
		/// </summary>
		private DataColumn m_Name = new DataColumn( NAME, Type.GetType("System.String") ); 
		private DataColumn m_DisplayName = new DataColumn( DISPLAY_NAME, Type.GetType("System.String") ); 
		private DataColumn m_DefaultValue = new DataColumn( DEFAULT_VALUE, Type.GetType("System.String") );
		private DataColumn m_Description = new DataColumn( DESCRIPTION, Type.GetType("System.String") );
		private DataColumn m_UseExistent = new DataColumn( USE_EXISTENT, typeof(bool) );

		/// <summary>
		/// The column captions come from resources once, when the type is first used, and are
		/// shared by every table.
		/// </summary>
		public static string NAME			= DPResources.getString ("$dlg_save_template_col_name");
		public static string DISPLAY_NAME	= DPResources.getString("$dlg_save_template_col_display");
		public static string DEFAULT_VALUE	= DPResources.getString("$dlg_save_template_col_default");
		public static string DESCRIPTION	= DPResources.getString("$dlg_save_template_col_description");
		public static string USE_EXISTENT	= DPResources.getString("$dlg_save_template_col_use_existent");

		/// <summary>
		/// Every list entry must be a TemplateUIParameter; the "as" cast gives null otherwise, and
		/// reading its Name throws.
		/// </summary>
		public TemplateUIParameterTable(ArrayList UIParameters)
		{
			m_UIParameters = UIParameters;
			
			m_Name.ReadOnly = true;
			Columns.Add( m_Name );
			Columns.Add( m_DisplayName );
			Columns.Add( m_DefaultValue );
			Columns.Add( m_Description );
			// Without nulls in this column, the bool cast in GetTemplateUIParameter never meets
			// DBNull.
			m_UseExistent.AllowDBNull = false;
			Columns.Add( m_UseExistent );
			
			for (int i = 0; i < m_UIParameters.Count; i++)
			{
				TemplateUIParameter uiParameter = m_UIParameters[i] as TemplateUIParameter;
				DataRow row = this.NewRow();
				row[m_Name] = uiParameter.Name;
				row[m_DisplayName] = uiParameter.DisplayName;
				row[m_DefaultValue] = uiParameter.DefaultValue;
				row[m_Description] = uiParameter.Description;
				row[m_UseExistent] = uiParameter.UseExistent;
				Rows.Add( row );
			}
		}
		
		/// <summary>
		/// Counts the list passed in, not Rows, so rows added to the table later are not included.
		/// </summary>
		public int Count
		{ 
			get 
			{ 
				return m_UIParameters.Count;
			} 
		}
        
		/// <summary>
		/// The index refers to the list, not to Rows. With parameters A and B, passing 1 scans the
		/// rows for "B" and copies its four editable cells into B; the first match wins, and with
		/// no match B is returned unchanged.
		/// </summary>
		public TemplateUIParameter GetTemplateUIParameter(int i)
		{
			TemplateUIParameter current = m_UIParameters[i] as TemplateUIParameter;

			for (int j = 0; j < Rows.Count; j++)
			{
				DataRow row = Rows[j];
				string name = (string) row[m_Name];
				if ( name.Equals( current.Name) )
				{
					current.DisplayName = (string) row[m_DisplayName];
					current.DefaultValue = (string) row[m_DefaultValue];
					current.Description = (string) row[m_Description];
					current.UseExistent = (bool) row[m_UseExistent];
					break;
				}
			}
			
			return current;
		}
	}
}
