/*
 * Compiles a tree of TExprNode filter nodes into one flat byte buffer: NewNode and NewCompareNode
 * build the tree and push every node onto the FirstNode chain that Dispose frees, and
 * GetFilterData serializes it. The buffer holds a 10-byte header, a node area growing at
 * NodeOffset, then a data area for constants and names growing at DataOffset. Nodes refer to
 * operands and data only through 16-bit offsets relative to their own area, set by PatchWord after
 * allocation. Field names are resolved against the dataset in lv under the parser options.
 */
namespace Elrevia.Vcl.DBCommon {
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.FMTBcd;
	using Elrevia.Vcl.SqlTimSt;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Variants;
	using System;
	using System.Runtime.InteropServices;

	public partial class TFilterExpr : IDisposable {
		/// <summary>
		/// Indexed by TFieldType ordinal to get the type code stored in each constant node; the
		/// constructor copies 38 entries, so any type written must have an ordinal below 38.
		/// </summary>
		internal byte[] FieldMap;
		internal TFilterOptions Options;
		internal TParserOptions ParseOptions;
		internal TExprNode FirstNode;
		/// <summary>
		/// Output being built; InsertSpace and GetFilterData keep its length equal to BufferLength.
		/// </summary>
		internal byte[] Buffer;
		internal int BufferLength;
		/// <summary>
		/// Size of the node area so far, which is also the offset, counted from buffer byte 10,
		/// that the next node gets.
		/// </summary>
		internal int NodeOffset;
		/// <summary>
		/// Size of the data area so far; AppendData hands it out as the offset of the next data
		/// block, counted from the data area's start.
		/// </summary>
		internal int DataOffset;
		internal string FieldName;
		/// <summary>
		/// Gets one bit per resolved field when poFieldDepend is set; may be null.
		/// </summary>
		internal TBits DependentFields;
		protected internal bool Disposed_;

		/// <summary>
		/// Copies data into Buffer from offset and advances offset past it; a null array writes
		/// nothing. Buffer is not grown here, so the space must already exist.
		/// </summary>
		private void WriteBytes(ref int offset, byte[] data) {
			int count = data?.Length ?? 0;
			for (int index = 0; index < count; index++) {
				Buffer[offset + index] = data[index];
			}
			offset = offset + count;
		}
		
		/// <summary>
		/// Only stored data and internal calculated fields may appear in a written expression; any
		/// other kind goes to DatabaseErrorFmt with SExprBadField.
		/// </summary>
		private TField ResolveField(TExprNode node) {
			TField field = ResolveFieldByName(Variants.Unit.VarToStr(node.FData));
			switch (field.FieldKind) {
				case TFieldKind.fkData:
				case TFieldKind.fkInternalCalc: {
					return field;
				}
				default: {
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprBadField"), new object[1] {field.FieldName}, null);
					return field;
				}
			}
		}
		
		/// <summary>
		/// Opens size bytes at offset by growing Buffer to BufferLength + size and moving the tail
		/// up; the gap is not cleared, so callers overwrite all of it. Example: length 30, offset
		/// 24, size 12 gives length 42, bytes 24..29 move to 36..41, and 24 is returned.
		/// </summary>
		private int InsertSpace(int offset, int size) {
			int newLength = BufferLength + size;
			byte[] resized = new byte[newLength < 0 ? 0 : newLength];
			if (newLength > 0 && Buffer != null) {
				int count = Buffer.Length;
				if (count > newLength) count = newLength;
				if (count > 0) System.Array.Copy(Buffer, resized, count);
			}
			Buffer = resized;
			// Copying from the top down keeps moved bytes from overwriting ones not yet copied.
			for (int index = BufferLength - 1; index >= offset; index--) {
				Buffer[index + size] = Buffer[index];
			}
			BufferLength = BufferLength + size;
			return offset;
		}
		
