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
-- Provider DR1's punches for the TimeClockExample week (2026-05-01 to 2026-05-07), and a time-clock note
-- (type 51; the note id is the provider code as a number: 'D' + 'R' * 256 + '1' * 65536; 'u' = added by the user).
INSERT INTO TcAttach (Attach2Id, PunchDate, Punch1Time, Punch1Type, Punch2Time, Punch2Type, Punch3Time, Punch3Type, Punch4Time, Punch4Type)
  VALUES ('DR1', '2026-05-04', '08:00', 1, '12:00', 1, '12:30', 1, '17:00', 1),
         ('DR1', '2026-05-05', '09:15', 1, '17:30', 1, '00:00', 0, '00:00', 0),
         ('DR1', '2026-05-06', '07:45', 1, '11:45', 1, '13:00', 1, '16:15', 1);
INSERT INTO Note (NoteId, Type, Date, Text) VALUES (3232324, 51, '2026-05-05', 'ulate start, dentist appointment');
-- Ledger entries of patient 1, his own guarantor, for the balance forward example: an opening balance, a charge,
-- an insurance payment, a payment and an adjustment.
INSERT INTO BalInit_dat (GuarId, PatId, Date, TotalAmount) VALUES (1, 1, '2026-01-02', 120.00);
INSERT INTO Charges_dat (PatId, Date, Amount) VALUES (1, '2026-02-03', 95.00);
INSERT INTO InsPayment_dat (PatId, Date, Amount) VALUES (1, '2026-02-20', -60.00);
INSERT INTO Payment_dat (GuarId, PatientPaymentLink, Date, Amount) VALUES (1, 0, '2026-03-05', -100.00);
INSERT INTO Adjust_dat (GuarId, PayAdjustPatId, Date, Amount) VALUES (1, 1, '2026-03-05', -5.00);
-- The Document Center's one document type, which a first import files its document under.
INSERT INTO DocCategory_dat (`Key`, Name) VALUES (1, 'General');
