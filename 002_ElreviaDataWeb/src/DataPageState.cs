/*
 * Declares the shared types of the data-bound web controls: event delegate signatures, interfaces
 * that bind a control to a table, column or lookup column of an IDBDataSource, and enums for
 * binding removal, navigator buttons, label placement and image formats. Nothing here holds state
 * or behaviour; implementers and event handlers supply both.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Elrevia.Data.Web {
	#region OnErrorEvent Classes
	//Delegate for OnErrorEvent
	public delegate void OnErrorEvent(object sender, OnErrorEventArgs e);
	#endregion OnErrorEvent Classes

	#region OnScrollEvent Classes
	//Delegate for OnScrollEvent
	public delegate void OnScrollEvent(Object sender, OnScrollEventArgs e);
	#endregion OnScrollEvent Classes

	#region WebControlEvent Classes
	public delegate void WebControlEvent(Object sender, WebControlEventArgs e);
	#endregion WebControlEvent Classes

	#region OnComponentChangedEvent Classes
	/// <summary>
	/// Unlike the other delegates this one returns a string, so if several handlers are attached,
	/// invoking it yields only the last handler's result.
	/// </summary>
	public delegate string OnComponentChangedEvent(Object sender, UpdateComponentEventArgs ce);
	#endregion OnComponentChangedEvent Classes
	#region IDBWebDataLink Interface
	public interface IDBWebDataLink {
		string TableName { get; set; }
		IDBDataSource DBDataSource { get; set; }
	}
	#endregion IDBWebDataLink Interface

	#region IDBWebColumnLink Interface
	public interface IDBWebColumnLink : IDBWebDataLink {
		string ColumnName { get; set; }
	}
	#endregion IDBWebColumnLink Interface

	#region IDBWebLookupColumnLink Interface
	/// <summary>
	/// Listing IDBWebDataLink again adds no members, since IDBWebColumnLink already inherits it; an
	/// implementer still provides a single TableName and DBDataSource.
	/// </summary>
	public interface IDBWebLookupColumnLink : IDBWebColumnLink, 
		IDBWebDataLink {
		string LookupTableName { get; set; }
		string DataTextField { get; set; }
		string DataValueField { get; set; }
	}
	#endregion IDBWebLookupColumnLink Interface

	#region NavigatorDesignAccess
	public interface INavigatorDesignAccess {
		//Returns the VirtualPath of the Images Directory
		string GetDefaultImagesVirtualPath();
		//Returns the ButtonFileName
		string GetButtonFileName();
	}
	#endregion NavigatorDesignAccess

	#region enums
	/// <summary>
	/// No values are given, so the members number 0 to 3 in order and erbtColumnsOnly is the
	/// default of an uninitialised field.
	/// </summary>
	public enum eRemoveBindingType {
		erbtColumnsOnly,
		erbtTablesAndColumns,
		erbtLookupColumnsOnly,
		erbtAll
	}

	public enum NavigatorButtonType {
		ButtonText,
		ButtonSymbols,
		ButtonIcons
	};
	public enum LabelPosition {
		LabelToLeft,
		LabelAbove,
		LabelToRight,
		LabelBelow
	}
	//Image Enums
	public enum ImageType {itNone, itJpg, itPng, itGif, itBmp}    
	#endregion
}
