/*
 * Acts as the chart setup facade over a path manager and a script manager, converting between
 * stored scripts and editable lines. A line holds a path, a side and a comma-joined tooth list.
 * GetLines turns each script position into its own line, then merges neighbouring lines that share
 * path and side. Update and PopulateScriptFromLines go the other way, expanding each line back
 * into positions before saving. The remaining members read or copy script settings and list path
 * names.
 */
using System;
using Rallato.Perio.Common;
using Rallato.Perio.Trails;
using System.Collections;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// ScriptSetupData is the interface between the Pelnero call and within
	/// the Graphical chart itself.  This is the facade for the Charts.
	/// </summary>
	public class ScriptSetupData : IScriptSetupData
    {
        IPathManager _pathManager;
        IScriptManager _scriptManager;
		IPathSetupData _pathSetupData; 
		/// <summary>
		/// Both managers are set only here, through the private properties, and most lookups in
		/// this class go through them.
		/// </summary>
		public ScriptSetupData(IPathManager pm, IScriptManager sm)
        {
            Paths = pm;
            Scripts = sm;
        }
		
		// Returns the script's lines, with neighbouring lines of the same path
		// and side merged into one.
		public ArrayList GetLines(ScriptName name)
		{
			IScript sc = Scripts.GetScript(name);
			ArrayList rv = new ArrayList();
            // An empty script returns an empty list at this point, which also keeps MergeLines
            // from throwing on its empty-list precondition.
            if(sc.Length == 0)
                return rv;
			FillPathSideToothList(rv, sc);
			MergeLines(rv);
			return rv;
		}

		/// <summary>
		/// This function is only used in the Setup, and is not necessary
		/// for the final app.  (Really just a Helper method for the Setup)
		/// </summary>
		private void MergeLines(ArrayList list)
		{
			if(list.Count < 1)
				throw new Exception("precondition not met in MergeLines.");
			int i = 0;
			// Only neighbours are compared, and after a merge i stays put so the combined entry is
			// checked against the next one. Example: (S, A, "3"), (S, A, "4"), (S, A, "5"), (T, A,
			// "6") becomes (S, A, "3,4,5"), (T, A, "6"). An S/A entry appearing after the T entry
			// would stay separate.
			while( i < (list.Count - 1))
			{
				PathSideToothList first = (PathSideToothList) list[i];
				PathSideToothList second = (PathSideToothList) list[i+1];
				if(first.Side == second.Side && first.Name == second.Name)
				{
					PathSideToothList rv = Combine(first, second);
					list[i] = rv;
					list.RemoveAt(i+1);
				}
				else
				{
					++i;
				}
			}
		}
		private PathSideToothList Combine(PathSideToothList first, PathSideToothList second)
		{
			if(first.Side != second.Side)
				throw new Exception("Should not combine if the sides are different.");
			if(first.Name != second.Name)
				throw new Exception("Should not Combine if the Paths are different.");
			PathSideToothList rv = new PathSideToothList();
			rv.Name = first.Name;
			rv.Side = first.Side;
			string firstToothList = first.Teeth.ToothList;
			string secondToothList = second.Teeth.ToothList;
			// The two tooth lists are joined as text with a comma, so "3,4" plus "5" gives
			// "3,4,5".
			rv.Teeth = new ToothListString(firstToothList + "," + secondToothList);
			return rv;
		}
		private static void FillPathSideToothList(ArrayList rv, IScript script)
		{
			for(int i = 0; i < script.Length; ++i)
			{
				IToothSidePath tsp = script[i];
				// Each position starts as its own single-tooth line; grouping into runs happens
				// afterwards in MergeLines.
				ToothListString tls = new ToothListString(tsp.ToothPosition.ToString());
				PathSideToothList pstl = new PathSideToothList(tsp.Side, tsp.ThePath.PathName, tls);
				rv.Add(pstl);
			}
		}
		
		public RecalculationType GetCalculationOption(ScriptName name)
		{
			RecalculationType rv = Scripts.GetScript(name).Recalculation;
			return rv;
		}
		public ArrayList ToothPaths
		{
			get
			{
                return Paths.AllPathNames();
            }
        }
        IScriptManager Scripts
        {
            get
            {
                return _scriptManager;
            }
            set
            {
                _scriptManager = value;
            }
        }
        IPathManager Paths
        {
            get
            {
                return _pathManager;
            }
            set
            {
                _pathManager = value;
            }
        }
		public bool Update(ScriptName oldName, ScriptName scriptName, 
			RecalculationType calcOption, ArrayList lines, bool LettersTrail )
        {
            // An empty old name means a new script is being added. Only then are the 75-character
            // limit and the uniqueness check against CurrentScripts applied; either failure shows
            // a warning and returns false without saving anything.
            if(oldName.Value.Equals(""))    // add new script.
            {
                ArrayList scripts = Scripts.CurrentScripts();
                if(scriptName.Value.Length > 75)
				{
                    Rallato.Controls.RallatoMessageBox.Show("The name specified must no longer than 75 characters in length.", 
						"Pelnero Perio Chart", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}
                foreach(string aScript in scripts)
                {
                    if(aScript.Equals(scriptName.Value))
                    {
                        Rallato.Controls.RallatoMessageBox.Show("The script name specified must be unique. Please enter a unique script name.", 
							"Pelnero Perio Chart", System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
						return false;
                    }
                }
            }
            // The script is rebuilt entirely from the edited lines, so positions absent from lines
            // are not carried over from the stored script.
            Script sc = CreateScriptFromLines(scriptName, lines, calcOption, LettersTrail);

            // if they are renaming the script we need to delete the old one.
            if(oldName != "" && oldName != scriptName)
            {
                // On a rename the old script is purged before the new one is saved; when the name
                // is unchanged only the save runs.
                Scripts.Purge(oldName);
            }
			Scripts.SaveScript(sc);
			return true;
        }
		public void CopyScript(ScriptName oldName, ScriptName scriptName)
		{
			// The copy takes the recalculation option, letters-trail flag, legacy string and
			// position list from the old script, read through ScriptManager.GetScriptManager(),
			// and saves them under the new name.
			Script newScript = new Script(scriptName);
			IScript oldscriptObj = ScriptManager.GetScriptManager().GetScript(oldName);
			newScript.Recalculation  = oldscriptObj.Recalculation;
			newScript.LettersTrail = oldscriptObj.LettersTrail;
			newScript.LegacyStringValue = oldscriptObj.LegacyStringValue;
			newScript.ToothSidePathList = oldscriptObj.ToothSidePathList;
			Scripts.SaveScript(newScript);
		}
		public bool GetLettersTrail(ScriptName name)
		{
			IScript rv = ScriptManager.GetScriptManager().GetScript(name);
			return rv.LettersTrail;
		}
		public string GetScriptAsString(ScriptName name)
		{
			IScript rv = ScriptManager.GetScriptManager().GetScript(name);
			return rv.LegacyStringValue.Value;
		}
		public void CreateScriptFromLegacyText(ScriptName n, ScriptLegacyString t)
		{
			// Only the name and legacy string are set here; the other script settings are left as
			// Script's constructor leaves them.
			Script rv = new Script(n);
			rv.LegacyStringValue = t;
			ScriptManager.StaticSaveScript(rv);
		}
		private Script CreateScriptFromLines(ScriptName name, ArrayList lines, RecalculationType option, bool trail)
		{
			Script rv = new Script(name);
			rv.LettersTrail = trail;
			rv.Recalculation = option;
			PopulateScriptFromLines(lines, rv);
			return rv;
		}

		private static void PopulateScriptFromLines(ArrayList lines, IScript rv)
		{
			foreach(PathSideToothList pstl in lines)
			{
				PathName pn = pstl.Name;
				ToothSide ts = pstl.Side;
				ToothListString tls = pstl.Teeth;
				// Each tooth in a line becomes one position with that line's side and path, so a
				// line with teeth 3,4,5 adds three positions in that order.
				foreach(byte toothPosition in tls.Teeth)
				{
					IToothSidePath tsp = new ToothSidePath(toothPosition, ts, pn);
					rv.AddPosition(tsp);
				}
			}
		}
		public IPathSetupData PathSetupData
		{
			get
			{
				return _pathSetupData;
			}
			set
			{
				_pathSetupData = value;
			}
		}
		/// <summary>
		/// return a list of Paths the script uses.  This will not have duplicates
		/// </summary>
		/// <param name="n">The script</param>
		/// <returns>a list (ArrayList) of path names as strings.</returns>
		public ArrayList GetPathsUsedInScript(ScriptName n)
		{
			ArrayList rv = new ArrayList();

            Script script = (Script)Scripts.GetScript(n);
            // Contains keeps only the first occurrence of each path name, so the result follows
            // the order in which the script first uses each path.
            foreach(IToothSidePath pst in script.ToothSidePathList)
			{
				if(!rv.Contains(pst.ThePath.PathName.Value))
                    rv.Add(pst.ThePath.PathName.Value);
			}
			return rv;
		}
        
		public ArrayList GetAllDefinedPaths()
        {
			return Paths.AllPathNames();
        }
    }
}
