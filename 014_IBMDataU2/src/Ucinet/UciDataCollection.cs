/*
 * Holds a rows-by-columns grid of byte segments, every cell starting as a default segment. The
 * constructor and ExpandRow build each row as a separate copy of a template row, the indexer reads
 * and writes single cells, and Copy takes rows from another grid by reference.
 */
using System;
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
	/// <summary>
	/// A grid of row and column data held as byte segments.
	/// </summary>
	internal sealed class UciDataCollection
	{
		List<List<ArraySegment<byte>>> m_UciData = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public UciDataCollection(int pRowNumber, int pColumnNumber)
		{
			m_UciData = new List<List<ArraySegment<byte>>>(pRowNumber);
			List<ArraySegment<byte>> lData = new List<ArraySegment<byte>>(pColumnNumber);
			ArraySegment<byte> lSeg = new ArraySegment<byte>();
			for ( int i = 0; i < pColumnNumber; i++ ) {
				lData.Add ( lSeg );
			}
			// Each row gets a new list copied from lData, so writing a cell in one row leaves
			// other rows unchanged; for example, (2, 3) gives two independent rows of three
			// default segments.
			for ( int j = 0; j < pRowNumber; j++ ) {
				m_UciData.Add ( new List<ArraySegment<byte>>(lData) );
			}
		}

		/// <summary>
		/// Row i of this grid becomes the same list object as row i of p, so later cell writes show
		/// in both grids; p must not have more rows than this grid.
		/// </summary>
		public void Copy(ref UciDataCollection p)
		{
			for ( int i = 0; i < p.m_UciData.Count; i++) {
				m_UciData[i] = p.m_UciData[i];
			}
		}

		public void ExpandRow ( int pRowNumber , int pColumnNumber )
		{
			int liCurRows = m_UciData.Capacity;
			int liTotRows = m_UciData.Capacity += pRowNumber;
			List<ArraySegment<byte>> lData = new List<ArraySegment<byte>>(pColumnNumber);
			ArraySegment<byte> lSeg = new ArraySegment<byte>();
			for ( int i = 0; i < pColumnNumber; i++ ) {
				lData.Add ( lSeg );
			}
			for ( int j = liCurRows; j < liTotRows; j++ ) {
				m_UciData.Add ( new List<ArraySegment<byte>>(lData) );
			}
		}

		public ArraySegment<byte> this[int pRowNumber, int pColumnNumber]
		{
			get
			{
				return ((List<ArraySegment<byte>>)m_UciData[pRowNumber])[pColumnNumber];
			}
			set
			{
				((List<ArraySegment<byte>>)m_UciData[pRowNumber])[pColumnNumber] = value;
			}
		}
	}


}
