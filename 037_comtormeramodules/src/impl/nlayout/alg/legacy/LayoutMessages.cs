/*
 * Constants for message types (error, warning, information) and an inheritance-cycle message text.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public class LayoutMessages
	{
		public const int typeError = 0;
		public const int typeWarning = 1;
		public const int typeInformation = 2;
		public const string inheritanceCycle = "Inheritance cycle in diagram";
	}
}
