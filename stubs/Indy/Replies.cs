// Stand-in for the Internet components library's replies (IdReply, IdReplyRFC): a reply is an item of a collection;
// its class reference creates it and decides whether a line ends it (a reply of this class is one line, an RFC reply
// ends on the line whose code is followed by a blank). The reply errors keep the code of the reply that failed.
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using IdException;

namespace IdReply
{
    public class TIdReply : TCollectionItem
    {
        public TIdReply(TCollection Collection) : base(Collection) { }
        /// <summary>A reply given the table of reply texts, which nothing in the parts reads.</summary>
        public TIdReply(TCollection Collection, TIdReplies AReplyTexts) : this(Collection) { }

        /// <summary>The one-based position of the blank or '-' that ends the code at the start of a reply line (the
        /// code is at least one character, so a leading '-' belongs to it); 0 when the line has none.</summary>
        public static int FindCodeTextDelin(TIdReply_CFC Self, string AText)
        {
            for (int i = 1; i < AText.Length; i++)
                if (AText[i] == ' ' || AText[i] == '-') return i + 1;
            return 0;
        }

        public class TIdReply_CFC : CollectionItemClass
        {
            public static TIdReply_CFC Instance;
            public TIdReply_CFC()
            {
                FInstanceTypeHandle = typeof(TIdReply).TypeHandle;
                FClassParent = CollectionItemClass.__nb235c1e93c71e7796b98d39c;
            }
            static TIdReply_CFC() { Instance = new TIdReply_CFC(); }
            public virtual object Create(TCollection Collection) => Activator.CreateInstance(InstanceType, Collection);
            public virtual object Create(TCollection ACollection, TIdReplies AReplyTexts) => Activator.CreateInstance(InstanceType, ACollection, AReplyTexts);
            /// <summary>Whether ALine is the last line of a reply: a reply of this class is one line.</summary>
            public virtual bool IsEndMarker(string ALine) => true;
        }
    }

    /// <summary>A collection of replies of one class, such as the table of reply texts.</summary>
    public class TIdReplies : TCollection
    {
        public TIdReplies(TIdReply.TIdReply_CFC AReplyClass) : base(AReplyClass) { }
    }

    public class EIdReplyError : EIdException
    {
        public EIdReplyError() { }
        public EIdReplyError(string AMsg) : base(AMsg) { }
        public EIdReplyError(string message, Exception innerException) : base(message, innerException) { }

        public class EIdReplyError_CFC : EIdException_CFC
        {
            public static new EIdReplyError_CFC Instance;
            public EIdReplyError_CFC()
            {
                FInstanceTypeHandle = typeof(EIdReplyError).TypeHandle;
                FClassParent = EIdException_CFC.Instance;
            }
            static EIdReplyError_CFC() { Instance = new EIdReplyError_CFC(); }
        }
    }
}

namespace IdReplyRFC
{
    using IdReply;

    /// <summary>A reply whose lines begin with a three-digit code, as the mail and news protocols' RFCs give them.</summary>
    public class TIdReplyRFC : TIdReply
    {
        public TIdReplyRFC(TCollection Collection) : base(Collection) { }
        public TIdReplyRFC(TCollection Collection, TIdReplies AReplyTexts) : base(Collection, AReplyTexts) { }

        public class TIdReplyRFC_CFC : TIdReply_CFC
        {
            public static new TIdReplyRFC_CFC Instance;
            public TIdReplyRFC_CFC()
            {
                FInstanceTypeHandle = typeof(TIdReplyRFC).TypeHandle;
                FClassParent = TIdReply_CFC.Instance;
            }
            static TIdReplyRFC_CFC() { Instance = new TIdReplyRFC_CFC(); }
            /// <summary>Whether ALine is the last line of a reply: its code is followed by a blank (or by nothing), where
            /// a '-' after it says more lines follow.</summary>
            public override bool IsEndMarker(string ALine)
            {
                int i = FindCodeTextDelin(this, ALine);
                return i == 0 || ALine[i - 1] == ' ';
            }
        }
    }

    /// <summary>The error of a reply whose numeric code says the command failed.</summary>
    public class EIdReplyRFCError : EIdReplyError
    {
        public int ErrorCode { get; }

        public EIdReplyRFCError() { }
        public EIdReplyRFCError(string AMsg) : base(AMsg) { }
        public EIdReplyRFCError(string message, Exception innerException) : base(message, innerException) { }
        public EIdReplyRFCError(int AErrorCode, string AReplyMessage) : base(AReplyMessage) { ErrorCode = AErrorCode; }

        public class EIdReplyRFCError_CFC : EIdReplyError_CFC
        {
            public static new EIdReplyRFCError_CFC Instance;
            public EIdReplyRFCError_CFC()
            {
                FInstanceTypeHandle = typeof(EIdReplyRFCError).TypeHandle;
                FClassParent = EIdReplyError_CFC.Instance;
            }
            static EIdReplyRFCError_CFC() { Instance = new EIdReplyRFCError_CFC(); }
        }
    }
}
