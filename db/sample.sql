-- The fewest rows that let each program start: the practice, a provider, a patient.
INSERT INTO Practice (PracticeId, BiomEnabled, Title, Street, City, State, Zip, Phone, FiscalMonth)
  VALUES (0, 0, 'Pelnero Family Dental', '100 Main Street', 'Springfield', 'IL', '62701', '2175550100', 1);
INSERT INTO RscProv_dat (RscId, First, Last, Title, Class) VALUES ('DR01', 'Anna', 'Smith', 'DDS', 0);
INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, FamilyId, IsGuarantor, IsHeadOfHouse, Gender, BirthDate)
  VALUES (1, 'John', 'Doe', 'DR01', 1, 1, 1, 1, 'M', '1980-04-12');
-- A patient questionnaire form for the Questionnaire example: the patient's name and a yes/no question.
INSERT INTO QForm_dat (FormUniqueID, FormID, FormName, FormGUID, FormRespondentType, VersionNumber, VersionDate, Active, PracticeInfoFlag)
  VALUES (1, 1, 'Medical History', 'QF-0001', 1, 1, '2026-01-05', 1, 1);
INSERT INTO QQuestion_dat (QuestionUniqueID, QuestionType, QuestionText)
  VALUES (1, 23, 'Patient'), (2, 10, 'Are you taking any medication?');
INSERT INTO QFormQuestionLink_dat (FormUniqueID, QuestionUniqueID, QuestionOrder) VALUES (1, 1, 0), (1, 2, 1);
-- The practice's eCentral sign-in of the WebSync (012).
INSERT INTO WebRsc_dat (Id, UserId, Password) VALUES ('1', 'practice', 'practice');
-- The Document Center's one document type, which a first import files its document under.
INSERT INTO DocCategory_dat (`Key`, Name) VALUES (1, 'General');
