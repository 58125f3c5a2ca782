/*
 * Callback shapes for an IDE document that is activated or closed, or that has one text replaced
 * by another.
 */
namespace CaliberRMAddin.Util
{
	public delegate void IDEDocumentActivateDelegate ( object IDEDocumentObject );
	public delegate void IDEDocumentCloseDelegate ( object IDEDocumentObject );
	public delegate void IDEDocumentReplaceTextDelegate ( object IDEDocumentObject, string TextToReplace, string NewText );
}
