using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Shapes.Icons;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// A shape for displaying elements representing top packages. Offers nested element support.
    /// </summary>
    public class TopShape : ContainerNodeShape, IElementShapeContainer
    {
        private IList cachedHandles = null;
        private IShapeContainer[] composedContainers = null;
        /// <summary>
        /// Drawn only while Shortcut is true; its bounds come from the shape's DisplayBox through
        /// getBounds and count toward the icon box.
        /// </summary>
        private IIcon shorcutIcon = new ShortcutIcon(4, -8, 9/*shape has a 'shortcut', this icon indicates it represents a shortcut to an existing element*/);
        /// <summary>
        /// Drawn only while Locked is true; if both flags are set it is added after the shortcut
        /// icon.
        /// </summary>
        private IIcon lockedIcon = new LockedIcon(-16, -8, 12 /* element is locked thus it cannot be modified, this icons indicates that*/);
        private bool bShortcut = false;
        private bool bLocked = false;

        /// <summary>
        /// Default contructor
        /// </summary>
        public TopShape()
        {
            // Style is assigned before anything else because getBounds reads Style.NeedDropShadow
            // and Style.ShadowDistance.
            Style = StyleFactory.Instance.createTopElementStyle();
            GeomFigure = new RectangleFigure();
			
            LayoutManager = new StackLayout();
            // The bottom inset of 9 is larger than the other three sides, which are all 3.
            Insets = new Insets(3, 3, 9, 3);
            setMinimumSize(new Size(20, 20));
            Movable = true;
            Resizable = true;
            LayoutRoot = true;
            Connectable = true;
            // Runs last, so the preferred size is worked out with the layout manager, insets and
            // minimum size already set.
            setToPreferredSize();
        }
		/// <value>The shape containers WHEN the shape represents an element 
        /// which can hold nested element shapes. WILL be null in the case of shapes
        /// not representing elements.</value>
        protected  virtual IShapeContainer[] ElementShapeContainers 
        {
            get
            {
                // Null unless a subclass assigns it; every method that reads it treats null as
                // having no nested shapes.
                return composedContainers;
            }
            set 
            {
                composedContainers = value;
            }
        }

		/// <summary>Returns the list of icons that need to be drawn on this shape.</summary>
		/// <returns>A list of <see cref="IIcon"/>.</returns>
        public override IList getIcons()
        {
            // A new list is built on every call, so callers may change it without affecting the
            // shape.
            System.Collections.IList icons = new System.Collections.ArrayList();
            if (Shortcut)
            {
                icons.Add(shorcutIcon);
            }
            if (Locked)
            {
                icons.Add(lockedIcon);
            }
            return icons;
        }


		/// <summary>Used to notify the diagram of a modification of the shape.
		/// This notification happens before the actual modification.</summary>
		public override void willChange()
		{
			fireShapeWillChange(this, ShapeEventCategory);
		}

		
		/// <summary>Get the <see cref=" AbstractHandle"/> belonging to the shape.</summary>
		/// <returns>List of <see cref="AbstractHandle"/>.</returns>
        public override IList getOuterHandles()
        {
            // Filled on first request and reused afterwards, so every call returns the same list
            // instance.
            if (cachedHandles == null)
                cachedHandles = ResizeHandleKit.getHandles(this);
            return cachedHandles;
        }

        /// <value>
        /// The painting area of the node <b>not</b> including any handles.
        /// </value>
        public override Rectangle PaintBox
        {
            get
            {
                // The union covers the 3 pixel selection margin on all sides and the shadow offset
                // to the right and below.
                Rectangle box = Rectangle.Union(getBounds(ShapeBoundsType.NODE_SELECT_BOX), getBounds(ShapeBoundsType.NODE_SHADOW_BOX));
                // Icons may sit partly outside the display box, so their bounds are added as well.
                box = Rectangle.Union(box, getBounds(ShapeBoundsType.NODE_ICON_BOX));
                return box;
            }
        }
		/// <summary>Gets bounds of the shape for specified drawing mode.</summary>
		/// <param name="mode">An integer equal to any of the ShapeBoundsType constants of this interface.</param>
		/// <returns>Rectangle - object describing bounds for the shape.</returns>
        /// <seealso cref="PaintBox"/>
        public override Rectangle getBounds(int mode)
        {
            // Unknown modes, including the plain display box mode, fall through and return
            // DisplayBox unchanged.
            Rectangle box = DisplayBox;
            switch (mode)
            {
                case ShapeBoundsType.NODE_PAINT_BOX:
                    // PaintBox calls back into this method for the select, shadow and icon boxes
                    // only, so this case does not recurse.
                    box = PaintBox;
                    break;
                case ShapeBoundsType.NODE_SHADOW_BOX:
                    if (Style.NeedDropShadow)
                    {
                        // The shadow grows the box only right and down; for example a distance of
                        // 4 on a 100x50 box gives 105x55.
                        int addw = Style.ShadowDistance + 1;
                        box.Size = new Size(box.Width + addw, box.Height + addw);
                    }
                    break;
                case ShapeBoundsType.NODE_SELECT_BOX:
                    box.Inflate(3,3);
                    break;
                case ShapeBoundsType.NODE_ICON_BOX:
                    {
                        IList icons = getIcons();
                        for (int i = 0; i < icons.Count; i++)
                        {
                            // Icon bounds are float rectangles; each one is rounded and grown by 1
                            // pixel before the union so antialiased edges stay inside.
                            Rectangle r = Rectangle.Round(((IIcon)icons[i]).getBounds(DisplayBox));
                            r.Inflate(1, 1);
                            box = Rectangle.Union(box, r);
                        }
                    }
                    break;
            }
            return box;
        }

		/// <value>The <see cref="IElementShapeContainer"/> of the shape. "this" if not composed to any other shape.</value>
		public IElementShapeContainer ElementShapeContainer 
		{
			get
			{
                // A top shape is never composed into another shape, so it is always its own
                // container.
                return this;
			}
		}

		/// <summary>Sets the shape values. The method accepts a string representing the property name and a string representing its value. Based on the property name, it assigns the property's value to the selected shape. It is advisable to use this method instead of the individual setters because this approach simplifies the process.</summary>
		/// <param name="propertyName">A string object which represents a property name.</param>
		/// <param name="propertyValue">A string object which represents a property value.</param>
		/// <returns>true if the property was found and set; false otherwise.</returns>
        public virtual bool setPropertyValue(System.String propertyName, System.String propertyValue)
        {
            switch (propertyName)
            {
                case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.BACKGROUND_COLOR:
                    // A null or empty value leaves the colours as they are but still reports the
                    // property as handled.
                    if (!((propertyValue == null) || propertyValue.Length == 0))
                    {
                        Color c = ColorUtils.getColorFromString(propertyValue);
                        Style.BackgroundColor = c;
                        // The selection colour is set to the same value so the shape does not
                        // change colour when it is selected.
                        Style.SelectionBackgroundColor = c;
                    }
                    return true;

                case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.FOREGROUND_COLOR:
                    if (!((propertyValue == null) || propertyValue.Length == 0))
                    {
                        Color c = ColorUtils.getColorFromString(propertyValue);
                        Style.ForegroundColor = c;
                        Style.SelectionForegroundColor = c;
                    }
                    return true;
            }
            // Returning false lets an overriding subclass fall back to this base behaviour for
            // properties it does not handle.
            return false;
        }

		/// <summary>Add a nested element shape.</summary>
		/// <param name="shape">The element shape which you want to add.</param>
		/// <param name="metaclass">The metaclass of the element represented by the shape.</param>
        public virtual void addElementShape(IElementShape shape, System.String metaclass)
        {
        }
		/// <summary>Remove a nested element shape</summary>
		/// <param name="shape">The element shape which you want to remove.</param>
		/// <param name="metaclass">The metaclass of the element represented by the shape.</param>
        public virtual void removeElementShape(IElementShape shape, System.String metaclass)
        {
        }
		/// <summary>Check if the passed shape is contained inside this element shape.</summary>
		/// <param name="shape">The shape who's existance you want to check inside this container.</param>
		/// <returns>True if the shape is contained.</returns>
        public bool containsElementShape(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape)
        {
            // Without containers nothing can be nested, so the answer is false.
            if (ElementShapeContainers == null)
            {
                return false;
            }
            for (int i = 0; i < ElementShapeContainers.Length; ++i)
            {
                IShapeContainer container = ElementShapeContainers[i];
                if (container.containsShape(shape))
                {
                    return true;
                }
            }
            return false;
        }
        
		/// <summary>Returns the number of nested shapes.</summary>
		/// <returns>The number of nested shapes.</returns>
        public int ElementShapeCount 
        {
            get
            {
                int elementShapeCount = 0;
                // Gives 0 when there are no containers.
                if (ElementShapeContainers != null)
                {
                    for (int i = 0; i < ElementShapeContainers.Length; ++i)
                    {
                        IShapeContainer container = ElementShapeContainers[i];
                        elementShapeCount += container.ShapeCount;
                    }
                }   
                return elementShapeCount;
            }
        }

        /// <summary>Returns an Enumerator pointed at the beginning of the collection.</summary>
		/// <value>MoveNext() should be used in order to get the first/next element.</value>
        public System.Collections.IEnumerator ElementShapeEnumerator 
        {
            get
            {
                return getShapeList().GetEnumerator();
            }
        }
        
        /// <summary>Returns a list of the nested shapes.</summary>
        private IList getShapeList()
        {
            // Takes a snapshot across all containers in container order, so enumerators built from
            // it do not see later changes.
            ArrayList list = new ArrayList();
            if (ElementShapeContainers != null)
            {
                for (int i = 0; i < ElementShapeContainers.Length; ++i)
                {
                    IShapeContainer container = ElementShapeContainers[i];
                    list.AddRange(container.Shapes);
                }
            }
            return list;
        }
		/// <summary>Returns an Enumerator pointed at the end of the collection.</summary>
		/// <value>MovePrevious() should be used in order to get the previou element.</value>
        public System.Collections.IEnumerator ReverseElementShapeEnumerator 
        {
            get
            {
                // Walks the same snapshot from its last element back to the first.
                return new ReverseListEnumerator(getShapeList());
            }
        }
		/// <summary>Move the shape to the top of the stack</summary>
		/// <param name="shape">The shape of the element you want to move to the top</param>
        public virtual void moveElementShapeToFront(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape)
        {
            // Only the first container that holds the shape is reordered; if none holds it,
            // nothing happens.
            if (ElementShapeContainers == null)
            {
                return;
            }
            for (int i = 0; i < ElementShapeContainers.Length; ++i)
            {
                IShapeContainer container = ElementShapeContainers[i];
                if (container.containsShape(shape))
                {
                    container.moveToFront(shape);
                    return;
                }
            }
        }
		/// <summary>Move the shape to the bottom of the stack.</summary>
		/// <param name="shape">The shape of the element you want to move to the bottom.</param>
        public virtual void moveElementShapeToBack(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape)
        {
            // Only the first container that holds the shape is reordered; if none holds it,
            // nothing happens.
            if (ElementShapeContainers == null)
            {
                return;
            }
            for (int i = 0; i < ElementShapeContainers.Length; ++i)
            {
                IShapeContainer container = ElementShapeContainers[i];
                if (container.containsShape(shape))
                {
                    container.moveToBack(shape);
                    return;
                }
            }
        }
		/// <summary>
		/// Gets a flag specifying if the shape represents a shortcut to another element.</summary>
        /// <value><c>True</c> if the current shape represents a shortcut to an element.
        /// Setting the value of the <see cref="Shortcut"/> property to <c>true</c>, it will show
        /// an <c>s</c> character in the top-left corner of element representing the shortcut.
        /// Setting the value of the <see cref="Shortcut"/> property to <c>false</c>
        /// (default value) hides the shortcut indicator.</value>
        public virtual bool Shortcut 
        {
            get
            {
                return bShortcut;
            }
            set 
            {
                // Only stores the flag; getIcons reads it the next time icons are gathered, and no
                // change notification is sent here.
                bShortcut = value;
            }
        }
        /// <value>The icon used to indicate that the element represents a shortcut.</value>
        protected IIcon ShortcutIcon       
        {
            get 
            {
                return shorcutIcon;
            }
        }
		
		/// <summary>
		/// Gets a flag specifying if the element is in the locked state.</summary>
        /// <value><c>True</c> if the element represented by the current shape is locked.
        /// Setting the value of the <see cref="Locked"/> property to <c>true</c> shows
        /// the locked indicator on the shape.
        /// Setting the value of the <see cref="Locked"/> property to <c>false</c>
        /// (default value) hides the locked indicator.</value>
        public virtual bool Locked 
        {
            get
            {
                return bLocked;
            }
            set 
            {
                // Only stores the flag; getIcons reads it the next time icons are gathered, and no
                // change notification is sent here.
                bLocked = value;
            }
        }

        /// <value>The icon which is used to indicate the element is locked.</value>
        protected IIcon LockedIcon 
        {
            get
            {
                return lockedIcon;
            }
        }
    }
}
