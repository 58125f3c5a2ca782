/*
 * Keeps the database bindings of data-aware web controls in step while a page is edited in a
 * designer. DBWebDesigner holds the shared logic. It turns property edits into DataBinding entries
 * keyed by the site name of the matching component, and reads those entries back into empty
 * properties before rendering. It clears dependent properties when a source, table or column
 * changes or is removed, and decides when a change to a related data component should redraw the
 * control. The plain, grid and calendar designer classes each own a DBWebDesigner, pass change and
 * removal notifications to it, and use a static flag per class to skip the changes their own
 * updates raise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.DirectoryServices;
using System.IO;
using System.Data;
using System.Data.Common;

namespace Elrevia.Data.Web
{
    /// <summary>
    /// Implements IDBWebControlDesigner explicitly, so its members are reachable only through an
    /// interface reference. That is why the designer classes hold it as IDBWebControlDesigner and
    /// why calls inside it go through (this as IDBWebControlDesigner). Apart from the finder
    /// delegate chain used by UpdateComp, it keeps no state.
    /// </summary>
    public class DBWebDesigner : IDBWebControlDesigner
    {
        /// <summary>
        /// Backing delegate for OnUpdateComp. UpdateComp invokes it once per container component
        /// and treats a non-empty return as the binding expression to store, so a finder must be
        /// subscribed before UpdateComp runs; UpdateWebControl does this.
        /// </summary>
        OnComponentChangedEvent FOnUpdateComp;
        protected event OnComponentChangedEvent OnUpdateComp
        {
            add
            {
                FOnUpdateComp += value;
            }
            remove
            {
                FOnUpdateComp -= value;
            }
        }

        /// <summary>
        /// Matches only when the scanned component is itself the new property value, and returns
        /// its site name. For example, choosing the sited data source named DBWebDataSource1 for
        /// DBDataSource yields the expression DBWebDataSource1, which SetProperties later compares
        /// with Site.Name to restore the link. Any other component gives the empty string, meaning
        /// no match.
        /// </summary>
        string IDBWebControlDesigner.FindCompForNewValue(object sender, UpdateComponentEventArgs ce)
        {
            if (ce.Component == ce.Object && ce.Object != null)
                return ce.Component.Site.Name;
            return "";
        }

        /// <summary>
        /// Returns true when a change to another component affects the data this control shows, and
        /// callers then redraw the design-time HTML. Only a control whose DBDataSource is a
        /// DBWebDataSource is considered. The change is matched against that data source, its
        /// DataSource object, a DataTable whose DataSet is that object, or a DataAdapter whose
        /// DataSet is that object; for a matching DataTable it may also update TableName.
        /// </summary>
        bool IDBWebControlDesigner.UpdateParentControl(IDBWebDataLink webControl, ComponentChangedEventArgs ce)
        {

            object prevDataSrc = DU.GetPropertyValue(webControl, "DBDataSource");
            if (prevDataSrc != null && prevDataSrc is DBWebDataSource)
            {
                DBWebDataSource thisObj = prevDataSrc as DBWebDataSource;
                // A change to the data source or to its own DataSource object counts as affecting
                // the control. The exception is a rename of the data source, which is handled just
                // below and ends with a false result.
                if (thisObj == ce.Component || thisObj.DataSource == ce.Component)
                {
                    string sMember = ce.Member != null ? ce.Member.Name : null;
                    // On a rename the same component is passed back for DBDataSource, with
                    // TableName read first and passed back afterwards; no redraw is requested.
                    if (sMember == "Name" && thisObj == ce.Component)
                    {
                        object oTableName = DU.GetPropertyValue(webControl, "TableName");
                        DU.SetPropertyValue(webControl, "DBDataSource", ce.Component);
                        if (oTableName != null)     // Restore since it gets cleared
                            DU.SetPropertyValue(webControl, "TableName", oTableName);
                    }
                    else
                        return true;                // else - something changed
                }
                else if (ce.Component is DataView)
                {
                    DataView dv = ce.Component as DataView;
                    if (thisObj.DataSource != null && thisObj.DataSource == dv)
                        return true;
                }
                else if (ce.Component is DataTable)
                {// update binding, if table name changed, or the dataset becomes available
                    DataTable dbTable = ce.Component as DataTable;
                    if (thisObj.DataSource != null)
                    {
                        if (thisObj.DataSource == dbTable)
                        {
                            DU.SetPropertyValue(webControl, "TableName", dbTable.TableName);
                            return true;
                        }
                        else if (thisObj.DataSource == dbTable.DataSet)
                        {
                            // A table rename carries through to TableName only when the control
                            // used the old name. For example, with TableName "Orders", a DataTable
                            // renamed from "Orders" to "Order" gives OldValue "Orders", so
                            // TableName becomes "Order", while a control on "Customers" keeps its
                            // name. Either way the result is true.
                            if (thisObj.DataSource is DataSet && !ClassUtils.IsEmpty(webControl.TableName))
                            {
                                if (!ClassUtils.IsEmpty(Convert.ToString(ce.OldValue)) && webControl.TableName == Convert.ToString(ce.OldValue))
                                {
                                    DU.SetPropertyValue(webControl, "TableName", dbTable.TableName);
                                }
                            }
                            return true;
                        }
                    }
                }
                else if (ce.Component is DataAdapter)
                {// update binding, if dataset name changed, or the dataset becomes available
                    DataAdapter da = ce.Component as DataAdapter;
                    // Only a DataSet result that is the data source's DataSource object yields
                    // true; a null or unrelated value falls through to false.
                    DataSet ds = DU.GetPropertyValue(da, "DataSet") as DataSet;
                    if (ds != null)
                    {
                        if (thisObj.DataSource != null && ds == thisObj.DataSource)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs after one of the control's own binding properties changes; other members are
        /// ignored. It subscribes the finder that suits the property, lets UpdateComp rebuild that
        /// property's DataBinding, and then clears dependent settings. Clearing DBDataSource drops
        /// every binding, clearing TableName drops tables and columns, and clearing LookupTableName
        /// drops the lookup fields; a different TableName or LookupTableName drops only the fields
        /// below it. For a DBWebLabeledTextBox, a new ColumnName can also become the Caption.
        /// </summary>
        void IDBWebControlDesigner.UpdateWebControl(IDBWebDataLink webControl, ComponentCollection Components,
             ComponentChangedEventArgs ce, DataBindingCollection DataBindings)
        {

            // ce.Member must be non-null here; each caller checks it before calling.
            string sMember = ce.Member.Name;
            if (sMember == "DBDataSource" || sMember == "TableName" ||
                sMember == "ColumnName" || sMember == "LookupTableName" ||
                sMember == "DataTextField" || sMember == "DataValueField")
            {
                // Every binding created here is typed as IEnumerable, whichever of the six
                // properties changed.
                Type propType = typeof(System.Collections.IEnumerable);
                // The finder has to be subscribed before UpdateComp calls it for each component.
                // DBDataSource matches the component object itself, table names match a
                // DataTable's TableName, and ColumnName, DataTextField and DataValueField match a
                // DataColumn's ColumnName.
                if (sMember == "DBDataSource")
                    OnUpdateComp += new OnComponentChangedEvent((this as IDBWebControlDesigner).FindCompForNewValue);
                else if (sMember == "TableName" || sMember == "LookupTableName")
                    OnUpdateComp += new OnComponentChangedEvent((this as IDBWebControlDesigner).FindCompForTableName);
                else
                    OnUpdateComp += new OnComponentChangedEvent((this as IDBWebControlDesigner).FindCompForColumnName);

                (this as IDBWebControlDesigner).UpdateComp(ce, Components, sMember, propType, DataBindings);
                // An empty string is treated like null, so blanking a property clears its
                // dependents the same way as setting it to null.
                if (ce.NewValue == null || ce.NewValue.ToString() == "")
                {
                    if (sMember == "DBDataSource")  // Cleared link.  Remove all bindings
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtAll);
                    if (sMember == "TableName")     // Remove Table and Column bindings
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtTablesAndColumns);
                    else if (sMember == "LookupTableName") // Remove Lookup bindings
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtLookupColumnsOnly);
                }
                else
                {
                    // Only a TableName that differs from the old one, as judged by
                    // ClassUtils.SameValue on both values converted to strings, passes null for
                    // ColumnName and the lookup fields; LookupTableName is kept.
                    if (sMember == "TableName" && ce.NewValue != null &&      // Remove Column bindings only
                      !ClassUtils.SameValue(Convert.ToString(ce.OldValue), Convert.ToString(ce.NewValue)))
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtColumnsOnly);
                    else if (sMember == "LookupTableName" &&      // Remove only Lookup field bindings
                      !ClassUtils.SameValue(Convert.ToString(ce.OldValue), Convert.ToString(ce.NewValue)))
                    {
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtLookupColumnsOnly);
                    }
                    else if (sMember == "ColumnName" && webControl != null && webControl is DBWebLabeledTextBox)
                    {
                        // The caption follows the column only while it is empty or still equals
                        // the old column name. For example, Caption "City" with ColumnName
                        // changing from "City" to "Town" becomes "Town", but a caption edited to
                        // "Home town" is kept.
                        string sCaption = (webControl as DBWebLabeledTextBox).Caption;
                        if (ClassUtils.IsEmpty(sCaption) ||
                          (ce.OldValue != null && Convert.ToString(ce.OldValue) == sCaption))
                        {
                            if (ce.NewValue == null)
                            {
                                DU.SetPropertyValue(webControl, "Caption", null);
                                return;
                            }
                            DU.SetPropertyValue(webControl, "Caption", Convert.ToString(ce.NewValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the new table name when the scanned component is a DataTable whose TableName
        /// equals it exactly, so the binding expression is the name itself, such as "Orders"; any
        /// other component gives the empty string.
        /// </summary>
        string IDBWebControlDesigner.FindCompForTableName(object sender, UpdateComponentEventArgs ce)
        {
            if (ce.Component is DataTable && ce.Object != null &&
                (ce.Component as DataTable).TableName == ce.Object.ToString())
                return ce.Object.ToString();
            else
                return "";
        }

        /// <summary>
        /// Works like FindCompForTableName but on DataColumn.ColumnName. It is used for ColumnName,
        /// DataTextField and DataValueField, so a match needs a sited DataColumn in the container.
        /// </summary>
        string IDBWebControlDesigner.FindCompForColumnName(object sender, UpdateComponentEventArgs ce)
        {
            if (ce.Component is DataColumn && ce.Object != null &&
                (ce.Component as DataColumn).ColumnName == ce.Object.ToString())
                return ce.Object.ToString();
            else
                return "";
        }

        /// <summary>
        /// Removes entries from the designer's property list so they cannot be edited there. This
        /// covers the general binding and image properties for every control, the two calendar
        /// dates, Items for lookup-list controls and Checked for check boxes. Each Contains check
        /// avoids removing a key that is absent.
        /// </summary>
        void IDBWebControlDesigner.PreFilterProperties(IDictionary properties, IDBWebDataLink control)
        {
            if (properties.Contains("DataBindings"))
                properties.Remove("DataBindings");
            if (properties.Contains("DataMember"))
                properties.Remove("DataMember");
            if (properties.Contains("DataKeyField"))
                properties.Remove("DataKeyField");
            if (properties.Contains("ImageUrl"))
                properties.Remove("ImageUrl");
            if (properties.Contains("SelectedDate")) // DBWebCalendar
                properties.Remove("SelectedDate");
            if (properties.Contains("VisibleDate")) // DBWebCalendar
                properties.Remove("VisibleDate");

            if (control is IDBWebLookupColumnLink && properties.Contains("Items")) // DBWebListControl
                properties.Remove("Items");
            if (control is DBWebCheckBox && properties.Contains("Checked")) // DBWebCheckBox
                properties.Remove("Checked");

        }

        /// <summary>
        /// Passes null by scope. erbtAll covers DBDataSource, TableName and ColumnName;
        /// erbtTablesAndColumns covers TableName, ColumnName, DataValueField, DataTextField and
        /// LookupTableName; erbtColumnsOnly covers ColumnName, DataValueField and DataTextField;
        /// erbtLookupColumnsOnly covers DataValueField and DataTextField only. ColumnName applies
        /// only to IDBWebColumnLink controls, and the lookup fields only to IDBWebLookupColumnLink
        /// controls.
        /// </summary>
        void IDBWebControlDesigner.RemoveBindings(IDBWebDataLink webControl, eRemoveBindingType removeType)
        {
            //Remove Data Binding
            if (removeType == eRemoveBindingType.erbtAll)
                DU.SetPropertyValue(webControl, "DBDataSource", null);
            if (removeType != eRemoveBindingType.erbtColumnsOnly &&
                removeType != eRemoveBindingType.erbtLookupColumnsOnly)
                DU.SetPropertyValue(webControl, "TableName", null);

            if (webControl is IDBWebColumnLink &&
                removeType != eRemoveBindingType.erbtLookupColumnsOnly)
                DU.SetPropertyValue(webControl as IDBWebColumnLink, "ColumnName", null);

            if (removeType != eRemoveBindingType.erbtAll && webControl is IDBWebLookupColumnLink)
            {
                IDBWebLookupColumnLink lookupControl = webControl as IDBWebLookupColumnLink;
                // Any exception from the lookup properties is swallowed, so the properties already
                // cleared above stay cleared.
                try
                {
                    DU.SetPropertyValue(lookupControl, "DataValueField", null);
                    DU.SetPropertyValue(lookupControl, "DataTextField", null);
                    if (removeType != eRemoveBindingType.erbtLookupColumnsOnly)
                        DU.SetPropertyValue(lookupControl, "LookupTableName", null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles the removal of any component from the design surface, and returns true whenever
        /// the control has a DBDataSource, whatever was removed. Removing the data source itself
        /// clears every binding. Removing the object the data source returns, or a DataAdapter
        /// whose DataSet is that object, nulls the data source's DataSource and then clears the
        /// table and column settings.
        /// </summary>
        bool IDBWebControlDesigner.OnComponentRemoving(IDBWebDataLink webControl, ComponentEventArgs e)
        {
            bool reBind = false;
            if (webControl != null && webControl.DBDataSource != null)
            {
                reBind = true;
                if (e.Component == webControl.DBDataSource)
                    (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtAll);
                else if (webControl.DBDataSource.GetDataSource(null) != null)
                {
                    object dataSrc = webControl.DBDataSource.GetDataSource(null);
                    if (e.Component == dataSrc)
                    {
                        // The control keeps its DBDataSource here, because erbtTablesAndColumns
                        // does not touch it; only the source's link and the control's table,
                        // column and lookup settings are reset.
                        DU.SetPropertyValue(webControl.DBDataSource, "DataSource", null);
                        (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtTablesAndColumns);
                    }
                    else if (e.Component is DataAdapter)
                    {
                        // Any exception in this block is swallowed, and the removal handling ends
                        // without changing the control.
                        try
                        {
                            DataSet ds = DU.GetPropertyValue(e.Component, "DataSet") as DataSet;
                            if (ds != null && ds == dataSrc)
                            {
                                DU.SetPropertyValue(webControl.DBDataSource, "DataSource", null);
                                (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtTablesAndColumns);
                            }
                        }
                        catch { }
                    }
                    else if (e.Component is DataView)
                    {
                        DataTable dt = (e.Component as DataView).Table;
                        if (dt != null && dt.DataSet != null && dt.DataSet == dataSrc && e.Component == dataSrc)
                        {
                            DU.SetPropertyValue(webControl.DBDataSource, "DataSource", null);
                            (this as IDBWebControlDesigner).RemoveBindings(webControl, eRemoveBindingType.erbtTablesAndColumns);
                        }
                    }
                }
            }
            return reBind;
        }

        /// <summary>
        /// Copies binding expressions back into properties that are still empty, the reverse of
        /// what UpdateComp stored; GetDesignTimeHtml calls it before each render. DBDataSource is
        /// restored from the container component whose site name equals the stored expression.
        /// TableName is skipped on the call that restores DBDataSource and filled on the next call.
        /// </summary>
        void IDBWebControlDesigner.SetProperties(DataBindingCollection DataBindings, IDBWebDataLink webControl, ComponentCollection Components)
        {

            if (webControl == null)
                return;

            DataBinding binding;
            binding = DataBindings["DBDataSource"];
            if (webControl.DBDataSource == null && binding != null)
            {
                foreach (IComponent component in Components)
                    if (component.Site.Name == binding.Expression)
                    {
                        // Site.Component is the same object as component. The as-cast leaves
                        // DBDataSource null when the named component is not a DBWebDataSource, and
                        // the loop still stops at the first name match.
                        webControl.DBDataSource = component.Site.Component as DBWebDataSource;
                        break;
                    }
            }
            else
            {
                binding = DataBindings["TableName"];
                if (ClassUtils.IsEmpty(webControl.TableName) && binding != null)
                    webControl.TableName = binding.Expression;
            }

            if (webControl is IDBWebColumnLink)
            {
                IDBWebColumnLink column = webControl as IDBWebColumnLink;
                binding = DataBindings["ColumnName"];
                if (ClassUtils.IsEmpty(column.ColumnName) && binding != null)
                    column.ColumnName = binding.Expression;
            }
            // Lookup settings are restored only while the control has a DBDataSource.
            if (webControl is IDBWebLookupColumnLink && webControl.DBDataSource != null)
            {
                IDBWebLookupColumnLink lookupColumn = webControl as IDBWebLookupColumnLink;
                binding = DataBindings["LookupTableName"];
                if (ClassUtils.IsEmpty(lookupColumn.LookupTableName) && binding != null)
                    lookupColumn.LookupTableName = binding.Expression;

                // DataTextField and DataValueField are filled only once LookupTableName has a
                // value, which may have been restored just above on this same call.
                if (!ClassUtils.IsEmpty(lookupColumn.LookupTableName))
                {
                    binding = DataBindings["DataTextField"];
                    if (ClassUtils.IsEmpty(lookupColumn.DataTextField) && binding != null)
                        lookupColumn.DataTextField = binding.Expression;

                    binding = DataBindings["DataValueField"];
                    if (ClassUtils.IsEmpty(lookupColumn.DataValueField) && binding != null)
                        lookupColumn.DataValueField = binding.Expression;
                }
            }
            if (webControl is DBWebCheckBox)
            {
                DBWebCheckBox cb = webControl as DBWebCheckBox;
                // A check box with no data source and no text shows its ID, for example
                // "CheckBox1".
                if (webControl.DBDataSource == null && ClassUtils.IsEmpty(cb.Text))
                    cb.Text = cb.ID;
            }
            // Data binding runs on every WebControl, so the restored properties are applied before
            // GetDesignTimeHtml renders.
            if (webControl is WebControl)
                (webControl as WebControl).DataBind();
        }

        /// <summary>
        /// Rebuilds the DataBinding for one property. The old entry is removed first, so a null new
        /// value, or a value that no component matches, leaves the property unbound. Otherwise each
        /// container component is offered to FOnUpdateComp with the new value, and the first
        /// non-empty answer becomes the expression. For example, NewValue "Orders" with a sited
        /// DataTable named Orders gives a TableName binding of "Orders". A failure to add the
        /// binding is rethrown with the target prepended to the message.
        /// </summary>
        void IDBWebControlDesigner.UpdateComp(ComponentChangedEventArgs ce, ComponentCollection Components, string propertyName, Type propType, DataBindingCollection DataBindings)
        {
            UpdateComponentEventArgs foundComp = null;
            DataBindings.Remove(propertyName);
            string foundTarget = "";
            if ((ce.Component != null) && (ce.NewValue != null))
            {
                foreach (IComponent component in Components)
                {
                    foundComp = new UpdateComponentEventArgs(component, ce.NewValue);
                    foundTarget = FOnUpdateComp(this, foundComp);
                    if (foundTarget != "")
                        break;
                }

                if (foundTarget != "")
                {
                    try
                    {
                        // After the removal above this entry is normally absent; the check keeps
                        // Add from being called for a name that is already present.
                        if (DataBindings[propertyName] == null)
                        {
                            DataBinding newDataBinding = new DataBinding(propertyName, propType, foundTarget);
                            DataBindings.Add(newDataBinding);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(foundTarget + " - " + ex.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Designer for the plain data-aware controls. It subscribes to the change service itself for
    /// removals and changes, and handles edits of its own control through DBWebDesigner. It also
    /// redraws when related data components change, and keeps check-box text, navigator image
    /// folders and property visibility in step with the bindings.
    /// </summary>
    public class DBWebControlDesigner : System.Web.UI.Design.ControlDesigner
    {
        OnComponentChangedEvent FOnUpdateComp;
        protected event OnComponentChangedEvent OnUpdateComp
        {
            add
            {
                FOnUpdateComp += value;
            }
            remove
            {
                FOnUpdateComp -= value;
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance of this class. While one designer
        /// applies its own updates, notifications reaching any designer of this class skip the
        /// update block, which stops the property writes made there from recursing.
        /// </summary>
        protected static bool InDesignerChange = false;
        /// <summary>
        /// All binding logic goes through this interface reference, because DBWebDesigner
        /// implements its members explicitly.
        /// </summary>
        protected IDBWebControlDesigner FDBWebControlDesigner;
        /// <summary>
        /// The designed control as IDBWebDataLink, or null when it does not implement that
        /// interface; several handlers re-read it from Component before use.
        /// </summary>
        IDBWebDataLink ControlDB;
        protected IComponentChangeService componentChangeService = null;
        private ComponentEventHandler componentEventHandler;
        private ComponentChangedEventHandler componentChangedEventHandler;


        public DBWebControlDesigner()
            : base()
        {
            FDBWebControlDesigner = new DBWebDesigner();
        }


        /// <summary>
        /// Base filtering runs first, then the shared DBWebDesigner rules, then this designer's own
        /// rules. DataSource is always hidden, TextMode is hidden for memos, and Text is hidden for
        /// every control other than a check box, whose Text SetCheckBoxProperties manages.
        /// </summary>
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            FDBWebControlDesigner.PreFilterProperties(properties, this.Component as IDBWebDataLink);
            if (properties.Contains("DataSource"))
                properties.Remove("DataSource");
            if (this.Component is DBWebMemo && properties.Contains("TextMode")) // DBWebMemo
                properties.Remove("TextMode");
            if (this.Component is DBWebCheckBox == false && properties.Contains("Text"))
                properties.Remove("Text");
        }

        /// <summary>
        /// Hooks removals and all component changes through IComponentChangeService when the host
        /// provides it. Without the service no handlers are attached, and Dispose has nothing to
        /// detach.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            this.componentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));

            if (this.componentChangeService != null)
            {
                this.componentEventHandler = new ComponentEventHandler(this.OnComponentRemoving);
                this.componentChangeService.ComponentRemoved += this.componentEventHandler;
                this.componentChangedEventHandler = new ComponentChangedEventHandler(this.OnComponentChanged);
                this.componentChangeService.ComponentChanged += this.componentChangedEventHandler;
            }

            if (component is IDBWebDataLink)
                this.ControlDB = (IDBWebDataLink)component;
        }

        /// <summary>
        /// Detaches both handlers only when disposing and only if Initialize attached them, then
        /// drops the service reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.componentEventHandler != null)
                    if (this.componentChangeService != null)
                    {
                        this.componentChangeService.ComponentRemoved -= this.componentEventHandler;
                        this.componentEventHandler = null;
                        this.componentChangeService.ComponentChanged -= this.componentChangedEventHandler;
                        this.componentChangedEventHandler = null;
                        this.componentChangeService = null;
                    }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returning true asks the host to finish loading before GetDesignTimeHtml runs;
        /// SetProperties looks up other container components by site name at that point.
        /// </summary>
        public override bool DesignTimeHtmlRequiresLoadComplete { get { return true; } }

        private void OnComponentRemoved(bool sender)
        {
            FDBWebControlDesigner.RemoveBindings(ControlDB, eRemoveBindingType.erbtAll);
        }

        /// <summary>
        /// Refreshes ControlDB from Component before delegating; the shared handler's return value
        /// is not used.
        /// </summary>
        private void OnComponentRemoving(System.Object sender, System.ComponentModel.Design.ComponentEventArgs e)
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.OnComponentRemoving(ControlDB, e);
        }

        /// <summary>
        /// Finds the folder that holds a navigator button image. It cuts the lowercased base
        /// directory at the first \bin, or failing that \app, and then probes objrepos\images and
        /// template\images in that order. For example, the base c:\site\bin\ is cut to c:\site, and
        /// c:\site\objrepos\images\ is returned if the file exists there. A marker at position 0
        /// counts as not found, and null is returned when no marker or file is found.
        /// </summary>
        private string GetDBPath(string imageName)
        {
            string appDomainBase = System.AppDomain.CurrentDomain.BaseDirectory.ToLower();
            int j = appDomainBase.IndexOf("\\bin");
            if (j <= 0)
                j = appDomainBase.IndexOf("\\app");
            if (j > 0)
            {
                appDomainBase = appDomainBase.Substring(0, j);
                string xPath = appDomainBase + "\\objrepos\\images\\" + imageName;
                if (System.IO.File.Exists(xPath))
                    return appDomainBase + "\\objrepos\\images\\";
                xPath = appDomainBase + "\\template\\images\\" + imageName;
                if (System.IO.File.Exists(xPath))
                    return appDomainBase + "\\template\\images\\";
            }
            return null;
        }

        /// <summary>
        /// Acts only when the navigator still uses its default images virtual path and
        /// FindPathForVirtualDir returns an empty result for that path. It then creates the virtual
        /// directory, pointing it at the folder GetDBPath finds for the button image. Every
        /// exception is swallowed, leaving the navigator unchanged.
        /// </summary>
        protected void CheckForVirtualDirectory(DBWebNavigator nav)
        {
            try
            {
                if (nav.ImagesVirtualPath == ((INavigatorDesignAccess)nav).GetDefaultImagesVirtualPath())
                {
                    VirtualDirectory vDir = new VirtualDirectory("");
                    if (ClassUtils.IsEmpty(vDir.FindPathForVirtualDir(nav.ImagesVirtualPath)))
                    {
                        string strPath = GetDBPath(((INavigatorDesignAccess)nav).GetButtonFileName());
                        if (!ClassUtils.IsEmpty(strPath))
                            vDir.CreateVirtualDir(nav.ImagesVirtualPath, strPath);
                    }
                }
            }
            catch { ;}
        }

        /// <summary>
        /// Updates a check box's Text only when the text is empty, equals the ID, or equals the old
        /// value of the changed member. For example, with ID CheckBox1 and Text "Active", a
        /// ColumnName change from "Active" to "IsActive" gives Text "IsActive". Clearing
        /// ColumnName, or changing any other member, resets Text to the ID. A custom text such as
        /// "Enabled?" is left alone.
        /// </summary>
        protected void SetCheckBoxProperties(ComponentChangedEventArgs ce, IDBWebDataLink webControl)
        {
            if (ce.Member != null)
            {
                DBWebCheckBox cb = webControl as DBWebCheckBox;
                if (!ClassUtils.IsEmpty(cb.Text) && cb.Text != cb.ID)
                {
                    if (ce.OldValue == null || Convert.ToString(ce.OldValue) != cb.Text)
                        return;
                }
                string newValue;
                if (ce.NewValue != null)
                    newValue = Convert.ToString(ce.NewValue);
                else
                    newValue = null;

                if (ce.Member.Name == "ColumnName" && !ClassUtils.IsEmpty(newValue))
                    DU.SetPropertyValue(cb, "Text", newValue);
                else
                    DU.SetPropertyValue(cb, "Text", cb.ID);
            }
        }

        /// <summary>
        /// Decides whether a change to another component should redraw this control. A redraw
        /// follows when UpdateParentControl reports an effect, when any DataAdapter's Active
        /// becomes false or its SelectCommand changes, or when a DataSet or DataView is, or in the
        /// DataSet case contains as a table, the object the control's data source returns. Several
        /// of these can each redraw for the same change.
        /// </summary>
        protected void CheckForUpdate(ComponentChangedEventArgs ce, IDBWebDataLink webControl)
        {
            object comp = ce.Component;
            if (FDBWebControlDesigner.UpdateParentControl(webControl, ce))
                UpdateDesignTimeHtml();
            if (comp is DataAdapter && ce.Member != null)
            {
                if (ce.Member.Name == "Active" && !Convert.ToBoolean(ce.NewValue))
                    UpdateDesignTimeHtml();
                else if (ce.Member.Name == "SelectCommand")
                    UpdateDesignTimeHtml();
            }
            if (comp is DataSet || comp is DataView)
            {
                if (webControl.DBDataSource != null)
                {
                    object dataSrc = webControl.DBDataSource.GetDataSource(null);
                    if (dataSrc != null)
                    {
                        if (dataSrc == comp)
                            UpdateDesignTimeHtml();
                        else if (comp is DataSet)
                        {
                            for (int i = 0; i < (comp as DataSet).Tables.Count; i++)
                            {
                                if ((comp as DataSet).Tables[i] == dataSrc)
                                {
                                    UpdateDesignTimeHtml();
                                    break;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Handles each notification on two paths. A change to this designer's own control, when no
        /// update is already running, runs the shared update logic, notifies the base about the
        /// changed binding, adjusts check-box text and redraws, all under InDesignerChange. After
        /// that, a change to the control runs the base handler and, for a navigator ButtonType
        /// change, the image-folder check; a change to any other component goes to CheckForUpdate.
        /// </summary>
        public override void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
        {
            if (ControlDB == null)
                ControlDB = this.Component as IDBWebDataLink;
            // A member name is required because UpdateWebControl and SetCheckBoxProperties read
            // ce.Member.Name.
            if (InDesignerChange == false && ce.Member != null && ce.Component != null && ce.Component == this.Component)
            {
                InDesignerChange = true;
                try
                {

                    FDBWebControlDesigner.UpdateWebControl(ControlDB, this.Component.Site.Container.Components, ce, this.DataBindings);

                    try
                    {
                        // Errors from the base binding-collection notification are swallowed, so
                        // the check-box text and redraw steps still run.
                        this.OnBindingsCollectionChanged(ce.Member.Name);
                    }
                    catch
                    {
                        ;
                    }
                    if (ControlDB is DBWebCheckBox)
                        SetCheckBoxProperties(ce, ControlDB);

                    UpdateDesignTimeHtml();
                }
                finally
                {
                    // Reset in finally, so an exception during the update cannot leave every
                    // designer of this class ignoring its own changes.
                    InDesignerChange = false;
                }
            }

            // This part runs for every notification, including those that arrive while the guard
            // is set, so the base handler and the checks on other components are never skipped.
            if (ce.Component == ControlDB)
            {
                base.OnComponentChanged(sender, ce);
                if (ControlDB != null && ControlDB is DBWebNavigator)
                {
                    if (ce.Member != null && ce.Member.Name == "ButtonType")
                        CheckForVirtualDirectory(ControlDB as DBWebNavigator);
                }
            }
            else if (ControlDB != null)
                CheckForUpdate(ce, ControlDB);
        }

        /// <summary>
        /// Refreshes ControlDB and restores empty properties from the stored bindings before the
        /// base renders, so the HTML reflects those bindings.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.SetProperties(this.DataBindings, ControlDB, this.Component.Site.Container.Components);
            return base.GetDesignTimeHtml();
        }
    }

    /// <summary>
    /// Designer for DBWebGrid, built on the DataGrid designer. Unlike DBWebControlDesigner, it
    /// hooks only removals through the change service and calls the base change handler inside its
    /// guarded block.
    /// </summary>
    public class DBWebGridDesigner : System.Web.UI.Design.WebControls.DataGridDesigner
    {
        OnComponentChangedEvent FOnUpdateComp;
        protected event OnComponentChangedEvent OnUpdateComp
        {
            add
            {
                FOnUpdateComp += value;
            }
            remove
            {
                FOnUpdateComp -= value;
            }
        }

        /// <summary>
        /// A static flag separate from the one in DBWebControlDesigner, shared by every grid
        /// designer.
        /// </summary>
        protected static bool InDesignerChange = false;
        protected IDBWebControlDesigner FDBWebControlDesigner;
        IDBWebDataLink ControlDB;
        protected IComponentChangeService componentChangeService = null;
        private ComponentEventHandler componentEventHandler;
        private ComponentChangedEventHandler componentChangedEventHandler;

        public DBWebGridDesigner()
            : base()
        {
            FDBWebControlDesigner = new DBWebDesigner();
        }

        /// <summary>
        /// Besides the shared rules, only Text is hidden here; DataSource stays visible, unlike in
        /// the other two designers.
        /// </summary>
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            FDBWebControlDesigner.PreFilterProperties(properties, this.Component as IDBWebDataLink);
            if (properties.Contains("Text")) // DBWebGrid
                properties.Remove("Text");
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            this.componentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));

            if (this.componentChangeService != null)
            {
                this.componentEventHandler = new ComponentEventHandler(this.OnComponentRemoving);
                this.componentChangeService.ComponentRemoved += this.componentEventHandler;
            }
        }

        /// <summary>
        /// Removes the removal handler registered in Initialize.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.componentEventHandler != null)
                    if (this.componentChangeService != null)
                    {
                        this.componentChangeService.ComponentRemoved -= this.componentEventHandler;
                        this.componentEventHandler = null;
                        this.componentChangeService.ComponentChanged -= this.componentChangedEventHandler;
                        this.componentChangedEventHandler = null;
                        this.componentChangeService = null;
                    }

            base.Dispose(disposing);
        }


        public override bool DesignTimeHtmlRequiresLoadComplete { get { return true; } }

        private void OnComponentRemoved(bool sender)
        {
            FDBWebControlDesigner.RemoveBindings(ControlDB, eRemoveBindingType.erbtAll);
        }

        private void OnComponentRemoving(System.Object sender, System.ComponentModel.Design.ComponentEventArgs e)
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.OnComponentRemoving(ControlDB, e);
        }

        /// <summary>
        /// A change to the grid itself, when not nested in another update, runs the shared update
        /// logic and the base handler under the static guard. A change to any other component
        /// redraws only when UpdateParentControl reports that it affects the grid.
        /// </summary>
        public override void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
        {
            if (ControlDB == null)
                ControlDB = this.Component as IDBWebDataLink;
            if (InDesignerChange == false && ce.Component != null && ce.Component == this.Component)
            {
                InDesignerChange = true;
                try
                {
                    if (ce.Member != null)
                    {
                        FDBWebControlDesigner.UpdateWebControl(ControlDB, this.Component.Site.Container.Components, ce, this.DataBindings);
                        this.OnBindingsCollectionChanged(ce.Member.Name);
                        this.UpdateDesignTimeHtml();

                        // Change to null must propogate.  DataGrid does not
                        if (ce.Member.Name == "DBDataSource" && ControlDB is System.Web.UI.WebControls.DataGrid && ce.NewValue == null)
                        {
                            DBWebGrid grid = ControlDB as DBWebGrid;
                            grid.DataSource = ce.NewValue;
                            DU.SetPropertyValue(grid, "DataSource", ce.NewValue);
                        }
                    }
                    // The base DataGrid handler runs even when ce.Member is null.
                    base.OnComponentChanged(sender, ce);
                }
                finally
                {
                    InDesignerChange = false;
                }
            }
            else if (ControlDB != null && FDBWebControlDesigner.UpdateParentControl(ControlDB, ce) == true)
                this.UpdateDesignTimeHtml();
        }

        /// <summary>
        /// Restores empty properties from the stored bindings, then lets the DataGrid designer
        /// render.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.SetProperties(this.DataBindings, ControlDB, this.Component.Site.Container.Components);
            return base.GetDesignTimeHtml();
        }

    }

    /// <summary>
    /// Designer for data-aware calendars, built on the Calendar designer. It follows the grid
    /// designer's change handling with its own static guard, and hides DataSource and Text in
    /// addition to the shared list, which already removes SelectedDate and VisibleDate.
    /// </summary>
    public class DBWebCalendarDesigner : System.Web.UI.Design.WebControls.CalendarDesigner
    {
        OnComponentChangedEvent FOnUpdateComp;
        protected event OnComponentChangedEvent OnUpdateComp
        {
            add
            {
                FOnUpdateComp += value;
            }
            remove
            {
                FOnUpdateComp -= value;
            }
        }

        protected static bool InDesignerChange = false;
        protected IDBWebControlDesigner FDBWebControlDesigner;
        IDBWebDataLink ControlDB;
        protected IComponentChangeService componentChangeService = null;
        private ComponentEventHandler componentEventHandler;
        private ComponentChangedEventHandler componentChangedEventHandler;

        public DBWebCalendarDesigner()
            : base()
        {
            FDBWebControlDesigner = new DBWebDesigner();
        }

        /// <summary>
        /// Only removals are hooked here, whereas DBWebControlDesigner also hooks ComponentChanged.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            this.componentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));

            if (this.componentChangeService != null)
            {
                this.componentEventHandler = new ComponentEventHandler(this.OnComponentRemoving);
                this.componentChangeService.ComponentRemoved += this.componentEventHandler;
            }
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            FDBWebControlDesigner.PreFilterProperties(properties, this.Component as IDBWebDataLink);
            if (properties.Contains("DataSource"))
                properties.Remove("DataSource");
            if (properties.Contains("Text"))
                properties.Remove("Text");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.componentEventHandler != null)
                    if (this.componentChangeService != null)
                    {
                        this.componentChangeService.ComponentRemoved -= this.componentEventHandler;
                        this.componentEventHandler = null;
                        this.componentChangeService.ComponentChanged -= this.componentChangedEventHandler;
                        this.componentChangedEventHandler = null;
                        this.componentChangeService = null;
                    }


            base.Dispose(disposing);
        }


        public override bool DesignTimeHtmlRequiresLoadComplete { get { return true; } }

        private void OnComponentRemoved(bool sender)
        {
            FDBWebControlDesigner.RemoveBindings(ControlDB, eRemoveBindingType.erbtAll);
        }

        private void OnComponentRemoving(System.Object sender, System.ComponentModel.Design.ComponentEventArgs e)
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.OnComponentRemoving(ControlDB, e);
        }

        /// <summary>
        /// Works like DBWebGridDesigner.OnComponentChanged but without the DataSource step. Edits
        /// of the calendar go through the shared update under the guard, and other components
        /// trigger a redraw when UpdateParentControl returns true.
        /// </summary>
        public override void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
        {
            if (ControlDB == null)
                ControlDB = this.Component as IDBWebDataLink;
            if (InDesignerChange == false && ce.Component != null && ce.Component == this.Component)
            {
                InDesignerChange = true;
                try
                {
                    if (ce.Member != null)
                    {
                        FDBWebControlDesigner.UpdateWebControl(ControlDB, this.Component.Site.Container.Components, ce, this.DataBindings);
                        this.OnBindingsCollectionChanged(ce.Member.Name);
                        this.UpdateDesignTimeHtml();
                    }
                    base.OnComponentChanged(sender, ce);
                }
                finally
                {
                    InDesignerChange = false;
                }
            }
            else if (ControlDB != null && FDBWebControlDesigner.UpdateParentControl(ControlDB, ce) == true)
                this.UpdateDesignTimeHtml();
        }

        /// <summary>
        /// Restores empty properties from the stored bindings before the Calendar designer renders.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            ControlDB = this.Component as IDBWebDataLink;
            FDBWebControlDesigner.SetProperties(this.DataBindings, ControlDB, this.Component.Site.Container.Components);
            return base.GetDesignTimeHtml();
        }
    }

}
