/*
 * Declares the COM-visible contracts between a form designer and its host. IITEFormDesigner takes
 * commands that name components by string. IITEFormDesignerNotifier reports moves, resizes and
 * selections by object ID. IITEFormDesignerOptions exposes the grid settings.
 */
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ITEFormDesigner
{
	/// <summary>
	/// The fixed GUID is the interface's COM identity; changing it breaks clients built against the
	/// old one.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("04E6F276-1C38-4BD4-8C5F-F48473BA24CF")]
	public interface IITEFormDesigner
	{
		[Browsable(false)]
		bool Enabled
		{
			get;
			set;
		}
		void SetNotifier([In] IITEFormDesignerNotifier Value);
		void SelectComponent([In] string AName);
		/// <summary>
		/// The new value arrives as a string, whatever the property's type.
		/// </summary>
		void UpdateComponent([In] string AName, [In] string APropertyName,
			[In] string AValue);
	}

	[GuidAttribute("B8E5C07F-F2A5-455E-AB28-EDA83AA594DD")]
	[ComVisible(true)]
	public interface IITEFormDesignerNotifier
	{
		void ComponentMoved([In] string AObjID, Point APosition);
		/// <summary>
		/// The size travels in a Point rather than a Size.
		/// </summary>
		void ComponentResized([In] string AObjID, Point ASize);
		void ComponentSelected([In] string AObjID);
	}

	[GuidAttribute("72222A10-F2A6-46F2-9C82-ACECDB26F7AA")]
	[ComVisible(true)]
	public interface IITEFormDesignerOptions
	{
		[Browsable(false)]
		bool DisplayGrid
		{
			get;
			set;
		}
		[Browsable(false)]
		Point GridOffset
		{
			// The only option with no setter.
			get;
		}
		[Browsable(false)]
		Point GridSize
		{
			get;
			set;
		}
		[Browsable(false)]
		bool SnapToGrid
		{
			get;
			set;
		}
	}
}
