/*
 * Initializes the ITEFormDesigner unit. The static constructor makes Elrevia.Delphi.System.Unit
 * and Elrevia.Vcl.Types.Unit initialize, then calls the empty ITEFormDesigner method. Other units
 * reach it by forcing this constructor.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Messages;
using ITEFormDesigner;

namespace ITEFormDesigner
{
	public class Unit
	{
		//----------------------------------------------------------------------------
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			ITEFormDesigner();
		}
		public static void ITEFormDesigner()
		{

		}
		//----------------------------------------------------------------------------
	}
}