		/// <summary>
		/// Normalizes the value with 32 and the given scale before storing its 18-byte BCD form;
		/// WriteConstant passes the field size as the scale.
		/// </summary>
		private int WriteBcd([In] [Variant] object value, int scale) {
			TBcd bcd = default;
			bcd.__Initialize__();
			bcd = TBcd.op_Implicit(value);
			bcd.CloneDigits();
			bcd = bcd.Normalize((byte)32, (ushort)scale);
			bcd.CloneDigits();
			return WriteTypedBytes(TFieldType.ftBCD, TBcd.ToBytes(bcd), 18);
		}
		
		/// <summary>
		/// Stores the value's 18-byte BCD form without normalizing, tagged ftBCD like WriteBcd.
		/// </summary>
		private int WriteFmtBcd([In] [Variant] object value, int scale) {
			return WriteTypedBytes(TFieldType.ftBCD, TBcd.ToBytes(TBcd.op_Implicit(value)), 18);
		}
		
		private int WriteBoolean([In] [Variant] object value) {
			// The value is narrowed to 16 bits and stored in 2 bytes.
			return WriteTypedBytes(TFieldType.ftBoolean, System.BitConverter.GetBytes((ushort)VariantHelper.op_Implicit(value)), 2);
		}
		
		private int WriteDate([In] [Variant] object value) {
			TDateTime dateTime;
			// A string variant (varOleStr) is parsed with the current locale's date format;
			// any other variant is converted directly.
			if (Variants.Unit.VarType(value) == Variants.Unit.varOleStr) {
				dateTime = SysUtils.Unit.StrToDate(Variants.Unit.VarToStr(value));
			} else {
				dateTime = VariantHelper.op_Implicit(value);
			}
			TTimeStamp timeStamp = SysUtils.Unit.DateTimeToTimeStamp(dateTime);
			// Only the day part of the timestamp is kept, as a 4-byte integer.
			return WriteTypedBytes(TFieldType.ftDate, System.BitConverter.GetBytes(timeStamp.Date), 4);
		}
		
		/// <summary>
		/// Has no string branch, unlike WriteDate and WriteTime; the value becomes a timestamp and
		/// then milliseconds, stored in 8 bytes.
		/// </summary>
		private int WriteDateTime([In] [Variant] object value) {
			TDateTime dateTime = VariantHelper.op_Implicit(value);
			long milliseconds = SysUtils.Unit.TimeStampToMSecs(SysUtils.Unit.DateTimeToTimeStamp(dateTime));
			return WriteTypedBytes(TFieldType.ftDateTime, System.BitConverter.GetBytes(milliseconds), 8);
		}
		
		private int WriteTimeStamp([In] [Variant] object value) {
			// Stored as the 16-byte SQL timestamp form.
			return WriteTypedBytes(TFieldType.ftTimeStamp, TSQLTimeStamp.ToBytes(TSQLTimeStamp.op_Implicit(value)), 16);
		}
		
		/// <summary>
		/// Currency constants also come here and are stored as 8-byte doubles.
		/// </summary>
		private int WriteFloat([In] [Variant] object value) {
			double number = VariantHelper.op_Implicit(value);
			return WriteTypedBytes(TFieldType.ftFloat, System.BitConverter.GetBytes(number), 8);
		}
		
		/// <summary>
		/// Smallint and Word constants are range-checked with SExprRangeError and stored in 2
		/// bytes, any other type in 4. GetBytes always gives 4 bytes and WriteTypedBytes copies the
		/// first size of them, on a little-endian machine the low half: Word 40000 (0x9C40) stores
		/// 0x40, 0x9C.
		/// </summary>
		private int WriteIntegerValue(TFieldType dataType, [In] [Variant] object value) {
			int number = VariantHelper.op_Implicit(value);
			int size = 2;
			switch (dataType) {
				case TFieldType.ftSmallint: {
					if (number < -32768 || number > 32767) {
						Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprRangeError"), null);
					}
					break;
				}
				case TFieldType.ftWord: {
					if (number < 0 || number > 65535) {
						Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprRangeError"), null);
					}
					break;
				}
				default: {
					size = 4;
					break;
				}
			}
			return WriteTypedBytes(dataType, System.BitConverter.GetBytes(number), size);
		}
		
