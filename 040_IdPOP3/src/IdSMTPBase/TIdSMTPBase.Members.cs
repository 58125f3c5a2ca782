// Stand-in for the rest of the Internet components library's SMTP client base (IdSMTPBase), which C# needs beside
// the class factory in this part: the constructors that TIdSMTP's call (the class is abstract, so its own factory
// makes none) and the factory's Instance.
using System.ComponentModel;

namespace IdSMTPBase
{
    public abstract partial class TIdSMTPBase
    {
        public TIdSMTPBase() { }
        public TIdSMTPBase(Component AOwner) : base(AOwner) { }

        public partial class TIdSMTPBase_CFC { public static new TIdSMTPBase_CFC Instance; }
    }
}
