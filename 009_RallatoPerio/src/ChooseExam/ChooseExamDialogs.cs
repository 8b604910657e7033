using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;

namespace Rallato.Perio.ChooseExam
{
  /// <summary>
  /// This is the implementation of the Open Exam Dialog
  /// </summary>
  public class OpenExamDialog : ChooseExamDialog
  {
    /// <summary>
    /// Open kind: a plain list, where OK returns the selected date.
    /// </summary>
    public OpenExamDialog(IOpenExamData data, IVoiceProvider voiceProvider):
      base(data, voiceProvider, ChooseExamDialog.ChooseExamDialogKind.Open)
    {
    }
  } // end of OpenExamDialog implementation

  /// <summary>
  /// This is the implementation of the Delete Exam dialog
  /// </summary>
  public class DeleteExamDialog : ChooseExamDialog
  {
    /// <summary>
    /// Delete kind: the view asks for Yes/No confirmation before returning OK.
    /// </summary>
    public DeleteExamDialog(IDeleteExamData data, IVoiceProvider voiceProvider):
      base(data, voiceProvider, ChooseExamDialog.ChooseExamDialogKind.Delete)
    {
    }
  } // end of DeleteExamDialog implementation

  /// <summary>
  /// This dialog allows the user to select from 2 to 5 exams to compare with
  /// the current exam.
  /// </summary>
  public class ExamComparisonSelectionDialog : ChooseExamDialog
  {
    /// <summary>
    /// Uses the open-exam data interface. The view enables OK only for two to five checked exams.
    /// </summary>
    public ExamComparisonSelectionDialog(IOpenExamData data, IVoiceProvider voiceProvider):
      base(data, voiceProvider, ChooseExamDialogKind.SelectExams)
    {
    }
  } // end of ExamComparisonSelectionDialog
}
