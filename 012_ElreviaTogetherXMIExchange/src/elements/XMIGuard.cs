/*
 * Holds a UML Guard whose condition is a BooleanExpression. The writer constructor builds the
 * expression from the condition text and takes its ID from getDiagramElementID. writeXMI11Element
 * then emits UML:Guard with the expression nested in Guard.expression. On import, the default
 * constructor starts with an empty BooleanExpression, whose body setCondition can fill or which
 * setExpression can replace.
 */
using System;
using Elrevia.Together.OpenAPI3.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIGuard : XMIAbstractElement 
    {
        public const String GUARD = "Guard";
        public const String GUARD_EXPRESSION = "Guard.expression";
	
        private XMIExpression xmiExpression;
        private String name;
	
        public XMIGuard() // throws XMIException
        {
            xmiExpression = new XMIExpression("BooleanExpression");
        }
	
        public XMIGuard(XMLWriter writer, String condition) : base(writer)
        {
            myName = GUARD;
            xmiExpression = new XMIExpression(writer, "BooleanExpression", condition, (String) null);
            myID = XMI11Export.getDiagramElementID(this);
            name = "";
        }
	
        public override void writeXMI11Element()  // throws Exception
        {
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", name);
            myWriter.writeCloseBrasket();
            // After setExpression(null), the Guard.expression wrapper is left out and only the
            // UML:Guard start and end tags are written.
            if (xmiExpression != null) 
            {
                myWriter.writeStartTag("UML", GUARD_EXPRESSION, true);
                xmiExpression.writeXMI11Element();
                myWriter.writeEndTag("UML", GUARD_EXPRESSION);
            }
            myWriter.writeEndTag("UML", myName);
        }
	
        /// <summary>
        /// Returns null when no expression is held, and setCondition likewise does nothing in that
        /// case.
        /// </summary>
        public virtual String getCondition() 
        {
            if (xmiExpression != null) 
            {
                return xmiExpression.getBody();
            }
            return null;            
        }
	
        public virtual void setCondition(String condition) 
        {
            if (xmiExpression != null) 
            {
                xmiExpression.setBody(condition);
            }            
        }
	
        public virtual void setExpression(XMIExpression xmiExpression) 
        {
            this.xmiExpression = xmiExpression;
        }
    }	// class
}	// namespace
