using System;

namespace Rallato.Controls
{
	/// <summary>How forms and group boxes paint their background.</summary>
	public enum ERallatoBackgroundStyle
	{
		PelneroStyle = 0,
		WindowsStyle,
		Gradient = PelneroStyle,
		GradientFill = PelneroStyle,
		GradientRectangle = PelneroStyle,
		ShinyGradient = PelneroStyle,
		Solid = WindowsStyle,
		LinearGradient = PelneroStyle,
		LinearGradientInTitleBar = PelneroStyle,
		VistaStyle = PelneroStyle
	}

	/// <summary>Where a group box shows its title.</summary>
	public enum ETextOrientation
	{
		Top = 0,
		Bottom,
		Left,
		Right,
		Up,
		Down,
		Hide,
		Horizontal = Top,
		LeftJustified = Top,
		Center = Top,
		BottomToTop = Up
	}

	/// <summary>What a node of the procedure-code tree holds (kept in its Tag).</summary>
	public enum RallatoProcCodeNodeType
	{
		CategoryNode = 0,
		CodeNode
	}

	/// <summary>Which codes the procedure-code tree lists.</summary>
	public enum RallatoProcCodeTreeType
	{
		ProcedureTree = 0,
		ProcedurePlusMultiCode,
		DiagnosticTree
	}

	/// <summary>Whether a surface entry posts one procedure or one for each surface.</summary>
	public enum ProcPostingOption
	{
		SingleProcPost = 0,
		MultipleProcsPost
	}

	/// <summary>How many providers a provider list lets the user choose.</summary>
	public enum EProvListMultiSelect
	{
		SingleSelection = 0,
		AddAllString,
		MultipleSelection
	}
}

namespace Rallato.Controls.RallatoUltraGrid
{
	/// <summary>Whether a grid shows the row of this list object.</summary>
	public delegate bool DisplayRowFilter(object listObject);
}

namespace Rallato.Controls.ProcButtons
{
	/// <summary>Raised with the codes of the procedures the user chose to post.</summary>
	public delegate void ProcessProcedures(object sender, params string[] codes);

	[Serializable]
	public enum ProcButtonType
	{
		ProcedureButtonType = 0,
		DiagnosticButtonType
	}

	[Serializable]
	public enum ProcButtonTooltipType
	{
		ProcedureDescriptionTTType = 0,
		CustomTTType
	}

	[Serializable]
	public enum ProcButtonFaceType
	{
		TextButtonFaceType = 0,
		ImageButtonFaceType
	}
}

namespace Rallato.ESignControl
{
	/// <summary>Raised when the signature is captured or cleared.</summary>
	public delegate void SignatureChangedHandler(bool hasSignature);
}
