// Stand-in for the rest of the Internet components library's SMTP reply unit (IdReplySMTP), which C# needs beside
// the class factories in this part: the constructors those factories call, each factory's Instance and the enhanced
// status code type.
using System;
using Elrevia.Vcl.Classes;
using IdReply;

namespace IdReplySMTP
{
    /// <summary>The kind of an SMTP reply's enhanced status code; the parts name only ectOther.</summary>
    public enum TIdSMTPEnhancedCodeType { ectOther }

    /// <summary>The enhanced status code of an SMTP reply (the class.subject.detail after the code); nothing in the
    /// parts reads its parts, so it holds none.</summary>
    public class TIdSMTPEnhancedCode { }

    public partial class TIdReplySMTP
    {
        public TIdReplySMTP(TCollection Collection) : base(Collection) { }
        public TIdReplySMTP(TCollection ACollection, TIdReplies AReplyTexts) : base(ACollection, AReplyTexts) { }

        public partial class TIdReplySMTP_CFC { public static new TIdReplySMTP_CFC Instance; }
    }

    public partial class EIdSMTPReply
    {
        public EIdSMTPReply() { }
        public EIdSMTPReply(string AMsg) : base(AMsg) { }
        public EIdSMTPReply(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdSMTPReply_CFC { public static new EIdSMTPReply_CFC Instance; }
    }

    public partial class EIdSMTPReplyInvalidClass
    {
        public EIdSMTPReplyInvalidClass() { }
        public EIdSMTPReplyInvalidClass(string AMsg) : base(AMsg) { }
        public EIdSMTPReplyInvalidClass(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdSMTPReplyInvalidClass_CFC { public static new EIdSMTPReplyInvalidClass_CFC Instance; }
    }

    public partial class EIdSMTPReplyInvalidReplyString
    {
        public EIdSMTPReplyInvalidReplyString() { }
        public EIdSMTPReplyInvalidReplyString(string AMsg) : base(AMsg) { }
        public EIdSMTPReplyInvalidReplyString(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdSMTPReplyInvalidReplyString_CFC { public static new EIdSMTPReplyInvalidReplyString_CFC Instance; }
    }

    public partial class EIdSMTPReplyError
    {
        public EIdSMTPReplyError() { }
        public EIdSMTPReplyError(string AMsg) : base(AMsg) { }
        public EIdSMTPReplyError(string message, Exception innerException) : base(message, innerException) { }
        public EIdSMTPReplyError(int AErrCode, TIdSMTPEnhancedCode AEnhanced, string AReplyMessage, TIdSMTPEnhancedCodeType AEnhancedType)
            : base(AErrCode, AReplyMessage)
        {
        }

        /// <summary>The error keeps nothing to let go of.</summary>
        public void Dispose() { }

        public partial class EIdSMTPReplyError_CFC { public static new EIdSMTPReplyError_CFC Instance; }
    }
}
