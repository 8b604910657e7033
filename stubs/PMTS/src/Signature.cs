// Stand-in for PMTS.PMTSTo3rdParty.Interfaces.Signature (the signature-pad device contract).
using System.Drawing;

namespace PMTS.PMTSTo3rdParty.Interfaces.Signature
{
	/// <summary>Ink is the default: what a pen draws on the control without a pad.</summary>
	public enum ESignReturnObjectType
	{
		Ink = 0,
		Image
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
