namespace Elrevia.Eco.Handles
{
	using System;
	using System.Collections;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// A component that holds an element of an object space for the user interface: its static context types OCL
	/// expressions, and as a list source it hands its element (a collection's elements, or the one element) to a
	/// bound control as rows whose columns are OCL expressions on each row.
	/// </summary>
	public abstract class ElementHandle : Component, IStaticContext, IListSource
	{
		IElement internalElement;
		OclVariables variables;
		bool addDefaultProperties = true;
		readonly Publisher elementPublisher = new Publisher();
		readonly Collection<Column> columns = new Collection<Column>();
		ElementList list;

		/// <summary>The element as it was last set or derived.</summary>
		protected IElement InternalElement
		{
			get { return internalElement; }
			set { internalElement = value; }
		}

		/// <summary>The handle's element, derived first if it is out of date.</summary>
		[Browsable(false)]
		public IElement Element
		{
			get
			{
				EnsureCurrent();
				return internalElement;
			}
		}

		/// <summary>Brings the element up to date; a handle whose element is only set has nothing to do.</summary>
		protected virtual void EnsureCurrent()
		{
		}

		/// <summary>Tells the subscribers to the element, and the bound controls, that the element has changed.</summary>
		protected void ElementChanged()
		{
			elementPublisher.Send(this, EventArgs.Empty);
			if (list != null)
				list.Reset();
		}

		/// <summary>The subscriber is told each time the element changes.</summary>
		public void SubscribeToElement(ISubscriber subscriber)
		{
			elementPublisher.AddSubscription(subscriber);
		}

		[Browsable(false)]
		public abstract bool Active { get; }

		/// <summary>Called when the object space the handle stands on becomes active or inactive.</summary>
		protected virtual void ActiveChanged()
		{
			ElementChanged();
		}

		/// <summary>Called when the static type of the handle's element changes.</summary>
		protected virtual void StaticContextChanged()
		{
			ElementChanged();
		}

		protected abstract IClassifier GetStaticUmlType();

		protected virtual bool RefersToComponent(object Component)
		{
			return false;
		}

		public abstract object GetEcoService(Type serviceType);

		[LocalizableCategory("sCategoryOCL")]
		public OclVariables Variables
		{
			get { return variables; }
			set { variables = value; }
		}

		protected IExternalVariableList EffectiveVariables()
		{
			return variables;
		}

		/// <summary>Columns of the rows, each an OCL expression on the row's element.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<Column> Columns
		{
			get { return columns; }
		}

		/// <summary>Whether the rows also have a column for each attribute of the element's type.</summary>
		[DefaultValue(true)]
		public bool AddDefaultProperties
		{
			get { return addDefaultProperties; }
			set { addDefaultProperties = value; }
		}

		#region IStaticContext
		[Browsable(false)]
		public abstract IEcoTypeSystem TypeSystem { get; }

		[Browsable(false)]
		public IOclTypeService OclTypeService
		{
			get { return GetEcoService(typeof(IOclService)) as IOclTypeService; }
		}

		IExternalVariableList IStaticContext.VariableList
		{
			get { return variables; }
		}

		[Browsable(false)]
		public IClassifier StaticUmlType
		{
			get { return GetStaticUmlType(); }
		}
		#endregion

		#region IListSource
		bool IListSource.ContainsListCollection
		{
			get { return false; }
		}

		IList IListSource.GetList()
		{
			if (list == null)
				list = new ElementList(this);
			return list;
		}
		#endregion

		/// <summary>The rows: the elements of a collection, or the one element.</summary>
		internal IElement[] Rows()
		{
			IElement element = Element;
			if (element == null)
				return new IElement[0];
			IElementCollection collection = element.GetAsCollection();
			if (collection == null)
				return new IElement[] { element };
			IElement[] rows = new IElement[collection.Count];
			for (int i = 0; i < rows.Length; i++)
				rows[i] = collection[i];
			return rows;
		}

		/// <summary>The columns of the rows: the attributes of the element type, then the handle's own columns.</summary>
		internal PropertyDescriptorCollection RowProperties()
		{
			ArrayList properties = new ArrayList();
			IClassifier type = GetStaticUmlType();
			if (type is ICollectionType)
				type = ((ICollectionType)type).ElementType;
			if (addDefaultProperties && type != null)
			{
				IFeatureCollection features = type is IClass ? null : type.Features;
				IStructuralFeatureCollection all = type is IClass ? ((IClass)type).EcoClass.AllStructuralFeatures : null;
				int count = all != null ? all.Count : features.Count;
				for (int i = 0; i < count; i++)
				{
					IFeature feature = all != null ? all[i] : features[i];
					if (feature is IAttribute)
						properties.Add(new ColumnDescriptor(this, feature.Name, null, (IStructuralFeature)feature, type));
				}
			}
			foreach (Column column in columns)
				properties.Add(new ColumnDescriptor(this, column.Name, column.Expression, null, type));
			return new PropertyDescriptorCollection((PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor)));
		}

