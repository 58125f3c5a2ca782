/*
 * Numbers the callback kinds as one unbroken uint run from 0 to 29. Decimal and hex literals are
 * mixed within the same sequence.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum CBType : uint
    {
        cbGENERAL = 0,
        cbRESERVED1 = 1,
        cbRESERVED2 = 2,
        cbINPUTREQ = 3,
        cbRESERVED4 = 4,
        cbRESERVED5 = 5,
        cbBATCHRESULT = 6,
        cbRESERVED7 = 7,
        cbRESTRUCTURE = 8,
        cbRESERVED9 = 9,
        cbRESERVED10 = 10,
        cbRESERVED11 = 11,
        cbRESERVED12 = 12,
        cbRESERVED13 = 13,
        cbRESERVED14 = 14,
        cbRESERVED15 = 15,
        cbRESERVED16 = 0x10,
        cbRESERVED17 = 0x11,
        cbTABLECHANGED = 0x12,
        cbRESERVED19 = 0x13,
        /// <summary>
        /// Although written in decimal, 20 still sits between 0x13 and 0x15.
        /// </summary>
        cbCANCELQRY = 20,
        cbSERVERCALL = 0x15,
        cbRESERVED22 = 0x16,
        cbGENPROGRESS = 0x17,
        cbDBASELOGIN = 0x18,
        cbDELAYEDUPD = 0x19,
        cbFIELDRECALC = 0x1a,
        cbTRACE = 0x1b,
        cbDBLOGIN = 0x1c,
        cbDETACHNOTIFY = 0x1d,
        /// <summary>
        /// One past the last kind (cbDETACHNOTIFY is 0x1d, i.e. 29), so it equals the count of
        /// thirty kinds above it.
        /// </summary>
        cbNBROFCBS = 30
    }
}
