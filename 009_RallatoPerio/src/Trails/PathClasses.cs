/*
 * Models a measurement path: a named, ordered list of IMeasurement items. A path can be built
 * empty, copied from another IPathInformation, or parsed from a comma-separated legacy string of
 * path numbers. Two exception types cover a path name that isn't registered and an obsolete number
 * from 4 to 6 in that string. PathIterator wraps a script, sums the lengths of the script's paths,
 * and indexes its tooth-side paths.
 */
using System;
using System.Collections;
using System.Text;
using Rallato.Perio.Common;

namespace Rallato.Perio.Trails
{
	/// <summary>
	/// Summary description for NonExistantPathException.
	/// </summary>
	public class NonExistantPathException: Exception{
		
		/// <summary>
		/// The message goes only to the console; no text is passed to the base Exception, so
		/// Message keeps its default wording.
		/// </summary>
		public NonExistantPathException(string pathName)
		{
			Console.WriteLine("Path "+pathName+" is not registered with the system.");
		}
	}

	public class ObsoletePathNumberException:Exception
	{
		public ObsoletePathNumberException()
		{
			Console.WriteLine("Attempted to assign obsolete 4,5,6 value to a Path.");
		}
	}

	/// <summary>
	/// Summary description for PathClasses.
	/// </summary>
	public class Path:IPath, IPathInformation
	{
		PathName _name;
		ArrayList _path;



		/// <summary>
		/// Each read returns whatever PathManager.GetPathManager gives back.
		/// </summary>
		public static IPathManager  PathManager
		{
			get{
				return Rallato.Perio.Trails.PathManager.GetPathManager();
			}
		}

		public Path(PathName pathName)
		{
			_path= new ArrayList();
			_name=pathName;
		}

		public Path(IPathInformation pInfo)
		{
			// A source with no name throws. Otherwise its measurements are added one by one into a
			// new list, so the two paths share the item objects but not the list.
			if(null==pInfo.PathName)
				throw new Exception("Must set path name.");
			
			_path = new ArrayList();
			_name = pInfo.PathName;

			for(int i=0; i<pInfo.Length; i++)
			{
				_path.Add(pInfo.Measurements[i]);
			}
		}

		public Path(PathName pathName, string pathString)
		{
			_path = new ArrayList();
			_name=pathName;
			// Parsing happens in the LegacyPathString setter, which replaces the list created just
			// above.
			this.LegacyPathString = (PathLegacyString)pathString;
		}

		#region IPathInformation Members

		public PathLegacyString LegacyPathString
		{
			get
			{
				StringBuilder output = new StringBuilder();
				foreach(IMeasurement m in _path)
				{
					output.Append(m.LegacyPathNumber);
					output.Append(",");
				}
				// Each LegacyPathNumber is joined with commas and the trailing comma is trimmed.
				// For example, numbers 1, 2 and 3 give "1,2,3", and an empty path gives an empty
				// string.
				return (PathLegacyString)output.ToString().TrimEnd(new char[]{','});
				
			}
			set
			{
				string[] array = value.Split(new char[]{','});
				_path = new ArrayList();
				int temp;
				Measurement m;

				foreach(string pathNumber in array)
				{
					// Empty pieces are skipped, so "1,,2" or a trailing comma adds nothing.
					// Non-numeric text makes Int32.Parse throw FormatException.
					if(pathNumber !="")
					{
						temp = Int32.Parse(pathNumber);
						// Because _path was already replaced, this throw leaves the path holding
						// only the numbers parsed before the obsolete one.
						if(temp>=4&&temp <=6)
						{
							throw new ObsoletePathNumberException();
						}
						m = new Measurement();
						m.LegacyPathNumber = temp;
						_path.Add(m);
					}
				}
			}
		}

		public IMeasurement this[int index]
		{
			get
			{
				// An empty path returns null for any index. Otherwise, an out-of-range index
				// throws from ArrayList.
				if(_path.Count>0)
				{
					return (IMeasurement)_path[index];
				}
				return null;
			}
			set
			{
				_path[index] = value;
			}
		}

		public int Length
		{
			get
			{
				// Counts the measurements, so an empty path reports 0.
				return _path.Count;
			}
		}

		public PathName PathName
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string PathNameForScript
		{
			get
			{
				// A two-character name made of P and a digit, such as "P3", is returned unchanged.
				// Any other name gets a P prefix, so "PD Forward" becomes "PPD Forward".
				if(_name.Value.Length==2 && _name.Value[0]== 'P' && Char.IsDigit(_name.Value[1]))
				{
					return _name.Value;
				}
				else
				{
					return "P"+_name.Value;
				}
			}
		}

		public string Name
		{
			get
			{
				return _name.Value;
			}
		}

		/// <summary>
		/// The live list is returned, so changes made through it alter this path directly.
		/// </summary>
		public ArrayList Measurements
		{
			get
			{
				return _path;
			}
			set
			{
				_path=value;
			}
		}
		#endregion
		/// <summary>
		/// This method checks the path to be sure it contains a standard
		/// path.
		/// </summary>
		/// <returns>True if the path contains a standard perio name.</returns>
		public bool IsStandardPath()
		{
			// The match is exact and case-sensitive against the eight forward and back names.
			switch(this.PathName.Value)
			{
				case "PD Forward":
				case "PD Back":
				case "GM Forward":
				case "GM Back":
				case "CAL Forward":
				case "CAL Back":
				case "MGJ Forward":
				case "MGJ Back":
					return true;

				default:
					return false;
			}
		}
	}



	/// <summary>
	/// Simple iterator class that iterates over a script.
	/// </summary>
	public class PathIterator{
		IScript _script;
		ISkipConditions _skip;
		
		/// <summary>
		/// Constructor for PathIterator
		/// </summary>
		public PathIterator(ISkipConditions skip, IScript script){
			_skip = skip;
			_script = script;
			
		}
		
		/// <summary>
		/// Length of the iteration.  Does not account for skip.
		/// </summary>
		public int Length
		{
			get
			{
				int scriptLen = _script.Length;
				int iterationTotal=0;

				// Adds up the reported lengths of all paths.
				for(int i=0;i<scriptLen; i++)
				{
					IPath scriptPath = _script[i].ThePath;
					// The cast throws InvalidCastException for any script path that does not
					// implement IPathInformation.
					iterationTotal += ((IPathInformation)scriptPath).Length;
				}
				return iterationTotal;
			}
		}

		public IToothSidePath  this[int scriptIndex]{
			get{
				// The index selects a script entry, not a measurement, so its range is the
				// script's length rather than the Length total above.
				return _script[(int) scriptIndex];
			}
		}
	}

}
