using System;
using System.Collections;
using Elrevia.Together.Core;
using Elrevia.Together.Core.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Globalization;

namespace Elrevia.Together.DiagramBasics.Viewmap{
	/// <summary>
	/// Template for turning a diagram element into a shape: subclasses supply createShape and
	/// updateCustomProperties, and this class applies style, shortcut, lock and common properties.
	/// </summary>
	public abstract class BaseViewmap : IViewmap
	{
		private IDiagramService _diag;
		
		/// <summary>
		/// @see IViewmap#viewmap(IDiagramElement)
		/// </summary>
		public virtual IElementShape viewmap (IDiagramElement diagel) {
			return doViewmap(diagel);
		}
		
		
		public virtual IElementShape doViewmap (IDiagramElement diagel) {
			// A null shape skips every later step and is returned as it is.
			IElementShape result = createShape(diagel);
			if (result != null) {
				// set the default style
				setDefaultStyle(diagel, result);

				bool showShortcuts = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowShortcuts" ));
				bool hasSet = setShortcut(result, diagel, showShortcuts);

				// lock/unlock shape
				setSyncState(result, diagel);

				//if the shape was added by a shortcut, and the "show shortcuts" check box is
				// not checked, do not update the properties of this shape  !
				if (hasSet == false || showShortcuts == true){
					updateCustomProperties(result, diagel, true);
					updateCommonProperties(result, diagel, true);
				}
			}
			return result;
		}
	
		
		/// <summary>
		/// @see IViewmap#updateViewmap(IDiagramElement, boolean)
		/// </summary>
		public virtual IElementShape updateViewmap (IDiagramElement diagel, bool modelChanged) {
			// Assumes the element already has a shape; unlike doViewmap, a null shape is not
			// checked here.
			IElementShape shape = diagel.Shape;
			
			bool showShortcuts = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowShortcuts" ));
			bool hasSet = setShortcut(shape, diagel, showShortcuts);
			
			// lock/unlock shape
			setSyncState(shape, diagel);
			
			//if the shape was added by a shortcut, and the "show shortcuts" check box is
			// not checked, do not update the properties of this shape
			if (hasSet == false || showShortcuts == true){
				updateCustomProperties(shape, diagel, modelChanged);
				updateCommonProperties(shape, diagel, modelChanged);
			}
			return shape;
		}
		
		
		/// <summary>
		/// To be called after creating or updating the viewmap
		/// </summary>
		protected virtual void updateCommonProperties (IElementShape shape, IDiagramElement diagel, bool modelChanged) {
			// colors
			string bgColor = diagel.getProperty("background_color");
			shape.setPropertyValue("background_color", bgColor);
			string frColor = diagel.getProperty("foreground_color");
			shape.setPropertyValue("foreground_color", frColor);
			// url for package only (use Propagated property)
			string url = getUrl(diagel);
			shape.setPropertyValue("@url", url);
			// change the opacity of the shape
			shape.Style.Opacity = diagel.ElementReference.IsCut()?0.4f:1.0f;

		}
		
		/// <summary>
		/// To be overriden. Called on viewmap when viewmap is created.</br>
		/// @see BaseViewmap#createShape(IDiagramElement)
		/// </summary>
		protected virtual IElementShape createShape (IDiagramElement diagel) {
			return null;
		}
		
		/// <summary>
		/// To be overriden. Called on viewmap when viewmap is updated.
		/// </summary>
		protected virtual void updateCustomProperties (IElementShape shape, IDiagramElement diagel, bool modelChanged) {
		    // no default behaviour
		}
		
		/// <summary>
		/// To be overriden. Called on viewmap when viewmap is updated.
		/// </summary>
		protected virtual bool setShortcut (IElementShape shape, IDiagramElement diagel, bool show) {
			
			IElementNodeShape node = shape as IElementNodeShape;
			
			if (node != null) {
				
				// set the shortcut state
				string sc = diagel.getProperty("Shortcut");
				// Only the exact text "True" marks a shortcut; null or any other value clears it.
				node.Shortcut = System.Boolean.TrueString.Equals(sc);
				// if it's a shortcut, set the visibility state
				if(node.Shortcut){
					// Non-shortcut nodes keep their current visibility; only shortcuts follow the
					// option.
					node.Visible = show;
				}	
			}
			if (node != null){
				return node.Shortcut;
			}
			return false;
		}

