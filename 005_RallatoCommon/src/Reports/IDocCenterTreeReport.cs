/*
 * Exposes tree nodes for a document center report, typed only as object.
 */
namespace Rallato.Common.Reports
{
	public interface IDocCenterTreeReport
	{
		object TreeNodes { get;}
	}
}
