/*
 * Backs the entry-settings screen. The skip-condition properties read and write a SkipConditions
 * object that is loaded from preferences in the constructor and stays in memory until Save writes
 * it back. The range maxima, GMRangeMin and AllCheckBoxCheck are plain fields that are not loaded
 * or saved here, so they start at 0 and false. Scripts and Purge go through the ScriptManager
 * returned by GetScriptManager. The other script operations go through ScriptData, which stays
 * null until a caller assigns it, so it must be set before any of those calls.
 */
using System.Collections;
using Rallato.Perio.Common;
using Rallato.Perio.Business;
using Rallato.Perio.Trails;

namespace Rallato.Perio.Facades
{
    public class EntrySettingsData : IEntrySettingsData
    {
        private int mgjRangeMax;
        private int calRangeMax;
        private int gmRangeMax;
        private int gmRangeMin;
        private int pdRangeMax;
        private bool allCheckBoxCheck;
        private ISkipConditionsPreferences _skipPrefs;
        private ISkipConditions _skip;
        private IScriptSetupData _scriptData;

        public EntrySettingsData(ISkipConditionsPreferences skipPrefs)
        {
            // A fresh SkipConditions object is created first and then filled from the stored
            // preferences.
            _skip = new SkipConditions();
            _skipPrefs = skipPrefs;
            _skipPrefs.LoadSkipConditions(_skip);
        }
        #region IEntrySettingsData Members

        public bool Missing
        {
            // The property names differ from the underlying flags: Missing maps to SkipExtracted.
            get { return _skip.SkipExtracted; }
            set { _skip.SkipExtracted = value; }
        }

        public bool Unerupted
        {
            get { return _skip.SkipUnerupted; }
            set { _skip.SkipUnerupted = value; }
        }

        public bool Pontic
        {
            get { return _skip.SkipPontic; }
            set { _skip.SkipPontic = value; }
        }

        public bool Implant
        {
            get { return _skip.SkipImplant; }
            set { _skip.SkipImplant = value; }
        }

        public bool Crown
        {
            get { return _skip.SkipCrown; }
            set { _skip.SkipCrown = value; }
        }

        public bool ImplantAndCrown
        {
            // Has its own flag, separate from the Implant and Crown flags.
            get { return _skip.SkipImplantAndCrown; }
            set { _skip.SkipImplantAndCrown = value; }
        }

        public bool ImpactedDistal
        {
            get { return _skip.SkipImpactedDistal; }
            set { _skip.SkipImpactedDistal = value; }
        }

        public bool ImpactedMesial
        {
            get { return _skip.SkipImpactedMesial; }
            set { _skip.SkipImpactedMesial = value; }
        }

        public bool AllCheckBoxCheck
        {
            get
            {
                return allCheckBoxCheck;
            }
            set
            {
                allCheckBoxCheck = value;
            }
        }

        /// <summary>
        /// This and the other range values exist only in this object; Save does not write them.
        /// </summary>
        public int PDRangeMax
        {
            get
            {
                return pdRangeMax;
            }
            set
            {
                pdRangeMax = value;
            }
        }

        public int GMRangeMin
        {
            get
            {
                return gmRangeMin;
            }
            set
            {
                gmRangeMin = value;
            }
        }

        public int GMRangeMax
        {
            get
            {
                return gmRangeMax;
            }
            set
            {
                gmRangeMax = value;
            }
        }

        public int CALRangeMax
        {
            get
            {
                return calRangeMax;
            }
            set
            {
                calRangeMax = value;
            }
        }

        public int MGJRangeMax
        {
            get
            {
                return mgjRangeMax;
            }
            set
            {
                mgjRangeMax = value;
            }
        }

        public ArrayList Scripts()
        {
            // The manager returned by GetScriptManager is cast to IScriptsList to get its current
            // scripts.
            ArrayList x = ((IScriptsList)ScriptManager.GetScriptManager()).CurrentScripts();
            return x;
        }

        public void Save()
        {
            // Writes the whole skip-conditions object back to preferences in one call.
            _skipPrefs.SaveSkipConditions(_skip);
        }

        public void Purge(ScriptName scriptName)
        {
            ScriptManager.GetScriptManager().Purge(scriptName);
        }

        public void CopyScript(ScriptName oldName, ScriptName scriptName)
        {
            // Uses _scriptData, which is null until ScriptData is assigned.
            _scriptData.CopyScript(oldName, scriptName);
        }

        public string GetScriptTextFromName(ScriptName name)
        {
            return _scriptData.GetScriptAsString(name);
        }

        public void CreateScriptFromImport(ScriptName n, string t)
        {
            // The imported text is converted to ScriptLegacyString before it is handed on.
            _scriptData.CreateScriptFromLegacyText(n, (ScriptLegacyString)t);
        }

        public ArrayList GetPathsUsedInScript(ScriptName n)
        {
            return _scriptData.GetPathsUsedInScript(n);
        }

        /// <summary>
        /// Returns every defined path, while GetPathsUsedInScript returns only the paths used by
        /// the named script.
        /// </summary>
        public ArrayList GetAllPaths()
        {
            return _scriptData.GetAllDefinedPaths();
        }

        public IScriptSetupData ScriptData
        {
            get { return _scriptData; }
            set { _scriptData = value; }
        }
        #endregion
    }
}
