// Stand-in for the rest of the Internet components library's MD4, MD5 (IdHashMessageDigest) and SHA1 (IdHashSHA1)
// hash units, which C# needs beside the class factories in this part: each factory's Instance. Nothing in the parts
// hashes, so no digest is computed.
namespace IdHashMessageDigest
{
    public partial class TIdHashMessageDigest4
    {
        public partial class TIdHashMessageDigest4_CFC { public static new TIdHashMessageDigest4_CFC Instance; }
    }

    public partial class TIdHashMessageDigest5
    {
        public partial class TIdHashMessageDigest5_CFC { public static new TIdHashMessageDigest5_CFC Instance; }
    }
}

namespace IdHashSHA1
{
    public partial class TIdHashSHA1
    {
        public partial class TIdHashSHA1_CFC { public static new TIdHashSHA1_CFC Instance; }
    }
}
