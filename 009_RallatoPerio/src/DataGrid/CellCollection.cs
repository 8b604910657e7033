/*
 * Holds one grid cell per row and column in a fixed 40 by 49 array, and refuses construction
 * unless the shared row and column counts equal those sizes.
 */
using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	public class CellCollection
	{
		private IGridCell[,] RowCols;

		public CellCollection()
		{
			if ( RowDescriptor.NumRows != 40 )
			{
				throw new System.Exception("Row number mismatch");
			}
			
			if ( ColumnDescriptor.NumColumns != 49 )
			{
				throw new System.Exception("Column number mismatch");
			}

			RowCols = new IGridCell[40,49];
		}

		public IGridCell this[int row, int col]
		{
			get
			{
				return RowCols[row, col];
			}
			set 
			{
				RowCols[row, col] = value;
			}
		}
	}
}
