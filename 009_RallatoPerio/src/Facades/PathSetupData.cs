/*
 * Keeps path setup data in one PathManager that is fetched once by the static constructor and
 * shared by every instance. Added or updated path information is wrapped in a Path before it is
 * stored. Deletes and lookups go by PathName, and usage checks scan the scripts instead of the
 * path store.
 */
using System.Collections;

using Rallato.Perio.Common;
using Rallato.Perio.Trails;

namespace Rallato.Perio.Facades
{
	public class PathSetupData : IPathSetupData
	{
		/// <summary>
		/// Set once during type initialization, so every instance works against the same manager.
		/// </summary>
		private static PathManager		_pathManager;

		//*************************************************************************
		// static members.
		//*************************************************************************
		static PathSetupData()
		{
			_pathManager = PathManager.GetPathManager();
		}

		//*************************************************************************
		// public interface
		//*************************************************************************
		public ArrayList Paths
		{
			get
			{
				return PathManager.AllPathNames();
			}
		}

		//*************************************************************************
		// IPathSetupData interface members.
		//*************************************************************************
		public void Add(IPathInformation path)
		{
			Path thePath = new Path(path);
			PathManager.SetPath(thePath);
		}

		public void Delete(PathName pathName)
		{
			PathManager.Purge(pathName);
		}

		public bool InUse(PathName name)
		{
			IScriptManager scriptManager = ScriptManager.GetScriptManager();
			ScriptIterator iterator = new ScriptIterator(scriptManager);
			// Returns true at the first script that uses the name; with no scripts it returns
			// false.
			foreach (Script script in iterator)
			{
				if (script.UsesPath(name)) return true;
			}

			return false;
		}

		public void Update(PathName oldName, IPathInformation newPath)
		{
			Path thePath = new Path(newPath);
			
			// Standard paths are skipped silently: nothing is stored or purged and no error is
			// raised.
			if (thePath.IsStandardPath()) return;

			PathManager.SetPath(thePath);

			// The old name is purged only when it differs from the new one, and only after the new
			// path has been stored.
			if (oldName != newPath.PathName)
				PathManager.Purge(oldName);
		}

		//*************************************************************************
		// new methods
		//*************************************************************************
        public Common.IPathInformation GetPathFromName(string name)
		{
			return PathManager.GetPath((PathName)name);
		}

		//*************************************************************************
		// private members
		//*************************************************************************
		private PathManager PathManager
		{
			get
			{
				return _pathManager;
			}
		}
	}
}
