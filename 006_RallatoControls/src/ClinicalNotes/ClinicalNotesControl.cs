using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.POAssist;
using Rallato.POAssist.CNSupport;

namespace Rallato.Controls.ClinicalNotes
{
	/// <summary>
	/// The clinical notes of a visit: a text into which the practice's clinical-note templates are
	/// put by their description, and, with voice, a vocabulary of its editing commands.
	/// </summary>
	public class ClinicalNotesControl : UserControl
	{
		/// <summary>Who asks for a template: a voice template command, or the user.</summary>
		public enum CalledContext
		{
			Template,
			User
		}

		private readonly RichTextBox m_notes = new RichTextBox();
		private ClinicalNotesVoice m_voice;

		public ClinicalNotesControl()
		{
			m_notes.Dock = DockStyle.Fill;
			Controls.Add(m_notes);
		}

		public RichTextBox NotesTextBox
		{
			get { return m_notes; }
		}

		/// <summary>The voice commands of the notes, made by InitializeVoice.</summary>
		public ClinicalNotesVoice cncVoice
		{
			get { return m_voice; }
		}

		public void InitializeVoice()
		{
			m_voice = new ClinicalNotesVoice(m_notes);
		}

		/// <summary>Appends the display text of the template with that description; false when there is none.</summary>
		public bool AppendendTemplateByDiscription(string a_description, CalledContext a_context)
		{
			foreach (CNTemplate template in RallatoSysCache.ClinicalNoteTemplates.Templates)
			{
				if (template.Description == a_description)
				{
					if (m_notes.TextLength > 0 && !m_notes.Text.EndsWith("\n"))
						m_notes.AppendText("\n");
					m_notes.AppendText(template.DisplayText);
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>The editing commands of the clinical notes; each is a method invoked by its name.</summary>
	public class ClinicalNotesVoice
	{
		private readonly RichTextBox m_notes;
		private readonly CommandList m_commands = new CommandList();

		public ClinicalNotesVoice(RichTextBox a_notes)
		{
			m_notes = a_notes;
			m_commands.Add(new Command(new VocabItem(1, "Clinical Notes", "Select All", "Select All"), "Voice_SelectAll"));
			m_commands.Add(new Command(new VocabItem(2, "Clinical Notes", "Undo", "Undo"), "Voice_Undo"));
			m_commands.Add(new Command(new VocabItem(3, "Clinical Notes", "New Line", "New Line"), "Voice_NewLine"));
		}

		/// <summary>Makes the notes' vocabulary the current one.</summary>
		public void ActivateCurVocab()
		{
			m_notes.Focus();
		}

		public CommandList GetSubVocab()
		{
			return m_commands;
		}

		public bool Voice_SelectAll(Command a_command, string a_context, string a_recognised)
		{
			m_notes.SelectAll();
			return true;
		}

		public bool Voice_Undo(Command a_command, string a_context, string a_recognised)
		{
			m_notes.Undo();
			return true;
		}

		public bool Voice_NewLine(Command a_command, string a_context, string a_recognised)
		{
			m_notes.AppendText("\n");
			return true;
		}
	}
}
