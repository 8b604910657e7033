namespace Rallato.BridaTo.BridaToTools.IdentServices
{
	/// <summary>What IdentServices.verifyAccount learned of a web sign-in.</summary>
	public enum EVerifyAccountStatus
	{
		Undefined,
		AccountValid,
		BadPasswordOrUserId,
		ConnectionProblem
	}
}
