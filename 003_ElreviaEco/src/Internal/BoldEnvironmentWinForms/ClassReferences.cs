/*
 * Class references that each record their type's handle. Only the installer's has a shared
 * instance, built when its class is first used.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldEnvironmentWinForms
{
	public partial class TBoldWinFormsEnvironmentInstaller
	{
		public class jb : ClassReference
		{
			public static readonly jb blk = new jb();
			public jb() { FInstanceTypeHandle = typeof(TBoldWinFormsEnvironmentInstaller).TypeHandle; }
		}
	}

	internal partial class TBoldAppEventQueue
	{
		public class jd : ClassReference
		{
			public jd() { FInstanceTypeHandle = typeof(TBoldAppEventQueue).TypeHandle; }
		}
	}
}
