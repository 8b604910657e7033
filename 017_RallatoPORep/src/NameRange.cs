namespace Rallato.PORep
{
	/// <summary>
	/// The name-range condition of the range loaders: a name from the start bound on, up to the end
	/// bound compared with as many characters of the name as the bound has. An empty or null bound
	/// leaves that side open, and a trailing '%' is dropped.
	/// </summary>
	internal static class NameRange
	{
		internal static string Clause(string nameExpression)
		{
			return "WHERE " + nameExpression + " >= ? AND LEFT(" + nameExpression + ", CHAR_LENGTH(?)) <= ?";
		}

		internal static object[] Values(string rangeStart, string rangeEnd)
		{
			string start = Bound(rangeStart), end = Bound(rangeEnd);
			return new object[] { start, end, end };
		}

		private static string Bound(string bound)
		{
			if (bound == null || bound == "<ALL>")
				return "";
			int wildcard = bound.LastIndexOf('%');
			return wildcard == -1 ? bound : bound.Remove(wildcard);
		}
	}
}
