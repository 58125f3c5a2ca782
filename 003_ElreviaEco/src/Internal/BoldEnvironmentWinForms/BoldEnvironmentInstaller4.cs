/*
 * Declares the WinForms environment installer, its environment configuration and the application
 * event queue. The constructors shown here add nothing beyond their base constructors.
 */
using Elrevia.Eco.Environment;
using Elrevia.Eco.Internal.BoldEnvironment;
using Elrevia.Eco.Internal.BoldQueue;
using Elrevia.Eco.Utils;

namespace Elrevia.Eco.Internal.BoldEnvironmentWinForms
{
    public partial class TBoldWinFormsEnvironmentInstaller
    {
        public TBoldWinFormsEnvironmentInstaller()
        {
        }
    }

    internal class TBoldWinFormsEnvironmentConfiguration : TBoldEnvironmentConfiguration
    {
        public TBoldWinFormsEnvironmentConfiguration()
            : base()
        {
        }
    }

    internal partial class TBoldAppEventQueue : TBoldQueue
    {
        public TBoldAppEventQueue()
            : base()
        {
        }
    }
}
