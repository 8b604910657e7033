/*
 * Identifies program modules, with zero as InvalidModule.
 */
namespace Rallato.Common {
  public enum EPelneroModule {
    InvalidModule = 0,
    Ledger,
    Office,
    FamilyFile,
    AppointmentBook,
    AppointmentList,
    Chart,
    PrintModule,
    CollectionManager,
    TxPlanManager,
    ReferralManager,
    TxPlanner,
    Perio,
    Presenter,
    DocumentCenter,
    PatientPicture,
    PatientQuestionaire,
    DocCenter = DocumentCenter,
    /// <summary>
    /// Set explicitly because an implicit value here would follow the DocCenter alias and become
    /// DocumentCenter + 1, which is PatientPicture's value.
    /// </summary>
    ChartStandalone = PatientQuestionaire + 1
  }
}
