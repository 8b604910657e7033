/*
 * Maps questionnaire category rows onto the shared definition columns.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A questionnaire category.
	/// </summary>
	[TableMapping("DefQuestCat_dat")]
	public class DefQuestCatRecord : DefinitionRecord
	{
		public static EntityCollection LoadAll()
		{
			// Opens a new connection on each call; rows come in DefId order.
			return new Manager().CreateConnection().GetEntities(typeof(DefQuestCatRecord), "ORDER BY `DefId`");
		}
	}
}