		/// <summary>
		/// Emits a constant node whose three words are the mapped type code, the byte size and the
		/// data-area offset of the value; data must hold at least size bytes. Returns the node's
		/// offset.
		/// </summary>
		private int WriteTypedBytes(TFieldType dataType, byte[] data, int size) {
			int node = AllocateNode(NODEClass.nodeCONST, TCANOperator.coCONST2, 3);
			PatchWord(node, 0, FieldMap[(int)dataType]);
			PatchWord(node, 1, size);
			PatchWord(node, 2, AppendData(data, size));
			return node;
		}
		
		private int WriteString([In] string value) {
			string text;
			// Strings longer than 255 characters are cut to 255, so with the trailing zero at most
			// 256 characters are stored.
			if ((value?.Length ?? 0) >= 256) text = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(value, 1, 255); else text = value;
			text += "\0";
			// The terminated text goes through the dataset's Translate before becoming bytes; the
			// byte count, terminator included, is the stored size.
			lv.Translate(text, ref text, true);
			byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(text);
			return WriteTypedBytes(TFieldType.ftString, bytes, bytes.Length);
		}
		
		/// <summary>
		/// Mirrors WriteDate but parses strings with StrToTime and keeps only the time part of the
		/// timestamp, in 4 bytes.
		/// </summary>
		private int WriteTime([In] [Variant] object value) {
			TDateTime dateTime;
			if (Variants.Unit.VarType(value) == Variants.Unit.varOleStr) {
				dateTime = SysUtils.Unit.StrToTime(Variants.Unit.VarToStr(value));
			} else {
				dateTime = VariantHelper.op_Implicit(value);
			}
			TTimeStamp timeStamp = SysUtils.Unit.DateTimeToTimeStamp(dateTime);
			return WriteTypedBytes(TFieldType.ftTime, System.BitConverter.GetBytes(timeStamp.Time), 4);
		}
		
		/// <summary>
		/// Appends size bytes of data at the very end, after all nodes, and returns the data-area
		/// offset they start at. Example: with DataOffset 6, appending 4 bytes returns 6 and leaves
		/// DataOffset at 10.
		/// </summary>
		private int AppendData(byte[] data, int size) {
			int offset = InsertSpace(BufferLength, size);
			for (int index = 0; index < size; index++) {
				Buffer[offset + index] = data[index];
			}
			int result = DataOffset;
			DataOffset = DataOffset + size;
			return result;
		}
		
