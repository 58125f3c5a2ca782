// Stand-in for the modelling host's core resources module (Elrevia.Together.CoreResources): the assembly
// that holds the host's shared images and strings, found through AssemblyDetector. Its images are not to
// be had: CoreResources.resx holds a blank placeholder of the right size under each name a module
// registers; its strings are not written, so a lookup falls back to the key.
namespace Elrevia.Together.CoreResources
{
	public class AssemblyDetector
	{
	}
}
