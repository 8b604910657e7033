/*
 * Keeps report options keyed by their OptionName, with the names listed in the order they were
 * first added.
 */
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>The named sets of report options, by name.</summary>
	public class ReportOptionList : IReportOptionList
	{
		private Hashtable _options = new Hashtable();
		private ArrayList _names = new ArrayList();

		public void Add(IReportOption option)
		{
			// Re-adding a name replaces its option but keeps its original place in the name list.
			if (!_names.Contains(option.OptionName))
				_names.Add(option.OptionName);
			_options[option.OptionName] = option;
		}

		public void Update(IReportOption option)
		{
			Add(option);
		}

		public string[] GetReportOptionNames()
		{
			return (string[])_names.ToArray(typeof(string));
		}
	}
}
