// Stand-in for the rest of the Internet components library's POP3 reply unit (IdReplyPOP3), which C# needs beside
// the class factories in this part: the constructors those factories call, each factory's Instance, and what the
// POP3 reply error keeps of the reply that failed.
using System;
using Elrevia.Vcl.Classes;
using IdReply;

namespace IdReplyPOP3
{
    /// <summary>The kind of a POP3 reply's enhanced code; the parts name only ectOther.</summary>
    public enum TIdPOP3EnhancedCodeType { ectOther }

    public partial class TIdReplyPOP3
    {
        public TIdReplyPOP3(TCollection Collection) : base(Collection) { }
        public TIdReplyPOP3(TCollection ACollection, TIdReplies AReplyTexts) : base(ACollection, AReplyTexts) { }

        public partial class TIdReplyPOP3_CFC { public static new TIdReplyPOP3_CFC Instance; }
    }

    public partial class EIdPOP3ReplyException
    {
        public EIdPOP3ReplyException() { }
        public EIdPOP3ReplyException(string AMsg) : base(AMsg) { }
        public EIdPOP3ReplyException(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdPOP3ReplyException_CFC { public static new EIdPOP3ReplyException_CFC Instance; }
    }

    public partial class EIdPOP3ReplyInvalidEnhancedCode
    {
        public EIdPOP3ReplyInvalidEnhancedCode() { }
        public EIdPOP3ReplyInvalidEnhancedCode(string AMsg) : base(AMsg) { }
        public EIdPOP3ReplyInvalidEnhancedCode(string message, Exception innerException) : base(message, innerException) { }

        public partial class EIdPOP3ReplyInvalidEnhancedCode_CFC { public static new EIdPOP3ReplyInvalidEnhancedCode_CFC Instance; }
    }

    public partial class EIdReplyPOP3Error
    {
        /// <summary>The reply's code ("-ERR").</summary>
        public string ErrorCode { get; }

        public EIdReplyPOP3Error() { }
        public EIdReplyPOP3Error(string AMsg) : base(AMsg) { }
        public EIdReplyPOP3Error(string message, Exception innerException) : base(message, innerException) { }
        public EIdReplyPOP3Error(string AErrorCode, string AReplyMessage, string AEnhancedCode, TIdPOP3EnhancedCodeType AEnhancedType)
            : base(AReplyMessage)
        {
            ErrorCode = AErrorCode;
        }

        public partial class EIdReplyPOP3Error_CFC { public static new EIdReplyPOP3Error_CFC Instance; }
    }
}
