/*
 * Splits node handling between top-level elements and inner members. Shape creation and
 * custom-property updates ask DEUtil whether the element is top level, then route to top or inner
 * hooks that subclasses override. Inner members get an InnerMemberShape that cannot take
 * connections. Two properties read diagram options as integers.
 */
using System;
using Elrevia.Together.Core;
using Elrevia.Together.Core.Util;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Globalization;

namespace Elrevia.Together.DiagramBasics.Viewmap {
    public abstract class MutableNodeViewmap: BaseViewmap {

        protected override IElementShape createShape(IDiagramElement diagel) {
            if (DEUtil.isTopLevelElement(diagel)) {
                return createTopShape(diagel);
            } else {
                return createInnerShape(diagel);
            }
        }

        protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
            // The cast runs before the branch, so an inner element whose shape is not a node shape
            // reaches updateInnerProperties as null.
            IElementNodeShape innerShape = shape as IElementNodeShape;
            if (DEUtil.isTopLevelElement(diagel)) {
                updateTopProperties(shape, diagel, modelChanged);
            } else {
	            // not at top level
	            updateInnerProperties(innerShape, diagel, modelChanged);
			}
        }
        
        /// <summary>
        /// The flag goes straight to the InnerMemberShape constructor; the one-argument overload
        /// below passes true.
        /// </summary>
        protected IElementShape createInnerShape(IDiagramElement diagel, bool addDefInplace) {
            IElementShape innerShape = new InnerMemberShape(addDefInplace);
            innerShape.Connectable = false;
            return innerShape;
        }

        protected virtual void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel, bool modelChanged) {
        }
        
        protected virtual void updateTopProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
        }
        
        /// <summary>
        /// Returns null unless overridden, and the base viewmap then skips all styling for
        /// top-level elements.
        /// </summary>
        protected virtual IElementShape createTopShape(IDiagramElement diagel) {
        	return null;
        }
        
        protected virtual IElementShape createInnerShape(IDiagramElement diagel) {
        	return createInnerShape(diagel, true);
        }
        
        
        protected int DetailLevel {
            get {
                // The option is read again on each access, and a null option converts to 0.
                return Convert.ToInt32(DiagramOptions.getOption("Diagram.DetailLevel"));
            }
        }    
        
        
        public int MemberFormat {
			get {
				return Convert.ToInt32(DiagramOptions.getOption("Diagram.MemberFormat"));
			}
        }    
    }
}
