// Stand-in for the rest of the Internet components library's user/password provider (IdUserPassProvider), which C#
// needs beside the class factory in this part: the constructors the factory calls and the factory's Instance.
using System.ComponentModel;

namespace IdUserPassProvider
{
    public partial class TIdUserPassProvider
    {
        public TIdUserPassProvider() { }
        public TIdUserPassProvider(Component AOwner) : base(AOwner) { }

        public partial class TIdUserPassProvider_CFC { public static new TIdUserPassProvider_CFC Instance; }
    }
}
