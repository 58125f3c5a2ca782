/*
 * Bundles an editor document's handle, name and text with the callbacks that activate it, close it
 * or replace its text. Code can then act on a document without knowing the editor's own types.
 */
namespace CaliberRMAddin.Util
{
	public class GenericIDEDocument 
	{
		/// <summary>
		/// Public and reassignable after construction; they hold whatever the constructor was
		/// given, which may be null.
		/// </summary>
		public IDEDocumentActivateDelegate ActivateDocument = null;
		public IDEDocumentCloseDelegate CloseDocument = null;
		public IDEDocumentReplaceTextDelegate ReplaceText = null;

		private object documentObject = null;
		private string documentName = "", documentText = "";

		public GenericIDEDocument(object DocumentObject, string DocumentName, string DocumentText, IDEDocumentActivateDelegate ActivateDocumentMethod, IDEDocumentCloseDelegate CloseDocumentMethod, IDEDocumentReplaceTextDelegate ReplaceTextMethod)
		{
			documentObject = DocumentObject;
			documentName = DocumentName;
			documentText = DocumentText;
			ActivateDocument = ActivateDocumentMethod;
			CloseDocument = CloseDocumentMethod;
			ReplaceText = ReplaceTextMethod;
		}

		public object IDEDocumentObject			{ get { return documentObject; } }
		public string DocumentName				{ get { return documentName; } }
		public string DocumentText				{ get { return documentText; } }
	}
}
