/*
 * Computes column widths and running width sums for the grid. Constant-size columns keep their
 * initial width. Variable columns split whatever total ScaleTo set, less the constant columns, in
 * proportion to their initial widths. Sums up to each column are cached per column and cleared by
 * every accepted ScaleTo.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	public class ColumnGeometry
	{
		ColumnDescriptor [] _colDescriptor;
		bool[] _sumSizeComputed;
		float[] _sumSizeCache;
		/// <summary>
		/// These caches belong to each ColumnGeometry instance and are reset by its CacheDirty.
		/// </summary>
		bool ConstantsSummed = false;
		float SumConstantsCache = 0;
		bool VariantsSummed = false;
		float SumVariantsCache = 0;
		/// <summary>
		/// Total width last accepted by ScaleTo; it is zero until then, which gives variable
		/// columns no width.
		/// </summary>
		float _colSumSize;

		public ColumnGeometry(ColumnDescriptor[] colDescriptor)
		{
			_colDescriptor = colDescriptor;
			_sumSizeComputed = new bool[ColumnDescriptor.NumColumns];
			_sumSizeCache = new float[ColumnDescriptor.NumColumns];
			CacheDirty();
		}

		private void CacheDirty()
		{
			ConstantsSummed = VariantsSummed = false;
			for (int i = 0; i < ColumnDescriptor.NumColumns; i++)
			{
				_sumSizeCache[i] = 0;
				_sumSizeComputed[i] = false;
			}
		}

		private float SumConstants()
		{
			if (!ConstantsSummed)
			{
				float result = 0;
			
				foreach (ColumnDescriptor cd in _colDescriptor)
				{
					if (cd.ConstantSize)
						result += cd.InitialWidth;
				}
				
				SumConstantsCache = result;
				ConstantsSummed = true;
			}

			return SumConstantsCache;
		}

		private float SumVariants()
		
		{
			if (!VariantsSummed)
			{
				float result = 0;
			
				foreach (ColumnDescriptor cd in _colDescriptor)
				{
					if (!cd.ConstantSize)
						result += cd.InitialWidth;
				}
				
				SumVariantsCache = result;
				VariantsSummed = true;
			}

			return SumVariantsCache;
		}


		public float this[int index]
		{
			get
			{
				if (_colDescriptor[index].ConstantSize) // colWidth is constant
				{
					return _colDescriptor[index].InitialWidth;
				}
				else //colWidth is variant
				{
					// Example: total 300, constant columns summing to 100 and variable initial
					// widths summing to 50; a variable column of initial width 10 gets (300 - 100)
					// / 50 * 10 = 40.
					if (_colSumSize < MinimumSize) // not enough allocated width to give minimum size accross board
						return 0;
					else // give each column a little bit of spare space based upon its initial size
						return (_colSumSize - SumConstants()) / SumVariants() * _colDescriptor[index].InitialWidth;
				}
			}
		}
		
		private float MinimumSize
		{
			get
			{
				return SumConstants();
			}
		}
		
		public bool ScaleTo(float colSumSize)
		{
			// A total below the constant columns' sum is rejected, and the previous scale and
			// caches stay as they were.
			if (colSumSize < MinimumSize)
				return false;

			_colSumSize = colSumSize;
			CacheDirty();
			return true;
		}

		public float SumSize(int upToAndIncludingColumnNumber)
		{
			if (upToAndIncludingColumnNumber < 0)
				return 0;


			// The walk follows array order and stops at the matching ColumnNumber, so it assumes
			// descriptors are stored in column order; a number with no match sums every column.
			if(!_sumSizeComputed[upToAndIncludingColumnNumber])
			{
				float result = 0;

				foreach (ColumnDescriptor cd in _colDescriptor)
				{
					result += this[cd.ColumnNumber];
					if (cd.ColumnNumber == upToAndIncludingColumnNumber)
						break;
				}

				_sumSizeCache[upToAndIncludingColumnNumber] = result;
				_sumSizeComputed[upToAndIncludingColumnNumber] = true;
			}

			return _sumSizeCache[upToAndIncludingColumnNumber];
		}
	}
}
