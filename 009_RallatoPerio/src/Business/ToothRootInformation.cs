/*
 * Tells which kind of root, if any, lies at a given position of one tooth by looking it up in a
 * fixed two-dimensional table. The constructor fixes the row from a tooth number and the indexer
 * picks the column, so each instance serves a single tooth and every read is one array access.
 * SiteTypes is an instance field with an initializer, so every new object builds its own copy of
 * the table. Rows filled only with nonsite give nonsite for every position rather than an error.
 */
namespace Rallato.Perio.Business
{
	/// <summary>
	/// Summary description for ToothRootInformation.
	///The intent of this class is to make a Map of the types of roots 
	///for each site on a given tooth.  It is indexed by site position.
	///
	///		f f f f
	///		1 1 2 3
	///		4 6 5 8
	///		F S A M
	///
	/// F = Facial
	/// S = Stipple
	/// A = Attachment (Lingual-Palatal)
	/// M = Mesial
	/// D = Distal
	/// 
	/// 6 = no root here
	/// 
	/// </summary>
	public class ToothRootInformation
	{
		// array dimentions refer to tooth position and site position respectively.
		private Rallato.Perio.Common.SiteType[,] SiteTypes ={
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.splint, 	Rallato.Perio.Common.SiteType.Distal, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.Mesial},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Distal, 	Rallato.Perio.Common.SiteType.splint, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.Attachment},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Mesial, 	Rallato.Perio.Common.SiteType.Attachment, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite},
															{	Rallato.Perio.Common.SiteType.Facial, 	Rallato.Perio.Common.SiteType.Stipple, 	Rallato.Perio.Common.SiteType.nonsite, 	Rallato.Perio.Common.SiteType.nonsite}};

		/// <summary>
		/// This is the row of SiteTypes that every indexer read uses. It is set once in the
		/// constructor and never changed, so an instance cannot be moved to another tooth.
		/// </summary>
		private int currentToothIndex;
														
		/// <summary>
		/// Stores the tooth number without checking it. A negative number, or one past the table's
		/// last row, is only caught on the first indexer read, where the array access throws
		/// IndexOutOfRangeException. Row 0 holds only nonsite entries, so passing 0 yields nonsite
		/// for every position.
		/// </summary>
		public ToothRootInformation(int toothNumber)
		{
			currentToothIndex = toothNumber;
		}

		/// <summary>
		/// Returns the entry in column index of this tooth's row. Example: for new
		/// ToothRootInformation(1), index 0 gives Facial, 1 gives Attachment, 2 gives Mesial and 3
		/// gives nonsite. For tooth 5, index 0 gives splint and 1 gives Distal. For tooth 12, index
		/// 1 gives splint. The table has exactly four columns, which is why the upper bound checked
		/// below is 3.
		/// </summary>
		public Rallato.Perio.Common.SiteType this[int index]
		{
			get{
				// Rejects a column outside 0 to 3 with FurcationOutOfRange, handing it the failing
				// index, instead of letting the array throw. The tooth row is not checked here.
				if( index < 0 || index > 3)
					throw new FurcationOutOfRange(index);
				else
					return SiteTypes[currentToothIndex,index];
			}
		}
	}
}
