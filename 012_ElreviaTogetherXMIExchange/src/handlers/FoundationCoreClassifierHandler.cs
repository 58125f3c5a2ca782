/*
 * Handler that logs its creation and works on the XMI element its caller hands in, creating no
 * element of its own.
 */
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class FoundationCoreClassifierHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public FoundationCoreClassifierHandler(Elrevia.Together.XMIExchange.elements.XMIElement xmiElement)
		{
			Diagnostic.print("Fondation_Core_ClassifierHandler");
			myXMIElement = xmiElement;
		}
	}
}