		/// <summary>A column: its value is the row's attribute, or the OCL expression evaluated on the row's element.</summary>
		class ColumnDescriptor : PropertyDescriptor
		{
			readonly ElementHandle handle;
			readonly string expression;
			readonly IStructuralFeature feature;
			readonly Type type;
			readonly bool readOnly;

			/// <summary>An expression's column has the expression's type on the row's type, where the type service knows it;
			/// a column whose value can not be written there (a computed expression, a derived member) is read-only.</summary>
			public ColumnDescriptor(ElementHandle handle, string name, string expression, IStructuralFeature feature, IClassifier rowType) : base(name, null)
			{
				this.handle = handle;
				this.expression = expression;
				this.feature = feature;
				IOclTypeService types = handle.OclTypeService;
				IClassifier valueType = feature != null ? feature.Type : types == null || rowType == null ? null : types.ExpressionType(expression, rowType, false);
				type = valueType != null && valueType.ObjectType != null ? valueType.ObjectType : typeof(object);
				readOnly = types != null && rowType != null && types.ExpressionIsReadOnly(expression ?? name, rowType, false);
			}

			IElement ValueElement(object row)
			{
				if (feature != null)
					return ((IFeatured)row).Properties[feature];
				IOclService ocl = (IOclService)handle.GetEcoService(typeof(IOclService));
				return ocl.EvaluateAndSubscribe((IElement)row, expression, null, null);
			}

			public override object GetValue(object component)
			{
				IElement value = ValueElement(component);
				return value == null ? null : value.AsObject;
			}

			public override void SetValue(object component, object value)
			{
				ValueElement(component).AsObject = value;
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool IsReadOnly
			{
				get { return readOnly; }
			}

			public override Type PropertyType
			{
				get { return type; }
			}

			public override Type ComponentType
			{
				get { return typeof(IElement); }
			}

			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }
		}

		/// <summary>The list a bound control reads: the handle's rows, reset each time the element changes.</summary>
		class ElementList : IBindingList, ITypedList
		{
			readonly ElementHandle handle;

			public ElementList(ElementHandle handle)
			{
				this.handle = handle;
			}

			public event ListChangedEventHandler ListChanged;

			public void Reset()
			{
				if (ListChanged != null)
					ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
			}

			public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return handle.RowProperties(); }
			public string GetListName(PropertyDescriptor[] listAccessors) { return handle.Site != null ? handle.Site.Name : ""; }

			public object this[int index]
			{
				get { return handle.Rows()[index]; }
				set { throw new NotSupportedException(); }
			}
			public int Count { get { return handle.Rows().Length; } }
			public int IndexOf(object value) { return Array.IndexOf(handle.Rows(), value); }
			public bool Contains(object value) { return IndexOf(value) >= 0; }
			public IEnumerator GetEnumerator() { return handle.Rows().GetEnumerator(); }
			public void CopyTo(Array array, int index) { handle.Rows().CopyTo(array, index); }

			public bool IsReadOnly { get { return true; } }
			public bool IsFixedSize { get { return true; } }
			public bool IsSynchronized { get { return false; } }
			public object SyncRoot { get { return this; } }
			public bool AllowNew { get { return false; } }
			public bool AllowEdit { get { return true; } }
			public bool AllowRemove { get { return false; } }
			public bool SupportsChangeNotification { get { return true; } }
			public bool SupportsSearching { get { return false; } }
			public bool SupportsSorting { get { return false; } }
			public bool IsSorted { get { return false; } }
			public PropertyDescriptor SortProperty { get { return null; } }
			public ListSortDirection SortDirection { get { return ListSortDirection.Ascending; } }

			public int Add(object value) { throw new NotSupportedException(); }
			public void Clear() { throw new NotSupportedException(); }
			public void Insert(int index, object value) { throw new NotSupportedException(); }
			public void Remove(object value) { throw new NotSupportedException(); }
			public void RemoveAt(int index) { throw new NotSupportedException(); }
			public object AddNew() { throw new NotSupportedException(); }
			public void AddIndex(PropertyDescriptor property) { }
			public void RemoveIndex(PropertyDescriptor property) { }
			public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
			public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
			public void RemoveSort() { throw new NotSupportedException(); }
		}
	}
}
