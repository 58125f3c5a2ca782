// Stand-in for the rest of the Internet components library's quote-of-the-day client (IdQotd), which C# needs
// beside the class factory in this part: the constructors the factory calls and the factory's Instance. It asks for
// no quote: nothing in the parts calls it.
using System.ComponentModel;

namespace IdQotd
{
    public partial class TIdQOTD
    {
        public TIdQOTD() { }
        public TIdQOTD(Component AOwner) : base(AOwner) { }

        public partial class TIdQOTD_CFC { public static new TIdQOTD_CFC Instance; }
    }
}
