/*
 * Reads a date or a LOB's length from the owning command's buffered row. Each getter first asks
 * GetIsNull for the column's indicator. Only for a non-null column that the command can describe
 * does it point into the row at the column's value offset and hand that address to the driver.
 */
using System;
using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
    /// <summary>
    /// The getters of ORACursor for dates and for the size of a LOB, in the pattern of the others:
    /// iInd is 1 for a NULL column, else 0.
    /// </summary>
    public partial class ORACursor
    {
        public unsafe int GetTimeStamp(short uColumn, ref DateTime Data, ref int iInd)
        {
            int result = 0;
            Column col = null;
            RenverelTimeStamp ts = new RenverelTimeStamp();

            result = GetIsNull(uColumn, ref iInd);
            if ((result == 0) && (iInd == 0) && (this.command.GetColumn(uColumn, out col) == 0) && (col != null))
            {
                byte[] pRecBuffer = this.command.GetBufferedBlock();
                // Pinning keeps the managed buffer from moving while the driver decodes the date
                // at the value's offset; Data stays unchanged if decoding fails.
                fixed (byte* iRecBuffer = &pRecBuffer[col.uOffset])
                    result = RenverelORA.SQLGetTimeStamp((void*)iRecBuffer, &ts);
                if (result == 0)
                    Data = ts.ToDateTime();
            }
            return result;
        }

        public unsafe int GetBlobSize(short uColumn, ref long lBlobSize, ref int iInd)
        {
            int result = 0;
            Column col = null;
            int iLength = 0;

            result = GetIsNull(uColumn, ref iInd);
            if ((result == 0) && (iInd == 0) && (this.command.GetColumn(uColumn, out col) == 0) && (col != null))
            {
                byte[] pRecBuffer = this.command.GetBufferedBlock();
                // The driver numbers columns from 1, hence uColumn + 1; lBlobSize takes iLength
                // even when the call reports an error.
                fixed (byte* iRecBuffer = &pRecBuffer[col.uOffset])
                    result = RenverelORA.SQLGetBlobLength(this.command.getConnection(), this.command.getStatement(), (short)(uColumn + 1), (void*)iRecBuffer, &iLength);
                lBlobSize = iLength;
            }
            return result;
        }
    }
}
