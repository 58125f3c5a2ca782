// Stand-in for the rest of the Internet components library's whois client (IdWhois), which C# needs beside the
// class factory in this part: the constructors the factory calls and the factory's Instance. It looks nothing up:
// nothing in the parts calls it.
using System.ComponentModel;

namespace IdWhois
{
    public partial class TIdWhois
    {
        public TIdWhois() { }
        public TIdWhois(Component AOwner) : base(AOwner) { }

        public partial class TIdWhois_CFC { public static new TIdWhois_CFC Instance; }
    }
}
