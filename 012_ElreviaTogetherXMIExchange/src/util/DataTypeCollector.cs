/*
 * Collects data types, either model entities or bare type-name strings, and writes them as one
 * DataTypes block of XMI. Both addDataType overloads record the item and return the ID that
 * XMI11Export gives it, so callers can reference the type right away. write outputs nothing for an
 * empty collector. Otherwise it opens the block, adds a namespace reference to the model root,
 * writes each collected item through XMIDataType in insertion order, and closes the block.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using Elrevia.Together.XMIExchange.elements;
	public class DataTypeCollector:ElementCollectorImpl
	{
		/// <summary>
		/// The collector has no diagram, and the write override below never uses one.
		/// </summary>
		public DataTypeCollector():base((XMIDiagram) null)
		{
		}
		
		public override void  addElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity dataType)
		{
			// Duplicates are always skipped here. The base method skips them only when myUnique is
			// set, and this constructor leaves it false.
			if (dataType != null && !myElements.contains(dataType))
			{
				myElements.addElement(dataType);
			}
		}
		
		public virtual System.String addDataType(Elrevia.Together.OpenAPI3.Model.Elements.Entity dataType)
		{
			if (dataType != null && !myElements.contains(dataType))
			{
				myElements.addElement(dataType);
			}
			// The ID is returned whether or not the entity was newly added, so callers get a
			// reference either way.
			return XMI11Export.getModelID(dataType);
		}
		
		public virtual System.String addDataType(System.String dataTypeName)
		{
			if (dataTypeName != null && !myElements.contains(dataTypeName))
			{
				myElements.addElement(dataTypeName);
			}
			return XMI11Export.getModelID(dataTypeName);
		}
		
		public override void  write(XMLWriter writer)
		{
            try {
                if (myElements.size() != 0) {
                    writer.write(new XMITag("DataTypes"));
                    writer.write(new XMITag("Foundation.Core.ModelElement.namespace").addAttr("xmi.idref", XMI11Export.getModelID(XMI11Export.getRoot())));
                } else {
                    // An empty collector emits no DataTypes tags at all, not even an empty block.
                    return ;
                }

                for (int i = 0; i < myElements.size(); i++) {
                    Object element = myElements.elementAt(i);
                    String id = XMI11Export.getModelID(element);
                    XMIDataType dataType;
                    // Strings come from the name overload of addDataType. An item that matches
                    // neither branch is skipped without output.
                    if (element is Elrevia.Together.OpenAPI3.Model.Elements.Element)
                        dataType = new XMIDataType(writer, (Elrevia.Together.OpenAPI3.Model.Elements.Entity) element);
                    else if (element is String)
                        dataType = new XMIDataType(writer, (String) element);
                    else
                        continue;
                    dataType.writeXMI11Element();
                }

                // The closing tag is reached only when the opening tags were written, so the block
                // is always balanced.
                writer.write(new XMITag("DataTypes", XMITag.XMI_END_TAG));
            }
            catch (Exception) {
                throw;
            }
        }
	}
}
