/*
 * Brings together the calls a designer makes while bindings change at design time. Three lookups
 * return a component name for a new value, a table name or a column name. Other calls update a web
 * control and its parent after a component change, filter properties, and remove bindings. The
 * rest handle removal of a component and set properties from the page's components.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;

namespace Elrevia.Data.Web {
	/// <summary>
	/// Design-time binding upkeep that the control designers hand to DBWebDesigner.
	/// </summary>
	public interface IDBWebControlDesigner {
		string FindCompForNewValue(object sender, UpdateComponentEventArgs ce);
		string FindCompForTableName(object sender, UpdateComponentEventArgs ce);
		string FindCompForColumnName(object sender, UpdateComponentEventArgs ce);
		bool UpdateParentControl(IDBWebDataLink webControl, ComponentChangedEventArgs ce);
		void UpdateWebControl(IDBWebDataLink webControl, ComponentCollection Components,
			ComponentChangedEventArgs ce, DataBindingCollection DataBindings);
		void PreFilterProperties(IDictionary properties, IDBWebDataLink control);
		void RemoveBindings(IDBWebDataLink webControl, eRemoveBindingType removeType);
		bool OnComponentRemoving(IDBWebDataLink webControl, ComponentEventArgs e);
		void SetProperties(DataBindingCollection DataBindings, IDBWebDataLink webControl, ComponentCollection Components);
		void UpdateComp(ComponentChangedEventArgs ce, ComponentCollection Components, string propertyName,
			Type propType, DataBindingCollection DataBindings);
	}
}