		/// <summary>
		/// set the state of the shape regarding the synchro mode
		/// </summary>
		private void setSyncState(IElementShape shape, IDiagramElement diagel) {
			IElementNodeShape node = shape as IElementNodeShape;
			
			if (node != null) {
				
				// set the lock state
				string roVal = diagel.getProperty("ReadOnly");
				string parentRo = null;
				Entity parent = diagel.ElementReference.getParent();
				if (parent != null) {
					parentRo = parent.getPropertyValue("ReadOnly");
				}
				// A read-only parent locks the node even when the element itself is not marked
				// read-only.
				node.Locked = System.Boolean.TrueString.Equals(parentRo) || System.Boolean.TrueString.Equals(roVal);
			}
		}

		/// <summary>
		/// Set the default style of all the shapes of a container. It also make this style
		/// be the new default of the container style.
		/// </summary>
		private void setDefaultStyle(IDiagramElement diagel, IShape node) {
			IShape parentShape = diagel.ContainerHolder.Shape;
			IShapeStyle newStyle = null;
			// Movable shapes and shapes with no container take the diagram style; fixed nested
			// shapes inherit from their container shape.
			if (parentShape == null || node.Movable == true) {
				// it must use the default diagram style
				newStyle = Diagram.Style;
			}
			else {
				newStyle = parentShape.Style;
			}
			
			node.traverse(new DefStyleSetter(newStyle),true);
		}
		
		public IDiagramService Diagram {
			get {
				return _diag;
			}
			set {
				_diag = value;
			}
		}
		
		public IDictionary PropertyConditions {
			get {
				return null;
			}
		}
		
		/// <summary>
		/// Throws if Diagram was never assigned, since it reads through the service field.
		/// </summary>
		public IDiagramOptions DiagramOptions {
			get {
				return _diag.Options;
			}
		}
		

		/// <summary>
		/// return the url for packages
		/// </summary>
		private static string getUrl(IDiagramElement diagel) {
			Entity layer = diagel.ElementEntity;
			Element parent = null;
			// Only packages search for a linked package diagram; a package with none falls back to
			// its own @url property.
			if (Metaclass.IsPackage(layer.getUniqueName().getMetaclass())) {
				parent = getUrlEntry(layer);
			}
			
			string url = null;
			if (parent == null) {
				url = diagel.getProperty("@url");
			}
			else {
				url = parent.getPropertyValue("@url");
			}
			return url;
		}

		/// <summary>
		/// search in the parent packages for the url
		/// </summary>
		private static Entity getUrlEntry(Entity parent) {
			ReferenceCollectionEnumeration refCols = parent.childReferenceCollections();
			while (refCols.hasMoreElements()) {
				ReferenceCollection refCol = refCols.next();
				string metaclass = refCol.getUniqueName().getMetaclass();
				// The first child collection whose metaclass is "Package Diagram" wins.
				if("Package Diagram".Equals(metaclass)) {
					return refCol;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Default methods called on the all the shapes of a container.
		/// </summary>
		private class DefStyleSetter : IShapeOperator
		{
			private IShapeStyle _style;
			private IShape _parentShape = null;

			public DefStyleSetter(params object[] data) {
				setData(data);
			}

			public void setData(params object[] data) {
				_style = data[0] as IShapeStyle;
			}

			/// <summary>
			/// The root shape receives a copy of the given style; deeper shapes are tied to their
			/// parent's style through the true flag.
			/// </summary>
			public void execute(IShape shape) {
				if (_parentShape == null) {
					// if I'm at root level of the container, I must create a copy of the style.
					shape.Style.setDefaultStyle(_style,false);
				}
				else {
					shape.Style.setDefaultStyle(_parentShape.Style,true);
				}
			}

			/// <summary>
			/// The traversal reports each new nesting level here, so later shapes take their style
			/// from this shape.
			/// </summary>
			public void changeLevel(IShape shape) {
				_parentShape = shape;
			}
		}
	}
}
