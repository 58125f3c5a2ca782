using System;using System.Windows.Forms;using Elrevia.Together.OpenAPI3.Model;using Elrevia.Together.OpenAPI3.Model.TagsUtils;using Elrevia.Together.OpenAPI3.Resources;using Elrevia.Together.XMIExchange.elements;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;namespace Elrevia.Together.XMIExchange.util{/// 
/// <summary> This class allows to store xmi element in order to write them in output file. YOU MUST use this class. It verify if xmi
/// element is not already existing. If it exists and the collector is unique, the new one is ignored.
/// 
/// </summary>
/// <seealso cref="XMIElement">
/// </seealso>
public class XMIElementCollector:ElementCollectorImpl
{
/// <summary> Constructor
/// 
/// </summary>
public XMIElementCollector():base((XMIDiagram) null, true)
{}


/// <summary>
/// With unique false, the same element can be stored more than once and is then written once per
/// entry.
/// </summary>
public XMIElementCollector(bool unique):base((XMIDiagram) null, unique)
{}



/// <summary> This function adds the element to the collector
/// 
/// </summary>
/// <param name="xmiElement">the XMIElement
/// 
/// </param>
public virtual void  addXMIElement(XMIElement xmiElement)
{
// Null elements are silently dropped so the list never holds null.
if (xmiElement == null)
return ;
// Membership goes by contains on the list, so duplicates are decided by the elements' own
// equality, and each add scans the whole list.
if (this.myElements.contains(xmiElement) && this.myUnique)
{
if (this.myElements.contains(xmiElement))
{
return ;
}
}
// Insertion order is kept, and write emits elements in this same order.
this.myElements.addElement(xmiElement);
}


/// <summary> This method writes each element managed by the xmi collector
/// 
/// </summary>
/// <param name="writer">the output writer
/// 
/// </param>
/// <exception cref="Exception">if an exception occurs
/// 
/// </exception>
public override void  write(XMLWriter writer)
{
// The writer argument is not used; each element writes itself through writeXMI11Element.
Diagnostic.print("XMIElementCollector,WRITE");

// writes the elements
for (int i = 0; i < this.myElements.size(); i++)
{
Object element = this.myElements.elementAt(i);
// Entries that are not XMIElement are skipped and still count in the index shown in the
// diagnostic.
if (element is XMIElement)
{
Diagnostic.print("XMIElementCollector, element " + i + " : " + element);
((XMIElement) element).writeXMI11Element();
}
}
}
}}
