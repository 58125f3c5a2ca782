/*
 * Supplies shared pieces for a form designer: an enum of eight resize handles with a matching
 * cursor table, a point-scaling helper, a helper that maps a point between two controls, and
 * factories that build a TITEFormDesigner behind IDesignerHook or a THackForm. The static
 * constructor makes the framework units and ITEFormDesigner.Unit initialize first, then calls the
 * empty ITEDotNetNFMDesigner method.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.TypInfo;
using ITEFormDesigner;
using ITEDotNetNFMDesigner;

namespace ITEDotNetNFMDesigner
{
	/// <summary>
	/// Handle positions run clockwise from the top-left corner, numbered 0 to 7.
	/// </summary>
	internal enum TGrabLocation : byte
	{
		gTopLeft = 0,
		gTop = 1,
		gTopRight = 2,
		gRight = 3,
		gBottomRight = 4,
		gBottom = 5,
		gBottomLeft = 6,
		gLeft = 7
	}
	
	internal enum GrabMode : byte
	{
		None = 0
	}

	/// <summary>
	/// LayoutKind.Auto lets the runtime order the fields, so this struct cannot be marshaled to
	/// native code.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct GrabState
	{
		public int Direction;
	}

	public class Unit
	{
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SFormDesignerTestMenu = "ITEDotNetNFMDesigner:SFormDesignerTestMenu";

		/// <summary>
		/// Entry i lines up with TGrabLocation value i, so opposite handles share a cursor:
		/// gTopLeft (0) and gBottomRight (4) both give crSizeNWSE, and gTop (1) and gBottom (5)
		/// both give crSizeNS.
		/// </summary>
		internal static TCursor[] GrabCursors = new TCursor[8] {TCursor.crSizeNWSE, TCursor.crSizeNS, TCursor.crSizeNESW, TCursor.crSizeWE, TCursor.crSizeNWSE, TCursor.crSizeNS, TCursor.crSizeNESW, TCursor.crSizeWE};

		//----------------------------------------------------------------------------
		static Unit()
		{
			// RunClassConstructor makes each listed unit finish its static initialization before
			// this one goes on; a type already initialized is not run again.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ITEFormDesigner.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			ITEDotNetNFMDesigner();
		}
		/// <summary>
		/// X and Y each go through MulDiv with the same multiplier and divisor, so both axes scale
		/// alike; the TPoint input comes back as a System.Drawing.Point.
		/// </summary>
		internal static Point ScalePoint([In] TPoint point, int multiplier, int divisor)
		{
			Point result = default(Point);
			result.X = Elrevia.Vcl.Windows.Unit.MulDiv(point.X, multiplier, divisor);
			result.Y = Elrevia.Vcl.Windows.Unit.MulDiv(point.Y, multiplier, divisor);
			return result;
		}
		/// <summary>
		/// Maps a point from source's client coordinates to target's by way of screen coordinates;
		/// swapping the two controls reverses the mapping.
		/// </summary>
		internal static TPoint ConvertPoint(TControl source, TControl target, [In] TPoint point)
		{
			return target.ScreenToClient(source.ClientToScreen(point));
		}
		/// <summary>
		/// Because of the as cast, the result is null rather than an exception if TITEFormDesigner
		/// does not implement IDesignerHook.
		/// </summary>
		public static IDesignerHook Create(Elrevia.Vcl.Forms.TCustomForm AForm, [In] string ARootName)
		{
			return new TITEFormDesigner(AForm, ARootName) as IDesignerHook;
		}
		public static Elrevia.Vcl.Forms.TCustomForm CreateForm()
		{
			// Builds the form with no owner component, 0 as the second argument and GrabMode.None.
			return new THackForm((System.ComponentModel.Component) null, 0, GrabMode.None);
		}
		/// <summary>
		/// Has no body, so calling it from outside only makes sure the static constructor above has
		/// run.
		/// </summary>
		public static void ITEDotNetNFMDesigner()
		{

		}
		//----------------------------------------------------------------------------
	}
}
