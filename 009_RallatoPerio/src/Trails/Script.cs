/*
 * Builds a data-entry script as an ordered list of tooth, side and path entries, and converts it
 * to and from the legacy comma string. Each entry holds only a path name and fetches the path from
 * the shared PathManager on every read, so a script follows later changes to a saved path.
 * StandardScript loads the preferences' default string, and ScriptIterator loads each saved script
 * through a script manager.
 */
using System;
using System.Collections;
using System.Text;
using Rallato.Perio.Common;

namespace Rallato.Perio.Trails
{
	/// <summary>A tooth, the side entered on it and the path followed there.</summary>
	public class ToothSidePath : IToothSidePath
	{
		private byte _toothPosition;
		private ToothSide _side;
		private PathName _pathName;

		public ToothSidePath(byte toothPosition, ToothSide side, PathName pathName)
		{
			_toothPosition = toothPosition;
			_side = side;
			_pathName = pathName;
		}

		public byte ToothPosition
		{
			get { return _toothPosition; }
		}

		public ToothSide Side
		{
			get { return _side; }
		}

		public IPath ThePath
		{
			// The path is looked up anew on each call; the cast needs GetPath's result to be an
			// IPath.
			get { return (IPath)PathManager.GetPathManager().GetPath(_pathName); }
		}
	}

	/// <summary>
	/// A data-entry script: the teeth in order, each with its side and path. Its legacy string is
	/// "F,P1,1,2,...,L,P2,16,15,..." (F facial, L lingual, then a path token "P"+name, then teeth).
	/// </summary>
	public class Script : IScript
	{
		private ScriptName _name;
		private ArrayList _positions = new ArrayList();
		private bool _lettersTrail;
		private RecalculationType _recalculation = RecalculationType.NONE;

		public Script(ScriptName name)
		{
			_name = name;
		}

		public ScriptName Name
		{
			get { return _name; }
		}

		public int Length
		{
			get { return _positions.Count; }
		}

		public IToothSidePath this[int index]
		{
			get { return (IToothSidePath)_positions[index]; }
		}

		public bool LettersTrail
		{
			get { return _lettersTrail; }
			set { _lettersTrail = value; }
		}

		public RecalculationType Recalculation
		{
			get { return _recalculation; }
			set { _recalculation = value; }
		}

		public ArrayList ToothSidePathList
		{
			get { return _positions; }
			// The setter copies the list, so later changes to the caller's list do not reach the
			// script; the getter hands out the live list.
			set { _positions = value == null ? new ArrayList() : new ArrayList(value); }
		}

		public void AddPosition(IToothSidePath position)
		{
			_positions.Add(position);
		}

		public bool UsesPath(PathName name)
		{
			// The foreach casts each entry to ToothSidePath, so entries added through AddPosition
			// must be of that class or InvalidCastException is thrown; the same holds for
			// LegacyStringValue.
			foreach (ToothSidePath position in _positions)
			{
				if (position.ThePath.PathName == name)
					return true;
			}
			return false;
		}

		private static string PathToken(PathName name)
		{
			string value = name.Value;
			// Names from "P1" to "P9" are already tokens; any other name gets a P prefix, so "PD
			// Forward" becomes "PPD Forward".
			return value.Length == 2 && value[0] == 'P' && char.IsDigit(value[1]) ? value : "P" + value;
		}

		public ScriptLegacyString LegacyStringValue
		{
			get
			{
				StringBuilder text = new StringBuilder();
				ToothSide side = ToothSide.Facial;
				string path = null;
				foreach (ToothSidePath position in _positions)
				{
					string token = PathToken(position.ThePath.PathName);
					// A side and path header is written only where either one changes: facial P1
					// teeth 1 and 2, then lingual P1 tooth 16, give "F,P1,1,2,L,P1,16". The
					// trailing comma is trimmed, and an empty script gives an empty string.
					if (path == null || position.Side != side || token != path)
					{
						side = position.Side;
						path = token;
						text.Append(side == ToothSide.Lingual ? "L," : "F,").Append(path).Append(',');
					}
					text.Append(position.ToothPosition).Append(',');
				}
				return new ScriptLegacyString(text.ToString().TrimEnd(','));
			}
			set
			{
				// Positions are replaced before parsing, so a FormatException leaves only the
				// teeth read up to the bad token. Parsing starts as facial on path P1, and a token
				// "PPD Forward" selects the path "PD Forward".
				_positions = new ArrayList();
				ToothSide side = ToothSide.Facial;
				PathName path = new PathName("P1");
				foreach (string token in value.Value.Split(','))
				{
					string t = token.Trim();
					byte tooth;
					if (t.Length == 0)
						continue;
					if (byte.TryParse(t, out tooth))
						_positions.Add(new ToothSidePath(tooth, side, path));
					else if (t == "F")
						side = ToothSide.Facial;
					else if (t == "L")
						side = ToothSide.Lingual;
					else if (t[0] == 'P')
						path = new PathName(t.Length == 2 && char.IsDigit(t[1]) ? t : t.Substring(1));
					else
						throw new FormatException("Not a script token: " + t);
				}
			}
		}
	}

	/// <summary>The script used when none is chosen: the preferences' default script string.</summary>
	public class StandardScript : Script
	{
		public StandardScript()
			: base(new ScriptName("Pelnero Default Script"))
		{
			LegacyStringValue = new Preferences.PathScriptPreferences().DefaultScriptString;
		}
	}

	/// <summary>Walks every saved script of a script manager.</summary>
	public class ScriptIterator : IEnumerable
	{
		private IScriptManager _scripts;

		public ScriptIterator(IScriptManager scripts)
		{
			_scripts = scripts;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList scripts = new ArrayList();
			foreach (string name in _scripts.CurrentScripts())
				scripts.Add(_scripts.GetScript(new ScriptName(name)));
			return scripts.GetEnumerator();
		}
	}
}
