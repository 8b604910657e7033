/*
 * Defines the numeric codes of the questionnaire: question and response types, respondent,
 * form-setup and report choices, and the field codes of the lookups. eQuestionTypes and
 * eResponseType give each type the same number name by name, so a value can be cast from one to
 * the other. Field codes share one space: patient 51 to 75, medical alerts 76, referral 77,
 * employer 78 to 85, insurance 86 to 94 and guarantor 95.
 */
namespace Rallato.Questionnaire
{
    /// <summary>
    /// No member is 0, so a default or unset value of this type matches no name.
    /// </summary>
    public enum FormRespondentTypes : int
    {
        Patient = 1,
        Provider_Staff = 2,
    }

    /// <summary>
    /// BasedOnSelectedForm is 0, so it is the value of a field of this type that was never set.
    /// </summary>
    public enum NewQFormTypes : int
    {
        BasedOnSelectedForm = 0,
        WithNothingSetup = 1,
        EditInactiveNewVersion = 2,
        EditNewVersion = 3,
        EditSameVersion = 4,
    }

    /// <summary>
    /// None is 0 and therefore the default value of this type.
    /// </summary>
    public enum ReportTypes : int
    {
        None = 0,
        Default = 1,
        Classic = 2,
        Elegant = 3,
        Modern = 4,
        Retro = 5,
    }

    /// <summary>
    /// Employer field codes 78 to 85; headofhouse 78 is the same number as the head-of-house codes
    /// of the patient and responsible-party enums.
    /// </summary>
    public enum eEmployerResponseTypes : short
    {
        headofhouse = 78,
        name = 79,
        street1 = 80,
        street2 = 81,
        city = 82,
        state = 83,
        zip = 84,
        phone = 85,
    }

    /// <summary>
    /// Insurance field codes 86 to 94, directly after the employer codes; unlike the employer
    /// codes, there is no phone code.
    /// </summary>
    public enum eInsuranceResponseTypes : short
    {
        id = 86,
        group = 87,
        relationship = 88,
        name = 89,
        street1 = 90,
        street2 = 91,
        city = 92,
        state = 93,
        zip = 94,
    }

    public enum eMedicalAlertTypes : short
    {
        medicalalerts = 76,
    }

    public enum ePatientResponseTypes : short
    {
        last = 51,
        first = 52,
        mi = 53,
        preferred = 54,
        title = 55,
        gender = 56,
        status = 57,
        chart = 58,
        bday = 59,
        ssn = 60,
        license = 61,
        prevvisit = 62,
        email = 63,
        street1 = 64,
        street2 = 65,
        city = 66,
        state = 67,
        zip = 68,
        home = 69,
        work = 70,
        ext = 71,
        call = 72,
        fax = 73,
        mobile = 74,
        other = 75,
        /// <summary>
        /// Takes 78 from the responsible-party enum, so the patient, responsible-party and employer
        /// head-of-house entries all carry one code.
        /// </summary>
        headofhouse = eResponsiblePartyResponseTypes.headofhouse,
        /// <summary>
        /// 95 lies after the insurance codes, outside the 51 to 75 run of the other patient fields.
        /// </summary>
        guarantor = 95,
    }

    /// <summary>
    /// 0 Undefined is the default; 18 to 20 are unused, and 21 to 39 are the lookup blocks, whose
    /// All and Brief pairs differ by one.
    /// </summary>
    public enum eQuestionTypes : short
    {
        Undefined = 0,
        BlankLine = 1,
        Separator = 2,
        BodyText = 3,
        HeaderText = 4,
        SubHeaderText = 5,
        CondensedText = 6,
        NoteText = 7,
        ShortText = 8,
        DateText = 9,
        YesNo = 10,
        Number = 11,
        Amount = 12,
        OneChoiceList = 13,
        CheckboxList = 14,
        Confirmation = 15,
        SignatureAndDate = 16,
        PageBreak = 17,
        PatientAll = 21,
        PatientBrief = 22,
        PatientName = 23,
        PatientAddress = 24,
        PatientPhone = 25,
        MedicalAlerts = 26,
        Referral = 27,
        RespPartyAll = 28,
        RespPartyBrief = 29,
        RespPartyName = 30,
        Employer = 31,
        PriDentInsAll = 32,
        PriDentInsBrief = 33,
        SecDentInsAll = 34,
        SecDentInsBrief = 35,
        PriMedInsAll = 36,
        PriMedInsBrief = 37,
        SecMedInsAll = 38,
        SecMedInsBrief = 39,
    }

