// Stand-in for the rest of the Internet components library's SMTP client (IdSMTP), which C# needs beside the class
// factory in this part: the constructors the factory calls and the factory's Instance. The client's commands are
// not here: nothing in the parts calls them.
using System.ComponentModel;

namespace IdSMTP
{
    public partial class TIdSMTP
    {
        public TIdSMTP() { }
        public TIdSMTP(Component AOwner) : base(AOwner) { }

        public partial class TIdSMTP_CFC { public static new TIdSMTP_CFC Instance; }
    }
}
