using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A medical alert the practice defines; a patient's alert mask has bit DefId-1 set for it.
	/// </summary>
	[TableMapping("DefMedAlert_dat")]
	public class DefMedAlertRecord : DefinitionRecord
	{
		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(DefMedAlertRecord), "ORDER BY `DefId`");
		}
	}
}
