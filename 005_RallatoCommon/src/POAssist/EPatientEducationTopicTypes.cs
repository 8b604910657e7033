namespace Rallato.Common.POAssist
{
	/// <summary>
	/// Short-backed. PelneroTopic is 0, so the zero default means PelneroTopic.
	/// </summary>
	public enum EPatientEducationTopicTypes : short
	{
		PelneroTopic = 0,
		GuruTopic
	}
}
