/*
 * Represents a signed decimal number of up to 64 digits, packed two per byte with the most
 * significant digit first in a 32-byte array, alongside a precision byte and a byte whose low six
 * bits hold the scale and whose top bit marks a negative value. Addition and subtraction run
 * directly on the packed nibbles, after NormalizePair brings both operands to one precision and
 * scale. Multiplication and division instead turn both sides into decimal text, work digit by
 * digit on strings (long multiplication, and a reciprocal found by repeated subtraction), and
 * parse the answer back. TryParse and ToString convert between the packed and text forms using the
 * SysUtils DecimalSeparator, and Format applies masks with literals, a currency symbol, zero
 * padding and thousands grouping through FormatBcd and FormatNumberString. A struct copy shares
 * the Digits array, and default(TBcd) has no array at all, so the code follows each copy with
 * CloneDigits and each default with __Initialize__.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Currency = Elrevia.Delphi.System.Currency;
using DBConstsUnit = Elrevia.Vcl.DBConsts.Unit;
using MathUnit = Elrevia.Vcl.Math.Unit;
using SystemUnit = Elrevia.Delphi.System.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using TFloatFormat = Elrevia.Vcl.SysUtils.TFloatFormat;
using TReplaceFlags = Elrevia.Vcl.SysUtils.TReplaceFlags;

namespace Elrevia.Vcl.FMTBcd
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public partial struct TBcd : IComparable, IConvertible
    {
        /// <summary>
        /// Number of digits held in Digits, counted from the first nibble; ToString raises an
        /// overflow for 0 or for anything above 64.
        /// </summary>
        internal byte DigitCount;
        /// <summary>
        /// Low six bits (mask 63) give the count of digits after the decimal point; bit 128 set
        /// means negative. ToggleSign flips bit 128 and clears bit 64.
        /// </summary>
        internal byte ScaleAndSign;
        /// <summary>
        /// 32 bytes with two digits per byte; an even nibble index lives in the high half. Copying
        /// the struct copies only this reference, which is why CloneDigits follows nearly every
        /// assignment here.
        /// </summary>
        internal byte[] Digits;

        /// <summary>
        /// A null string counts as length 0, so every string helper below also accepts null.
        /// </summary>
        private static int Length(string value)
        {
            return value?.Length ?? 0;
        }

        /// <summary>
        /// 1-based substring: an index below 1 is raised to 1, the count is clipped to what
        /// remains, and an index past the end or a count of 0 or less gives "". For example,
        /// Copy("12345", 4, 10) gives "45".
        /// </summary>
        private static string Copy(string value, int index, int count)
        {
            int length = Length(value);
            if (index < 1)
                index = 1;
            if (index > length || count <= 0)
                return "";
            if (count > length - index + 1)
                count = length - index + 1;
            return value.Substring(index - 1, count);
        }

        /// <summary>
        /// Inserts source before the 1-based index, clamping the index into 1..Length+1, so a large
        /// index appends; a null source or target counts as empty.
        /// </summary>
        private static void Insert(string source, ref string target, int index)
        {
            string text = target ?? "";
            if (index < 1)
                index = 1;
            if (index > text.Length + 1)
                index = text.Length + 1;
            target = text.Insert(index - 1, source ?? "");
        }

        /// <summary>
        /// Pads with spaces when growing and cuts when shrinking; null is treated as empty.
        /// </summary>
        private static string SetLength(string value, int length)
        {
            if (value == null)
                value = string.Empty;
            if (length > value.Length)
                return value.PadRight(length);
            return value.Substring(0, length);
        }

        /// <summary>
        /// Unlike the other helpers, index here is 0-based; the string is rebuilt from a char array
        /// because strings are immutable.
        /// </summary>
        private static void SetChar(ref string value, int index, char character)
        {
            char[] characters = value.ToCharArray();
            characters[index] = character;
            value = new string(characters);
        }

        /// <summary>
        /// Adds two digit characters and the incoming carry, giving one result digit and the new
        /// carry; for example, '7' + '8' + 1 = 16 gives "6" with carry 1.
        /// </summary>
        private static string AddDigitChars(char left, char right, ref byte carry)
        {
            byte sum = unchecked((byte)(left - '0' + (right - '0') + carry));
            string result;
            if (sum > 9)
            {
                result = ((char)(unchecked((byte)(sum - 10)) + '0')).ToString();
                carry = 1;
            }
            else
            {
                result = ((char)(sum + '0')).ToString();
                carry = 0;
            }
            return result;
        }

        /// <summary>
        /// Position 1 prepends and a position at or past the text length appends; otherwise value
        /// goes in front of the character at that 1-based position.
        /// </summary>
        private static void InsertAt(ref string text, [In] int position, [In] string value)
        {
            if (position == 1)
                text = string.Concat(value, text);
            else if (position >= Length(text))
                text = string.Concat(text, value);
            else
                text = string.Concat(Copy(text, 1, position - 1), value, Copy(text, position, Length(text)));
        }

        /// <summary>
        /// Puts literals that ExtractLiterals removed from a mask back into the formatted text.
        /// offset is how much longer the text has become than the stripped mask, so positions
        /// recorded against the mask move right by that amount: a 7-character text and a
        /// 5-character mask give offset 3.
        /// </summary>
        private static void RestoreLiterals(Elrevia.Vcl.Classes.TList literals, ref string text, [In] string mask)
        {
            int offset = Length(text) + 1 - Length(mask);
            // A text shorter than the mask would give a negative offset, so it is clamped to 0 and
            // positions are used as recorded.
            if (offset < 0)
                offset = 0;
            for (int index = 0; index < literals.Count; index++)
            {
                TLiteralInfo literal = (TLiteralInfo)literals.get_Items(index);
                int position = literal.Position;
                // Position 0 means the literal opened the mask, so it goes in front; positions at
                // or past the end append instead.
                if (position == 0)
                    text = string.Concat(literal.Value, text);
                else if (position + offset < Length(text))
                {
                    position = position + offset;
                    text = string.Concat(Copy(text, 1, position - 1), literal.Value, Copy(text, position, Length(text) - (position - 1)));
                }
                else
                    text = string.Concat(text, literal.Value);
                // Each literal object is freed here after use; FormatBcd frees only the list
                // itself.
                literal.Free();
            }
        }

        /// <summary>
        /// Plain addition of packed digits; see AddOrSubtractDigits for the rules both operands
        /// must meet.
        /// </summary>
        private static void AddDigits([In] TBcd left, [In] TBcd right, ref TBcd result)
        {
            AddOrSubtractDigits(left, right, ref result, false);
        }

        /// <summary>
        /// Adds two unsigned digit strings column by column from the right. No sign or separator is
        /// handled, so callers pass plain integer digit strings; MultiplyLong uses it to sum its
        /// partial products.
        /// </summary>
        private static string AddStrings([In] string left, [In] string right)
        {
            string result;
            // An empty or "0" operand returns the other one unchanged and skips the loop.
            if (string.IsNullOrEmpty(left) || left == "0")
                result = right;
            else if (string.IsNullOrEmpty(right) || right == "0")
                result = left;
            else
            {
                byte carry = 0;
                int leftLength = Length(left);
                int rightLength = Length(right);
                int count = MathUnit.Max(leftLength, rightLength);
                result = "";
                // The shorter operand is padded with '0' on the left; each new digit is prepended.
                // For "95" + "7": 5+7 = 12 gives "2" with carry 1, then 9+0+1 = 10 gives "02" with
                // carry 1.
                for (int index = 0; index < count; index++)
                {
                    char leftDigit;
                    if (index < leftLength)
                        leftDigit = left[leftLength - index - 1];
                    else
                        leftDigit = '0';
                    char rightDigit;
                    if (index < rightLength)
                        rightDigit = right[rightLength - index - 1];
                    else
                        rightDigit = '0';
                    result = string.Concat(AddDigitChars(leftDigit, rightDigit, ref carry), result);
                }
                // A carry left after the last column adds a leading "1", so "95" + "7" ends as
                // "102".
                if (carry > 0)
                    result = string.Concat("1", result);
            }
            return result;
        }

        /// <summary>
        /// Works on packed bytes of two operands that already share precision and scale
        /// (NormalizePair), from the last used byte back to byte 0. The result takes left's
        /// DigitCount, and any carry or borrow out of byte 0 is dropped. The + operator therefore
        /// reserves a spare integer digit and orders each subtraction so left holds the larger
        /// magnitude.
        /// </summary>
        private static void AddOrSubtractDigits([In] TBcd left, [In] TBcd right, ref TBcd result, bool subtract)
        {
            result.DigitCount = left.DigitCount;
            int index;
            // Chooses the byte holding the last digit: 6 digits end in byte 2 (both nibbles), and
            // 5 digits also end in byte 2 (its high nibble only).
            if ((left.DigitCount & 1) == 0)
                index = (left.DigitCount >> 1) - 1;
            else
                index = left.DigitCount >> 1;
            // carry serves as the borrow when subtracting; it moves from the low nibble to the
            // high nibble, then on to the byte before.
            byte carry = 0;
            while (index >= 0)
            {
                byte leftByte = left.Digits[index];
                byte rightByte = right.Digits[index];
                int low;
                if (subtract)
                {
                    // For example, 3 - (8 + 0) = -5 becomes 5 with borrow 1.
                    low = (leftByte & 15) - ((rightByte & 15) + carry);
                    if (low < 0)
                    {
                        carry = 1;
                        low = low + 10;
                    }
                    else
                        carry = 0;
                }
                else
                {
                    // For example, 9 + 5 + 0 = 14 stores 4 with carry 1.
                    low = (leftByte & 15) + (rightByte & 15) + carry;
                    carry = (byte)(low / 10);
                    low = low % 10;
                }
                int high;
                if (subtract)
                {
                    high = (leftByte >> 4) - ((rightByte >> 4) + carry);
                    if (high < 0)
                    {
                        carry = 1;
                        high = high + 10;
                    }
                    else
                        carry = 0;
                }
                else
                {
                    high = (leftByte >> 4) + (rightByte >> 4) + carry;
                    carry = (byte)(high / 10);
                    high = high % 10;
                }
                // The two new digits are repacked, high nibble first, into the same byte index of
                // result.
                result.Digits[index] = (byte)(high << 4 | low & 15);
                index--;
            }
        }

        /// <summary>
        /// Turns a plain digit string into decimal text by a place count. Zero or positive places
        /// put that many zeros after "0." in front of the digits: "125" with 2 gives "0.00125" and
        /// with 0 gives "0.125". Negative places put the separator after that many digits: "125"
        /// with -1 gives "1.25".
        /// </summary>
        private static string ShiftDecimal([In] string value, short places)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            // Leading zeros are stripped first, so place counts apply from the first significant
            // digit.
            string result = StripLeadingZeros(value);
            if (places == 0)
                result = string.Concat("0", separator, result);
            else if (places > 0)
                result = string.Concat("0", separator, SystemUnit.StringOfChar('0', (int)places), result);
            else if (-places >= Length(result))
                result = result + SystemUnit.StringOfChar('0', -places - Length(result));
            else if (-places < Length(result))
                result = string.Concat(Copy(result, 1, -places), separator, Copy(result, -places + 1, Length(result)));
            return result;
        }

        /// <summary>
        /// Scans the text once. position tracks the current length of result so inserted thousands
        /// separators land in the right place, and decimals counts digits seen after the decimal
        /// separator. Then the fraction is padded and finally cut back by RoundAt to digits places.
        /// </summary>
        private static string FormatNumberString([In] string value, TFloatFormat format, [In] int precision, [In] int digits)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            string thousandSeparator = SysUtilsUnit.ThousandSeparator;
            int position = 0;
            string result = value;
            int length = Length(value);
            int index = 1;
            int decimals = -1;
            int separatorPosition = SystemUnit.Pos(separator, result);
            int separatorLength = Length(separator);
            int integerDigits;
            if (format == TFloatFormat.ffNumber)
            {
                // For ffNumber, integerDigits is the count of characters before the separator, or
                // the whole length when there is none; other formats get 0, so no grouping
                // happens.
                integerDigits = separatorPosition;
                if (integerDigits > 0)
                    integerDigits--;
                else
                    integerDigits = Length(result);
            }
            else
                integerDigits = 0;
            // A leading '-' moves position and index past it but does not count as an integer
            // digit. The text must not be empty, because value[0] is read.
            if (value[0] == '-')
            {
                position++;
                index++;
                if (integerDigits > 0)
                    integerDigits--;
            }
            // For "1234567" with "," grouping: after the first digit integerDigits falls to 6 and
            // a separator goes in after it, and after the fourth digit it falls to 3 and another
            // goes in, giving "1,234,567".
            while (index <= length)
            {
                position++;
                // decimals becomes 0 on the separator's characters, then counts each character
                // after them.
                if (index >= separatorPosition && index < separatorPosition + separatorLength)
                    decimals = 0;
                else if (decimals > -1)
                    decimals++;
                index++;
                if (integerDigits > 3)
                {
                    integerDigits--;
                    if (integerDigits % 3 == 0)
                    {
                        Insert(thousandSeparator, ref result, position + 1);
                        position = position + Length(thousandSeparator);
                    }
                }
            }
            // No separator was seen; one is appended only when digits asks for decimals, and
            // decimals restarts at 0.
            if (decimals == -1)
            {
                if (digits > 0)
                {
                    Insert(separator, ref result, position + 1);
                    position = position + separatorLength;
                }
                decimals = 0;
            }
            // Pads with zeros up to the requested number of decimals.
            if (decimals < digits)
                result = result + SystemUnit.StringOfChar('0', digits - decimals);
            // When the scanned text ended with the separator, as in "12." with digits 0, Pos gives
            // 3 = position + 1 - 1 and the text is cut to "12".
            if (SystemUnit.Pos(separator, result) == position + 1 - separatorLength)
                result = SetLength(result, position - separatorLength);
            // The first dropped digit decides rounding: 5 or more rounds up, anything less
            // truncates; see RoundAt.
            result = RoundAt(result, checked((short)digits));
            return result;
        }

        /// <summary>
        /// Groups the text with ffNumber, then adds the currency symbol using the SysUtils currency
        /// string and format codes. For negatives the first character (the '-' from ToString) is
        /// cut off, and NegCurrFormat places the sign.
        /// </summary>
        private static string FormatCurrencyString([In] TBcd value, [In] string text, [In] int precision, [In] int digits)
        {
            string result = FormatNumberString(text, TFloatFormat.ffNumber, precision, digits);
            if (value.IsNegative())
                result = SysUtilsUnit.AddNegCurrencySymbol(Copy(result, 2, Length(result)), SysUtilsUnit.CurrencyString, SysUtilsUnit.NegCurrFormat);
            else
                result = SysUtilsUnit.AddCurrencySymbol(result, SysUtilsUnit.CurrencyString, SysUtilsUnit.CurrencyFormat);
            return result;
        }

        /// <summary>
        /// Throws EBcdDivByZero with the loaded resource message; it never returns.
        /// </summary>
        private static void RaiseDivByZero()
        {
            throw new EBcdDivByZero(SystemUnit.LoadResString(typeof(SystemUnit), "Elrevia.Delphi.System:SDivByZero"));
        }

        /// <summary>
        /// Throws EBcdException carrying the given message.
        /// </summary>
        private static void RaiseBcdError([In] string message)
        {
            throw new EBcdException(message);
        }

        /// <summary>
        /// Formats the message with the one value, then throws EBcdException.
        /// </summary>
        private static void RaiseBcdErrorFmt([In] string format, [In] string value)
        {
            throw new EBcdException(SysUtilsUnit.Format(format, new object[] { value }));
        }

        /// <summary>
        /// precision and digits are not read; the result is the plain ToString text.
        /// </summary>
        private static string FormatGeneral([In] TBcd value, [In] int precision, [In] int digits)
        {
            return value.ToString();
        }

        /// <summary>
        /// The exponent format always raises an invalid-format error; the return after the call is
        /// never reached.
        /// </summary>
        private static string FormatExponent([In] TBcd value, [In] int precision, [In] int digits)
        {
            RaiseBcdError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SInvalidFormatType"));
            return null;
        }

        /// <summary>
        /// True when every character outside the first decimal separator is '0': "0.00" is true,
        /// "-0" is false because '-' is not '0', and an empty string is true.
        /// </summary>
        private static bool IsZeroString([In] string value)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            bool result = true;
            int length = Length(value);
            int separatorPosition = SystemUnit.Pos(separator, value);
            int separatorLength = Length(separator);
            // With no separator, moving separatorPosition to -separatorLength makes the skipped
            // range end at index 0, so no character is exempt.
            if (separatorPosition == 0)
                separatorPosition = separatorPosition - separatorLength;
            for (int index = 1; index <= length; index++)
            {
                if (value[index - 1] != '0')
                    if (index < separatorPosition || index >= separatorPosition + separatorLength)
                    {
                        result = false;
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// decimals comes in as the 1-based separator position in the mask (0 if none). For "#0.00"
        /// it is 3, giving integerEnd 2, totalDigits 4 and decimals 2. Without a separator, "000"
        /// gives totalDigits 3, integerEnd 3 and decimals 0.
        /// </summary>
        private static void GetFormatDigits([In] string mask, ref int totalDigits, ref int decimals, ref int integerEnd)
        {
            if (decimals > 0)
            {
                integerEnd = decimals - 1;
                totalDigits = Length(mask) - 1;
                decimals = Length(mask) - decimals;
            }
            else
            {
                totalDigits = Length(mask);
                integerEnd = totalDigits;
                decimals = 0;
            }
        }

        /// <summary>
        /// Only left has its leading zeros stripped. A longer string then counts as larger, and
        /// equal lengths are compared character by character with CompareStr, whose sign (not size)
        /// carries the meaning. For example, "0012" against "9" gives 1.
        /// </summary>
        private static int CompareDigitStrings(string left, string right)
        {
            left = StripLeadingZeros(left);
            if (Length(left) > Length(right))
                return 1;
            else if (Length(right) > Length(left))
                return -1;
            else
                return SysUtilsUnit.CompareStr(left, right);
        }

        /// <summary>
        /// Tests whether two digit strings together fit in limit characters, relaxing the count in
        /// three steps: raw length, then separators removed, then leading '0' characters removed.
        /// For "000012345" and "2": 10 &gt; 9, no separators, and 4 leading zeros bring it to 6, so
        /// true. Sums above 127 overflow the checked sbyte.
        /// </summary>
        private static bool FitsInDigits(string left, string right, sbyte limit)
        {
            sbyte count = checked((sbyte)(Length(left) + Length(right)));
            bool result = count <= limit;
            if (!result)
            {
                string separator = SysUtilsUnit.DecimalSeparator;
                if (SystemUnit.Pos(separator, left) > 0)
                    count = checked((sbyte)(count - unchecked((sbyte)Length(separator))));
                if (SystemUnit.Pos(separator, right) > 0)
                    count = checked((sbyte)(count - unchecked((sbyte)Length(separator))));
                result = count <= limit;
                if (!result)
                {
                    for (sbyte index = 1; count > 0 && left[index - 1] == '0' && index <= Length(left); index = checked((sbyte)(index + 1)), count = checked((sbyte)(count - 1)))
                    {
                    }
                    for (sbyte index = 1; count > 0 && right[index - 1] == '0' && index <= Length(right); index = checked((sbyte)(index + 1)), count = checked((sbyte)(count - 1)))
                    {
                    }
                    result = count <= limit;
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts a value down toward precision digits by dropping whole leading zero bytes, two
        /// digits at a time; a nonzero leading byte stops the dropping. A 36-digit value starting
        /// with two zero bytes, at precision 32, skips two bytes and keeps DigitCount 32.
        /// </summary>
        private static TBcd CompactDigits([In] TBcd value, [In] int precision)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            if (value.DigitCount <= precision)
            {
                result = value;
                result.CloneDigits();
            }
            else
            {
                result.DigitCount = value.DigitCount;
                result.ScaleAndSign = value.ScaleAndSign;
                ClearDigits(ref result, true);
                int skipped = 0;
                while (result.DigitCount > precision && value.Digits[skipped] == 0)
                {
                    result.DigitCount = checked((byte)(result.DigitCount - 2));
                    skipped++;
                }
                // Bytes to copy: (2 + new DigitCount + scale) / 2, capped at the 32-byte array.
                int count = (2 + result.DigitCount + result.Scale()) >> 1;
                if (count > 32)
                    count = 32;
                for (int index = 0; index < count; index++)
                    result.Digits[index] = value.Digits[skipped + index];
            }
            return result;
        }

        /// <summary>
        /// Compares packed magnitudes byte by byte across the shorter length, ignoring signs. The
        /// first differing byte decides, by high nibble and then low nibble, and the raw difference
        /// is returned: 7 against 3 gives 4. If the lengths differ, a nonzero byte in the longer
        /// tail gives the length difference; otherwise the result is 0.
        /// </summary>
        private static int CompareDigits([In] TBcd left, [In] TBcd right, short leftLength, short rightLength)
        {
            int half = checked((short)(MathUnit.Min((int)leftLength, (int)rightLength) / 2));
            for (int index = 0; index < half; index++)
            {
                if (left.Digits[index] != right.Digits[index])
                {
                    int difference = (left.Digits[index] >> 4) - (right.Digits[index] >> 4);
                    if (difference != 0)
                        return difference;
                    return (left.Digits[index] & 15) - (right.Digits[index] & 15);
                }
            }
            // Reached only when the shared bytes are equal; a longer operand counts as larger only
            // if its extra bytes hold a nonzero digit.
            int result = leftLength - rightLength;
            if (leftLength > rightLength)
            {
                for (int index = half; index <= leftLength / 2 - 1; index++)
                    if (left.Digits[index] != 0)
                        return result;
            }
            else
            {
                for (int index = half; index <= rightLength / 2 - 1; index++)
                    if (right.Digits[index] != 0)
                        return result;
            }
            return 0;
        }

        /// <summary>
        /// Collects runs of mask characters other than '#', ',', '.', '0' and quotes as
        /// TLiteralInfo entries with a 0-based start, then strips their text from the mask so only
        /// placeholders remain. A quote toggles quoted state, so placeholders inside quotes become
        /// part of a literal.
        /// </summary>
        private static void ExtractLiterals(Elrevia.Vcl.Classes.TList literals, ref string mask)
        {
            bool quoted = false;
            int position = 0;
            int start = 0;
            string literal = "";
            int index = 1;
            while (index <= Length(mask))
            {
                char character = mask[index - 1];
                if (character == '"' || character == '\'')
                    quoted = !quoted;
                else if (character != '#' && character != ',' && character != '.' && character != '0')
                {
                    // position is the 0-based offset RestoreLiterals uses later; start is the
                    // 1-based first character to copy.
                    position = index - 1;
                    start = index;
                    // Advances over literal characters until an unquoted placeholder, a quote
                    // character, or the last character of the mask is reached.
                    while (true)
                    {
                        if (!quoted)
                        {
                            char current = mask[index - 1];
                            if (current == '#' || current == ',' || current == '.' || current == '0')
                                break;
                        }
                        index = index + 1;
                        if (index < Length(mask) && mask[index - 1] != '"' && mask[index - 1] != '\'')
                            continue;
                        quoted = false;
                        break;
                    }
                    literal = Copy(mask, start, index - start);
                }
                // A literal is stored only once the quoted section has closed; literal is reset so
                // each run is added once.
                if (!quoted && !string.IsNullOrEmpty(literal))
                {
                    literals.Add(new TLiteralInfo(literal, position));
                    literal = "";
                }
                index = index + 1;
            }
            // The mask passed on to the digit counting holds no literal text, so literal
            // characters are never counted as digit placeholders.
            for (int item = 0; item < literals.Count; item++)
                mask = SysUtilsUnit.StringReplace(mask, ((TLiteralInfo)literals.get_Items(item)).Value, "", default(TReplaceFlags));
        }

        /// <summary>
        /// position is the 1-based '$' in the mask. The symbol grows over adjoining spaces on both
        /// sides, and position moves back over leading ones. That whole run is removed from the
        /// mask, and '$' in the returned symbol becomes CurrencyString: in "$ #,##0.00" the run "$
        /// " is removed, leaving "#,##0.00".
        /// </summary>
        private static string ExtractCurrencySymbol(ref int position, ref string mask)
        {
            int end = position;
            string symbol = "$";
            while (position > 1 && mask[position - 2] == ' ')
            {
                position = position - 1;
                symbol = string.Concat(" ", symbol);
            }
            while (end < Length(mask) && mask[end] == ' ')
            {
                end = end + 1;
                symbol = symbol + " ";
            }
            mask = SysUtilsUnit.StringReplace(mask, symbol, "", default(TReplaceFlags));
            symbol = SysUtilsUnit.StringReplace(symbol, "$", SysUtilsUnit.CurrencyString, default(TReplaceFlags));
            return symbol;
        }

        /// <summary>
        /// Applies one format section to a value. It takes out the currency symbol and literals,
        /// counts integer and decimal placeholders, builds the digits from ToString, pads and
        /// groups them, and then puts the sign, currency symbol and literals back.
        /// </summary>
        private static string FormatBcd([In] string format, TBcd value)
        {
            // value is a copy that still shares the caller's digit array; cloning keeps any later
            // change from reaching the caller.
            value.CloneDigits();
            string separator = SysUtilsUnit.DecimalSeparator;
            int totalDigits = 0, decimals, integerEnd = 0;
            string currency = null;
            string sign = "";
            string result;
            Elrevia.Vcl.Classes.TList literals = new Elrevia.Vcl.Classes.TList();
            try
            {
                string mask = format;
                int currencyPosition = SystemUnit.Pos("$", format);
                if (currencyPosition > 0)
                    currency = ExtractCurrencySymbol(ref currencyPosition, ref mask);
                ExtractLiterals(literals, ref mask);
                // Any ',' left in the mask turns on grouping; the commas themselves are removed
                // before placeholders are counted.
                bool thousands = SystemUnit.Pos(",", mask) > 0;
                if (thousands)
                    mask = SysUtilsUnit.StringReplace(mask, ",", "", default(TReplaceFlags));
                decimals = SystemUnit.Pos(separator, mask);
                GetFormatDigits(mask, ref totalDigits, ref decimals, ref integerEnd);
                int zeroPosition = SystemUnit.Pos("0", mask);
                // A '0' placeholder before the last integer placeholder asks for zero padding of
                // the integer part.
                bool padInteger = zeroPosition > 0 && zeroPosition < integerEnd;
                // A '0' in the slice from integerEnd through the decimals asks for a fixed count
                // of decimals.
                zeroPosition = SystemUnit.Pos("0", Copy(mask, integerEnd, decimals + 1));
                bool fixedDecimals = zeroPosition > 0;
                TFloatFormat floatFormat;
                // Grouping selects ffNumber. Fixed decimals, or fewer mask decimals than the
                // value's scale, select ffFixed so RoundAt cuts the fraction; otherwise the plain
                // text is used.
                if (thousands)
                    floatFormat = TFloatFormat.ffNumber;
                else if (fixedDecimals || decimals < value.Scale())
                    floatFormat = TFloatFormat.ffFixed;
                else
                    floatFormat = TFloatFormat.ffGeneral;
                result = FormatGeneral(value, totalDigits, decimals);
                // The sign is removed so padding and grouping see digits only, and the currency
                // position moves one place right to leave room for the sign.
                if (value.IsNegative())
                {
                    sign = "-";
                    result = SysUtilsUnit.StringReplace(result, sign, "", default(TReplaceFlags));
                    currencyPosition = currencyPosition + 1;
                }
                // PadIntegerDigits puts "1" plus zeros in front (see there), which counts toward
                // grouping; mask "0,000" with value 7 becomes "1007", then "1,007".
                if (padInteger)
                    padInteger = PadIntegerDigits(ref result, ref totalDigits, integerEnd);
                if (floatFormat != TFloatFormat.ffGeneral)
                    result = FormatNumberString(result, floatFormat, totalDigits, decimals);
                // The leading "1" that PadIntegerDigits added becomes "0", so "1,007" ends as
                // "0,007" and "107" as "007".
                if (padInteger)
                    result = string.Concat(sign, "0", Copy(result, 2, Length(result) - 1));
                else
                    result = string.Concat(sign, result);
                if (!string.IsNullOrEmpty(currency))
                    InsertAt(ref result, currencyPosition, currency);
                RestoreLiterals(literals, ref result, mask);
            }
            finally
            {
                // Frees the list even when formatting throws; RestoreLiterals has already freed
                // the items it handled.
                literals.Free();
            }
            return result;
        }

        /// <summary>
        /// An even nibble index reads the high half of byte index/2 and an odd one reads the low
        /// half: index 3 is the low nibble of byte 1.
        /// </summary>
        private static byte GetNibble([In] TBcd value, int index)
        {
            if (index % 2 == 0)
                return (byte)(value.Digits[index / 2] >> 4);
            else
                return (byte)(value.Digits[index / 2] & 15);
        }

        /// <summary>
        /// Counts how many times the CurrencyTable entry for this exponent fits into value by
        /// repeated subtraction, leaving the remainder in value. Exponents outside -10..20, or a
        /// zero entry, give 0 and leave value untouched.
        /// </summary>
        private static byte ExtractDigit(ref Currency value, int exponent)
        {
            byte result = 0;
            if (exponent >= -10 && exponent <= 20)
            {
                Currency factor = Unit.CurrencyTable[exponent + 10];
                if (!(factor == (Currency)0))
                {
                    byte count = 0;
                    for (; value >= factor; count = checked((byte)(count + 1)))
                        value = value - factor;
                    result = count;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the format at unquoted v.a characters and returns the section whose index equals
        /// section. A format without v.a is returned whole. If there are fewer sections than
        /// requested, the first section is returned.
        /// </summary>
        private static string GetFormatSection([In] string format, TFormatSection section)
        {
            if (SystemUnit.Pos(v.a.ToString(), format) == 0)
                return format;
            else
            {
                string first = null;
                int start = 1;
                int current = 0;
                int index = start;
                bool quoted = false;
                int length = Length(format);
                while (index <= length)
                {
                    char character = format[index - 1];
                    if (character == '"' || character == '\'')
                        quoted = !quoted;
                    else if (format[index - 1] == v.a && !quoted)
                    {
                        // On reaching the wanted separator the scan stops with index on it, so the
                        // copy below ends just before it.
                        if ((int)section == current)
                            break;
                        if (current == 0)
                            first = Copy(format, start, index - start);
                        start = index + 1;
                        current++;
                    }
                    index++;
                }
                if (current == (int)section)
                    return Copy(format, start, index - start);
                else
                    return first;
            }
        }

        /// <summary>
        /// Prepares two digit strings for long multiplication: it orders them into larger and
        /// smaller, removes their separators, and adjusts the lengths. decimalPlaces ends as the
        /// total count of fractional digits across both, which is where the product's separator
        /// will go.
        /// </summary>
        private static void PrepareOperands(string left, string right, ref string larger, ref string smaller, int leftLength, int rightLength, ref int largerLength, ref int smallerLength, ref int decimalPlaces)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            int separatorLength = Length(separator);
            decimalPlaces = 0;
            if (CompareDigitStrings(left, right) > 1)
            {
                larger = left;
                smaller = right;
                largerLength = leftLength;
                smallerLength = rightLength;
            }
            else
            {
                smaller = left;
                larger = right;
                largerLength = rightLength;
                smallerLength = leftLength;
            }
            int largerSeparator = SystemUnit.Pos(separator, larger);
            int smallerSeparator = SystemUnit.Pos(separator, smaller);
            // -255 marks that neither operand had a separator, so the callers place none in the
            // product.
            if (largerSeparator == 0 && smallerSeparator == 0)
                decimalPlaces = -255;
            else
            {
                if (largerSeparator > 0)
                {
                    larger = SysUtilsUnit.StringReplace(larger, separator, "", default(TReplaceFlags));
                    decimalPlaces = largerLength - largerSeparator;
                    largerLength = largerLength - separatorLength;
                }
                if (smallerSeparator > 0)
                {
                    smaller = SysUtilsUnit.StringReplace(smaller, separator, "", default(TReplaceFlags));
                    // For "0.25" this adds 4 - 2 - 1 + 1 = 2 fractional digits; the length drops
                    // by the separator's length.
                    decimalPlaces = decimalPlaces + (smallerLength - smallerSeparator - separatorLength + 1);
                    smallerLength = smallerLength - separatorLength;
                }
            }
        }

        /// <summary>
        /// Handles the simple cases before real division: both zero, right "1" or "-1", and
        /// identical strings. Both zero gives "0" only when left is empty or exactly "0"; any other
        /// zero text, such as "0.0", raises division by zero.
        /// </summary>
        private static string DivideStrings([In] string left, [In] string right)
        {
            string result = null;
            if (IsZeroString(left) && IsZeroString(right))
            {
                if (string.IsNullOrEmpty(left) || left == "0")
                    result = "0";
                else
                    RaiseDivByZero();
            }
            else if (right == "1")
                result = left;
            else if (right == "-1")
                result = string.Concat("-", left);
            else if (SysUtilsUnit.CompareStr(left, right) == 0)
                result = "1";
            else
                result = DivideNonZero(left, right);
            return result;
        }

        /// <summary>
        /// Divides by multiplying left by Reciprocal(right). The sign is worked out first, both
        /// signs are stripped, and the fraction of the product is cut to the larger operand decimal
        /// count plus 20 characters.
        /// </summary>
        private static string DivideNonZero(string left, string right)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            int extra = Length(separator) - 1;
            string result = "0";
            // Negative only when exactly one operand starts with '-': "-6" and "-3" share a first
            // character, and "6" and "3" both lack one.
            bool negative = !(left[0] == right[0] || (left[0] != '-' && right[0] != '-'));
            if (left[0] == '-')
                left = Copy(left, 2, Length(left) - 1);
            if (right[0] == '-')
                right = Copy(right, 2, Length(right) - 1);
            if (left != "0")
            {
                // Leading '0' characters are dropped, so "0.5" goes on as ".5".
                while (left[0] == '0')
                    left = Copy(left, 2, Length(left) - 1);
                while (right[0] == '0')
                    right = Copy(right, 2, Length(right) - 1);
                result = Reciprocal(right);
                result = MultiplyStrings(left, result);
                // Counts characters after the separator for each operand and keeps the larger, for
                // the truncation below.
                int decimals = Length(left) - SystemUnit.Pos(separator, left) - extra;
                if (Length(right) - SystemUnit.Pos(separator, right) - extra > decimals)
                    decimals = Length(right) - SystemUnit.Pos(separator, right) - extra;
                int separatorPosition = SystemUnit.Pos(separator, result);
                // Cuts the product to at most decimals + 20 characters after its separator.
                if (Length(result) - separatorPosition - extra > decimals + 20)
                    result = SetLength(result, separatorPosition + decimals + 20 + extra);
                if (negative)
                    result = string.Concat("-", result);
            }
            return result;
        }

        /// <summary>
        /// Schoolbook multiplication for operands too long for MultiplyShort. Each digit of the
        /// smaller operand, taken from the right, multiplies the whole larger operand; the partial
        /// product is shifted by appending zeros and summed with AddStrings. The separator is then
        /// put back decimalPlaces from the right.
        /// </summary>
        private static string MultiplyLong([In] string left, [In] string right)
        {
            int decimalPlaces = 0, largerLength = 0, smallerLength = 0;
            string larger = null, smaller = null;
            string separator = SysUtilsUnit.DecimalSeparator;
            PrepareOperands(left, right, ref larger, ref smaller, Length(left), Length(right), ref largerLength, ref smallerLength, ref decimalPlaces);
            int largerDigits = Length(larger);
            int smallerDigits = Length(smaller);
            string zeros = "";
            string total = "";
            for (int index = smallerLength; index >= 1; index--)
            {
                string partial;
                // While the larger operand has fewer than 9 digits, one digit times it fits well
                // inside Int64, so plain integer math replaces MultiplyByDigit.
                if (largerLength < 9)
                    partial = string.Concat(SysUtilsUnit.IntToStr((long)unchecked((uint)checked((smaller[index - 1] - '0') * SysUtilsUnit.StrToInt64(larger)))), zeros);
                else
                    partial = string.Concat(MultiplyByDigit(larger, checked((byte)(smaller[index - 1] - '0'))), zeros);
                total = AddStrings(partial, total);
                zeros = zeros + "0";
            }
            string result = StripLeadingZeros(total);
            if (decimalPlaces != -255)
            {
                // Separator placement: "375" with 3 places gives position 0 and "0.375"; "3750"
                // gives "3.750"; "75" gives position -1 and ".075".
                int position = Length(result) - decimalPlaces;
                if (position == 0)
                    result = string.Concat("0", separator, result);
                else if (position > 0)
                    result = string.Concat(Copy(result, 1, position), separator, Copy(result, position + 1, decimalPlaces));
                else if (position < 0)
                    result = string.Concat(separator, SystemUnit.StringOfChar('0', -position), result);
                // Operands of more than 1024 digits combined give an empty result here.
                if (largerDigits + smallerDigits > 1024)
                    result = "";
            }
            return result;
        }

        /// <summary>
        /// A zero operand short-circuits to "0"; operands that fit in 9 characters use 32-bit math
        /// in MultiplyShort, and everything else uses MultiplyLong.
        /// </summary>
        private static string MultiplyStrings([In] string left, [In] string right)
        {
            if (IsZeroString(left) || IsZeroString(right))
                return "0";
            else if (FitsInDigits(left, right, (sbyte)9))
                return MultiplyShort(left, right);
            else
                return MultiplyLong(left, right);
        }

        /// <summary>
        /// Multiplies in unsigned 32-bit arithmetic: each digit of the smaller operand times the
        /// larger and times a place factor (1, 10, 100, ...) is summed. The checked blocks throw
        /// OverflowException instead of wrapping. "1.5" and "2" give 15 × 2 = 30 with 1 decimal
        /// place, so "3.0".
        /// </summary>
        private static string MultiplyShort([In] string left, [In] string right)
        {
            int decimalPlaces = 0, largerLength = 0, smallerLength = 0;
            string larger = null, smaller = null;
            string separator = SysUtilsUnit.DecimalSeparator;
            PrepareOperands(left, right, ref larger, ref smaller, Length(left), Length(right), ref largerLength, ref smallerLength, ref decimalPlaces);
            uint factor = 1u;
            uint total = 0u;
            for (int index = smallerLength; index >= 1; index--)
            {
                uint partial = checked((uint)(smaller[index - 1] - '0') * unchecked((uint)SysUtilsUnit.StrToInt64(larger)) * factor);
                total = checked(total + partial);
                factor = checked(factor * 10u);
            }
            string result = SysUtilsUnit.IntToStr((long)total);
            if (decimalPlaces != -255)
            {
                int position = Length(result) - decimalPlaces;
                if (position == 0)
                    result = string.Concat("0", separator, result);
                else if (position > 0)
                    result = string.Concat(Copy(result, 1, position), separator, Copy(result, position + 1, decimalPlaces));
                else if (position < 0)
                    result = string.Concat(separator, SystemUnit.StringOfChar('0', -position), result);
            }
            return result;
        }

        /// <summary>
        /// True if any character other than '-', '0'..'9' or the first decimal separator appears.
        /// With '.' as separator, "1.5" passes, while "1,5" and "1.2.3" fail, the second '.' being
        /// outside the first separator's range.
        /// </summary>
        private static bool HasInvalidChars(string value)
        {
            bool result = false;
            string separator = SysUtilsUnit.DecimalSeparator;
            int separatorStart = SystemUnit.Pos(separator, value);
            int separatorEnd;
            // With no separator both bounds are 0, so every index falls outside the exempt range.
            if (separatorStart == 0)
                separatorEnd = separatorStart;
            else
                separatorEnd = separatorStart + Length(separator);
            int length = Length(value);
            for (int index = 1; index <= length; index++)
            {
                char character = value[index - 1];
                if (character != '-')
                    if (character < '0' || character > '9')
                        if (index < separatorStart || index >= separatorEnd)
                        {
                            result = true;
                            break;
                        }
            }
            return result;
        }

        /// <summary>
        /// position is the 1-based index of the separator's last character; for a longer separator
        /// the check backs up length - 1 characters and compares a substring.
        /// </summary>
        private static bool IsSeparatorAt([In] string text, [In] string separator, short position)
        {
            if (Length(separator) == 1)
                return text[position - 1] == separator[0];
            else
            {
                int length = Length(separator);
                position = checked((short)(position - unchecked((short)(length - 1))));
                return Copy(text, (int)position, length) == separator;
            }
        }

        /// <summary>
        /// Tests Precision digits only: Precision / 2 whole bytes, then the high nibble of the next
        /// byte when Precision is odd. Precision 5 checks bytes 0 and 1 and the high half of byte
        /// 2.
        /// </summary>
        private bool IsZero()
        {
            bool result = true;
            int index = 0;
            for (; result && index < Precision >> 1; index++)
            {
                if (Digits[index] != 0)
                    result = false;
            }
            if (result && (Precision & 1) != 0)
            {
                if ((Digits[index] >> 4) != 0)
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// Keeps at least one character, so "000" becomes "0"; it strips up to any separator as
        /// well, so "0.5" becomes ".5".
        /// </summary>
        private static string StripLeadingZeros([In] string value)
        {
            string result = value;
            while (Length(result) > 1 && result[0] == '0')
                result = Copy(result, 2, Length(result) - 1);
            return result;
        }

        /// <summary>
        /// Moves the digits one nibble toward the end, putting a 0 in the first nibble: bytes 12 34
        /// become 01 23 with the 4 carried into the next byte. Each source byte is read before its
        /// target slot is written, so target and source may share one array, as Normalize does.
        /// </summary>
        private static void ShiftNibbles(ref TBcd target, [In] TBcd source, [In] byte count)
        {
            int sourceIndex = 0;
            int targetIndex = 0;
            byte previous = 0;
            for (int digit = 0; digit < count; digit = digit + 2)
            {
                byte current = source.Digits[sourceIndex];
                target.Digits[targetIndex] = (byte)((previous & 15) << 4 | (byte)(current >> 4));
                previous = current;
                targetIndex++;
                sourceIndex++;
            }
        }

        /// <summary>
        /// Finds one quotient digit by subtracting divisor from dividend until the remainder is
        /// smaller, counting the rounds; remainder comes back with leading zeros stripped. "25"
        /// divided by "7" goes 25, 18, 11, 4, returning "3" with remainder "4".
        /// </summary>
        private static string SubtractDivide([In] string dividend, [In] string divisor, ref string remainder)
        {
            remainder = dividend;
            string count = "0";
            for (; CompareDigitStrings(remainder, divisor) >= 0; remainder = StripLeadingZeros(SubtractStrings(remainder, divisor)))
                count = SysUtilsUnit.IntToStr(checked(SysUtilsUnit.StrToInt64(count) + 1L));
            return count;
        }

        /// <summary>
        /// Gives both operands one precision and scale so their packed bytes line up for
        /// CompareDigits and AddOrSubtractDigits. mode is the count of spare integer digits to
        /// reserve; the + operator passes 1 to leave room for a carry.
        /// </summary>
        private static void NormalizePair([In] TBcd left, [In] TBcd right, ref TBcd normalizedLeft, ref TBcd normalizedRight, ushort mode = 0)
        {
            ushort precision, scale;
            // AlignDigits makes each digit count even and zeroes unused bytes, so byte-wise work
            // starts from a digit boundary.
            TBcd alignedLeft = AlignDigits(left);
            alignedLeft.CloneDigits();
            TBcd alignedRight = AlignDigits(right);
            alignedRight.CloneDigits();
            if (alignedLeft.DigitCount > 32 || alignedRight.DigitCount > 32)
            {
                precision = checked((ushort)MathUnit.Max(SignificantLength(left), SignificantLength(right)));
                if (precision < alignedLeft.DigitCount)
                    precision = alignedLeft.DigitCount;
                if (precision < alignedRight.DigitCount)
                    precision = alignedRight.DigitCount;
                alignedLeft = CompactDigits(alignedLeft, (int)precision);
                alignedLeft.CloneDigits();
                alignedRight = CompactDigits(alignedRight, (int)precision);
                alignedRight.CloneDigits();
            }
            // The common scale is the larger of the two scales, so no fractional digit is lost.
            precision = checked((ushort)MathUnit.Max((int)alignedLeft.DigitCount, (int)alignedRight.DigitCount));
            scale = checked((ushort)MathUnit.Max((int)alignedLeft.Scale(), (int)alignedRight.Scale()));
            // Precision grows by 2, keeping it even, until both integer parts, with mode digits
            // to spare for a carry, fit beside the common scale. It stops at 64, the storage limit.
            for (; precision < 64 && (precision - scale < alignedLeft.DigitCount - alignedLeft.Scale() + mode || precision - scale < alignedRight.DigitCount - alignedRight.Scale() + mode); precision = checked((ushort)(precision + 2)))
            {
            }
            // Normalize shifts each value's digits to the shared layout (see Normalize).
            normalizedLeft = alignedLeft.Normalize(precision, scale);
            normalizedLeft.CloneDigits();
            normalizedRight = alignedRight.Normalize(precision, scale);
            normalizedRight.CloneDigits();
        }

        /// <summary>
        /// Digit count left after dropping leading zero bytes, two digits per byte: 6 digits stored
        /// as 00 00 12 give 2. It stops at 1 or fewer.
        /// </summary>
        private static int SignificantLength([In] TBcd value)
        {
            int length = value.DigitCount;
            int index = 0;
            while (length > 1 && value.Digits[index] == 0)
            {
                length = length - 2;
                index++;
            }
            return length;
        }

        private static void RaiseOverflow([In] string message)
        {
            throw new EBcdOverflowException(message);
        }

        /// <summary>
        /// Pads the integer part up to integerEnd digits by prepending "1" and zeros, and adds one
        /// to totalDigits for the extra digit. For "7" with integerEnd 3, two digits are missing,
        /// giving "107". It returns false, changing nothing, when the integer part is already long
        /// enough.
        /// </summary>
        private static bool PadIntegerDigits(ref string text, ref int totalDigits, [In] int integerEnd)
        {
            bool result = true;
            string separator = SysUtilsUnit.DecimalSeparator;
            int position = SystemUnit.Pos(separator, text);
            if (position == 0)
                position = Length(text);
            else
                position = position - 1;
            int missing = integerEnd - position;
            if (missing > 0)
            {
                text = "1" + SystemUnit.StringOfChar('0', missing - 1) + text;
                totalDigits++;
            }
            else
                result = false;
            return result;
        }

        /// <summary>
        /// The exponent follows the numbering the Currency constructor uses: the last integer digit
        /// gets 1 and each later digit one less. Exponents below -10 contribute 0.
        /// </summary>
        private static Currency DigitValue(byte digit, int exponent)
        {
            if (exponent < -10)
                return (Currency)0;
            return Unit.CurrencyTable[exponent + 10] * (Currency)(int)digit;
        }

        /// <summary>
        /// Packs two digits into the byte for nibble index `index`, which callers keep even; a high
        /// value above 15 overflows the checked cast.
        /// </summary>
        private static void PutNibbles([In] byte high, [In] byte low, ref TBcd value, int index)
        {
            byte packed = checked((byte)(high << 4));
            packed = (byte)(packed | low & 15);
            value.Digits[index / 2] = packed;
        }

        /// <summary>
        /// Flips the sign bit and keeps the six scale bits: 0x82 becomes 0x02 and 0x02 becomes
        /// 0x82.
        /// </summary>
        private static byte ToggleSign(byte scaleAndSign)
        {
            if ((scaleAndSign & 128) != 0)
                return (byte)(scaleAndSign & 63);
            else
                return (byte)(scaleAndSign & 63 | 128);
        }

        /// <summary>
        /// Counts integer digits after skipping leading zero digits. For 0012.34 stored as 00 12 34
        /// with an integer length of 4, the result is 2; for 1.10 stored as 01 10 with an integer
        /// length of 2, it is 1.
        /// </summary>
        private static ushort IntegerDigits([In] TBcd value, ushort length)
        {
            // An integer part of all zeros, or of length 0, gives 0.
            ushort remaining = length;
            while (remaining > 0 && GetNibble(value, length - remaining) == 0)
                remaining = checked((ushort)(remaining - 1));
            return remaining;
        }

        /// <summary>
        /// Multiplies a digit string by one digit from the right, carrying into the next column.
        /// "47" × 3: 21 gives "1" with carry 2, then 14 gives "41" with carry 1, and the final
        /// carry makes "141".
        /// </summary>
        private static string MultiplyByDigit([In] string value, byte digit)
        {
            byte carry = 0;
            string result = "";
            for (short index = checked((short)Length(value)); index >= 1; index--)
            {
                // The largest value is 9 × 9 + 8 = 89, so it fits in a byte.
                byte product = checked((byte)((unchecked((byte)value[index - 1]) - '0') * digit + carry));
                carry = (byte)(product / 10);
                if (carry > 0)
                    product = (byte)(product % 10);
                result = string.Concat(((char)('0' + product)).ToString(), result);
            }
            if (carry > 0)
                result = string.Concat(((char)('0' + carry)).ToString(), result);
            return result;
        }

        /// <summary>
        /// Subtracts right and borrow from left in byte arithmetic. A negative difference wraps
        /// above 9; adding 10 wraps back to the correct digit. For example, '3' - '8' gives 251,
        /// and 10 + 251 wraps to 5, so "5" with borrow 1.
        /// </summary>
        private static string SubtractDigitChars(char left, char right, ref byte borrow)
        {
            byte difference = unchecked((byte)(left - '0' - (right - '0' + borrow)));
            string result;
            if (difference > 9)
            {
                result = ((char)(unchecked((byte)(10 + difference)) + '0')).ToString();
                borrow = 1;
            }
            else
            {
                result = ((char)(difference + '0')).ToString();
                borrow = 0;
            }
            return result;
        }

        /// <summary>
        /// Subtracts the smaller magnitude from the larger, digit by digit from the right, using
        /// CompareDigitStrings to decide which is larger.
        /// </summary>
        private static string SubtractStrings([In] string left, [In] string right)
        {
            string result, larger, smaller;
            if (CompareDigitStrings(left, right) >= 0)
            {
                larger = left;
                smaller = right;
                result = "";
            }
            else
            {
                smaller = left;
                larger = right;
                result = "-";
            }
            if (string.IsNullOrEmpty(larger) || string.IsNullOrEmpty(smaller))
            {
                if (string.IsNullOrEmpty(larger))
                    result = string.Concat("-", smaller);
                else
                    result = larger;
            }
            if (larger == "0" || smaller == "0")
            {
                if (smaller == "0")
                    result = larger;
                else
                    result = "0";
            }
            else
            {
                // Columns past the shorter operand use '0'. The result can keep leading zeros:
                // "100" - "99" gives "001", which SubtractDivide strips.
                byte borrow = 0;
                int largerLength = Length(larger);
                int smallerLength = Length(smaller);
                int count = MathUnit.Max(largerLength, smallerLength);
                result = "";
                for (int index = 0; index < count; index++)
                {
                    char largerDigit;
                    if (index < largerLength)
                        largerDigit = larger[largerLength - index - 1];
                    else
                        largerDigit = '0';
                    char smallerDigit;
                    if (index < smallerLength)
                        smallerDigit = smaller[smallerLength - index - 1];
                    else
                        smallerDigit = '0';
                    result = string.Concat(SubtractDigitChars(largerDigit, smallerDigit, ref borrow), result);
                }
                if (string.IsNullOrEmpty(result))
                    result = "0";
            }
            return result;
        }

        private static void SubtractDigits([In] TBcd left, [In] TBcd right, ref TBcd result)
        {
            AddOrSubtractDigits(left, right, ref result, true);
        }

        /// <summary>
        /// Computes 1/value as decimal text. Dividing repeatedly by value, each step appends one
        /// quotient digit from SubtractDivide and carries the remainder × 10 into the next step.
        /// ShiftDecimal then places the point using position. "4" gives "25" shifted by 0, which is
        /// "0.25"; "40" gives "025" shifted by 1, which is "0.025".
        /// </summary>
        private static string Reciprocal(string value)
        {
            string result, remainder, dividend;
            string separator = SysUtilsUnit.DecimalSeparator;
            short position = checked((short)SystemUnit.Pos(separator, value));
            if (position > 0)
            {
                result = "10";
                position = checked((short)(position - 2));
                // A value starting with the separator (e.g. ".25") loses it; each leading zero
                // after it adds a "0" to result and lowers position.
                if (position == -1)
                {
                    value = Copy(value, 2, Length(value) - 1);
                    for (; value[0] == '0'; value = Copy(value, 2, Length(value) - 1), position = checked((short)(position - 1)))
                        result = result + "0";
                }
                else
                    value = SysUtilsUnit.StringReplace(value, separator, "", default(TReplaceFlags));
            }
            else
            {
                position = checked((short)(Length(value) - 1));
                result = "1";
            }
            // A value of "1", or "1" followed by zeros, needs no division; only the decimal point
            // moves.
            if (value == "1" || value == string.Concat("1", SystemUnit.StringOfChar('0', Length(value) - 1)))
            {
                result = ShiftDecimal(result, checked((short)(position - 1)));
            }
            else
            {
                dividend = "1";
                remainder = dividend;
                short zeros = checked((short)(Length(dividend) - 1));
                dividend = dividend + SystemUnit.StringOfChar('0', (int)zeros);
                // Starts from "10" whenever "1" is smaller than value, so the first step yields a
                // real digit.
                if (CompareDigitStrings(dividend, value) < 0)
                    dividend = dividend + "0";
                result = "";
                // Stops when the division comes out exact or after 64 quotient characters.
                for (; remainder != "0" && Length(result) < 64 + zeros; dividend = string.Concat(remainder, "0"))
                    result = result + SubtractDivide(dividend, value, ref remainder);
                result = ShiftDecimal(result, position);
            }
            return result;
        }

        /// <summary>
        /// Zeroes all 32 digit bytes. Unless keepPrecision is true, it also resets the layout to
        /// precision 10, scale 2, positive, which TryParse uses for zero.
        /// </summary>
        private static void ClearDigits(ref TBcd value, bool keepPrecision = false)
        {
            if (!keepPrecision)
            {
                value.DigitCount = 10;
                value.ScaleAndSign = 2;
            }
            for (int index = 0; index < 32; index++)
                value.Digits[index] = 0;
        }

        /// <summary>
        /// Parses the text, then re-lays it to the requested precision and scale; the digits are
        /// copied into this struct's own new array.
        /// </summary>
        public TBcd([In] string AValue, ushort APrecision, ushort AScale)
        {
            Digits = new byte[32];
            TBcd parsed = Parse(AValue);
            parsed.CloneDigits();
            TBcd normalized = parsed.Normalize(APrecision, AScale);
            normalized.CloneDigits();
            DigitCount = normalized.DigitCount;
            ScaleAndSign = normalized.ScaleAndSign;
            Array.Copy(normalized.Digits, Digits, 32);
        }

        /// <summary>
        /// Fills the digits from the most significant end, each nibble with the exponent APrecision
        /// - (ADecimals + index), so exponents fall by one per digit. ExtractDigit returns 0
        /// outside -10..20; with the defaults, indexes 0..31 use exponents 28 down to -3, so
        /// indexes 0..7 hold 0.
        /// </summary>
        public TBcd([In] Currency AValue, int APrecision = 32, int ADecimals = 4)
        {
            Digits = new byte[32];
            DigitCount = checked((byte)APrecision);
            ScaleAndSign = checked((byte)ADecimals);
            for (int index = 0; index < 32; index++)
                Digits[index] = 0;
            if (!(AValue == (Currency)0))
            {
                Currency remaining;
                if (AValue < (Currency)0)
                    remaining = -AValue;
                else
                    remaining = AValue;
                for (int index = 0; index < Precision; index = index + 2)
                {
                    byte high = ExtractDigit(ref remaining, APrecision - (ADecimals + index));
                    byte low = ExtractDigit(ref remaining, APrecision - (ADecimals + index + 1));
                    PutNibbles(high, low, ref this, index);
                }
                // The magnitude was used for extraction, so the sign is set only at the end.
                if (AValue < (Currency)0)
                    ScaleAndSign = (byte)(ScaleAndSign & 63 | 128);
            }
        }

        /// <summary>
        /// Reads the 34-byte layout ToBytes writes: byte 0 the digit count, byte 1 scale and sign,
        /// bytes 2..33 the digits. Shorter buffers raise EConvertError, and bytes past 34 are
        /// ignored.
        /// </summary>
        public static TBcd FromBytes([In] byte[] AValue)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            if ((AValue != null ? AValue.Length : 0) < 34)
                throw new Elrevia.Delphi.System.EConvertError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SBufferNotBCD"));
            result.DigitCount = AValue[0];
            result.ScaleAndSign = AValue[1];
            Array.Copy(AValue, 2, result.Digits, 0, 32);
            return result;
        }

        /// <summary>
        /// Writes the same 34-byte layout that FromBytes reads.
        /// </summary>
        public static byte[] ToBytes([In] TBcd Value)
        {
            byte[] result = new byte[34];
            result[0] = Value.DigitCount;
            result[1] = Value.ScaleAndSign;
            for (int index = 0; index < 32; index++)
                result[index + 2] = Value.Digits[index];
            return result;
        }

        public static TBcd FromObject(object AObject)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            if (AObject == null)
            {
                result = Empty();
                result.CloneDigits();
            }
            else if (AObject is TBcd)
            {
                result = (TBcd)AObject;
                result.CloneDigits();
            }
            else if (AObject is DateTime)
            {
                DateTime date = (DateTime)AObject;
                result = (TBcd)date.ToOADate();
                result.CloneDigits();
            }
            else
            {
                try
                {
                    result = Parse(Convert.ToString(AObject));
                    result.CloneDigits();
                }
                catch (Exception)
                {
                    result = (TBcd)Convert.ToDouble(AObject);
                    result.CloneDigits();
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the negative, zero or positive section of the format by the value's sign and zero
        /// test, then formats with that section.
        /// </summary>
        public string Format([In] string Format)
        {
            if (IsNegative())
                return FormatBcd(GetFormatSection(Format, TFormatSection.sectionNegative), this);
            else if (this.IsZero())
                return FormatBcd(GetFormatSection(Format, TFormatSection.sectionZero), this);
            else
                return FormatBcd(GetFormatSection(Format, TFormatSection.sectionPositive), this);
        }

        /// <summary>
        /// Uses ==, which is the numeric Compare, rather than a field-by-field match against
        /// Empty().
        /// </summary>
        public bool IsEmpty()
        {
            return this == Empty();
        }

        /// <summary>
        /// A zero-filled digit array with DigitCount 0 and ScaleAndSign 0.
        /// </summary>
        public static TBcd Empty()
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            return result;
        }

        public bool IsNegative()
        {
            return (ScaleAndSign & 128) != 0;
        }

        /// <summary>
        /// Re-lays digits for a new precision and scale without changing the value. With shift =
        /// AScale - current scale, nibbles move toward the end one at a time until DigitCount
        /// reaches APrecision - shift, then DigitCount grows or shrinks by shift. This relies on
        /// nibbles past the old DigitCount being zero.
        /// </summary>
        public TBcd Normalize(ushort APrecision, ushort AScale)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            if (DigitCount == APrecision && (ushort)(ScaleAndSign & 63) == AScale)
            {
                result = this;
                result.CloneDigits();
            }
            else
            {
                bool negative = (ScaleAndSign & 128) != 0;
                short currentScale = (short)(ScaleAndSign & 63);
                // For 12.5 stored as 0 1 2 5 (4 digits, scale 1), Normalize(8, 2) gives shift 1.
                // Three nibble shifts make 7 digits, and adding shift makes 8 digits, 0000 1250,
                // which reads 12.50.
                short shift = checked((short)(AScale - currentScale));
                result.DigitCount = DigitCount;
                Array.Copy(Digits, result.Digits, 32);
                result.ScaleAndSign = checked((byte)AScale);
                for (; result.DigitCount < APrecision - shift; result.DigitCount = checked((byte)(result.DigitCount + 1)))
                    ShiftNibbles(ref result, result, (byte)64);
                // A negative shift drops trailing digits: 0 1 2 5 at scale 1 normalized to scale 0
                // becomes 0 0 1 2, which is 12. ToInt64 truncates this way.
                if (result.DigitCount < APrecision || shift < 0)
                    result.DigitCount = checked((byte)(result.DigitCount + shift));
                // The sign bit was lost when ScaleAndSign was replaced with AScale, so it is
                // restored here.
                if (negative)
                    result.ScaleAndSign = (byte)(result.ScaleAndSign & 63 | 128);
            }
            return result;
        }

        /// <summary>
        /// Rounds decimal text to Position fractional digits. Text with no separator, or with no
        /// more digits than Position, comes back unchanged. If the first dropped digit is below
        /// '5', the text is cut: "1.24" at 1 gives "1.2" and "2.4" at 0 gives "2".
        /// </summary>
        public static string RoundAt([In] string Value, short Position)
        {
            FormattedResult formatted = default(FormattedResult);
            string separator = SysUtilsUnit.DecimalSeparator;
            short separatorLength = checked((short)Length(separator));
            string sign;
            // The sign is set aside so the digit positions below count from the first digit.
            if (Value[0] == '-')
            {
                formatted.Result = Copy(Value, 2, int.MaxValue);
                sign = "-";
            }
            else
            {
                formatted.Result = Value;
                sign = "";
            }
            short separatorPosition = checked((short)SystemUnit.Pos(separator, formatted.Result));
            short decimals;
            if (separatorPosition > 0)
                decimals = checked((short)(Length(formatted.Result) - (separatorPosition + separatorLength - 1)));
            else
                decimals = 0;
            if (separatorPosition == 0 || decimals <= Position)
                formatted.Result = Value;
            else
            {
                string digits = formatted.Result;
                int roundPosition = separatorPosition + Position + 1;
                if (digits[roundPosition - 1] < '5')
                {
                    if (Position == 0)
                        formatted.Result = string.Concat(sign, Copy(formatted.Result, (int)separatorLength, separatorPosition + Position - 1));
                    else
                        formatted.Result = string.Concat(sign, Copy(formatted.Result, (int)separatorLength, separatorPosition + Position));
                }
                else
                {
                    // The digits from the last one back to the first dropped one are walked right
                    // to left; a digit of 5 or more, or a pending carry, increments the digit to
                    // its left. "1.25" at 1 gives "1.3".
                    bool carry = false;
                    short index = 1;
                    short last = checked((short)(separatorPosition + decimals));
                    short first = checked((short)(separatorPosition + separatorLength + Position));
                    for (short current = last; current >= first; current--)
                    {
                        char digit = formatted.Result[current - 1];
                        index = checked((short)(current - 1));
                        // When the digit to the left is the separator, the increment goes one
                        // separator further left and Position drops to match. "2.6" at 0
                        // increments the '2', and the shorter cut gives "3".
                        if (IsSeparatorAt(formatted.Result, separator, index))
                        {
                            index = checked((short)(index - separatorLength));
                            Position = checked((short)(Position - separatorLength));
                        }
                        if (digit >= '5' || carry)
                            IncrementDigit(ref formatted, index, ref carry);
                    }
                    // A carry out of the rounded digits keeps moving left through the kept digits,
                    // skipping the separator, until it is absorbed or runs off the front.
                    while (carry)
                    {
                        if (index >= separatorPosition)
                            Position = checked((short)(Position - 1));
                        index = checked((short)(index - 1));
                        if (index == 0)
                            break;
                        if (!IsSeparatorAt(formatted.Result, separator, index))
                            IncrementDigit(ref formatted, index, ref carry);
                    }
                    // A carry past the first digit puts a "1" in front.
                    if (carry)
                        formatted.Result = string.Concat(sign, "1", Copy(formatted.Result, 1, separatorPosition + Position));
                    else
                        formatted.Result = string.Concat(sign, Copy(formatted.Result, 1, separatorPosition + Position));
                }
            }
            return formatted.Result;
        }

        /// <summary>
        /// Count of fractional digits, from the low six bits.
        /// </summary>
        public ushort Scale()
        {
            return (ushort)(ScaleAndSign & 63);
        }

        /// <summary>
        /// DigitCount minus scale: the count of integer digits, leading zeros included.
        /// </summary>
        public ushort SignificantDigits()
        {
            return checked((ushort)(DigitCount - this.Scale()));
        }

        /// <summary>
        /// Divides through the text forms. Signs are stripped and counted, the magnitudes go to
        /// DivideStrings, the quotient is rounded to 10 places and parsed, and an odd count of '-'
        /// signs makes the result negative.
        /// </summary>
        public static TBcd StringDivide([In] string Left, [In] string Right)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            // An empty or "0" divisor raises division by zero before any work; other zero texts
            // reach DivideStrings.
            if (Right == "0" || string.IsNullOrEmpty(Right))
                RaiseDivByZero();
            int negatives = 0;
            string left, right;
            // result is freshly initialized with ScaleAndSign 0, so places is 0 + 10 = 10.
            byte places = checked((byte)((result.ScaleAndSign & 63) + 10));
            if (Left[0] == '-')
            {
                negatives++;
                left = Copy(Left, 2, Length(Left) - 1);
            }
            else
                left = Left;
            if (Right[0] == '-')
            {
                negatives++;
                right = Copy(Right, 2, Length(Right) - 1);
            }
            else
                right = Right;
            result = Parse(RoundAt(DivideStrings(left, right), places));
            result.CloneDigits();
            if ((negatives % 2) != 0)
                result.ScaleAndSign = (byte)(result.ScaleAndSign & 63 | 128);
            return result;
        }

        /// <summary>
        /// Same sign handling as StringDivide, with no rounding: MultiplyStrings decides the digits
        /// and Parse packs them.
        /// </summary>
        public static TBcd StringMultiply([In] string Left, [In] string Right)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            int negatives = 0;
            string left;
            if (Left[0] == '-')
            {
                negatives++;
                left = Copy(Left, 2, Length(Left) - 1);
            }
            else
                left = Left;
            string right;
            if (Right[0] == '-')
            {
                negatives++;
                right = Copy(Right, 2, Length(Right) - 1);
            }
            else
                right = Right;
            result = Parse(MultiplyStrings(left, right));
            result.CloneDigits();
            if ((negatives % 2) != 0)
                result.ScaleAndSign = (byte)(result.ScaleAndSign & 63 | 128);
            return result;
        }

        /// <summary>
        /// With Truncate set and a fraction present, Normalize to scale 0 drops the fractional
        /// digits first, so 12.5 gives 12 and -12.5 gives -12; the integer is then read back from
        /// ToString text.
        /// </summary>
        public static long ToInt64([In] TBcd AValue, bool Truncate = false)
        {
            TBcd value = default(TBcd);
            value.__Initialize__();
            if (Truncate && AValue.Scale() > 0u)
            {
                value = AValue.Normalize(AValue.DigitCount, 0);
                value.CloneDigits();
            }
            else
            {
                value = AValue;
                value.CloneDigits();
            }
            return SysUtilsUnit.StrToInt64(value.ToString());
        }

        /// <summary>
        /// Raw packed byte at Index, two digits per byte, with no bounds check beyond the array's
        /// own.
        /// </summary>
        [IndexerName("Fraction")]
        [Browsable(false)]
        public byte this[int Index]
        {
            get
            {
                return Digits[Index];
            }
        }

        [Browsable(false)]
        public byte Precision
        {
            get
            {
                return DigitCount;
            }
        }

        [Browsable(false)]
        public byte SignSpecialPlaces
        {
            get
            {
                return ScaleAndSign;
            }
        }

        /// <summary>
        /// Same as the provider overload with no provider; the digits are cloned for the caller.
        /// </summary>
        public static TBcd Parse([In] string AText)
        {
            TBcd result = Parse(AText, (IFormatProvider)null);
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// The provider is not read: parsing always follows the SysUtils DecimalSeparator. Failure
        /// raises EBcdException naming the text.
        /// </summary>
        public static TBcd Parse([In] string AText, [In] IFormatProvider AProvider)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            if (!TryParse(AText, ref result))
                RaiseBcdErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SInvalidBcdValue"), AText);
            return result;
        }

        /// <summary>
        /// Parses decimal text into Bcd, which is cleared first, so it holds zero at precision 10
        /// and scale 2 even when false is returned. Text with characters other than digits, '-' and
        /// one separator fails. "0" and empty text succeed as that zero.
        /// </summary>
        public static bool TryParse([In] string AValue, ref TBcd Bcd)
        {
            string separator = SysUtilsUnit.DecimalSeparator;
            bool result;
            ClearDigits(ref Bcd, false);
            if (HasInvalidChars(AValue))
                result = false;
            else if (AValue == "0" || string.IsNullOrEmpty(AValue))
                result = true;
            else
            {
                result = true;
                bool negative = false;
                short separatorPosition = checked((short)SystemUnit.Pos(separator, AValue));
                if (separatorPosition == 0)
                    separatorPosition = -1;
                ushort length = checked((ushort)Length(AValue));
                ushort index = 1;
                // Skips leading '-', '0' and the other listed filler characters, remembering a '-'
                // and moving the separator position left with each one skipped. In "-0012.5" three
                // characters are skipped and the separator moves from 6 to 3.
                while (index <= length)
                {
                    char leading = AValue[index - 1];
                    if (!(leading == '\u0006' || leading == '\n' || (leading >= '\r' && (leading < '\u000f' || leading == ' ')) || leading == '+' || leading == '-' || leading == '0'))
                        break;
                    if (leading == '-')
                        negative = true;
                    index = checked((ushort)(index + 1));
                    if (separatorPosition > 0)
                        separatorPosition = checked((short)(separatorPosition - 1));
                }
                length = checked((ushort)(length + 1 - index));
                string digits = Copy(AValue, index, length);
                if (length != 0 && AValue != "0" && !string.IsNullOrEmpty(AValue))
                {
                    index = length;
                    // Drops trailing filler characters in the same set.
                    while (true)
                    {
                        char trailing = digits[index - 1];
                        if (trailing == '\u0006' || trailing == '\n' || (trailing >= '\r' && (trailing < '\u000f' || trailing == ' ')))
                            index = checked((ushort)(index - 1));
                        else
                            break;
                    }
                    if (index != length)
                    {
                        digits = SetLength(digits, index);
                        length = index;
                    }
                    // More than 64 characters are cut to 64 when the separator lies within them;
                    // otherwise, including text with no separator, a BCD overflow is raised.
                    if (length > 64)
                    {
                        if (separatorPosition >= 0 && separatorPosition <= 64)
                            length = 64;
                        else
                            RaiseBcdError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SBcdOverflow"));
                    }
                    if (length > 0)
                    {
                        // Once the separator is removed, separatorPosition is the count of integer
                        // digits: "12.5" becomes "125" with 2.
                        if (separatorPosition > 0)
                        {
                            digits = SysUtilsUnit.StringReplace(digits, separator, "", default(TReplaceFlags));
                            length = checked((ushort)(length - 1));
                            separatorPosition = checked((short)(separatorPosition - 1));
                        }
                        // An odd digit count gets a leading "0" so digits pair into bytes: "125"
                        // becomes "0125", with 3 integer digits.
                        if ((Length(digits) % 2) == 1)
                        {
                            digits = string.Concat("0", digits);
                            length = checked((ushort)(length + 1));
                            if (separatorPosition >= 0)
                                separatorPosition = checked((short)(separatorPosition + 1));
                        }
                        index = 1;
                        // Digits are packed two at a time; "0125" becomes bytes 01 25.
                        while (index <= length)
                        {
                            byte high = unchecked((byte)(digits[index - 1] - '0'));
                            byte low = checked((byte)(digits[index] - '0'));
                            low = (byte)(low & 15);
                            PutNibbles(high, low, ref Bcd, index - 1);
                            index = checked((ushort)(index + 2));
                        }
                        // The scale is the count of digits after the integer ones: 4 - 3 = 1, so
                        // "-0012.5" ends as 0 1 2 5 with scale 1 and the sign bit set.
                        Bcd.DigitCount = checked((byte)length);
                        if (separatorPosition >= 0)
                            Bcd.ScaleAndSign = checked((byte)(length - separatorPosition));
                        else
                            Bcd.ScaleAndSign = 0;
                    }
                    else
                    {
                        Bcd.DigitCount = 10;
                        Bcd.ScaleAndSign = 2;
                    }
                    if (negative)
                        Bcd.ScaleAndSign = (byte)(Bcd.ScaleAndSign & 63 | 128);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return ToString((IFormatProvider)null);
        }

        /// <summary>
        /// Starts from the plain text, then reworks it by format: exponent always raises an error,
        /// fixed and number go through FormatNumberString, currency through FormatCurrencyString,
        /// and general keeps the plain text.
        /// </summary>
        public string ToString(TFloatFormat Format, [In] int APrecision, [In] int ADigits)
        {
            string result = FormatGeneral(this, APrecision, ADigits);
            if (Format == TFloatFormat.ffExponent)
                result = FormatExponent(this, APrecision, ADigits);
            else if (Format == TFloatFormat.ffFixed || Format == TFloatFormat.ffNumber)
                result = FormatNumberString(result, Format, APrecision, ADigits);
            else if (Format == TFloatFormat.ffCurrency)
                result = FormatCurrencyString(this, result, APrecision, ADigits);
            return result;
        }

        /// <summary>
        /// Values with different sign bits are ordered by sign alone, so negative zero ranks below
        /// zero. With the same sign, more significant integer digits means the larger magnitude;
        /// otherwise the pair is normalized and compared by digit. The result is negated for
        /// negatives and may be any integer, not just -1, 0 or 1.
        /// </summary>
        public static int Compare([In] TBcd Left, [In] TBcd Right)
        {
            int result;
            TBcd left = default(TBcd);
            left.__Initialize__();
            TBcd right = default(TBcd);
            right.__Initialize__();
            if ((Left.ScaleAndSign & 128) != (Right.ScaleAndSign & 128))
            {
                if ((Left.ScaleAndSign & 128) != 0)
                    result = -1;
                else
                    result = 1;
            }
            else
            {
                bool negative = (Left.ScaleAndSign & 128) != 0;
                short leftLength = (short)(Left.DigitCount - (Left.ScaleAndSign & 63));
                // For 12.5 (0 1 2 5, scale 1) the integer part has 3 digits with 2 significant
                // ones, and 3.75 has 1, so 12.5 ranks higher without a digit comparison.
                sbyte leftDigits = checked((sbyte)IntegerDigits(Left, checked((ushort)leftLength)));
                short rightLength = (short)(Right.DigitCount - (Right.ScaleAndSign & 63));
                sbyte rightDigits = checked((sbyte)IntegerDigits(Right, checked((ushort)rightLength)));
                if (leftDigits != rightDigits)
                {
                    if (leftDigits > rightDigits)
                        result = 1;
                    else
                        result = -1;
                }
                else
                {
                    NormalizePair(Left, Right, ref left, ref right, 0);
                    result = CompareDigits(left, right, (short)left.DigitCount, (short)right.DigitCount);
                }
                if (negative)
                    result = -result;
            }
            return result;
        }

        public static bool Equals([In] TBcd Left, [In] TBcd Right)
        {
            return Left == Right;
        }

        /// <summary>
        /// Anything that is not a TBcd compares unequal; a TBcd is compared numerically through ==.
        /// </summary>
        public override bool Equals(object AValue)
        {
            int result;
            if (!(AValue is TBcd) || !(this == (TBcd)AValue))
                result = 0;
            else
                result = 1;
            return result != 0;
        }

        /// <summary>
        /// Adds after normalizing with one spare integer digit for a carry. Equal signs add
        /// magnitudes and keep the left sign. Unequal signs subtract the smaller magnitude from the
        /// larger and take the larger one's sign: 5 + (-7.25) computes 7.25 - 5 and flips the left
        /// sign, giving -2.25.
        /// </summary>
        public static TBcd operator +([In] TBcd Left, [In] TBcd Right)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            TBcd left = default(TBcd);
            left.__Initialize__();
            TBcd right = default(TBcd);
            right.__Initialize__();
            NormalizePair(Left, Right, ref left, ref right, 1);
            ushort precision = left.DigitCount;
            // scale holds the whole normalized left ScaleAndSign, sign bit included, so the result
            // starts with the left operand's sign.
            ushort scale = left.ScaleAndSign;
            bool leftNegative = (Left.ScaleAndSign & 128) != 0;
            bool rightNegative = (Right.ScaleAndSign & 128) != 0;
            result.DigitCount = checked((byte)precision);
            if (leftNegative == rightNegative || (left.ScaleAndSign & 63) >= (right.ScaleAndSign & 63))
                result.ScaleAndSign = checked((byte)scale);
            else
                result.ScaleAndSign = ToggleSign(checked((byte)scale));
            // Clears only the digits; the precision and scale just set are kept.
            ClearDigits(ref result, true);
            if (leftNegative == rightNegative)
                AddDigits(left, right, ref result);
            else
            {
                // Both share the full precision, so the count of digits from the first nonzero one
                // tells which magnitude is larger.
                int leftLength = IntegerDigits(left, precision);
                int rightLength = IntegerDigits(right, precision);
                if (leftLength > rightLength)
                    SubtractDigits(left, right, ref result);
                else if (rightLength > leftLength)
                {
                    SubtractDigits(right, left, ref result);
                    result.ScaleAndSign = ToggleSign(result.ScaleAndSign);
                }
                else
                {
                    // Equal counts fall back to CompareDigits to decide which magnitude to
                    // subtract from.
                    if (CompareDigits(left, right, checked((short)precision), checked((short)precision)) >= 0)
                        SubtractDigits(left, right, ref result);
                    else
                    {
                        SubtractDigits(right, left, ref result);
                        result.ScaleAndSign = ToggleSign(result.ScaleAndSign);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Subtraction is addition of the right operand with its sign bit flipped.
        /// </summary>
        public static TBcd operator -([In] TBcd Left, [In] TBcd Right)
        {
            TBcd negated = Right;
            negated.CloneDigits();
            negated.ScaleAndSign = ToggleSign(negated.ScaleAndSign);
            TBcd result = Left + negated;
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// All multiplication goes through decimal text and StringMultiply; the double overload
        /// uses FloatToStr text.
        /// </summary>
        public static TBcd operator *([In] TBcd Left, [In] TBcd Right)
        {
            TBcd result = StringMultiply(Left.ToString(), Right.ToString());
            result.CloneDigits();
            return result;
        }

        public static TBcd operator *([In] TBcd Left, double Right)
        {
            TBcd result = StringMultiply(Left.ToString(), SysUtilsUnit.FloatToStr(Right));
            result.CloneDigits();
            return result;
        }

        public static TBcd operator *([In] TBcd Left, string Right)
        {
            TBcd result = StringMultiply(Left.ToString(), Right);
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// All division goes through decimal text and StringDivide, so quotients are rounded to 10
        /// decimal places.
        /// </summary>
        public static TBcd operator /([In] TBcd Left, [In] TBcd Right)
        {
            TBcd result = StringDivide(Left.ToString(), Right.ToString());
            result.CloneDigits();
            return result;
        }

        public static TBcd operator /([In] TBcd Left, double Right)
        {
            TBcd result = StringDivide(Left.ToString(), SysUtilsUnit.FloatToStr(Right));
            result.CloneDigits();
            return result;
        }

        public static TBcd operator /([In] TBcd Left, string Right)
        {
            TBcd result = StringDivide(Left.ToString(), Right);
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// Divides, truncates the quotient to an integer, and narrows it with a checked cast that
        /// throws OverflowException outside the int range.
        /// </summary>
        [SpecialName]
        public static int op_IntDivide([In] TBcd Left, [In] TBcd Right)
        {
            long result = ToInt64(Left / Right, true);
            return checked((int)result);
        }

        /// <summary>
        /// Flips the sign bit only, so negating zero gives negative zero, which Compare ranks below
        /// zero.
        /// </summary>
        public static TBcd operator -([In] TBcd Value)
        {
            TBcd result = Value;
            result.CloneDigits();
            result.ScaleAndSign = ToggleSign(result.ScaleAndSign);
            return result;
        }

        /// <summary>
        /// Equality and all the ordering operators below test the sign of Compare.
        /// </summary>
        public static bool operator ==([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) == 0;
        }

        public static bool operator !=([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) != 0;
        }

        public static bool operator <([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) < 0;
        }

        public static bool operator <=([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) <= 0;
        }

        public static bool operator >([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) > 0;
        }

        public static bool operator >=([In] TBcd Left, [In] TBcd Right)
        {
            return Compare(Left, Right) >= 0;
        }

        /// <summary>
        /// Converts with precision 32 and 4 decimals; see the Currency constructor.
        /// </summary>
        public static implicit operator TBcd([In] Currency AValue)
        {
            TBcd result = new TBcd(AValue, 32, 4);
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// Integer and floating values are parsed from their .NET ToString text.
        /// </summary>
        public static implicit operator TBcd([In] double AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        public static implicit operator TBcd([In] int AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        public static implicit operator TBcd([In] long AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        public static implicit operator TBcd([In] ushort AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        public static implicit operator TBcd([In] uint AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        public static implicit operator TBcd([In] ulong AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.CloneDigits();
            return result;
        }

        /// <summary>
        /// A boxed TBcd is copied; anything else must parse from its string form, or
        /// InvalidCastException is thrown.
        /// </summary>
        public static TBcd op_Implicit([In] [Elrevia.Vcl.Variants.Variant] object AValue)
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            object value = AValue;
            if (value is TBcd)
            {
                result = (TBcd)value;
                result.CloneDigits();
            }
            else if (!TryParse(Convert.ToString(AValue), ref result))
            {
                throw new InvalidCastException();
            }
            return result;
        }

        /// <summary>
        /// Converts through ToString text and SysUtils StrToFloat.
        /// </summary>
        public static implicit operator double([In] TBcd AValue)
        {
            return SysUtilsUnit.StrToFloat(AValue.ToString());
        }

        /// <summary>
        /// Sums each nonzero digit's value with the exponent numbering DigitValue uses. For 2.50 (0
        /// 2 5 0, scale 2), the '2' gets exponent 1 and the '5' gets 0.
        /// </summary>
        public static implicit operator Currency([In] TBcd AValue)
        {
            Currency result = (Currency)0;
            bool negative = (AValue.ScaleAndSign & 128) != 0;
            int scale = AValue.ScaleAndSign & 63;
            byte digit;
            for (int index = 0; index < AValue.DigitCount; index++)
            {
                digit = GetNibble(AValue, index);
                if (digit != 0)
                    result = result + DigitValue(digit, AValue.DigitCount - (scale + index));
            }
            // More than four decimals trigger rounding on the fifth fractional digit: above 5
            // rounds up by 0.0001, and exactly 5 rounds up only if a later digit is nonzero.
            if (scale > 4)
            {
                digit = GetNibble(AValue, 4 + (AValue.DigitCount - scale));
                if (digit >= 5)
                {
                    if (digit > 5)
                        result = result + (Currency)0.0001;
                    else
                    {
                        for (int index = 5 + (AValue.DigitCount - scale); index <= AValue.DigitCount - 1; index++)
                        {
                            if (GetNibble(AValue, index) != 0)
                            {
                                result = result + (Currency)0.0001;
                                break;
                            }
                        }
                    }
                }
            }
            if (negative)
                result = -result;
            return result;
        }

        /// <summary>
        /// A non-TBcd argument is converted with FromObject first, so null compares as Empty().
        /// </summary>
        public int CompareTo(object Right)
        {
            TBcd right = default(TBcd);
            right.__Initialize__();
            if (Right is TBcd)
            {
                right = (TBcd)Right;
                right.CloneDigits();
            }
            else
            {
                right = FromObject(Right);
                right.CloneDigits();
            }
            return Compare(this, right);
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        /// <summary>
        /// Any nonzero digit within the precision makes it true.
        /// </summary>
        public bool ToBoolean(IFormatProvider AProvider)
        {
            return !this.IsZero();
        }

        /// <summary>
        /// The narrowing conversions below truncate through ToInt64, then use a checked cast that
        /// throws OverflowException out of range.
        /// </summary>
        public byte ToByte(IFormatProvider AProvider)
        {
            long value = this.ToInt64(AProvider);
            return checked((byte)value);
        }

        /// <summary>
        /// First character of the text form: "-" for a negative value, otherwise the leading digit.
        /// </summary>
        public char ToChar(IFormatProvider AProvider)
        {
            return ToString(AProvider)[0];
        }

        /// <summary>
        /// Reads the value as an OLE automation date through the double conversion.
        /// </summary>
        public DateTime ToDateTime(IFormatProvider AProvider)
        {
            return DateTime.FromOADate((double)this);
        }

        /// <summary>
        /// decimal.Parse reads the text that ToString built with the SysUtils separator.
        /// </summary>
        public decimal ToDecimal(IFormatProvider AProvider)
        {
            return decimal.Parse(ToString(AProvider));
        }

        public double ToDouble(IFormatProvider AProvider)
        {
            return (double)this;
        }

        public short ToInt16(IFormatProvider AProvider)
        {
            long value = this.ToInt64(AProvider);
            return checked((short)value);
        }

        public int ToInt32(IFormatProvider AProvider)
        {
            long value = this.ToInt64(AProvider);
            return checked((int)value);
        }

        public long ToInt64(IFormatProvider AProvider)
        {
            return ToInt64(this, true);
        }

        public sbyte ToSByte(IFormatProvider AProvider)
        {
            long value = this.ToInt64(AProvider);
            return checked((sbyte)value);
        }

        /// <summary>
        /// Values beyond float range become infinity in the cast, which is reported as
        /// OverflowException.
        /// </summary>
        public float ToSingle(IFormatProvider AProvider)
        {
            float result = (float)(double)this;
            if (float.IsInfinity(result) || float.IsNaN(result))
                throw new OverflowException();
            return result;
        }

        /// <summary>
        /// An empty value gives "0", and a digit count of 0 or over 64 raises an overflow. Digits
        /// are written out with the separator before the first fractional one, leading integer
        /// zeros skipped, and trailing fractional zeros and a bare separator trimmed: 0 0 1 2 5 0
        /// with scale 2 gives "12.5".
        /// </summary>
        public string ToString(IFormatProvider AProvider)
        {
            string result = null;
            if (IsEmpty())
                result = "0";
            else if (DigitCount == 0 || DigitCount > 64)
                RaiseOverflow(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SBcdOverflow"));
            else
            {
                string separator = SysUtilsUnit.DecimalSeparator;
                bool negative = (ScaleAndSign & 128) != 0;
                short integerDigits = (sbyte)(DigitCount - (ScaleAndSign & 63));
                result = "";
                for (int index = 0; index < DigitCount; index++)
                {
                    // When no integer digit was written, a "0" goes before the separator, so 0 5
                    // with scale 2 gives "0.05".
                    if (index == integerDigits)
                    {
                        if (string.IsNullOrEmpty(result))
                            result = string.Concat("0", separator);
                        else
                            result = result + separator;
                    }
                    char digit = (char)(GetNibble(this, index) + '0');
                    if (!string.IsNullOrEmpty(result) || digit != '0' || index >= integerDigits)
                        result = result + digit;
                }
                // Trimming runs only when there is a fraction; zero at scale 2 goes "0.00", then
                // "0.", then "0".
                if (integerDigits < DigitCount)
                {
                    while (result[Length(result) - 1] == '0')
                        result = Copy(result, 1, Length(result) - 1);
                    if (IsSeparatorAt(result, separator, checked((short)Length(result))))
                        result = Copy(result, 1, Length(result) - Length(separator));
                }
                if (string.IsNullOrEmpty(result))
                    result = "0";
                else if (negative)
                    result = string.Concat("-", result);
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the target's TypeCode to the matter-specific conversion. Empty gives null,
        /// Object succeeds only when the type can hold a TBcd, and any other code throws
        /// InvalidCastException.
        /// </summary>
        public object ToType(Type AType, IFormatProvider AProvider)
        {
            object result = this;
            switch (Type.GetTypeCode(AType))
            {
                case TypeCode.Boolean:
                    result = ToBoolean(AProvider);
                    break;
                case TypeCode.Byte:
                    result = ToByte(AProvider);
                    break;
                case TypeCode.Char:
                    result = ToChar(AProvider);
                    break;
                case TypeCode.DateTime:
                    result = ToDateTime(AProvider);
                    break;
                case TypeCode.Decimal:
                    result = ToDecimal(AProvider);
                    break;
                case TypeCode.Double:
                    result = ToDouble(AProvider);
                    break;
                case TypeCode.Empty:
                    result = null;
                    break;
                case TypeCode.Int16:
                    result = ToInt16(AProvider);
                    break;
                case TypeCode.Int32:
                    result = ToInt32(AProvider);
                    break;
                case TypeCode.Int64:
                    result = this.ToInt64(AProvider);
                    break;
                case TypeCode.SByte:
                    result = ToSByte(AProvider);
                    break;
                case TypeCode.Single:
                    result = ToSingle(AProvider);
                    break;
                case TypeCode.String:
                    result = ToString(AProvider);
                    break;
                case TypeCode.UInt16:
                    result = ToUInt16(AProvider);
                    break;
                case TypeCode.UInt32:
                    result = ToUInt32(AProvider);
                    break;
                case TypeCode.UInt64:
                    result = ToUInt64(AProvider);
                    break;
                case TypeCode.Object:
                    if (!AType.IsInstanceOfType(this))
                        throw new InvalidCastException();
                    break;
                default:
                    throw new InvalidCastException();
            }
            return result;
        }

        /// <summary>
        /// Goes through ToInt32, then narrows with a checked cast.
        /// </summary>
        public ushort ToUInt16(IFormatProvider AProvider)
        {
            int value = ToInt32(AProvider);
            return checked((ushort)value);
        }

        public uint ToUInt32(IFormatProvider AProvider)
        {
            long value = this.ToInt64(AProvider);
            return checked((uint)value);
        }

        /// <summary>
        /// Drops any fraction with Normalize to scale 0 and parses the text as an unsigned 64-bit
        /// value, so it does not depend on the signed ToInt64 path.
        /// </summary>
        public ulong ToUInt64(IFormatProvider AProvider)
        {
            TBcd value = default(TBcd);
            value.__Initialize__();
            if (Scale() > 0u)
            {
                value = Normalize(DigitCount, 0);
                value.CloneDigits();
            }
            else
            {
                value = this;
                value.CloneDigits();
            }
            return SysUtilsUnit.StrToUInt64(value.ToString(AProvider));
        }

        /// <summary>
        /// default(TBcd) has a null Digits; this gives it a fresh zeroed array of the fixed 32
        /// bytes.
        /// </summary>
        public void __Initialize__()
        {
            Digits = new byte[32];
        }

        /// <summary>
        /// Replaces the shared array with a private copy, so later writes through this struct leave
        /// the source of the copy alone.
        /// </summary>
        public void CloneDigits()
        {
            Digits = (byte[])Digits.Clone();
        }

        /// <summary>
        /// Runs Unit's static constructor before TBcd is used, so Unit static state such as
        /// CurrencyTable is set up before ExtractDigit or DigitValue reads it.
        /// </summary>
        static TBcd()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Increments the digit at the 1-based position: '9' wraps to '0' and sets carry, any other
        /// digit goes up by one and clears carry. A non-digit character is left alone with carry
        /// unchanged.
        /// </summary>
        private static void IncrementDigit(ref FormattedResult formatted, [In] short position, ref bool carry)
        {
            char digit = formatted.Result[position - 1];
            if (digit >= '0' && digit <= '9')
            {
                if (formatted.Result[position - 1] == '9')
                {
                    SetChar(ref formatted.Result, position - 1, '0');
                    carry = true;
                }
                else
                {
                    SetChar(ref formatted.Result, position - 1, (char)(formatted.Result[position - 1] + 1));
                    carry = false;
                }
            }
        }

        /// <summary>
        /// Makes the digit count even by shifting an odd-length value one nibble toward the end
        /// behind a leading 0: 3 digits stored as 12 50 become 01 25 with DigitCount 4. It then
        /// zeroes every byte past the used ones.
        /// </summary>
        private static TBcd AlignDigits(TBcd value)
        {
            value.CloneDigits();
            TBcd result = value;
            result.CloneDigits();
            if ((value.DigitCount & 1) != 0)
            {
                result.Digits[0] = 0;
                result.DigitCount = checked((byte)(value.DigitCount + 1));
                ShiftNibbles(ref result, value, value.DigitCount);
            }
            for (int index = result.DigitCount >> 1; index < 32; index++)
                result.Digits[index] = 0;
            return result;
        }
    }
}
