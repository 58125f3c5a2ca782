// Stand-in for the modelling host's property-sheet module (Elrevia.Together.Core.UI.PropertySheet): a
// Windows Forms property grid showing a list of items, each a named, typed value with its display name,
// category and description. The grid raises OnSaveData with its items when it is validated, as the
// host's options dialog validates its pages when accepted.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elrevia.Together.Core.UI.PropertySheet
{
	public delegate void SaveEventHandler(ITgPropertyGrid objSender, IPropertySheetItems objItems);
	public delegate void PropertyChangedEventHandler(ITgPropertyGrid objSender, IPropertySheetItem objItem);

	public interface IPropertySheetItem
	{
		string Name { get; }
		object Value { get; set; }
		bool IsValueChanged();
	}

	public interface IPropertySheetItems
	{
		int Count { get; }
		IPropertySheetItem this[int nIndex] { get; }
		void Add(IPropertySheetItem objItem);
	}

	public interface ITgPropertyGrid
	{
		Control PropertyGridControl { get; }
		IPropertySheetItems Items { get; }
		event SaveEventHandler OnSaveData;
		/// <summary>Raised when a value is entered in the grid.</summary>
		event PropertyChangedEventHandler OnPropertyChanged;
	}

	public class PropertySheetItem : IPropertySheetItem
	{
		private readonly object m_initialValue;

		public PropertySheetItem(string sName, Type objType, object objValue, string sDisplayName, string sCategory, string sDescription)
			: this(sName, objType, objValue, sDisplayName, sCategory, sDescription, false, null)
		{
		}

		public PropertySheetItem(string sName, Type objType, object objValue, string sDisplayName, string sCategory, string sDescription, bool bReadOnly, object objDefaultValue)
		{
			Name = sName;
			Type = objType;
			Value = m_initialValue = objValue;
			DisplayName = sDisplayName;
			Category = sCategory;
			Description = sDescription;
			IsReadOnly = bReadOnly;
			DefaultValue = objDefaultValue;
		}

		public string Name { get; private set; }
		public Type Type { get; private set; }
		public object Value { get; set; }
		public string DisplayName { get; private set; }
		public string Category { get; private set; }
		public string Description { get; private set; }
		public bool IsReadOnly { get; private set; }
		public object DefaultValue { get; private set; }

		public bool IsValueChanged() { return !Equals(Value, m_initialValue); }
	}

	public class PropertySheet
	{
		public PropertySheet() { TgPropertyGrid = new Grid(); }

		public ITgPropertyGrid TgPropertyGrid { get; private set; }

		private class Grid : CustomTypeDescriptor, ITgPropertyGrid, IPropertySheetItems
		{
			private readonly PropertyGrid m_control = new PropertyGrid();
			private readonly ArrayList m_items = new ArrayList();

			internal Grid()
			{
				m_control.Validated += delegate { if (OnSaveData != null) OnSaveData(this, this); };
			}

			public Control PropertyGridControl { get { return m_control; } }
			public IPropertySheetItems Items { get { return this; } }
			public event SaveEventHandler OnSaveData;
			public event PropertyChangedEventHandler OnPropertyChanged;

			internal void Changed(IPropertySheetItem objItem)
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(this, objItem);
			}

			public int Count { get { return m_items.Count; } }
			public IPropertySheetItem this[int nIndex] { get { return (IPropertySheetItem)m_items[nIndex]; } }

			public void Add(IPropertySheetItem objItem)
			{
				m_items.Add(objItem);
				m_control.SelectedObject = this;
			}

			// The grid shows this object, whose properties are the items.
			public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
				foreach (PropertySheetItem item in m_items)
					properties.Add(new ItemDescriptor(item));
				return properties;
			}

			public override object GetPropertyOwner(PropertyDescriptor pd) { return this; }
		}

		private class ItemDescriptor : PropertyDescriptor
		{
			private readonly PropertySheetItem m_item;

			internal ItemDescriptor(PropertySheetItem objItem) : base(objItem.Name, null) { m_item = objItem; }

			public override string DisplayName { get { return m_item.DisplayName; } }
			public override string Category { get { return m_item.Category; } }
			public override string Description { get { return m_item.Description; } }
			public override bool IsReadOnly { get { return m_item.IsReadOnly; } }
			public override Type PropertyType { get { return m_item.Type; } }
			public override Type ComponentType { get { return typeof(PropertySheet); } }

			public override object GetValue(object component) { return m_item.Value; }

			public override void SetValue(object component, object value)
			{
				m_item.Value = value;
				OnValueChanged(component, EventArgs.Empty);
				((Grid)component).Changed(m_item);
			}

			public override bool CanResetValue(object component) { return m_item.DefaultValue != null && !IsReadOnly; }
			public override void ResetValue(object component) { SetValue(component, m_item.DefaultValue); }
			public override bool ShouldSerializeValue(object component) { return !Equals(m_item.Value, m_item.DefaultValue); }
		}
	}
}