		/// <summary>
		/// Writes node and its subtree recursively and returns the offset of the node written for
		/// it. parentOperator is the enclosing operator, coNOTDEFINED at the root, and only changes
		/// how a Boolean field is written. A parent is allocated before its operands, so it sits at
		/// a lower offset than they do.
		/// </summary>
		private int WriteExpression(TExprNode node, TCANOperator parentOperator) {
			int result = 0;
			int listNode, index, lastListNode, count;
			TField field;
			TExprNode left, right, swap;
			int leftNode, rightNode;
			TCANOperator op;
			int caseInsensitive, partialLength, length;
			string text;
			switch (node.FKind) {
				case TExprNodeKind.enField: {
					field = ResolveField(node);
					// A Boolean field standing alone as a condition, at the root or under NOT, AND
					// or OR, is written as a coNE comparison against a Boolean constant made from
					// Unit.DefaultFlags.
					if (parentOperator == TCANOperator.coNOTDEFINED || parentOperator == TCANOperator.coNOT || parentOperator == TCANOperator.coAND || parentOperator == TCANOperator.coOR) if (field.DataType == TFieldType.ftBoolean) {
						result = AllocateNode(NODEClass.nodeBINARY, TCANOperator.coNE, 2);
						PatchWord(result, 0, WriteFieldNode(field, node));
						PatchWord(result, 1, WriteTypedBytes(TFieldType.ftBoolean, System.BitConverter.GetBytes(Unit.DefaultFlags), 2));
						break;
					}
					
					result = WriteFieldNode(field, node);
					break;
				}
				case TExprNodeKind.enConst: {
					result = WriteConstant(node);
					break;
				}
				case TExprNodeKind.enOperator: {
					switch (node.FOperator) {
						// IN stores the tested expression as its first word and a chain of list
						// elements as its second; each element holds one value and the offset of
						// the next, with 0 ending the chain. For IN (1, 2): IN then L1(1, L2) then
						// L2(2, 0).
						case TCANOperator.coIN: {
							result = AllocateNode(NODEClass.nodeBINARY, TCANOperator.coIN, 2);
							PatchWord(result, 0, WriteExpression(node.FLeft, node.FOperator));
							listNode = AllocateNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
							PatchWord(result, 1, listNode);
							lastListNode = listNode;
							count = node.FArgs.Count;
							for (index = 0; index < count; index++) {
								leftNode = WriteExpression(node.FArgs.get_Items(index) as TExprNode, node.FOperator);
								if (index == 0) {
									PatchWord(lastListNode, 0, leftNode);
									PatchWord(lastListNode, 1, 0);
								} else {
									listNode = AllocateNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
									PatchWord(listNode, 0, leftNode);
									PatchWord(listNode, 1, 0);
									PatchWord(lastListNode, 1, listNode);
									lastListNode = listNode;
								}
							}
							
							break;
						}
						case TCANOperator.coISBLANK:
						case TCANOperator.coNOTBLANK:
						case TCANOperator.coNOT: {
							result = AllocateNode(NODEClass.nodeUNARY, node.FOperator, 1);
							PatchWord(result, 0, WriteExpression(node.FLeft, node.FOperator));
							break;
						}
						case TCANOperator.coEQ:
						case TCANOperator.coNE:
						case TCANOperator.coGT:
						case TCANOperator.coLT:
						case TCANOperator.coGE:
						case TCANOperator.coLE:
						case TCANOperator.coAND:
						case TCANOperator.coOR:
						case TCANOperator.coADD:
						case TCANOperator.coSUB:
						case TCANOperator.coMUL:
						case TCANOperator.coDIV:
						case TCANOperator.coLIKE:
						case TCANOperator.coASSIGN: {
							op = node.FOperator;
							left = node.FLeft;
							right = node.FRight;
							// Constant op field is turned round to field op constant;
							// ForwardCompareOps, indexed from coEQ, gives the operator for the
							// swapped order, so coEQ..coLE must be contiguous.
							if (op >= TCANOperator.coEQ && op <= TCANOperator.coLE && right.FKind == TExprNodeKind.enField && left.FKind != TExprNodeKind.enField) {
								swap = left;
								left = right;
								right = swap;
								op = Unit.ForwardCompareOps[op - TCANOperator.coEQ];
							}
							
							result = 0;
							// Comparing a field with Null becomes a blank test: = Null gives
							// coISBLANK, <> Null gives coNOTBLANK, and LIKE Null is reported with
							// SExprBadNullTest. These tests read the node's own operator, not the
							// swapped one.
							if (left.FKind == TExprNodeKind.enField && right.FKind == TExprNodeKind.enConst) if (node.FOperator == TCANOperator.coEQ || node.FOperator == TCANOperator.coNE || node.FOperator == TCANOperator.coLIKE) if (Variants.Unit.VarIsNull(right.FData)) {
								switch (node.FOperator) {
									case TCANOperator.coEQ: {
										op = TCANOperator.coISBLANK;
										break;
									}
									case TCANOperator.coNE: {
										op = TCANOperator.coNOTBLANK;
										break;
									}
									default: {
										Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprBadNullTest"), null);
										break;
									}
								}
								
								result = AllocateNode(NODEClass.nodeUNARY, op, 1);
								PatchWord(result, 0, WriteExpression(left, node.FOperator));
							} else {
								TFieldType constType = right.FDataType;
								// Non-empty string constants may need a compare node carrying case
								// and prefix options; an empty string goes on to the plain binary
								// form.
								if (constType == TFieldType.ftString || constType == TFieldType.ftFixedChar || constType == TFieldType.ftWideString || constType == TFieldType.ftGuid) {
									text = Variants.Unit.VarToStr(right.FData);
									length = text?.Length ?? 0;
									if (length != 0) {
										caseInsensitive = 0;
										partialLength = 0;
										if ((Options & TFilterOptions.foCaseInsensitive) != 0) caseInsensitive = 1;
										// A trailing '*' marks a prefix match unless
										// foNoPartialCompare is set. The star is removed and the
										// remaining length in bytes is stored; "ab*" gives text
										// "ab" and partial length 2. A single "*" is left as it is.
										if (node.FPartial) partialLength = Elrevia.Delphi.System.Unit.BytesOf(text).Length; else if ((Options & TFilterOptions.foNoPartialCompare) == 0 && length > 1 && text[length - 1] == '*') {
											Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref text, length, 1);
											partialLength = Elrevia.Delphi.System.Unit.BytesOf(text).Length;
										}
										
										// Only when a case flag or partial length applies is the
										// four-word compare node used: case flag, partial length,
										// left operand, and the string with any trailing star
										// already removed.
										if (caseInsensitive != 0 || partialLength != 0) {
											result = AllocateNode(NODEClass.nodeCOMPARE, op, 4);
											PatchWord(result, 0, caseInsensitive);
											PatchWord(result, 1, partialLength);
											PatchWord(result, 2, WriteExpression(left, node.FOperator));
											PatchWord(result, 3, WriteString(text));
										}
										
									}
								}
							}
							
							// Otherwise a one-word node for a blank test or a two-word binary node
							// is written; operands are written after the parent is allocated, then
							// patched into it.
							if (result == 0) if (op == TCANOperator.coISBLANK || op == TCANOperator.coNOTBLANK) {
								result = AllocateNode(NODEClass.nodeUNARY, op, 1);
								leftNode = WriteExpression(left, node.FOperator);
								PatchWord(result, 0, leftNode);
							} else {
								result = AllocateNode(NODEClass.nodeBINARY, op, 2);
								leftNode = WriteExpression(left, node.FOperator);
								rightNode = WriteExpression(right, node.FOperator);
								PatchWord(result, 0, leftNode);
								PatchWord(result, 1, rightNode);
							}
							
							break;
						}
					}
					
					break;
				}
				case TExprNodeKind.enFunc: {
					// A function node holds the data-area offset of its null-terminated name and
					// the offset of an argument chain built like the IN list, or 0 when FArgs is
					// null.
					result = AllocateNode(NODEClass.nodeFUNC, TCANOperator.coFUNC2, 2);
					text = Variants.Unit.VarToStr(node.FData);
					byte[] name = Elrevia.Delphi.System.Unit.BytesOf(text + "\0");
					PatchWord(result, 0, AppendData(name, name.Length));
					if (node.FArgs != null) {
						listNode = AllocateNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
						PatchWord(result, 1, listNode);
						lastListNode = listNode;
						count = node.FArgs.Count;
						for (index = 0; index < count; index++) {
							leftNode = WriteExpression(node.FArgs.get_Items(index) as TExprNode, node.FOperator);
							if (index == 0) {
								PatchWord(lastListNode, 0, leftNode);
								PatchWord(lastListNode, 1, 0);
							} else {
								listNode = AllocateNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
								PatchWord(listNode, 0, leftNode);
								PatchWord(listNode, 1, 0);
								PatchWord(lastListNode, 1, listNode);
								lastListNode = listNode;
							}
						}
						
					} else PatchWord(result, 1, 0);
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Writes a field node holding FieldNo and the data offset of the name, null-terminated and
		/// passed through Translate. With poFieldNameGiven the field's own FieldName is stored
		/// instead of the name in the expression.
		/// </summary>
		private int WriteFieldNode(TField field, TExprNode node) {
			int result;
			string name = default;
			if ((ParseOptions & TParserOptions.poFieldNameGiven) != 0) lv.Translate(field.FieldName, ref name, true); else lv.Translate(Variants.Unit.VarToStr(node.FData), ref name, true);
			name += "\0";
			result = AllocateNode(NODEClass.nodeFIELD, TCANOperator.coFIELD2, 2);
			PatchWord(result, 0, field.FieldNo);
			byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(name);
			PatchWord(result, 1, AppendData(bytes, bytes.Length));
			return result;
		}
		
		/// <summary>
		/// Inserts a node at the end of the node area, which shifts the whole data area up; data
		/// offsets are relative to that area, so they stay valid. A node is an 8-byte header, class
		/// and operator as 4-byte integers, plus one 16-bit word per argument left for PatchWord;
		/// with 3 arguments it takes 14 bytes.
		/// </summary>
		private int AllocateNode(NODEClass nodeClass, TCANOperator op, int argumentCount) {
			int size = 8 + (argumentCount << 1);
			int result;
			int offset = InsertSpace(10 + NodeOffset, size);
			WriteBytes(ref offset, System.BitConverter.GetBytes((int)nodeClass));
			WriteBytes(ref offset, System.BitConverter.GetBytes((int)op));
			result = NodeOffset;
			NodeOffset = NodeOffset + size;
			return result;
		}
		
		/// <summary>
		/// Writes the low 16 bits of value into argument argumentIndex of the node at node.
		/// Example: node 14, argument 1 lands at byte 10 + 14 + 8 + 2 = 34.
		/// </summary>
		private void PatchWord(int node, int argumentIndex, int value) {
			int offset = 10 + node + 8 + (argumentIndex << 1);
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)value));
		}
		
