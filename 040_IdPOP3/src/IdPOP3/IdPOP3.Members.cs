// Stand-in for the rest of the Internet components library's POP3 client unit (IdPOP3), which C# needs beside the
// class factories in this part: the constructors those factories call and each factory's Instance. The client's
// commands are not here: nothing in the parts calls them.
using System;
using System.ComponentModel;

namespace IdPOP3
{
    public partial class TIdPOP3
    {
        public TIdPOP3() { }
        public TIdPOP3(Component AOwner) : base(AOwner) { }

        public partial class TIdPOP3_CFC { public static new TIdPOP3_CFC Instance; }
    }

    public partial class EIdPOP3Exception
    {
        public EIdPOP3Exception() { }
        public EIdPOP3Exception(string AMsg) : base(AMsg) { }
        public EIdPOP3Exception(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdPOP3Exception_CFC { public static new EIdPOP3Exception_CFC Instance; }
    }

    public partial class EIdDoesNotSupportAPOP
    {
        public EIdDoesNotSupportAPOP() { }
        public EIdDoesNotSupportAPOP(string AMsg) : base(AMsg) { }
        public EIdDoesNotSupportAPOP(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdDoesNotSupportAPOP_CFC { public static new EIdDoesNotSupportAPOP_CFC Instance; }
    }

    public partial class EIdUnrecognizedReply
    {
        public EIdUnrecognizedReply() { }
        public EIdUnrecognizedReply(string AMsg) : base(AMsg) { }
        public EIdUnrecognizedReply(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdUnrecognizedReply_CFC { public static new EIdUnrecognizedReply_CFC Instance; }
    }
}
