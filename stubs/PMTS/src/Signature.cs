// Stand-in for PMTS.PMTSTo3rdParty.Interfaces.Signature (the signature-pad device contract).
using System.Drawing;

namespace PMTS.PMTSTo3rdParty.Interfaces.Signature
{
	public enum ESignReturnObjectType
	{
		Image = 0,
		Ink
	}

	/// <summary>A signature a pad captured: an Image, or serialized ink strokes (byte[]).</summary>
	public interface IESignReturnObject
	{
		ESignReturnObjectType ReturnType { get; }
		object Signature { get; }
		Size Size { get; }
	}

	/// <summary>A signature pad.</summary>
	public interface IESignatureDevice
	{
		IESignReturnObject GetSignature();
		bool Connected { get; }
	}
}
