using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.BizRules;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Overrides the patient questionnaire upload: when set, the next WebSync sends every
	/// patient's questionnaires, not only the changed ones. Kept as [WebSync] QuestUploadOverride
	/// in PELNERO.INI.
	/// </summary>
	public class PatQuestUploadOverride : DialogForm
	{
		public const string Section = "WebSync";
		public const string Key = "QuestUploadOverride";

		private CheckBox m_override = new CheckBox();

		public PatQuestUploadOverride()
			: base("Patient Questionnaire Upload", 360, 90)
		{
			m_override.Text = "Upload all patient questionnaires with the next WebSync";
			m_override.Location = new Point(12, 12);
			m_override.Width = 336;
			m_override.Checked = RegFuncs.GetPrivateProfileEntry(Section, Key, false);
			Controls.Add(m_override);
			AcceptButton = AddButton("OK", 192, 55, delegate
			{
				RegFuncs.WritePrivateProfileEntry(Section, Key, m_override.Checked);
				DialogResult = DialogResult.OK;
			});
			CancelButton = AddButton("Cancel", 273, 55, delegate { DialogResult = DialogResult.Cancel; });
		}
	}
}
