/*
 * Initializes the ITEFormType unit. The static constructor makes the System, Windows, SysUtils and
 * Classes units and ITEFormDesigner.Unit initialize, in that order, then calls the empty
 * ITEFormType method.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using ITEFormDesigner;

namespace ITEFormType
{
	public class Unit
	{
		//----------------------------------------------------------------------------
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ITEFormDesigner.Unit).TypeHandle);
			ITEFormType();
		}
		/// <summary>
		/// Has no body; calling it only makes sure the static constructor above has run.
		/// </summary>
		public static void ITEFormType()
		{

		}
		//----------------------------------------------------------------------------
	}
}
