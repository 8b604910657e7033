/*
 * Turns the current script into a cached, ordered list of cursor positions and moves a cursor
 * through the chart. The list holds one position per path entry of each tooth side that the skip
 * filter keeps. A second cache holds every legal position for teeth 1 to 32. Setting Script marks
 * both caches for rebuild, and InjectSkip or ToothConditions marks the script list. The indexer,
 * Length and IndexOf rebuild on demand. Next and Prev walk the script list cyclically, and
 * NextTooth and PreviousTooth are built on them. Left, Right, Up, Down, ToggleArch and ToggleSide
 * move by arithmetic on tooth number, row and column.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;
using Rallato.Common.POAssist;

namespace Rallato.Perio.Trails
{
	/// <summary>
	/// Orders positions by Column. Both arguments are cast to CursorPosition, so any other type
	/// throws InvalidCastException. CurrentInRowList uses it for both the sort and the binary
	/// search.
	/// </summary>
	public class CompareCursorPositionColumns : IComparer 
	{
		public int Compare(Object one, Object two)
		{
			return((CursorPosition)one).Column.CompareTo(((CursorPosition)two).Column);
		}
	}
	/// <summary>
	/// Orders positions by Row in the same way. CurrentInColList uses it for both the sort and the
	/// binary search.
	/// </summary>
	public class CompareCursorPositionRows : IComparer 
	{
		public int Compare(Object one, Object two)
		{
			return((CursorPosition)one).Row.CompareTo(((CursorPosition)two).Row);
		}
	}
	public class Trail : ITrail
	{
		/// <summary>
		/// Empties both lists and marks both dirty, so the first call that needs either one builds
		/// it from scratch.
		/// </summary>
		private void init()
		{
			dirty = true;
			allCursorPositionsDirty = true;
			cursorPositions = new ArrayList();
			allCursorPositions = new ArrayList();
		}

		public Trail()
		{
			init();
		
			// The constructor installs a StandardScript, and the setter refuses null, so Script is
			// never null once the object is built.
			_script = new StandardScript();
		}

		/// <summary>
		/// Ordered positions the script visits. ComputeCursorPositionList rebuilds it only while
		/// dirty is true.
		/// </summary>
		private ArrayList cursorPositions;
		private bool dirty;
		private IScript _script;
		/// <summary>
		/// The field is only stored. ComputeFirstPosition sets it to the first script position, and
		/// callers can overwrite it through ResumeCursorPosition.
		/// </summary>
		private CursorPosition _resumeCursorPosition;
		public IScript Script
		{
			set
			{
				if(value == null)
				{
					throw new Exception("Cannot Set Script to null in Trail");
				}	
				_script = value;
				// Each cached position takes its order and LettersTrail flag from the script, so a
				// new script invalidates both lists.
				dirty = true;	// force update
				allCursorPositionsDirty = true;
			}
			get
			{
				return _script;
			}
		}

		/// <summary>
		/// Walks the script entries in order. For each tooth side not skipped, it appends one
		/// position per path entry, with row and column computed by RowDescriptor and
		/// ColumnDescriptor. Example: two kept tooth sides whose paths have 3 entries each give 6
		/// positions, in script order and then path order.
		/// </summary>
		private void ComputeCursorPositionList()
		{
			if(!dirty) 
			{
				return;
			}

			// Skip stays null until InjectSkip is called. In that case no tooth is filtered out.
			bool checkSkip = (Skip != null);

			PathIterator pi = new PathIterator(Skip, this.Script);	
			cursorPositions.Clear();
			{
				int count = this.Script.Length;
				for(int j = 0; j < count; ++j)		// foreach position in Script
				{
					if((!checkSkip) || ! Skip.ShouldSkip(pi[j].ToothPosition))
					{
						int len = ((IPathInformation)pi[j].ThePath).Length;
						for(int i = 0; i < len; ++i)	// foreach MarkPair in path
						{
							IToothSidePath tsp = pi[j];
							Measure _measurement = ((IPathInformation)tsp.ThePath)[i].Measuring;
							bool _lettersTrail = this.Script.LettersTrail;
							Laterality _laterality = ((IPathInformation)tsp.ThePath)[i].Position;
							byte _toothPosition = tsp.ToothPosition;
							ToothSide _side = tsp.Side;
							int _rowNumber = RowDescriptor.ComputeRowNumber(_measurement, _side, _toothPosition);
							int _colNumber = ColumnDescriptor.ComputeColumnNumber(_laterality, _toothPosition);
							CursorPosition cp = new CursorPosition(_toothPosition, _side, _laterality, _measurement, _lettersTrail, _rowNumber, _colNumber);
							cursorPositions.Add(cp);
						}
					}
				}
			}
			// When every tooth was skipped, the first entry of the first script path is added
			// anyway, so index 0 exists for ComputeFirstPosition and for the wrap-around in Next
			// and Prev. This fallback reads pi[0], so it relies on the script having at least one
			// entry.
			if(cursorPositions.Count == 0)
			{
				// List is empty so just add first cursorPosition in script to be safe
				IToothSidePath tsp = pi[0];
				Measure _measurement = ((IPathInformation)tsp.ThePath)[0].Measuring;
				bool _lettersTrail = this.Script.LettersTrail;
				Laterality _laterality = ((IPathInformation)tsp.ThePath)[0].Position;
				byte _toothPosition = tsp.ToothPosition;
				ToothSide _side = tsp.Side;
				int _rowNumber = RowDescriptor.ComputeRowNumber(_measurement, _side, _toothPosition);
				int _colNumber = ColumnDescriptor.ComputeColumnNumber(_laterality, _toothPosition);
				CursorPosition cp = new CursorPosition(_toothPosition, _side, _laterality, _measurement, _lettersTrail, _rowNumber, _colNumber);
				cursorPositions.Add(cp);
			}
			dirty = false;
		}	
	
		/// <summary>
		/// For each tooth 1 to 32 not skipped, adds 4 measures × 2 sides × 3 lateralities = 24
		/// positions, or 768 in all when nothing is skipped. Every entry gets true for the letters
		/// flag, whatever the script says.
		/// </summary>
		private void ComputeAllLegalNumericPositionsList()
		{
			if(!allCursorPositionsDirty)
			{
				return;
			}

			bool checkSkip = (Skip != null);
			Measure[] measurements = new Measure[] {Measure.Gingival, Measure.Facial, Measure.Mesial, Measure.Distal};
			ToothSide[] sides = new ToothSide[] { ToothSide.Labial, ToothSide.Lingual};
			Laterality[] lats = new Laterality[] { Laterality.Mesial, Laterality.Center, Laterality.Distal};

			allCursorPositions.Clear();
			for(byte tp = 1; tp <= 32; tp++)
			{
				if((!checkSkip) || ! Skip.ShouldSkip(tp))	{
					foreach(Measure m in measurements) {
						foreach(ToothSide si in sides) {
							foreach(Laterality l in lats) {
								int rn = RowDescriptor.ComputeRowNumber(m, si, tp);
								int cn = ColumnDescriptor.ComputeColumnNumber(l, tp);
								CursorPosition cp = new CursorPosition(tp, si, l, m, true, rn, cn);
								allCursorPositions.Add(cp);
							}
						}
					}
				}
			}
			allCursorPositionsDirty = false;
		}	

		/// <summary>
		/// Rebuilds the list when it is dirty. An index at or past Count throws here. A negative
		/// index reaches ArrayList, which throws its own exception.
		/// </summary>
		public CursorPosition this[int index]
		{
			get 
			{
				ComputeCursorPositionList();
				if(index >= cursorPositions.Count)
				{
					throw new Exception("Out of range CursorPosition");
				}
				return (CursorPosition)cursorPositions[index]; 
			}
		}

		public CursorPosition ResumeCursorPosition
		{
			get
			{
				return _resumeCursorPosition;
			}
			set
			{
				_resumeCursorPosition = value;
			}
		}

		/// <summary>
		/// Matches on measurement, tooth, laterality and side, and ignores row and column. It reads
		/// cursorPositions without a rebuild, so the answer reflects the list as last computed.
		/// </summary>
		public bool IsCursorOnScript(CursorPosition cursorPosition)
		{
			bool onScript = false;
			foreach(CursorPosition cp in cursorPositions)
			{
				if(cp.Measurement == cursorPosition.Measurement && 
					cp.ToothPosition == cursorPosition.ToothPosition && 
					cp.Laterality == cursorPosition.Laterality && 
					cp.Side == cursorPosition.Side)
				{
					onScript = true;
					break;
				}
			}  
			return onScript;
		}

		public int Length
		{
			get
			{
				ComputeCursorPositionList();
				return cursorPositions.Count;
			}
		}

		private ISkip Skip
		{
			get
			{
				return _skip;
			}
		}

		public void InjectSkip(ISkip skip)
		{
			// Marks only the script list for rebuild. The full grid keeps its contents until
			// Script is set again.
			_skip = skip;
			dirty = true;
		}

		public CursorPosition ToggleSide(CursorPosition position)
		{
			// Swaps Labial and Lingual and keeps tooth, laterality, measurement and column. Only
			// the row is recomputed, for the new side.
			ComputeAllLegalNumericPositionsList();

			ToothSide ts = position.Side == ToothSide.Labial ? ToothSide.Lingual : ToothSide.Labial;
			int rowNo = RowDescriptor.ComputeRowNumber(position.Measurement, ts, position.ToothPosition);
			CursorPosition cp = new CursorPosition(
				position.ToothPosition, 
				ts, 
				position.Laterality, 
				position.Measurement,
				rowNo,
				position.Column);
			return cp;
		}
		
		public CursorPosition PreviousTooth(CursorPosition position)
		{
			// Steps back past every position of the current tooth side, then past every position
			// of the previous tooth side. NextTooth then moves forward onto the first position of
			// that previous tooth side. Each loop also ends when it comes back to the starting
			// position, which bounds the walk on a script with a single tooth side.
			byte currentToothPosition = position.ToothPosition;
			ToothSide currentSide = position.Side;
			CursorPosition p = Prev(position);
			while(position != p && currentToothPosition == p.ToothPosition && currentSide == p.Side)
			{
				p = Prev(p);
			}
			byte prevToothPosition = p.ToothPosition;
			ToothSide prevSide = p.Side;
			p = Prev(p);
			while(position != p && prevToothPosition == p.ToothPosition && prevSide == p.Side)
			{
				p = Prev(p);
			}
			return NextTooth(p);
		}

		// Return any position on the next tooth
		public CursorPosition NextTooth(CursorPosition position)
		{
			// Advances with Next until the tooth or the side changes, so the result is the first
			// position of the following tooth side in script order. It wraps to the start after
			// the last entry.
			byte ToothPosition = position.ToothPosition;
			ToothSide type = position.Side;
			
			CursorPosition p = Next(position);
			while(position != p && ToothPosition == p.ToothPosition && type == p.Side)
			{
				p = Next(p);
			}
			return p;
		}

		// puts the cursor on the tooth to the left of the current tooth
        public CursorPosition LeftTooth(CursorPosition position)
        {
            // Teeth 2 to 16 step down one, teeth 17 to 31 step up one, and the column drops by 3
            // in both cases, which is one tooth's three lateralities. Example: tooth 5 at column c
            // becomes tooth 4 at column c−3. Teeth 1 and 32, and values outside 1 to 32, are
            // returned unchanged.
            try
            {
                CursorPosition np = position;

                if (np.ToothPosition < 17 && np.ToothPosition > 1)
                {
                    np.ToothPosition = (byte)(np.ToothPosition - 1);
                    np.Column = (byte)(np.Column - 3);
                }
                else if (np.ToothPosition < 32 && np.ToothPosition > 16)
                {
                    np.ToothPosition = (byte)(np.ToothPosition + 1);
                    np.Column = (byte)(np.Column - 3);
                }
                return np;
            }
            catch (Exception)
            {

            }
            return position;
        }
	
		// puts the cursor on the tooth to the 
        // right of the current tooth in the row
        public CursorPosition RightTooth(CursorPosition position)
        {
            // Teeth below 16 step up one, teeth above 17 step down one, and the column rises by 3.
            // Example: tooth 20 becomes tooth 19. Teeth 16 and 17 stay where they are.
            try
            {
                CursorPosition np = position;

                if (np.ToothPosition < 16)
                {
                    np.ToothPosition = (byte)(np.ToothPosition + 1);
                    np.Column = (byte)(np.Column + 3);
                }
                else if (np.ToothPosition > 17)
                {
                    np.ToothPosition = (byte)(np.ToothPosition - 1);
                    np.Column = (byte)(np.Column + 3);
                }
                return np;
            }
            catch (Exception)
            {

            }
            return position;
        }

		// Put cursor on tooth - with the parameter. The cursor keeps the same
		// side, measurement etc
		public CursorPosition  ComputeFirstPositionForTooth(byte value, CursorPosition currentPosition)
		{
			// Returns the first script position with the given tooth number on the current side,
			// whatever its measurement or laterality. If there is none, the argument is returned.
			// The list is not rebuilt first.
			CursorPosition copy = currentPosition;

			foreach(CursorPosition cp in cursorPositions)
			{
				if(cp.ToothPosition == value && cp.Side == copy.Side)
				{
					return cp;					
				}
			}
			return currentPosition;
		}

		private IPerioMouthFilter _toothConditions;
		public IPerioMouthFilter ToothConditions
		{
			// Reading the property before any filter is assigned throws. Assigning the same
			// reference again leaves the dirty flag untouched.
			get
			{
				if(_toothConditions == null)
				{
					throw new Exception("not initialized");
				}
				return _toothConditions;
			}
			set
			{
				if(value != _toothConditions)
				{
					_toothConditions = value;
					dirty = true;	// force update
				}
			}
		}

		public int IndexOf(CursorPosition position)
		{
			// A linear search on tooth, side, laterality and measurement. It returns −1 when
			// nothing matches, and Next and Prev treat −1 as "stay put".
			ComputeCursorPositionList();
			int index = 0;

			foreach(CursorPosition cp in cursorPositions)
			{
				if(position.ToothPosition == cp.ToothPosition && position.Side == cp.Side && position.Laterality == cp.Laterality && position.Measurement == cp.Measurement) 
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		public CursorPosition GetCursorPositionFromCursorPositions(int indexOfCursor)
		{
			// No rebuild and no range check beyond ArrayList's own.
			return (CursorPosition)cursorPositions[indexOfCursor];
		}

		public CursorPosition  ComputeFirstPosition()
		{
			// Builds the list first, then rejects an empty script. It stores index 0 as the resume
			// position and returns it.
			ComputeCursorPositionList();
			if(_script == null || _script.Length == 0)
			{
				throw new Exception("Script not initialized in ComputeFirstPosition");
			}
			ResumeCursorPosition = (CursorPosition)cursorPositions[0];
			return ResumeCursorPosition;
		}

		public void ChooseScript(ScriptName scriptName)
		{
			// Assigns through the Script setter, so a null lookup result throws and both caches
			// are invalidated.
			IScriptManager scriptManager = ScriptManager.GetScriptManager();
			Script = scriptManager.GetScript(scriptName);
		}

		public void InjectPreferencesProvider(IPathScriptPreferences prefs)
		{
			ScriptManager.InjectPathScriptPreferencesProvider(prefs);
		}

		private int CurrentInRowList(CursorPosition current)
		{
			// Keeps the grid entries in current's row whose tooth is not skipped, and sorts them
			// by column. The search compares columns only, and the result follows
			// ArrayList.BinarySearch: an index, or the bitwise complement of the insertion point.
			// It also leaves the filtered list in rowList.
			int row = current.Row;

			ComputeAllLegalNumericPositionsList();
			rowList = new ArrayList();

			foreach(CursorPosition cp in allCursorPositions)
			{
				if(cp.Row == row && ! Skip.ShouldSkip(cp.ToothPosition))
				{
					rowList.Add(cp);
				}
			}
			IComparer cmp = new CompareCursorPositionColumns();
			rowList.Sort(cmp);
			return rowList.BinarySearch(current, cmp);
		}

		private ArrayList rowList;
		private ArrayList colList;

		public CursorPosition Right(CursorPosition current)
		{
			// Inside a tooth the cursor moves Mesial→Center→Distal, one column at a time. From
			// Distal it goes to the Mesial of the neighbour: upper teeth count up, lower teeth
			// count down. Example: tooth 3 Distal at column c becomes tooth 4 Mesial at column
			// c+1. Teeth 16 and 17 at Distal stay unchanged.
			CursorPosition newPos = current;
			
			switch(current.Laterality)
			{
				case(Laterality.Mesial):
				{
					newPos.Laterality = Laterality.Center;
					newPos.Column = (byte) (newPos.Column+1);
				}
				break;
				case(Laterality.Center):
				{
					newPos.Laterality = Laterality.Distal;
					newPos.Column = (byte) (newPos.Column+1);
				}
				break;
				case(Laterality.Distal):
				{
					if((current.ToothPosition != 16) && (current.ToothPosition != 17))
					{
						newPos.Laterality = Laterality.Mesial;
						newPos.Column = (byte) (newPos.Column+1);
						if(current.ToothPosition > 16)
						{
							newPos.ToothPosition = (byte) (newPos.ToothPosition - 1);
						}
						else
						{
							newPos.ToothPosition = (byte) (newPos.ToothPosition + 1);
						}
					}
				}
				break;					
			}
			return newPos;
		}

		public CursorPosition Left(CursorPosition current)
		{
			// Mirrors Right: Distal→Center→Mesial, one column at a time. From Mesial it moves to
			// the neighbour's Distal. Teeth 1 and 32 at Mesial stay unchanged.
			CursorPosition newPos = current;
			
			switch(current.Laterality)
			{
				case(Laterality.Distal):
				{
					newPos.Laterality = Laterality.Center;
					newPos.Column = (byte) (newPos.Column-1);
				}
				break;
				case(Laterality.Center):
				{
					newPos.Laterality = Laterality.Mesial;
					newPos.Column = (byte) (newPos.Column-1);
				}
				break;
				case(Laterality.Mesial):
				{
					if((current.ToothPosition != 1) && (current.ToothPosition != 32))
					{
						newPos.Laterality = Laterality.Distal;
						newPos.Column = (byte) (newPos.Column-1);
						if(current.ToothPosition > 16)
						{
							newPos.ToothPosition = (byte) (newPos.ToothPosition + 1);
						}
						else
						{
							newPos.ToothPosition = (byte) (newPos.ToothPosition - 1);
						}
					}
				}
				break;	
			}
			return newPos;
		}

		private int CurrentInColList(CursorPosition current)
		{
			// Works like CurrentInRowList, but filters by column, sorts and searches by row, and
			// stores colList.
			ComputeAllLegalNumericPositionsList();

			int col = current.Column;
			colList = new ArrayList();

			foreach(CursorPosition cp in allCursorPositions)
			{
				if(cp.Column == col && ! Skip.ShouldSkip(cp.ToothPosition))
				{
					colList.Add(cp);
				}
			}
			IComparer cmp = new CompareCursorPositionRows();
			colList.Sort(cmp);
			return colList.BinarySearch(current, cmp);
		}

		public CursorPosition Down(CursorPosition current)
		{
			CursorPosition newPos = current;


			// The first block covers labial sides of teeth 1 to 16 and lingual sides of 17 to 32.
			// There rows run Gingival, Facial, Distal, Mesial, and each step adds one row.
			if(( (current.Side == ToothSide.Labial) && (current.ToothPosition <= 16)) ||
			   ((current.Side == ToothSide.Lingual) && (current.ToothPosition > 16)))
			{
				switch(current.Measurement)
				{
					case(Measure.Gingival):
					{
						newPos.Measurement = Measure.Facial;
						newPos.Row++;
					}
					break;
					case(Measure.Facial):
					{
						newPos.Measurement = Measure.Distal;
						newPos.Row++;
					}
					break;
					case(Measure.Distal):
					{
						newPos.Measurement = Measure.Mesial;
						newPos.Row++;
					}
					break;
					case(Measure.Mesial):
					{
						// Jumps 8 rows to reach the other side's block and switches the
						// returned position to that side.
						newPos.Row = (byte) (newPos.Row+8);
						if(current.ToothPosition <= 16)
						{
							newPos.Side = ToothSide.Lingual;
						}
						else
						{
							newPos.Side = ToothSide.Labial;
						}
					}
					break;	
				}
			}
			else
			{
				// The second block runs in reverse order, Mesial, Distal, Facial, Gingival. From
				// Gingival, only teeth 16 and below cross to the opposite arch through ToggleArch.
				// Lower teeth stay put.
				switch(current.Measurement)
				{
					case(Measure.Mesial):
					{
						newPos.Measurement = Measure.Distal;
						newPos.Row++;
					}
					break;
					case(Measure.Distal):
					{
						newPos.Measurement = Measure.Facial;
						newPos.Row++;
					}
					break;
					case(Measure.Facial):
					{
						newPos.Measurement = Measure.Gingival;
						newPos.Row++;
					}
					break;
					case(Measure.Gingival):
					{
						if(current.ToothPosition <= 16)
						{
							newPos = ToggleArch(current);
						}
					}
					break;	
				}
			}

			return newPos;
		}

		public CursorPosition Up(CursorPosition current)
		{
			CursorPosition newPos = current;


			// Reverses Down, moving up one row at a time. Example: tooth 3 labial Distal at row r
			// becomes Facial at row r−1. From Gingival in the first block, only teeth above 16
			// cross arches through ToggleArch.
			if(( (current.Side == ToothSide.Labial) && (current.ToothPosition <= 16)) ||
				((current.Side == ToothSide.Lingual) && (current.ToothPosition > 16)))
			{
				switch(current.Measurement)
				{
					case(Measure.Mesial):
					{
						newPos.Measurement = Measure.Distal;
						newPos.Row--;
					}
					break;
					case(Measure.Facial):
					{
						newPos.Measurement = Measure.Gingival;
						newPos.Row--;
					}
					break;
					case(Measure.Distal):
					{
						newPos.Measurement = Measure.Facial;
						newPos.Row--;
					}
					break;
					case(Measure.Gingival):
					{
						if(current.ToothPosition > 16)
						{
							newPos = ToggleArch(current);
						}
					}
					break;
				}
			}
			else
			{
				switch(current.Measurement)
				{
					case(Measure.Facial):
					{
						newPos.Measurement = Measure.Distal;
						newPos.Row--;
					}
					break;
					case(Measure.Distal):
					{
						newPos.Measurement = Measure.Mesial;
						newPos.Row--;
					}
					break;
					case(Measure.Gingival):
					{
						newPos.Measurement = Measure.Facial;
						newPos.Row--;
					}
					break;
					case(Measure.Mesial):
					{
						// Jumps back 8 rows to the first block and switches side. The measurement
						// stays Mesial.
						newPos.Row = (byte) (newPos.Row-8);
						if(current.ToothPosition <= 16)
						{
							newPos.Side = ToothSide.Labial;
						}
						else
						{
							newPos.Side = ToothSide.Lingual;
						}
					}
					break;
				}
			}
			return newPos;
		}

		public CursorPosition Next(CursorPosition current)
		{
			// IndexOf and Length each rebuild the list when it is dirty. The last index wraps to
			// 0, and a position not on the list comes back unchanged.
			int index = IndexOf(current);

			if(index == -1)
			{
				return current;
			}
			else
			{
				if((index) == (Length-1))
				{
					return this[0];
				}
				else
				{
					return this[++index];
				}
			}
		}

		public CursorPosition Prev(CursorPosition current)
		{
			// Index 0 wraps to Length−1, and a position not on the list comes back unchanged.
			int index = this.IndexOf(current);

			if(index == -1)
			{
				return current;
			}
			else
			{
				if((index) == 0)
				{
					return this[Length-1];
				}
				else
				{
					return this[--index];
				}
			}
		}

		// takes the position and returns the position on the 
		// opposite arch, providing what ever reference is 
		// being used has a position on that arch
		public CursorPosition ToggleArch(CursorPosition position)
		{
			ComputeAllLegalNumericPositionsList();

			// 33 minus the tooth number mirrors it across 1 to 32, so 3 becomes 30 and 16 becomes
			// 17. Side, laterality, measurement and column are kept, and only the row is
			// recomputed for the new tooth.
			byte opToothPosition = (byte)(33 - position.ToothPosition);
			int rowNumber = RowDescriptor.ComputeRowNumber(position.Measurement, position.Side, opToothPosition);

			CursorPosition cp = new CursorPosition(
				opToothPosition, 
				position.Side, 
				position.Laterality, 
				position.Measurement,
				rowNumber,
				position.Column);
			return cp;
		}

		public RecalculationType Calculation
		{
			get
			{
				// Reads and writes go straight through to the current script, so they follow any
				// script swap.
				return Script.Recalculation;
			}
			set
			{
				Script.Recalculation = value;
			}
		}
		
		/// <summary>
		/// Every legal position for teeth that are not skipped. ComputeAllLegalNumericPositionsList
		/// rebuilds it only while allCursorPositionsDirty is set.
		/// </summary>
		private ArrayList allCursorPositions;
		private bool allCursorPositionsDirty;
		private ISkip _skip;
	}
}