		/// <summary>
		/// Picks the encoder from the constant's FDataType, which for NewCompareNode constants is
		/// the field's type. Unsupported types are reported with SExprBadConst and give 0.
		/// </summary>
		private int WriteConstant(TExprNode node) {
			int result = 0;
			switch (node.FDataType) {
				case TFieldType.ftSmallint:
				case TFieldType.ftInteger:
				case TFieldType.ftWord:
				case TFieldType.ftAutoInc: {
					result = WriteIntegerValue(node.FDataType, node.FData);
					break;
				}
				case TFieldType.ftFloat:
				case TFieldType.ftCurrency: {
					result = WriteFloat(node.FData);
					break;
				}
				case TFieldType.ftString:
				case TFieldType.ftFixedChar:
				case TFieldType.ftWideString:
				case TFieldType.ftGuid: {
					result = WriteString(Variants.Unit.VarToStr(node.FData));
					break;
				}
				case TFieldType.ftDate: {
					result = WriteDate(node.FData);
					break;
				}
				case TFieldType.ftTime: {
					result = WriteTime(node.FData);
					break;
				}
				case TFieldType.ftDateTime: {
					result = WriteDateTime(node.FData);
					break;
				}
				case TFieldType.ftTimeStamp: {
					result = WriteTimeStamp(node.FData);
					break;
				}
				case TFieldType.ftBoolean: {
					result = WriteBoolean(node.FData);
					break;
				}
				case TFieldType.ftBCD: {
					result = WriteBcd(node.FData, node.FDataSize);
					break;
				}
				case TFieldType.ftFMTBcd: {
					result = WriteFmtBcd(node.FData, node.FDataSize);
					break;
				}
				case TFieldType.ftLargeint: {
					result = WriteLargeInt(this, node.FDataType, node.FData);
					break;
				}
				default: {
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprBadConst"), new object[1] {node.FData}, null);
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// With poFieldNameGiven every name resolves to the field named by FieldName. With
		/// poUseOrigNames the field whose Origin yields an OriginalFieldName equal to name,
		/// compared case-sensitively, is returned at once, skipping the checks below. Otherwise, or
		/// with no match, FieldByName looks up name.
		/// </summary>
		private TField ResolveFieldByName(string name) {
			TFieldInfo fieldInfo = default;
			TField result = null;
			if ((ParseOptions & TParserOptions.poFieldNameGiven) != 0) result = lv.FieldByName(FieldName); else if ((ParseOptions & TParserOptions.poUseOrigNames) != 0) {
				int count = lv.FieldCount;
				for (int index = 0; index < count; index++) {
					TField field = lv.Fields[index];
					if (Unit.GetFieldInfo(field.Origin, ref fieldInfo) && SysUtils.Unit.AnsiCompareStr(name, fieldInfo.OriginalFieldName) == 0) {
						return field;
					}
				}
				
			}
			
			if (result == null) result = lv.FieldByName(name);
			// Aggregate expressions may not use calculated fields.
			if (result != null && result.FieldKind == TFieldKind.fkCalculated && (ParseOptions & TParserOptions.poAggregate) != 0) {
				Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoAggOnCalcs"), new object[1] {result.FieldName}, null);
			}
			
			// FieldNo counts from 1, so field 1 sets bit 0.
			if ((ParseOptions & TParserOptions.poFieldDepend) != 0 && result != null && DependentFields != null) DependentFields.set_Bits(result.FieldNo - 1, true);
			return result;
		}
		
		/// <summary>
		/// Keeps its own copy of the first 38 entries of FieldMap, so the map passed in must have
		/// at least 38, and later changes to it have no effect here.
		/// </summary>
		public TFilterExpr(TDataSet DataSet, TFilterOptions Options, TParserOptions ParseOptions, [In] string FieldName, TBits DepFields, byte[] FieldMap) {
			FieldMap = (byte[])FieldMap.Clone();
			this.FieldMap = new byte[38];
			System.Array.Copy(FieldMap, this.FieldMap, 38);
			lv = DataSet;
			this.Options = Options;
			this.FieldName = FieldName;
			this.ParseOptions = ParseOptions;
			DependentFields = DepFields;
		}
		
		/// <summary>
		/// Empties the buffer and frees every node in the FirstNode chain, along with a function
		/// node's argument list; Disposed_ makes later calls do nothing.
		/// </summary>
		public virtual void Dispose() {
			if (!Disposed_) {
				TExprNode node;
				Buffer = new byte[0];
				while (FirstNode != null) {
					node = FirstNode;
					FirstNode = node.FNext;
					if (node.FKind == TExprNodeKind.enFunc && node.FArgs != null) node.FArgs.Free();
					node.Free();
				}
				
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Builds Field Operator Value as an operator node; the constant takes the field's data
		/// type and size, so WriteConstant encodes the value in the field's own format, with the
		/// size as BCD scale.
		/// </summary>
		public TExprNode NewCompareNode(TField Field, TCANOperator Operator, [In] [Variant] object Value) {
			TExprNode constNode = NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Value, null, null);
			constNode.FDataType = Field.DataType;
			constNode.FDataSize = Field.Size;
			return NewNode(TExprNodeKind.enOperator, Operator, Variants.Unit.Unassigned(), NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, VariantHelper.op_Implicit(Field.FieldName), null, null), constNode);
		}
		
		/// <summary>
		/// Creates a node and pushes it onto the FirstNode chain, so Dispose frees it even if it
		/// never ends up in a written tree. Field nodes are resolved at once and take the field's
		/// type and size; an unknown name is reported with SFieldNotFound.
		/// </summary>
		public TExprNode NewNode(TExprNodeKind Kind, TCANOperator Operator, [In] [Variant] object Data, TExprNode Left, TExprNode Right) {
			TExprNode node = new TExprNode();
			node.FNext = FirstNode;
			node.FKind = Kind;
			node.FPartial = false;
			node.FOperator = Operator;
			node.FData = Data;
			node.FLeft = Left;
			node.FRight = Right;
			FirstNode = node;
			if (Kind == TExprNodeKind.enField) {
				TField field = ResolveFieldByName(Variants.Unit.VarToStr(Data));
				if (field == null) {
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[1] {Data}, null);
				}
				
				node.FDataType = field.DataType;
				node.FDataSize = field.Size;
			}
			
			return node;
		}
		
		/// <summary>
		/// Resets the buffer to the 10-byte header, writes the tree under Root after it, and fills
		/// the header last because it holds final sizes: five 16-bit words, the constant 2,
		/// BufferLength, the constant 65535, the node area start 10 and the data area start
		/// NodeOffset + 10. The array returned is BufferLength bytes long.
		/// </summary>
		public byte[] GetFilterData(TExprNode Root) {
			BufferLength = 10;
			int offset;
			byte[] resized = new byte[BufferLength];
			if (Buffer != null) {
				int count = Buffer.Length;
				if (count > BufferLength) count = BufferLength;
				if (count > 0) System.Array.Copy(Buffer, resized, count);
			}
			
			Buffer = resized;
			WriteExpression(Root, TCANOperator.coNOTDEFINED);
			offset = 0;
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)2));
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)BufferLength));
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)65535));
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)10));
			WriteBytes(ref offset, System.BitConverter.GetBytes((ushort)(NodeOffset + 10)));
			return Buffer;
		}
		
		/// <summary>
		/// Property for setting the DataSet. 
		/// </summary>
		/// <remarks>
		/// Once set, it is used to look up field names. 
		/// </remarks>
		[System.ComponentModel.BrowsableAttribute(false)]
		public TDataSet DataSet {
			// ResolveFieldByName, WriteString and WriteFieldNode all use the dataset set here.
			set {
				lv = value;
			}
		}
		
		/// <summary>
		/// These members delegate to TObjectHelper; the static ones take a FilterExprFactory and
		/// cast it to ClassReference as Self.
		/// </summary>
		public void Free() {
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(TClass))]
		public ClassReference ClassType() {
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(FilterExprFactory Self) {
			return TObjectHelper.ClassName((ClassReference)Self);
		}
		
		public static bool ClassNameIs(FilterExprFactory Self, [In] string Name) {
			return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
		}
		
		[return: TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(FilterExprFactory Self) {
			return TObjectHelper.ClassParent((ClassReference)Self);
		}
		
		public static System.Type ClassInfo(FilterExprFactory Self) {
			return TObjectHelper.ClassInfo((ClassReference)Self);
		}
		
		public static bool InheritsFrom(FilterExprFactory Self, ClassReference AClass) {
			return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
		}
		
		public static System.Reflection.MemberInfo MethodAddress(FilterExprFactory Self, [In] string AName) {
			return TObjectHelper.MethodAddress((ClassReference)Self, AName);
		}
		
		public static string MethodName(FilterExprFactory Self, System.Reflection.MemberInfo ACode) {
			return TObjectHelper.MethodName((ClassReference)Self, ACode);
		}
		
		public object FieldAddress([In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Stores the value as an 8-byte integer tagged with dataType; being static, it reaches the
		/// instance through expr.
		/// </summary>
		private static int WriteLargeInt([In] TFilterExpr expr, TFieldType dataType, [In] [Variant] object value) {
			long number = VariantHelper.op_Implicit(value);
			return expr.WriteTypedBytes(dataType, System.BitConverter.GetBytes(number), 8);
		}
	}
}
