// Stand-in for the rest of the Internet components library's time client (IdTime), which C# needs beside the class
// factory in this part: the constructors the factory calls and the factory's Instance. It asks for no time: nothing
// in the parts calls it.
using System.ComponentModel;

namespace IdTime
{
    public partial class TIdTime
    {
        public TIdTime() { }
        public TIdTime(Component AOwner) : base(AOwner) { }

        public partial class TIdTime_CFC { public static new TIdTime_CFC Instance; }
    }
}
