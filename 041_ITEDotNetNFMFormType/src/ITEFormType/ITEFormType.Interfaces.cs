/*
 * Declares the COM-visible form-level contract: IITEDesignerForm creates the designer, loads and
 * destroys the form and returns its designer and option interfaces. IITEDesignerFormNotifier
 * reports a close with an Orig flag, which InitForm also takes.
 */
using System.Runtime.InteropServices;
using ITEFormDesigner;

namespace ITEFormType
{
	[GuidAttribute("00ACA264-A599-4ED5-9EB1-35AFC49237F8")]
	[ComVisible(true)]
	public interface IITEDesignerForm
	{
		void CreateDesigner([In] string ARootName);
		void DestroyForm();
		void InitForm([In] string AFileName, uint ALCID, bool Orig);
		IITEFormDesigner GetFormDesigner();
		IITEFormDesignerOptions GetFormDesignerOptions();
		void SetNotifier([In] IITEDesignerFormNotifier Notifier);
	}

	[GuidAttribute("12B9C78E-68CB-4800-B314-D58CB9452203")]
	[ComVisible(true)]
	public interface IITEDesignerFormNotifier
	{
		void Closed(bool Orig);
	}
}