    public enum eReferralTypes : short
    {
        referral = 77,
    }

    /// <summary>
    /// Stored as int while eQuestionTypes is short, and with no 0 member, so default(eResponseType)
    /// matches no name.
    /// </summary>
    public enum eResponseType : int
    {
        BlankLine = 1,
        Separator = 2,
        BodyText = 3,
        HeaderText = 4,
        SubHeaderText = 5,
        CondensedText = 6,
        NoteResponse = 7,
        ShortTextResponse = 8,
        DateResponse = 9,
        YesOrNoResponse = 10,
        NumberResponse = 11,
        AmountResponse = 12,
        OneChoiceFromList = 13,
        CheckboxList = 14,
        Confirmation = 15,
        SignatureAndDate = 16,
        PageBreak = 17,
        PatientDemographicsAll = 21,
        PatientDemographicsBrief = 22,
        PatientNameInformation = 23,
        PatientAddressInformation = 24,
        PatientPhoneInformation = 25,
        MedicalAlerts = 26,
        ReferralName = 27,
        SpouseResponsiblePartyAll = 28,
        SpouseResponsiblePartyBrief = 29,
        SpouseResponsiblePartyName = 30,
        EmploymentInformation = 31,
        PrimaryDentalInsuranceInformation = 32,
        PrimaryDentalInsuranceInfoBrief = 33,
        SecondaryDentalInsuranceInfo = 34,
        SecondaryDentalInsuranceInfoBrief = 35,
        PrimaryMedicalInsuranceInfo = 36,
        PrimaryMedicalInsuranceInfoBrief = 37,
        SecondaryMedicalInsuranceInfo = 38,
        SecondaryMedicalInsuranceInfoBrief = 39,
    }

    public enum eResponsiblePartyResponseTypes : short
    {
        /// <summary>
        /// 78 here is a field code, while patient to patient2 are answer values that reuse 1 to 4
        /// and so are not field or question type codes.
        /// </summary>
        headofhouse = 78,
        // The values of the head-of-house choice (0 is none): the patient, the patient's spouse, or
        // the guarantor of a dependent (patient1) or of a spouse who is not head of house (patient2).
        patient = 1,
        spouse = 2,
        patient1 = 3,
        patient2 = 4,
    }

    /// <summary>
    /// The response codes of the lookup questions, in the code space above: medical alerts 76,
    /// referral 77, employer 78-85.
    /// </summary>
    public enum eResponseTypes : short
    {
        MedicalAlert = eMedicalAlertTypes.medicalalerts,
        ReferringDentist = eReferralTypes.referral,
        /// <summary>
        /// Employer uses the head-of-house code 78 rather than a number of its own.
        /// </summary>
        Employer = eEmployerResponseTypes.headofhouse,
        EmployerName = eEmployerResponseTypes.name,
        EmployerStreet = eEmployerResponseTypes.street1,
        EmployerStreet2 = eEmployerResponseTypes.street2,
        EmployerCity = eEmployerResponseTypes.city,
        EmployerState = eEmployerResponseTypes.state,
        EmployerZip = eEmployerResponseTypes.zip,
        EmployerPhone = eEmployerResponseTypes.phone,
    }

    /// <summary>
    /// The last question type answered by a plain form control; earlier answers of these types are
    /// carried into a new response set.
    /// </summary>
    public static class FormControlTypes
    {
        /// <summary>
        /// As a const, the value 9 is copied into callers at compile time, so changing it needs
        /// them rebuilt.
        /// </summary>
        public const eQuestionTypes DatePicker = eQuestionTypes.DateText;
    }
}
