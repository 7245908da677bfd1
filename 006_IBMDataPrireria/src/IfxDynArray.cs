/*
 * Holds a three-level multivalued string and lets callers read, count, insert, replace and delete
 * its elements by 1-based position. Fields are split by a field mark, values by a value mark, and
 * sub-values by a sub-value mark. The data lives in two forms kept in step by flags: the encoded
 * byte array m_Value and the parsed list m_DynArray of fields, values and byte[] sub-values.
 * Constructors fill only the byte form; CheckArrayState parses it on first positional access,
 * edits clear m_IsByteArrayActive, and ToByteArray serializes again on demand. Text is encoded
 * with the connection's encoding when one is given, otherwise Encoding.Default, and ToDataSet and
 * the DataTable methods lay the structure out as tables, caching the DataSet until an edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;


namespace IBM.Data.Prireria
{
	/// <summary>
	/// This class provides methods that handle Multivalued,
	/// Multidimensional string data in a manner similar to
	/// MultiValue lite.
	/// </summary>
    public sealed class IfxDynArray
	{
		#region Constructors

		/// <summary>
		/// Starts from an empty value; when a connection is given, it supplies the encoding and the
		/// mark bytes that all later parsing and serializing use.
		/// </summary>
		public IfxDynArray(IfxConnection aSession)
		{
			this.InitDefaultValues(aSession, System.String.Empty);
		}

		/// <summary>
		/// Takes bytes that are already encoded. On a new instance m_Value is null, so nAppendPos
		/// stays 0 and pData is copied into a fresh array of the same length; later changes to
		/// pData therefore do not reach this instance. The parsed form is built only when a
		/// positional method first needs it.
		/// </summary>
		public IfxDynArray(IfxConnection aSession, byte[] pData)
		{
			// The connection is reached through _dbcWrapper._mUciConnectionWrapper.Connection and
			// decides the mark bytes and the decoding used from then on.
			if (aSession != null)
				m_UciConnectionWrapper = aSession._dbcWrapper._mUciConnectionWrapper.Connection;

			int nCurrLen = pData.Length;
			int nAppendPos = 0;
			byte[] newByteArray = null;

			if (m_Value == null)
				newByteArray = new byte[nCurrLen + nAppendPos];
			else
			{
				nAppendPos = m_Value.Length;
				newByteArray = new byte[nCurrLen + nAppendPos];
			}

			System.Array.Copy(pData, 0, newByteArray, nAppendPos, nCurrLen);
			m_Value = newByteArray;

			// Only the byte form is valid now; CheckArrayState parses it the first time it is
			// needed.
			m_IsArrayActive = false;
			m_IsByteArrayActive = true;
		}

		/// <summary>
		/// Encodes pString with the session's encoding, or with Encoding.Default when there is no
		/// session; a null pString ends in an IfxException from the encoding helper.
		/// </summary>
		public IfxDynArray(IfxConnection aSession, System.String pString)
		{
			this.InitDefaultValues(aSession, pString);
		}

		/// <summary>
		/// Rebuilds a value from a DataSet laid out like ToDataSet's output, gathering it into one
		/// delimited string that is then encoded. Only the first row of the first table is read,
		/// every row of the second and third tables is read, and later tables are skipped. Every
		/// item is followed by its mark, the last one included. A first-table row (A, B) plus
		/// second-table rows (x) and (y) therefore becomes A FM B FM x VM y VM, and parsing it
		/// leaves an empty trailing value.
		/// </summary>
		public IfxDynArray(IfxConnection aSession, System.Data.DataSet pds)
		{
			StringBuilder dynamicArrayString = new StringBuilder();

			// With a null DataSet nothing is set. m_Value stays null, and the first positional
			// call parses that as an empty structure.
			if (pds == null)
				return;

			int dataTableCounter = 0;
			System.Data.DataRowCollection drc;
			System.Data.DataRow dr;
			Object columnData;

			foreach (System.Data.DataTable dt in pds.Tables)
			{
				if (dataTableCounter == 0)
				{
					//
					// retrieve FIELD_MARKS
					//
					drc = dt.Rows;
					// drc[0] needs the first table to have at least one row; an empty first table
					// throws here.
					dr = drc[0];
					foreach (Object o in dr.ItemArray)
					{
						columnData = o;
						dynamicArrayString.Append(columnData);
						// FieldMarkAsString turns m_FieldMark into text through Encoding.Default.
						// The marks split the data only if encoding that text again yields the
						// byte that ConstructDynArray searches for.
						dynamicArrayString.Append(this.FieldMarkAsString);
					}
				}
				else if (dataTableCounter == 1)
				{
					//
					// retrieve VALUE_MARKS
					//
					drc = dt.Rows;
					foreach (Object o0 in drc)
					{
						dr = (System.Data.DataRow)o0;
						foreach (Object o in dr.ItemArray)
						{
							columnData = o;
							dynamicArrayString.Append(columnData);
							dynamicArrayString.Append(this.ValueMarkAsString);
						}
					}
				}
				else if (dataTableCounter == 2)
				{
					//
					// retrieve SUB_VALUE_MARKS
					//
					drc = dt.Rows;
					foreach (Object o1 in drc)
					{
						dr = (System.Data.DataRow)o1;
						foreach (Object o in dr.ItemArray)
						{
							columnData = o;
							dynamicArrayString.Append(columnData);
							dynamicArrayString.Append(this.SubValueMarkAsString);
						}
					}
				}
				else
				{
					//
					// More than 3 Data Tables have been passed in.
					//
				}

				dataTableCounter++;
			}

			// The assembled text is encoded with the session's encoding, while the mark text above
			// came from Encoding.Default.
			this.InitDefaultValues(aSession, dynamicArrayString.ToString());
		}

		/// <summary>
		/// Constructor reconstructs an IfxDynArray from the DataTables
		/// contained within a common DataSet.
		/// </summary>
		/// <param name="pds">DataSet containing the field, value and sub-value tables.</param>
		public IfxDynArray(System.Data.DataSet pds)
		{
			// Builds the string the same way as the session overload, but InitDefaultValues gets
			// no connection. Encoding therefore uses Encoding.Default, and parsing looks for the
			// default mark bytes.
			StringBuilder dynamicArrayString = new StringBuilder();

			if (pds == null)
			{
				return;
			}

			int dataTableCounter = 0;
			DataRowCollection drc;
			DataRow dr;
			object columnData;

			foreach (DataTable dt in pds.Tables)
			{
				if (dataTableCounter == 0)
				{
					// Retrieve FIELD_MARKS as single element
					drc = dt.Rows;
					// Only the first row of the field table is read; an empty first table throws
					// here.
					dr = drc[0];
					foreach (Object o in dr.ItemArray)
					{
						columnData = o;
						dynamicArrayString.Append(columnData);
						dynamicArrayString.Append(this.FieldMarkAsString);
					}
				}
				else if (dataTableCounter == 1)
				{
					// Retrieve VALUE_MARKS as multi element first column
					drc = dt.Rows;
					foreach (Object o0 in drc)
					{
						dr = (System.Data.DataRow)o0;
						foreach (Object o in dr.ItemArray)
						{
							columnData = o;
							dynamicArrayString.Append(columnData);
							dynamicArrayString.Append(this.ValueMarkAsString);
						}
					}
				}
				else if (dataTableCounter == 2)
				{
					// Retrieve SUB_VALUE_MARKS as multi dimensional in the first two columns
					drc = dt.Rows;
					foreach (Object o1 in drc)
					{
						dr = (System.Data.DataRow)o1;
						foreach (Object o in dr.ItemArray)
						{
							columnData = o;
							dynamicArrayString.Append(columnData);
							dynamicArrayString.Append(this.SubValueMarkAsString);
						}
					}
				}
				else
				{
					// More than 3 Data Tables have been passed in.
				}

				dataTableCounter++;
			}

			this.InitDefaultValues(null, dynamicArrayString.ToString());
		}

		/// <summary>
		/// An empty instance of zero bytes, which parses to zero fields.
		/// </summary>
		public IfxDynArray()
		{
			this.InitDefaultValues(null, System.String.Empty);
		}

		/// <summary>
		/// Copies pData with no connection, so decoding uses Encoding.Default and parsing looks for
		/// the default mark bytes. Extract builds its results through this constructor, so those
		/// results never carry the connection of their source.
		/// </summary>
		public IfxDynArray(byte[] pData)
		{
			m_UciConnectionWrapper = null;

			int nCurrLen = pData.Length;
			int nAppendPos = 0;
			byte[] newByteArray = null;

			if (m_Value == null)
				newByteArray = new byte[nCurrLen + nAppendPos];
			else
			{
				nAppendPos = m_Value.Length;
				newByteArray = new byte[nCurrLen + nAppendPos];
			}

			System.Array.Copy(pData, 0, newByteArray, nAppendPos, nCurrLen);
			m_Value = newByteArray;

			m_IsArrayActive = false;
			m_IsByteArrayActive = true;
		}

		/// <summary>
		/// Used by the implicit string conversion; with no connection, Encoding.Default applies.
		/// </summary>
		public IfxDynArray(System.String pString)
		{
			this.InitDefaultValues(null, pString);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The number of field marks in the whole value, that is fields minus one; 0 when the value
		/// is empty.
		/// </summary>
		public int GetCount()
		{
			int countVal = this.GetCount(0, 0, 0);
			return countVal;
		}

		/// <summary>
		/// The number of value marks in field aField, that is values minus one; 0 for a field
		/// outside the value.
		/// </summary>
		public int GetCount(int aField)
		{
			int countVal = this.GetCount(aField, 0, 0);
			return countVal;
		}

		/// <summary>
		/// The number of sub-value marks in value aValue of field aField; a value position outside
		/// the field counts as 0.
		/// </summary>
		public int GetCount(int aField, int aValue)
		{
			int countVal = this.GetCount(aField, aValue, 0);
			return countVal;
		}

		/// <summary>
		/// Returns the count of delimiters for the associated dimension in the IfxDynArray.
		/// </summary>
		/// <param name="aField">Field Dimension</param>
		/// <param name="aValue">Value Dimension</param>
		/// <param name="aSubValue">Sub-Value Dimension</param>
		/// <returns>Number of Field, Value or Sub-Value marks at that dimension</returns>
		public int GetCount(int aField, int aValue, int aSubValue)
		{
			// An except_val of 0 makes value and sub-value positions outside the structure count
			// as zero marks.
			int countVal = this.CountMarks(aField, aValue, aSubValue,0);

			return countVal;
		}

		/// <summary>
		/// Counts elements rather than marks: the mark count plus one. For a FM b FM c, CountMarks
		/// gives 2, so the result is 3. An empty value returns 0 through the early return. A value
		/// or sub-value position outside the structure gives -1 + 1 = 0. A field number past the
		/// last one makes CountMarks return 0, so the result is 1.
		/// </summary>
		public int GetDcount(int aField, int aValue, int aSubValue)
		{
			byte[] bData = this.ToByteArray();
			if (bData.Length == 0)
				return 0;

			int countVal = this.CountMarks(aField, aValue, aSubValue, -1) + 1;

			return countVal;
		}

		public int GetDcount(int aField, int aValue)
		{
			int countVal = this.GetDcount(aField, aValue, 0);
			return countVal;
		}

		public int GetDcount(int aField)
		{
			int countVal = this.GetDcount(aField, 0, 0);
			return countVal;
		}

		public int GetDcount()
		{
			int countVal = this.GetDcount(0, 0, 0);
			return countVal;
		}

		/// <summary>
		/// Deletes an element in the IfxDynArray.
		/// </summary>
		/// <param name="aField">Field Dimension</param>
		/// <param name="aValue">Value Dimension</param>
		/// <param name="aSubValue">Sub-Value Dimension</param>
		/// <returns>Void</returns>
		public void Delete(int aField, int aValue, int aSubValue)
		{
			// Parses if needed but leaves the byte flag alone. Each branch that really removes
			// something clears m_IsByteArrayActive itself, so a call that returns early keeps the
			// cached bytes valid.
			this.CheckArrayState(false);
			// Every call, even one that removes nothing, drops the cached DataSet.
			m_IsDataSetCreated = false;
			// Field 0 and fields past the end are ignored. Positions are 1-based, hence the - 1 in
			// the indexes below.
			if (aField <= 0 || aField > m_DynArray.Count)
				return;

			// A zero value position removes the whole field with all its values; for example,
			// Delete(2) on a FM b FM c leaves a FM c.
			if (aValue == 0)
			{
				m_DynArray.RemoveAt(aField - 1);
				m_IsByteArrayActive = false;
				return;
			}

			ArrayList value = (ArrayList)m_DynArray[aField - 1];
			if (aValue < 0 || aValue > value.Count)
				return;

			// A zero sub-value position removes the whole value with all its sub-values.
			if (aSubValue == 0)
			{
				value.RemoveAt(aValue - 1);
				m_IsByteArrayActive = false;
				return;
			}

			ArrayList subValue = (ArrayList)value[aValue-1];
			if (aSubValue < 0 || aSubValue > subValue.Count)
				return;

			m_IsByteArrayActive = false;
			subValue.RemoveAt(aSubValue-1);
		}

		public void Delete(int aField, int aValue)
		{
			this.Delete(aField, aValue, 0);
		}

		public void Delete(int aField)
		{
			this.Delete(aField, 0, 0);
		}

		/// <summary>
		/// Returns the element at the position as a new IfxDynArray built from bytes, with the
		/// marks below that level kept inside it. Values and sub-values past the end give an empty
		/// result rather than an error. Position (0,0,0) gives an empty result, while any other
		/// field 0 reads field 1, and a zero value with a nonzero sub-value reads value 1. The
		/// result has no connection, so it decodes with Encoding.Default.
		/// </summary>
		public IfxDynArray Extract(int aField, int aValue, int aSubValue)
		{
			ArrayList fieldArray;
			ArrayList valueArray;
			ArrayList extractReturnArray = new ArrayList();

			// Returns this instance itself, not a copy, so changes made to the result change this
			// value too.
			if (aField == -1)
			{
				return this;
			}

			this.CheckArrayState(false);
			// A field below -1 or past the end gives an empty result.
			if (aField > m_DynArray.Count || aField < -1)
			{
				IfxDynArray returnVal0 = new IfxDynArray(System.String.Empty);
				return returnVal0;
			}

			// Extract (0,0,0) returns an empty array, otherwise field 0 is treated as field 1
			if (aField == 0)
			{
				if (aValue == 0 && aSubValue == 0)
				{
					IfxDynArray returnValEmpty = new IfxDynArray(System.String.Empty);
					return returnValEmpty;
				}

				aField = 1;
			}

			fieldArray = (ArrayList)m_DynArray[aField - 1];

			// Whole-field case: values are joined by value marks, and each value's sub-values by
			// sub-value marks, with marks only between elements. A field holding values [p, q] and
			// [r] gives p SVM q VM r.
			if (aValue == 0 && aSubValue == 0)
			{
				// Extract n, 0, 0 Case
				//   Iterate through all valuePos and subvaluePos 
				//   in the fieldPos dimension. (n,0,0)
				int numOfValues;
				int numOfSubValues;

				numOfValues = fieldArray.Count;

				for (int valueIterator = 0; valueIterator < numOfValues; valueIterator++)
				{
					valueArray = (ArrayList)fieldArray[valueIterator];
					numOfSubValues = valueArray.Count;

					for (int subvalueIterator = 0;
						subvalueIterator < numOfSubValues;
						subvalueIterator++)
					{
						byte[] subvalueString = (byte[])valueArray[subvalueIterator];
						extractReturnArray.AddRange(subvalueString);

						if (subvalueIterator != (numOfSubValues - 1))
						{
							// Mark bytes come from the connection when there is one, otherwise
							// from the fixed defaults that ConstructDynArray also splits on; the
							// FieldMark-style properties of this class are not consulted.
							if (m_UciConnectionWrapper != null)
								extractReturnArray.Add(m_UciConnectionWrapper.SubValueMark);
							else
								extractReturnArray.Add((byte)0xFC);
						}
					}

					if (valueIterator != (numOfValues - 1))
					{
						if (m_UciConnectionWrapper != null)
							extractReturnArray.Add(m_UciConnectionWrapper.ValueMark);
						else
							extractReturnArray.Add((byte)0xFD);
					}
				}

				// The ArrayList holds boxed bytes, so they are copied out into a byte[] before the
				// result is built.
				byte[] returnArray = new byte[extractReturnArray.Count];
				extractReturnArray.CopyTo(returnArray);

				IfxDynArray returnVal1 = new IfxDynArray(returnArray);
				return returnVal1;
			}
			else
			{
				// Extract n,m,0, or Extract n,m,p Case
				//  If aValue == 0 Set it to 1, Extract n,1,p
				if (aValue == 0) aValue = 1;

				// A value position past the end of the field gives an empty result.
				if (aValue > fieldArray.Count || aValue < 0)
				{
					IfxDynArray returnVal2 = new IfxDynArray(System.String.Empty);
					return returnVal2;
				}
				else
				{
					// Extract (m,0) Case
					//	 Iterate through subvalueValue SubValueMarks
					//	 and extract all in value dimension (n,m,0)

					valueArray = (ArrayList)fieldArray[aValue - 1];

					// Whole-value case: the value's sub-values are joined by sub-value marks, so
					// [p, q] gives p SVM q.
					if (aSubValue == 0)
					{
						int numOfSubValues;

						numOfSubValues = valueArray.Count;
						for (int subvalueIterator = 0;
							subvalueIterator < numOfSubValues;
							subvalueIterator++)
						{
							byte[] subvalueString = (byte[])valueArray[subvalueIterator];
							extractReturnArray.AddRange(subvalueString);

							if (subvalueIterator != (numOfSubValues - 1))
							{
								if (m_UciConnectionWrapper != null)
									extractReturnArray.Add(m_UciConnectionWrapper.SubValueMark);
								else
									extractReturnArray.Add((byte)0xFC);
							}
						}

						byte[] returnArray = new byte[extractReturnArray.Count];
						extractReturnArray.CopyTo(returnArray);

						IfxDynArray returnVal3 = new IfxDynArray(returnArray);
						return returnVal3;

					}
					else // (n,m,p) != (n,m,0)
					{
						// Extract (m,p) Case
						if (aSubValue > valueArray.Count || aSubValue < 0)
						{
							IfxDynArray returnVal4 = new IfxDynArray(System.String.Empty);
							return returnVal4;
						}
						else
						{
							// The stored byte[] is handed to the byte constructor, which copies
							// it, so the result does not share storage with this array.
							byte[] subvalueString = (byte[])valueArray[aSubValue - 1];
							IfxDynArray returnVal5 = new IfxDynArray(subvalueString);
							return returnVal5;
						}
					}
				}
			}

			
		}

		public IfxDynArray Extract(int aField, int aValue)
		{
			return Extract(aField, aValue, 0);
		}

		public IfxDynArray Extract(int aField)
		{
			return Extract(aField, 0, 0);
		}

		/// <summary>
		/// Adds insertString as a new element at the position, moving later elements along, and
		/// grows the structure with empty elements when the position lies past the end. An empty
		/// string is ignored. Negative positions append: a negative field adds a new last field,
		/// and a negative value appends to the field. A negative sub-value appends to the value, or
		/// fills its one blank sub-value. Mark bytes inside the text are turned into real
		/// delimiters afterwards.
		/// </summary>
		public void Insert(int aField, int aValue, int aSubValue, System.String insertString)
		{
			if (insertString.Length == 0)
				return;

			// Parses if needed and marks the byte form and the DataSet stale, because every branch
			// below changes the structure.
			this.CheckArrayState(true);

			// A negative field appends a new last field that holds one value with one sub-value.
			if (aField < 0)
			{
				ArrayList subValue = new ArrayList();
				ArrayList value = new ArrayList();
				m_DynArray.Add(subValue);
				subValue.Add(value);
				value.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));

				// Mark bytes inside the text, as when inserting x VM y, become real values only
				// after RegenerateDynArray serializes the structure and parses it again.
				if (this.HasMarkCharacters(
						this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString)))
				{
					this.RegenerateDynArray();
				}

				return;
			}

			// Field 0 inserts a new field before the first one instead of reading field 1.
			if (aField == 0)
			{
				ArrayList sv = new ArrayList();
				ArrayList v = new ArrayList();
				m_DynArray.Insert(0, sv);
				sv.Insert(0, v);
				byte[] colData = this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString);
				v.Add(colData);

				if (this.HasMarkCharacters(
					this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString)))
				{
					this.RegenerateDynArray();
				}

				return;
			}

			// Pads with empty fields until field aField - 1 exists. On a one-field array,
			// Insert(4, "X") adds fields 2 and 3, and the field-level branch below then inserts X
			// as field 4.
			if (aField > m_DynArray.Count)
			{
				int buildSize = m_DynArray.Count;
				for (int bsIter = buildSize; bsIter < (aField-1); bsIter++)
				{
					ArrayList bsSubValue = new ArrayList();
					ArrayList bsValue = new ArrayList();
					m_DynArray.Add(bsSubValue);
					bsSubValue.Add(bsValue);
					bsValue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
				}

				// When a value or sub-value position is given, one more field is added with no
				// values at all, for the code below to fill. On a one-field array, Insert(3, 2,
				// "X") adds empty field 2 and this bare field 3. It then pads field 3 with an
				// empty value 1 and inserts X as value 2, so field 3 serializes as '' VM X.
				if (aValue != 0 || aSubValue != 0)
				{
					// Build additional marks in the field dimensions
					ArrayList bsfValue = new ArrayList();
					m_DynArray.Add(bsfValue);
				}
			}

			// Field-level insert: a new field goes in at index aField - 1, moving the field that
			// was there, and all after it, one place later.
			if (aValue == 0 && aSubValue == 0)
			{
				ArrayList nvalue = new ArrayList();
				ArrayList nsubValue = new ArrayList();
				m_DynArray.Insert(aField-1, nvalue);
				nvalue.Insert(0, nsubValue);
				nsubValue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));

				if (this.HasMarkCharacters(
					this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString)))
				{
					this.RegenerateDynArray();
				}

				return;
			}

			// A zero value position with a sub-value given means value 1.
			if (aValue == 0)
				aValue = 1;

			// Fill up Values missing
			ArrayList value0 = (ArrayList)m_DynArray[aField - 1];

			// A negative value position appends after the last value of the field.
			if (aValue < 0)
			{
				aValue = value0.Count+1;
			}

			// Pads with values, each holding one empty sub-value, until value aValue - 1 exists.
			// When a sub-value position is given, one more value list with no sub-values is added
			// for the sub-value code to fill.
			if (aValue > value0.Count)
			{
				int buildSize = value0.Count;
				for (int bsIter = buildSize; bsIter < (aValue-1); bsIter++)
				{
					ArrayList bsvalue = new ArrayList();
					value0.Add(bsvalue);
					bsvalue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
				}

				if (aSubValue != 0)
				{
					// Build additional marks in the value dimensions
					ArrayList bsfValue = new ArrayList();
					value0.Add(bsfValue);
				}
			}

			// Value-level insert: a new value holding the text as its only sub-value goes in at
			// aValue - 1, moving later values along.
			if (aSubValue == 0)
			{
				ArrayList svalue = new ArrayList();
				value0.Insert(aValue-1,svalue);
				svalue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));

				if (this.HasMarkCharacters(
					this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString)))
				{
					this.RegenerateDynArray();
				}
			}
			else
			{
				// Check / Fill up missing sub-values	
				ArrayList svalue0 = (ArrayList)value0[aValue-1];
				// A negative sub-value position appends to the value. The exception is a value
				// whose only sub-value has the length of an encoded empty string: that one is
				// treated as blank and overwritten, so appending to an empty value leaves no
				// leading empty sub-value.
				if (aSubValue < 0)
				{
					byte[] blank = this.UniCodeStringToByteArray(m_UciConnectionWrapper, System.String.Empty);

					byte[] bval = null;
					if (svalue0.Count > 0)
						bval = (byte[])svalue0[0];

					if (bval != null && svalue0.Count == 1)
					{
						bool isItemSet = blank.Length == bval.Length;
						if (isItemSet)
						{
							svalue0[0] = this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString);
						}
						else
						{
							svalue0.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));
						}
					}
					else
					{
						svalue0.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));
					}

				}
				else
				{
					// Pads with empty sub-values until sub-value aSubValue - 1 exists. For a value
					// holding one empty sub-value, Insert(1, 1, 3, "X") pads it to two and inserts
					// X as the third, giving '' SVM '' SVM X.
					if (aSubValue > svalue0.Count)
					{
						int buildSize = svalue0.Count;
						for (int bsIter = buildSize; bsIter < (aSubValue-1); bsIter++)
						{
							svalue0.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
						}
					}

					byte[] blank = this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty);
					byte[] bval = null;
					if (svalue0.Count > 0)
						bval = (byte[])svalue0[0];

					// Same blank rule: a lone blank sub-value is overwritten in place rather than
					// moved along, so Insert(1, 1, 1, "X") on a value holding one empty sub-value
					// gives X, not X SVM ''.
					if (bval != null && svalue0.Count == 1)
					{
						bool isItemSet = (blank.Length == bval.Length);
						if (isItemSet)
						{
							svalue0[0] = this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString);
						}
						else
						{
							svalue0.Insert(aSubValue-1,this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));
						}
					}
					else
					{
						svalue0.Insert(aSubValue-1,this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString));
					}
				}

				if (this.HasMarkCharacters(
					this.UniCodeStringToByteArray(m_UciConnectionWrapper,insertString)))
				{
					this.RegenerateDynArray();
				}
			}
		}

		public void Insert(int aField, int aValue, System.String aString)
		{
			this.Insert(aField, aValue, 0, aString);
		}

		public void Insert(int aField, System.String aString)
		{
			this.Insert(aField, 0, 0, aString);
		}

		/// <summary>
		/// Returns the length in UTF-16 characters of the element that Extract returns for the
		/// position, so marks inside a field or value count too. A field a VM bc gives four
		/// characters when the encoding maps each byte to one character. Negative fields return 0
		/// without parsing.
		/// </summary>
		public int GetLength(int aField, int aValue, int aSubValue)
		{
			if (aField < 0)
				return 0;

			this.CheckArrayState(false);

			IfxDynArray extractedElement = Extract(aField,aValue,aSubValue);
			return(extractedElement.ToString().Length);
		}

		public int GetLength(int aField, int aValue)
		{
			return this.GetLength(aField, aValue, 0);
		}

		public int GetLength(int aField)
		{
			return this.GetLength(aField, 0, 0);
		}

		/// <summary>
		/// Method used to print the contents of the underlying byte array within
		/// the IfxDynArray to the Console screen.
		/// </summary>
		public void PrintByteArray()
		{
			// Writes m_Value as it stands, one line per byte with its index, without rebuilding
			// it. After an edit, the bytes shown are those from before the edit until ToByteArray
			// or ToString has run.
			int count = 0;
			string tmpString;

			foreach (byte b in m_Value)
			{
				tmpString = System.String.Format("byte[{0}] = {1}", count, b);
				System.Console.WriteLine("byte[{0}] = {1}", count, b);
				count++;
			}
		}

		/// <summary>
		/// Method behaves exactly the same as Extract, except that
		/// extracted data is deleted for every element extracted.
		/// </summary>
		/// <param name="aField">Field Dimension</param>
		/// <param name="aValue">Value Dimension</param>
		/// <param name="aSubValue">Sub-Value Dimension</param>
		/// <returns>New IfxDynArray containing removed data.</returns>
		public IfxDynArray Remove(int aField, int aValue, int aSubValue)
		{
			// Marks the byte form and the DataSet stale before Extract, so Extract reads the
			// parsed structure and Delete then removes the same position. For ordinary positions,
			// Extract copies the element into a new instance first, so the result still holds the
			// data after the deletion.
			this.CheckArrayState(true);

			// Extract the Array Element
			IfxDynArray removedElements = this.Extract(aField, aValue, aSubValue);

			// Delete it from the Parent Array
			this.Delete(aField, aValue, aSubValue);

			// return removed value(s)
			return removedElements;
		}

		public IfxDynArray Remove(int aField, int aValue)
		{
			return this.Remove(aField, aValue, 0);
		}

		public IfxDynArray Remove(int aField)
		{
			return this.Remove(aField, 0, 0);
		}

		/// <summary>
		/// Replace the data at position (aField, aValue, aSubValue) with "replaceString".
		/// </summary>
		/// <param name="aField">Field Dimension</param>
		/// <param name="aValue">Value Dimension</param>
		/// <param name="aSubValue">Sub-Value Dimension</param>
		/// <param name="replaceString">String to replace currently held data.</param>
		public void Replace(int aField, int aValue, int aSubValue, System.String replaceString)
		{
			// Negative positions use Insert's append behaviour, so they add a new element rather
			// than overwrite one.
			if (aField < 0 || aValue < 0 || aSubValue < 0)
			{
				this.Insert(aField, aValue, aSubValue, replaceString);
				return;
			}

			// Field 0 becomes an insert at field 1, which moves the current first field along
			// instead of overwriting it.
			if (aField == 0)
			{
				this.Insert(1, aValue, aSubValue, replaceString);
				return;
			}

			this.CheckArrayState(true);

			ArrayList field;
			ArrayList value;

			// Build up the Array as necessary to match the position to insert.
			if (aField > m_DynArray.Count)
			{
				int buildSize = m_DynArray.Count;
				for (int bsIter = buildSize; bsIter < aField; bsIter++)
				{
					ArrayList bsSubValue = new ArrayList();
					ArrayList bsValue = new ArrayList();
					m_DynArray.Add(bsSubValue);
					bsSubValue.Add(bsValue);
					bsValue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
				}
			}

			// Here "field" list is the main building block.
			field = (ArrayList)m_DynArray[aField - 1];

			// A zero value position replaces the whole field with one that holds only the new
			// text; all its old values and sub-values are dropped.
			if (aValue == 0)
			{
				field = new ArrayList();
				value = new ArrayList();
				m_DynArray[aField-1] = field;
				field.Add(value);
				value.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,replaceString));

				if (this.HasMarkCharacters(
					this.UniCodeStringToByteArray(m_UciConnectionWrapper,replaceString)))
				{
					this.RegenerateDynArray();
				}
				
				return;
			}

			// Multivalued fields, look at "value" at aValue.
			if (aValue > field.Count)
			{
				// Each padded value holds one empty sub-value, so serializing it gives an empty
				// stretch between value marks.
				int buildSize = field.Count;
				for (int bsIter = buildSize; bsIter < aValue; bsIter++)
				{
					ArrayList bsSubValue = new ArrayList();
					field.Add(bsSubValue);
					bsSubValue.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
				}
			}

			value = (ArrayList)field[aValue - 1];

			// Pads sub-values up to aSubValue so the index below is in range; when aSubValue is 0
			// this does nothing.
			if (aSubValue > value.Count)
			{
				int buildSize = value.Count;
				for (int bsIter = buildSize; bsIter < aSubValue; bsIter++)
				{
					value.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,System.String.Empty));
				}
			}


			// A zero sub-value position replaces the whole value with a single sub-value;
			// otherwise only the one sub-value is overwritten.
			if (aSubValue == 0)
			{
				value = new ArrayList();
				field[aValue-1] = value;
				value.Add(this.UniCodeStringToByteArray(m_UciConnectionWrapper,replaceString));
			}
			else
				value[aSubValue-1] = this.UniCodeStringToByteArray(m_UciConnectionWrapper,replaceString);

			// Mark bytes in the new text are turned into structure by parsing again, as in Insert.
			if (this.HasMarkCharacters(
				this.UniCodeStringToByteArray(m_UciConnectionWrapper,replaceString)))
			{
				this.RegenerateDynArray();
			}
		}

		public void Replace(int aField, int aValue, System.String aString)
		{
			this.Replace(aField, aValue, 0, aString);
		}

		public void Replace(int aField, System.String aString)
		{
			this.Replace(aField, 0, 0, aString);
		}
		#endregion

		/// <summary>
		/// Get the value portion of the IfxDynArray string.
		/// </summary>
		public System.String Value
		{
			// Decodes the current byte form, serializing it first if the structure was edited.
			get {	return this.ToString();	}
		}

		/// <summary>
		/// Splits the decoded string on pDelim, which can be a character such as one from
		/// FieldMarkAsString. An empty value gives null, not an empty array.
		/// </summary>
		public String[] ToArrayString(char pDelim)
		{
			String[] returnValues = null;
			String strValue = this.ToString();

			int arrayLength = strValue.Length;

			if (arrayLength > 0)
			{
				returnValues = strValue.Split(pDelim);
			}

			return returnValues;
		}

		/// <summary>
		/// Serializes if needed, then decodes with the connection's encoding or with
		/// Encoding.Default.
		/// </summary>
		public override System.String ToString()
		{
			byte[] stringData = this.ToByteArray();
			string returnString = this.ByteArrayToUniCodeString(stringData);

			return returnString;
		}

		/// <summary>
		/// Parses the current bytes again on every read and returns the internal list itself, not a
		/// copy: fields made of values made of byte[] sub-values. Changes made through it do not
		/// clear m_IsByteArrayActive. ToByteArray and the next read of this property therefore use
		/// the bytes from before those changes.
		/// </summary>
		public System.Collections.ArrayList IfxDynArrayList
		{
			get 
			{
				RegenerateDynArray();
				return m_DynArray;
			}
		}

		/// <summary>
		/// One instance shared by every caller, with no connection and no data; edits made through
		/// Null are seen by every user of it.
		/// </summary>
		public static readonly IfxDynArray Null = new IfxDynArray();

		/// <summary>
		/// Convert a string to an IfxDynArray. This is an implicit method
		/// so the user can implicitly cast from a string to IfxDynArray.
		/// </summary>
		/// <param name="source">System.String being cast into IfxDynArray</param>
		/// <returns>IfxDynArray reconstructed from the inputted String.</returns>
		public static implicit operator IfxDynArray(System.String source)
		{
			return new IfxDynArray(source);
		}


        /// <summary>
        /// Convert a IfxDynArray to a String.  This is an explicit method
		/// so the user would need to use explicit casting
        /// </summary>
        /// <param name="source">IfxDynArray being cast into String</param>
        /// <returns>The string value of the IfxDynArray.</returns>
		public static explicit operator System.String(IfxDynArray source)
		{
			return source.Value;
		}

		/// <summary>
		/// Builds a single DataTable that places the field, value and sub-value
		/// tables of the DataSet representation side by side.
		/// </summary>
		/// <returns>DataTable named "Explode".</returns>
		public System.Data.DataTable ToDataTableExplode()
		{
            // Places the tables of ToDataSet side by side: columns C1 onward cover the first
            // table's columns, then the second's, then the third's. Each table fills rows from the
            // top and starts again from its first row until the tallest table's row count is
            // reached. A field table of 1 row and a value table of 3 rows give three rows, each
            // repeating the same field columns.
            System.Data.DataTable dt = new System.Data.DataTable("Explode");

            // Builds or reuses the cached DataSet. Tables are read by position, and ToDataSet
            // leaves out empty tables, so index 0 is the value table when there is no field table.
            this.ToDataSet();

            if (m_ds == null)
			{
				return dt;
			}

			if (m_ds.Tables.Count == 0)
			{
				return dt;
			}

			int f = 0;
			int v = 0;
			int vv = 0;

			int f_cols = 0;
			int v_cols = 0;
			int vv_cols = 0;

			IList<object[]> fm = new List<object[]>();
			IList<object[]> vm = new List<object[]>();
			IList<object[]> svm = new List<object[]>(); 

			// Each table's rows are copied out as item arrays, along with its column count, which
			// sets where the next table's columns begin.
			if (m_ds.Tables.Count >= 1)
			{
				f = m_ds.Tables[0].Rows.Count;
				f_cols = m_ds.Tables[0].Columns.Count;
				for (int j = 0; j < m_ds.Tables[0].Rows.Count; ++j)
				{
					object[] rw = m_ds.Tables[0].Rows[j].ItemArray;
					fm.Add(rw);
				}
			}

			if (m_ds.Tables.Count >= 2)
			{
				v = m_ds.Tables[1].Rows.Count;
				v_cols = m_ds.Tables[1].Columns.Count;
				for (int j = 0; j < m_ds.Tables[1].Rows.Count; ++j)
				{
					object[] rw = m_ds.Tables[1].Rows[j].ItemArray;
					vm.Add(rw);
				}
			}

			if (m_ds.Tables.Count >= 3)
			{
				vv = m_ds.Tables[2].Rows.Count;
				vv_cols = m_ds.Tables[2].Columns.Count;
				for (int j = 0; j < m_ds.Tables[2].Rows.Count; ++j)
				{
					object[] rw = m_ds.Tables[2].Rows[j].ItemArray;
					svm.Add(rw);
				}
			}

			int max_table_rows = Math.Max(f, v);
			max_table_rows = Math.Max(max_table_rows, vv); 

			int tot_cols = f_cols + v_cols + vv_cols;
			for (int i = 1; i < tot_cols + 1; ++i)
			{
				dt.Columns.Add("C" + i);
			}

			int ii = 0;
			// Adds one result row per row of the first table, going over those rows again until at
			// least max_table_rows rows exist.
			while (ii < max_table_rows 
				&& !(m_ds.Tables.Count < 1))
			{
				foreach (object[] obj1 in fm)
				{
					Object o0 = obj1;
					System.Data.DataRow dr = dt.NewRow();
					object[] obj0 = (object[])o0;
					for (int j = 0; j < obj0.Length; ++j)
					{
						dr[j] = obj0[j];
					}

					dt.Rows.Add(dr);
					ii++;
				}
			}

			ii = 0;
			// Writes the second table's rows into existing rows from column f_cols on, starting
			// again at its first row when it has fewer rows than the tallest table.
			while (ii < max_table_rows 
				&& !(m_ds.Tables.Count < 2))
			{
				foreach (object[] obj2 in vm)
				{
					Object o0 = obj2;
					System.Data.DataRow dr = dt.Rows[ii];
					object[] obj0 = (object[])o0;
					for (int j = 0; j < obj0.Length; ++j)
					{
						dr[f_cols + j] = obj0[j];
					}

					ii++;
				}
			}
			
			ii = 0;
			// The third table's columns begin after those of the first two.
			while (ii < max_table_rows 
				&& !(m_ds.Tables.Count < 3))
			{
				foreach (object[] obj3 in svm)
				{
					Object o0 = obj3;
					System.Data.DataRow dr = dt.Rows[ii];
					object[] obj0 = (object[])o0;
					for (int j = 0; j < obj0.Length; ++j)
					{
                        dr[f_cols + v_cols + j] = obj0[j];
					}

					ii++;
				}
			}

			return dt;
		}

		/// <summary>
		/// Method constructs a DataSet representation of an IfxDynArray.
		/// </summary>
		/// <returns>DataSet that contains up to three data tables,
		/// one for each of the field, value and sub-value dimensions.</returns>
		public System.Data.DataSet ToDataSet()
		{
			// Returns the cached DataSet, the same object each time, until Delete, Insert, Replace
			// or Remove clears m_IsDataSetCreated.
			if (m_IsDataSetCreated == true)
				return m_ds;

			DataSet returnValue = new DataSet();

			int numOfFMSeen = 0;
			int highestValueCountSeen = 0;
			int highestSubValueCountSeen = 0;
			List<int> fmListTrack = new List<int>();
			List<int> vmListTrack = new List<int>();
			List<int> svmListTrack = new List<int>();
			int countOfFMCols = 0;
			int countOfVMCols = 0;
			int countOfSVMCols = 0;
			DataTable dataTableOfFM = new DataTable("Table_FM");
			DataTable dataTableOfVM = new DataTable("Table_VM");
			DataTable dataTableOfSVM = new DataTable("Table_SVM");

			//
			// Determine count of data in each dimension, and number of FM / VM / SVM.
			//
			int dCountAtDim0 = this.GetDcount();
			for (int FMpos = 1;
				FMpos <= dCountAtDim0;
				FMpos++)
			{
				// numOfFMSeen is 1 as soon as any field exists, so the field table has at most one
				// row.
				numOfFMSeen = 1;
				int dCountAtDim1 = this.GetDcount(FMpos);

				// For A FM x VM y FM p SVM q VM r, field 1 has one value and becomes ColumnFM1.
				// Field 2 has two single values and becomes ColumnVM1. Field 3's first value holds
				// p and q, so it becomes ColumnSVM1, even though its second value holds only r.
				if (dCountAtDim1 > 1)
				{
					//
					// Value Multivalued
					// Determine if MultiDimensional.
					//
					for(int VMpos=0;
						VMpos < dCountAtDim1;
						VMpos++)
					{
						// Row counts for the value and sub-value tables come from the most values
						// and sub-values seen in any multivalued field, including fields that end
						// up in the other table.
						if (dCountAtDim1 > highestValueCountSeen)
							highestValueCountSeen = dCountAtDim1;

						int dCountAtDim2 = this.GetDcount(FMpos, (VMpos+1));
						if (dCountAtDim2 > 1)
						{
							//
							// MultiDimensional
							//
							if (dCountAtDim2 > highestSubValueCountSeen)
								highestSubValueCountSeen = dCountAtDim2;

							if (!vmListTrack.Contains(FMpos) 
								&& !svmListTrack.Contains(FMpos)
								&& !fmListTrack.Contains(FMpos))
							{
								countOfSVMCols++;
								String svmColName = "ColumnSVM" + countOfSVMCols;
								dataTableOfSVM.Columns.Add(svmColName);
								dCountAtDim2 = this.GetDcount(FMpos, dCountAtDim1, dCountAtDim2);
								svmListTrack.Add(FMpos);
							}
						}
						else
						{
							//
							// VM Only
							//
							if (!vmListTrack.Contains(FMpos) 
								&& !svmListTrack.Contains(FMpos)
								&& !fmListTrack.Contains(FMpos))
							{
								countOfVMCols++;
								String vmColName = "ColumnVM" + countOfVMCols;
								dataTableOfVM.Columns.Add(vmColName);
								vmListTrack.Add(FMpos);
							}
						}
					}
				}
				else
				{
					//
					// Only FM
					//
					if (!vmListTrack.Contains(FMpos) 
						&& !svmListTrack.Contains(FMpos)
						&& !fmListTrack.Contains(FMpos))
					{
						countOfFMCols++;
						String fmColName = "ColumnFM" + countOfFMCols;
						dataTableOfFM.Columns.Add(fmColName);
						fmListTrack.Add(FMpos);
					}
				}
			}

			//
			// FM structure complete:
			//		Add data to all columns.
			//
			int fmRowCountToBuild;
			int colIter;
			fmRowCountToBuild = numOfFMSeen;
			int fmPos;

			// Each field-type field is stored whole through Extract(field), which keeps any marks
			// inside it; in the example the single row is [A].
			for (int fmRowIt = 0; fmRowIt < fmRowCountToBuild; fmRowIt++)
			{
				DataRow currentRow = dataTableOfFM.NewRow();
				for (colIter = 0; colIter < dataTableOfFM.Columns.Count; colIter++)
				{
					currentRow[colIter] = this.Extract(fmListTrack[colIter]);
				}

				dataTableOfFM.Rows.Add(currentRow);
			}

			//
			// VM structure complete:
			//		Add data to all columns.
			//
			int vmRowCountToBuild;
			vmRowCountToBuild = highestValueCountSeen;
			int vmPos;
			// Row r, column c holds value r + 1 of the field in vmListTrack[c]. Fields with fewer
			// values get the empty result Extract returns past the end. In the example the rows
			// are [x] and [y].
			for (int vmRowIt = 0; vmRowIt < vmRowCountToBuild; vmRowIt++)
			{
				vmPos = 0;
				DataRow currentRow = dataTableOfVM.NewRow();
				for (colIter = 0; colIter < dataTableOfVM.Columns.Count; colIter++)
				{
					fmPos = vmListTrack[colIter];
					int posPos = (vmPos+1);
					int posPos2 = (vmRowIt+1);

					currentRow[colIter] = this.Extract(fmPos, posPos2);
					vmPos++;
				}

				dataTableOfVM.Rows.Add(currentRow);	
			}

			//
			// SVM structure complete:
			//		Add data to all columns.
			//
			for (int svmRowIt = 0; svmRowIt < highestValueCountSeen; svmRowIt++)
			{
				// The sub-value table has highestValueCountSeen times highestSubValueCountSeen
				// rows, value-major: for value r and sub-value s, column c holds sub-value s + 1
				// of value r + 1 of field svmListTrack[c]. In the example this gives four rows: p,
				// q, r and an empty one.
				int svmPos = 0;
				for (int svmSubRowIt = 0; svmSubRowIt < highestSubValueCountSeen; svmSubRowIt++)
				{
					DataRow currentRow = dataTableOfSVM.NewRow();
					int posPos = 0;
					for (colIter = 0; colIter < dataTableOfSVM.Columns.Count; colIter++)
					{
						fmPos = svmListTrack[posPos];
						int posPos0 = (svmRowIt+1);
						int posPos1 = (svmPos+1);
                        currentRow[colIter] = this.Extract(fmPos, posPos0, posPos1);
						posPos++;
					}
				
					svmPos++;
				dataTableOfSVM.Rows.Add(currentRow);
				}
			}

			//
			// Add DataTables if they have rows.
			//
			if (dataTableOfFM.Rows.Count > 0)
			{
				// Only tables with rows are added, so table positions shift when a dimension is
				// absent; an empty value gives a DataSet with no tables at all.
				returnValue.Tables.Add(dataTableOfFM);
			}

			if (dataTableOfVM.Rows.Count > 0)
			{
				returnValue.Tables.Add(dataTableOfVM);
			}

			if (dataTableOfSVM.Rows.Count > 0)
			{
				returnValue.Tables.Add(dataTableOfSVM);
			}

			// Caches the result for later calls and for ToDataTableExplode.
			m_IsDataSetCreated = true;
			m_ds = returnValue;
			return (returnValue);
		}

		/// <summary>
		/// Generate a DataTable view of the mark positions within the base
		/// IfxDynArray.
		/// </summary>
		/// <returns>DataTable where the columns are the IfxDynArray
		/// mark positions.</returns>
		public System.Data.DataTable ToDataTableMarks()
		{
			// Builds one row with one column per field, where Column0 holds field 1 and so on,
			// each filled from Extract of that field.
			System.Data.DataTable dataTable = new System.Data.DataTable("TableMarks");

			int dCount = GetDcount();
			System.Data.DataRow dr = dataTable.NewRow();

			for (int i = 0; i < dCount; ++i)
			{
				dataTable.Columns.Add("Column" + i);
				dr[i] = Extract(i + 1);
			}

			dataTable.Rows.Add(dr);
			return dataTable;
		}

		/// <summary>
		/// True when the decoded text is empty; a value holding only marks, such as a single field
		/// mark, is not null.
		/// </summary>
		public bool IsNull()
		{
			if (System.String.IsNullOrEmpty(this.Value))
				return true;

			return false;
		}

		/// <summary>
		/// While m_IsByteArrayActive is set, returns the cached array itself. Otherwise it
		/// serializes the parsed structure, with marks only between siblings, and caches the
		/// result. Fields [[a], [b, c]] and [[d]] give a VM b SVM c FM d.
		/// </summary>
		public byte[] ToByteArray()
		{
			if (m_IsByteArrayActive)
				return m_Value;

			// Rebuild Byte Array from DynArray Memory.
			ArrayList bytesReturnArray = new ArrayList();
			// Parses m_Value when only the byte form exists. This also covers the case where
			// neither form was set, as after the null DataSet constructor, which then serializes
			// to zero bytes.
			this.CheckArrayState(false);
			int numOfFields = m_DynArray.Count;
			for (int field = 0; field < numOfFields; field++)
			{
				ArrayList fieldArray = (ArrayList)m_DynArray[field];
				int numOfValues = fieldArray.Count;

				for (int valueIterator = 0;
					valueIterator < numOfValues;
					valueIterator++)
				{
					ArrayList valueArray = (ArrayList)fieldArray[valueIterator];
					int numOfSubValues = valueArray.Count;

					for (int subvalueIterator = 0;
						subvalueIterator < numOfSubValues;
						subvalueIterator++)
					{
						byte[] subvalueString = (byte[])valueArray[subvalueIterator];
						bytesReturnArray.AddRange(subvalueString);

						if (subvalueIterator != (numOfSubValues - 1))
						{
							if (m_UciConnectionWrapper != null)
								bytesReturnArray.Add(m_UciConnectionWrapper.SubValueMark);
							else
								bytesReturnArray.Add((byte)0xFC);
						}
					}

					if (valueIterator != (numOfValues - 1))
					{
						if (m_UciConnectionWrapper != null)
							bytesReturnArray.Add(m_UciConnectionWrapper.ValueMark);
						else
							bytesReturnArray.Add((byte)0xFD);
					}
				}

				if (field < (numOfFields - 1))
				{
					if (m_UciConnectionWrapper != null)
					{
						bytesReturnArray.Add(m_UciConnectionWrapper.FieldMark);
					}
					else
					{
						bytesReturnArray.Add((byte)0xFE);
					}
				}
			}

			byte[] returnArray = new byte[bytesReturnArray.Count];
			bytesReturnArray.CopyTo(returnArray);

			m_Value = returnArray;
			m_IsByteArrayActive = true;

			return returnArray;
		}
		#region Variables and Properties
		/// <summary>
		/// These are the mark bytes this instance exposes, with defaults set in the field
		/// declarations. Extract, ToByteArray, HasMarkCharacters and ConstructDynArray take their
		/// marks from the connection or from fixed byte literals, not from these properties; only
		/// the *AsString getters read them.
		/// </summary>
		public byte SqlNull
		{
			get {	return m_SqlNul;	}
			set {	m_SqlNul = value;	}
		}

		public byte ItemMark
		{
			get {	return m_ItemMark;	}
			set {	m_ItemMark = value; }
		}

		public byte FieldMark
		{
			get { return m_FieldMark; }
			set { m_FieldMark = value; }
		}

		public byte ValueMark
		{
			get {	return m_ValueMark;	}
			set { m_ValueMark = value; }
		}

		public byte SubValueMark
		{
			get {	return m_SubValueMark;	}
			set { m_SubValueMark = value; }
		}

		public byte TextMark
		{
			get {	return m_TextMark;	}
			set { m_TextMark = value; }			
		}

		/// <summary>
		/// Converts the one mark byte from Encoding.Default to UTF-16 and returns it as a string,
		/// so the result depends on the platform's default encoding. The other *AsString getters
		/// below do the same with their own byte.
		/// </summary>
		public System.String TextMarkAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String tmPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_TextMark;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				tmPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return tmPosUnicodeString;
			}
		}

		public System.String SubValueMarkAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String svmPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				Byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_SubValueMark;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				svmPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return svmPosUnicodeString;
			}
		}

		public System.String ValueMarkAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String vmPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				Byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_ValueMark;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				vmPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return vmPosUnicodeString;
			}
		}

		public System.String FieldMarkAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String fmPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				Byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_FieldMark;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				fmPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return fmPosUnicodeString;
			}
		}

		public System.String ItemMarkAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String imPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				Byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_ItemMark;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				imPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return imPosUnicodeString;
			}
		}

		public System.String SqlNullAsString
		{
			get 
			{
				System.Text.Encoding ebcdic = System.Text.Encoding.Default;
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes;
				System.String sqlNullPosUnicodeString;

				// Create two different encodings.
				// Convert the EbcdidicMarkCharacter into bytes.
				Byte[] ebcdicBytes = new Byte[1];
				ebcdicBytes[0] = m_SqlNul;

				// convert to unicode
				//Use the GetBytes method to convert the  
				//  the EBCDIC characters to bytes.
				unicodeBytes = System.Text.Encoding.Convert(ebcdic, unicode, ebcdicBytes);

				// Convert the new byte[] into a String.
				sqlNullPosUnicodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

				return sqlNullPosUnicodeString;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Used by the string and DataSet constructors. It stores the connection, encodes pString
		/// with its encoding or Encoding.Default, and leaves only the byte form valid. m_Value is
		/// still null when the constructors call it, so the encoded bytes are copied in unchanged.
		/// </summary>
		void InitDefaultValues(IfxConnection aSession, System.String pString)
		{
			if (aSession != null)
				m_UciConnectionWrapper = aSession._dbcWrapper._mUciConnectionWrapper.Connection;

			byte[] newByteArray = UniCodeStringToByteArray(aSession, pString);
			int nCurrLen = newByteArray.Length;
			int nAppendPos = 0;
			byte[] possByteArray = null;

			if (m_Value == null)
				possByteArray = new byte[nCurrLen + nAppendPos];
			else
			{
				nAppendPos = m_Value.Length;
				possByteArray = new byte[nCurrLen + nAppendPos];
			}

			System.Array.Copy(newByteArray, 0, possByteArray, nAppendPos, nCurrLen);
			m_Value = possByteArray;

			m_IsArrayActive = false;
			m_IsByteArrayActive = true;
		}

		/// <summary>
		/// Encodes UTF-16 text into the given connection's UciEncoding, or into Encoding.Default
		/// when there is none. A null string makes GetBytes throw ArgumentNullException, which is
		/// thrown again as an IfxException with RETCODE.ERROR. Insert and Replace reach this
		/// overload by passing m_UciConnectionWrapper.
		/// </summary>
		byte[] UniCodeStringToByteArray(IBM.Data.U2.Ucinet.UciConnection aSession, System.String pStringVal)
		{
			try
			{
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes = unicode.GetBytes(pStringVal);
				byte[] ebcdicBytes = null;
				if (aSession != null)
				{
					ebcdicBytes = System.Text.Encoding.Convert(unicode, aSession.UciEncoding, unicodeBytes);
				}
				else
				{
					ebcdicBytes = System.Text.Encoding.Convert(unicode, System.Text.Encoding.Default, unicodeBytes);
				}

				return ebcdicBytes;
			}
			catch (System.ArgumentNullException e)
			{
				IfxErrorCollection errors = new IfxErrorCollection();
				IfxError pError = new IfxError(e.Message, "nmpIfxUniDynArray_UniCodeStringToByteArray", -1);
				errors.Add(pError);
				IfxException pException = new IfxException(errors, Ifx32.RETCODE.ERROR);
				throw pException;
			}
		}

		/// <summary>
		/// Turns encoded bytes back into text, using the stored connection's encoding or
		/// Encoding.Default; ToString reaches it for every read of the value.
		/// </summary>
		System.String ByteArrayToUniCodeString(byte[] ByteArray)
		{
			byte[] unicodeBytes = null;
			if (m_UciConnectionWrapper != null)
				unicodeBytes = System.Text.Encoding.Convert(m_UciConnectionWrapper.UciEncoding, System.Text.Encoding.Unicode, ByteArray, 0, ByteArray.Length);
			else
				unicodeBytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, ByteArray, 0, ByteArray.Length);

			System.String UniCodeString = System.Text.Encoding.Unicode.GetString(unicodeBytes);

			return UniCodeString;
		}

		/// <summary>
		/// Same as the overload above, but takes the encoding from the IfxConnection through
		/// _dbcWrapper._mUciConnectionWrapper; InitDefaultValues uses this one.
		/// </summary>
		byte[] UniCodeStringToByteArray(IfxConnection aSession, System.String pStringVal)
		{
			try
			{
				System.Text.Encoding unicode = System.Text.Encoding.Unicode;
				byte[] unicodeBytes = unicode.GetBytes(pStringVal);
				byte[] ebcdicBytes = null;
				if (aSession != null)
				{
					ebcdicBytes = System.Text.Encoding.Convert(unicode, aSession._dbcWrapper._mUciConnectionWrapper.UciEncoding, unicodeBytes);
				}
				else
				{
					ebcdicBytes = System.Text.Encoding.Convert(unicode, System.Text.Encoding.Default, unicodeBytes);
				}

				return ebcdicBytes;
			}
			catch (System.ArgumentNullException e)
			{
				IfxErrorCollection errors = new IfxErrorCollection();
				IfxError pError = new IfxError(e.Message, "nmpIfxUniDynArray_UniCodeStringToByteArray", -1);
				errors.Add(pError);
				IfxException pException = new IfxException(errors, Ifx32.RETCODE.ERROR);
				throw pException;
			}
		}

		/// <summary>
		/// Serializes the structure and parses it again, so that mark bytes sitting inside a single
		/// stored sub-value become real separators. It relies on m_IsByteArrayActive being false
		/// after the edit; otherwise ToByteArray would return the old bytes and the edit would be
		/// lost.
		/// </summary>
		void RegenerateDynArray()
		{
			m_Value = this.ToByteArray();
			this.ConstructDynArray(m_Value);
			m_IsArrayActive = true;
			m_IsByteArrayActive = true;	
		}

		/// <summary>
		/// Parses m_Value into m_DynArray the first time a positional method needs it. Passing true
		/// also marks the bytes and the DataSet stale, which callers do before changing m_DynArray
		/// so that ToByteArray serializes again.
		/// </summary>
		void CheckArrayState(bool changeStringState)
		{
			if (m_IsArrayActive == false)
			{
				this.ConstructDynArray(m_Value);
				m_IsArrayActive = true;
			}

			if (changeStringState == true)
			{
				m_IsByteArrayActive = false;
				m_IsDataSetCreated = false;
			}
		}

		/// <summary>
		/// True when the bytes hold a field, value or sub-value mark, taken from the connection or
		/// the fixed defaults, matching what ConstructDynArray splits on.
		/// </summary>
		bool HasMarkCharacters(byte[] pByteArray)
		{
			if (m_UciConnectionWrapper != null)
			{
				if (System.Array.IndexOf(pByteArray, m_UciConnectionWrapper.FieldMark, 0) != -1)
					return true;

				if (System.Array.IndexOf(pByteArray, m_UciConnectionWrapper.ValueMark, 0) != -1)
					return true;

				if (System.Array.IndexOf(pByteArray, m_UciConnectionWrapper.SubValueMark, 0) != -1)
					return true;
			}
			else
			{
				if (System.Array.IndexOf(pByteArray, (byte)0xFE, 0) != -1)
					return true;

				if (System.Array.IndexOf(pByteArray, (byte)0xFD, 0) != -1)
					return true;

				if (System.Array.IndexOf(pByteArray, (byte)0xFC, 0) != -1)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Parses bytes by splitting on the field mark, then each field on the value mark, then
		/// each value on the sub-value mark. Every piece is kept, empty ones included, so n marks
		/// at one level give n + 1 elements. A FM therefore gives two fields, the second holding
		/// one empty sub-value. Each loop steps one byte past the mark it found and stops when
		/// IndexOf returns -1.
		/// </summary>
		void ConstructDynArray(byte[] itemArray)
		{
			int pmPos = 0;
			int pmPosNext = 0;
			int vmPos = 0;
			int vmPosNext = 0;
			int svmPos = 0;
			int svmPosNext = 0;

			m_DynArray = new ArrayList();

			// An empty byte array yields an empty structure.
			if (itemArray == null || (itemArray.Length == 0))
				return;

			while(pmPos != -1)
			{
				ArrayList value = new ArrayList();
				m_DynArray.Add(value);

				if (m_UciConnectionWrapper != null)
					pmPosNext = System.Array.IndexOf(itemArray, m_UciConnectionWrapper.FieldMark, pmPos);
				else
					pmPosNext = System.Array.IndexOf(itemArray, (byte)0xFE, pmPos);

				int numOfBytes;
				byte[] fieldBytes;

				if (pmPosNext != -1)
				{
					numOfBytes = pmPosNext - pmPos;
					fieldBytes = new byte[numOfBytes];
					System.Array.Copy(itemArray, pmPos, fieldBytes, 0, numOfBytes);
				}
				else
				{
					numOfBytes = itemArray.Length - pmPos;
					fieldBytes = new byte[numOfBytes];
					System.Array.Copy(itemArray, pmPos, fieldBytes, 0, numOfBytes);
				}

				svmPos = 0;
				while(svmPos != -1)
				{
					ArrayList subValue = new ArrayList();
					value.Add(subValue);

					if (m_UciConnectionWrapper != null)
						svmPosNext = System.Array.IndexOf(fieldBytes, m_UciConnectionWrapper.ValueMark, svmPos);
					else
						svmPosNext = System.Array.IndexOf(fieldBytes, (byte)0xFD, svmPos);

					byte[] valueBytes;
					if (svmPosNext != -1)
					{
						numOfBytes = svmPosNext - svmPos;
						valueBytes = new byte[numOfBytes];
						System.Array.Copy(fieldBytes, svmPos, valueBytes, 0, numOfBytes);
					}
					else
					{
						numOfBytes = fieldBytes.Length - svmPos;
						valueBytes = new byte[numOfBytes];
						System.Array.Copy(fieldBytes, svmPos, valueBytes, 0, numOfBytes);
					}

					vmPos = 0;
					while(vmPos != -1)
					{
						if (m_UciConnectionWrapper != null)
							vmPosNext = System.Array.IndexOf(valueBytes, m_UciConnectionWrapper.SubValueMark, vmPos);
						else
							vmPosNext = System.Array.IndexOf(valueBytes, (byte)0xFC, vmPos);

						byte[] subValueBytes = null;
						if (vmPosNext != -1)
						{
							numOfBytes = vmPosNext - vmPos;
							subValueBytes = new byte[numOfBytes];
							System.Array.Copy(valueBytes, vmPos, subValueBytes, 0, numOfBytes);
						}
						else
						{
							numOfBytes = valueBytes.Length - vmPos;
							subValueBytes = new byte[numOfBytes];
							System.Array.Copy(valueBytes, vmPos, subValueBytes, 0, numOfBytes);
						}

						subValue.Add(subValueBytes);

						if (vmPosNext != -1)
							vmPosNext++;

						vmPos = vmPosNext;
					}

					if (svmPosNext != -1)
						svmPosNext++;

					svmPos = svmPosNext;
				}

				if (pmPosNext != -1)
					pmPosNext++;

				pmPos = pmPosNext;
			}
		}

		/// <summary>
		/// Counts the marks at the given field/value/sub-value position.
		/// </summary>
		/// <param name="aField">Integer on field dimension</param>
		/// <param name="aValue">Integer on value dimension</param>
		/// <param name="aSubValue">Integer on sub-value dimension</param>
		/// <param name="except_val">Value returned for positions that are out of range or empty.</param>
		/// <returns>Number of marks at that position.</returns>
		int CountMarks(int aField, int aValue, int aSubValue, int except_val)
		{
			// Serializing first lets an empty value return 0 before any parsing.
			byte[] b_array = this.ToByteArray();
			if (b_array.Length == 0)
				return 0;

			this.CheckArrayState(false);

			int fieldCount = m_DynArray.Count;

			// A field outside the structure returns 0, not except_val.
			if (aField < 0 || aField > fieldCount)
				return 0;

			// Position 0 counts field marks: fields minus one.
			if (aField == 0)
				return (fieldCount - 1);

			ArrayList valueList = (ArrayList)m_DynArray[aField - 1];
			int valueCount = valueList.Count;

			if (aValue < 0 || aValue > valueCount)
				return except_val;

			// A zero value position counts the value marks in the field: values minus one.
			if (aValue == 0)
			{
				// Extract with dim1 = 0
				//  remove extra delimiter when 1 empty element in dim 1
				if (valueCount == 1)
				{
					string tmp0 = valueList[0].ToString();
					if (tmp0.Equals("[]"))
						return except_val;
				}

				return (valueCount - 1);
			}
			
			ArrayList subvalueList = (ArrayList)valueList[aValue - 1];
			int subvalueCount = subvalueList.Count;

			if (aSubValue < 0 || aSubValue > subvalueCount)
				return except_val;

			if (aSubValue == 0)
			{
				// Extract with dim1 = 0
				//  remove extra delimiter when 1 empty element in dim 1
				if (subvalueCount == 1)
				{
					string tmp1 = subvalueList[0].ToString();
					if (tmp1.Length == 0)
						return except_val;
				}

				return (subvalueCount - 1);
			}

			// A nonzero sub-value inside the value returns the number of sub-values in that value,
			// not a mark count.
			return (subvalueCount);
		}
		#endregion

		#region Variables & Properties
		/// <summary>
		/// When set, supplies the encoding and the mark bytes for all parsing and serializing.
		/// </summary>
		IBM.Data.U2.Ucinet.UciConnection m_UciConnectionWrapper = null;

		/// <summary>
		/// The DataSet cached by ToDataSet, valid while m_IsDataSetCreated is set.
		/// </summary>
		DataSet m_ds = null;
		/// <summary>
		/// The encoded byte form, current only while m_IsByteArrayActive is set.
		/// </summary>
		byte[] m_Value = null;
		/// <summary>
		/// The parsed form: a list of fields, each a list of values, each a list of byte[]
		/// sub-values, current only while m_IsArrayActive is set.
		/// </summary>
		ArrayList m_DynArray = null;
		bool m_IsArrayActive = false;
		bool m_IsByteArrayActive = false;
		bool m_IsDataSetCreated = false;

		/// <summary>
		/// Read only by the mark properties; the field, value and sub-value defaults equal the
		/// fixed bytes that parsing and serializing fall back on.
		/// </summary>
		byte m_ItemMark = 0xFF;
		byte m_FieldMark = 0xFE;
		byte m_ValueMark = 0xFD;
		byte m_SubValueMark = 0xFC;
		byte m_TextMark = 0xFB;
		byte m_SqlNul = 0x80;
		#endregion
	}
}
