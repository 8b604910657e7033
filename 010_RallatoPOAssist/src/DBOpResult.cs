/*
 * Carries a database operation's outcome: a result code plus optional detail code and text,
 * defaulting to none.
 */
using Rallato.PORep;
using Rallato.Persist;

namespace Rallato.POAssist
{
	public struct DBOpResult
	{
 		public EDBResult				Result;
		public EDBAdditionalInformation	AdditionalInformation;
		public string					AdditionalInfoText;
		public DBOpResult(EDBResult eResult)
		{
			Result = eResult;
			AdditionalInfoText = "";
			AdditionalInformation = EDBAdditionalInformation.NoAdditionaInfo;
		}
	}
}
