using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// RowGeometry
	/// </summary>
	public class RowGeometry
	{
		public RowGeometry(RowDescriptor[] rowDescriptor)
		{
			_rowDescriptor = rowDescriptor;
			_sumSizeComputed = new bool[RowDescriptor.NumRows];
			_sumSizeCache = new float[RowDescriptor.NumRows];
			CacheDirty();
		}
		
		/// <summary>
		/// Optimizes sums for a partial repaint (for example: cursor movement)
		/// </summary>
		private void CacheDirty()
		{
			ConstantsSummed = false;
			VariantsSummed = false;
			for( int rowNum = 0; rowNum < RowDescriptor.NumRows; rowNum++ )
			{
				_sumSizeCache[rowNum] = 0;
				_sumSizeComputed[rowNum] = false;
			}
		}

		/// <summary>
		/// SumSize
		/// </summary>
		public float SumSize( int upToAndIncludingRowNumber )
		{
			// A negative row number returns 0, so SumSize(row - 1) gives the top offset of row 0.
			if( 0 > upToAndIncludingRowNumber ) return 0;
			if( false == _sumSizeComputed[upToAndIncludingRowNumber] )
			{
				float sum = 0;
				// Sums in array order up to the matching RowNumber, so the descriptors are
				// expected in row order and RowNumber matches the array index.
				foreach( RowDescriptor descriptor in _rowDescriptor )
				{
					sum += this[descriptor.RowNumber];
					if( descriptor.RowNumber == upToAndIncludingRowNumber )
					{
						break;
					}
				}
				_sumSizeCache[upToAndIncludingRowNumber] = sum;
				_sumSizeComputed[upToAndIncludingRowNumber] = true;
			}
			return _sumSizeCache[upToAndIncludingRowNumber];
		}
		
		private float SumConstants()
		{
			if( false == ConstantsSummed )
			{
				float sum = 0;
				foreach( RowDescriptor rowDescriptor in _rowDescriptor )
				{
					if( rowDescriptor.ConstantSize )
					{
						sum += rowDescriptor.InitialHeight;
					}
				}
				SumConstantsCache = sum;
				ConstantsSummed = true;
			}
			return SumConstantsCache;
		}

		private float SumVariants()
		{
			if( false == VariantsSummed )
			{
				float sum = 0;
				foreach( RowDescriptor rowDescriptor in _rowDescriptor )
				{
					if( ! rowDescriptor.ConstantSize )
					{
						sum += rowDescriptor.InitialHeight;
					}
				}
				SumVariantsCache = sum;
				VariantsSummed = true;
			}
			return SumVariantsCache;
		}
		
		/// <summary>
		/// Get this[index]
		/// </summary>
		/// <param name="index">this[index] * a multiplier for a row to fit a space</param>
		public float this[int index]
		{
			get
			{
				if(_rowDescriptor[index].ConstantSize)
				{
					return _rowDescriptor[index].InitialHeight;
				}
				// Variable rows collapse to 0 when the total cannot even fit the constant rows.
				if(_rowSumSize < MinimumSize)
				{
					return 0;
				}
				// Example: total 300, constants 100, variant initials summing to 50: a variant row
				// with initial 10 gets (300-100)/50*10 = 40.
				return (((_rowSumSize-SumConstants()) / SumVariants()) *
					_rowDescriptor[index].InitialHeight);
			}
		}

		/// <summary>
		/// MinimumSize
		/// </summary>
		private float MinimumSize
		{
			get
			{
				return SumConstants();
			}
		}

		/// <summary>
		/// ScaleTo
		/// </summary>
		/// <param name="rowSumSize">
		/// set the sum being distributed among the rows
		/// </param>
		public bool ScaleTo( float rowSumSize )
		{
			// A total smaller than the constant rows is refused and returns false, leaving the
			// previous scale and caches in place.
			if( rowSumSize < MinimumSize ) return false;
			_rowSumSize = rowSumSize;
			CacheDirty();
			return true;
		}

		private RowDescriptor[] _rowDescriptor;
		private bool[] _sumSizeComputed;
		private float[] _sumSizeCache;
		/// <summary>
		/// These caches belong to each RowGeometry instance and are reset by its CacheDirty.
		/// </summary>
		bool ConstantsSummed = false;
		float SumConstantsCache = 0;
		bool VariantsSummed = false;
		float SumVariantsCache = 0;
		private float _rowSumSize = 0;
	}
}
