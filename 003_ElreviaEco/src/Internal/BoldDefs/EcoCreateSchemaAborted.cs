/*
 * An exception type derived from EcoException; each constructor passes its arguments unchanged to
 * the matching base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldDefs
{
	public partial class EcoCreateSchemaAborted : EcoException
	{
		
		/* class constructor */
		static EcoCreateSchemaAborted()
		{
			// Runs the static constructor of Unit before this type is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		/// <summary>
		/// If a is omitted, afv.aInternal is passed to the base.
		/// </summary>
		public EcoCreateSchemaAborted([In] string msg,
			object[] args,
			[In][DefaultParameterValue(afv.aInternal)]afv a) : base(msg, args, a)
		{
		}
		
		public EcoCreateSchemaAborted() : base()
		{
		}
		
		public EcoCreateSchemaAborted(string message) : base(message)
		{
		}
		
		public EcoCreateSchemaAborted(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
