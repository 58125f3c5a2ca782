// Stand-in for the Internet components library's hash bases (IdHash, IdHashMessageDigest): the classes and class
// references that the MD4, MD5 and SHA1 hashes derive from. Nothing in the parts hashes, so no digest is computed.
using System;
using Elrevia.Delphi.System;

namespace IdHash
{
    public class TIdHash
    {
        public class TIdHash_CFC : ClassReference
        {
            public static TIdHash_CFC Instance;
            public TIdHash_CFC() { FInstanceTypeHandle = typeof(TIdHash).TypeHandle; }
            static TIdHash_CFC() { Instance = new TIdHash_CFC(); }
            public virtual object Create() => Activator.CreateInstance(InstanceType);
        }
    }

    /// <summary>The base of the hashes with a 160-bit digest.</summary>
    public class TIdHash160 : TIdHash
    {
        public class TIdHash160_CFC : TIdHash_CFC
        {
            public static new TIdHash160_CFC Instance;
            public TIdHash160_CFC()
            {
                FInstanceTypeHandle = typeof(TIdHash160).TypeHandle;
                FClassParent = TIdHash_CFC.Instance;
            }
            static TIdHash160_CFC() { Instance = new TIdHash160_CFC(); }
        }
    }
}

namespace IdHashMessageDigest
{
    /// <summary>The base of the message-digest hashes (MD4, MD5).</summary>
    public class TIdHashMessageDigest : IdHash.TIdHash
    {
        public class TIdHashMessageDigest_CFC : TIdHash_CFC
        {
            public static new TIdHashMessageDigest_CFC Instance;
            public TIdHashMessageDigest_CFC()
            {
                FInstanceTypeHandle = typeof(TIdHashMessageDigest).TypeHandle;
                FClassParent = TIdHash_CFC.Instance;
            }
            static TIdHashMessageDigest_CFC() { Instance = new TIdHashMessageDigest_CFC(); }
        }
    }
}
