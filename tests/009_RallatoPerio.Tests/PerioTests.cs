/*
 * Exercises the perio business layer without the main window. It covers saving, reading back,
 * redating and deleting an exam in the legacy record, and comparing exams and iterating teeth
 * under the skip rules. It also covers preferences, paths, scripts and trails, the facades behind
 * the comparison, graphic and exam info dialogs, and loading a dental provider. PatientHolder
 * takes the place of the main window's patient provider, and MissingTeeth the place of the tooth
 * chart. OpenPatient reloads a patient from the database, so checks see what was stored rather
 * than the objects in memory.
 */
using System;
using System.Collections;
using Rallato.Common.POAssist;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.Facades;
using Rallato.Perio.Preferences;
using Rallato.Perio.Trails;
using Rallato.PORep.Progress;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>Hands a patient to the facades, as the main window's business object does.</summary>
	internal class PatientHolder : IPatientProvider
	{
		/// <summary>
		/// Holds whatever patient is assigned; nothing checks it for null.
		/// </summary>
		public IPatient Patient { get; set; }
	}

	/// <summary>Tooth states for the skip rules: the teeth named are missing.</summary>
	internal class MissingTeeth : IPerioMouthFilter
	{
		/// <summary>
		/// Tooth numbers reported as extracted; every other condition query returns false.
		/// </summary>
		private readonly short[] m_missing;
		public MissingTeeth(params short[] missing) { m_missing = missing; }
		/// <summary>
		/// Array.IndexOf gives -1 for a tooth not listed, so only listed teeth count as extracted;
		/// with no arguments, none do.
		/// </summary>
		public bool ToothIsExtracted(short tooth) { return Array.IndexOf(m_missing, tooth) >= 0; }
		public bool ToothHasCrown(short tooth) { return false; }
		public bool ToothIsHidden(short tooth) { return false; }
		public bool ToothIsImpactedDistal(short tooth) { return false; }
		public bool ToothIsImpactedMesial(short tooth) { return false; }
		public bool ToothIsImplant(short tooth) { return false; }
		public bool ToothIsPontic(short tooth) { return false; }
		public bool ToothIsUnerupted(short tooth) { return false; }
		public bool ToothHasDenture(short tooth) { return false; }
		public DateTime ToDate { get; set; }
		/// <summary>
		/// Extracted for listed teeth and Normal for every other tooth.
		/// </summary>
		public EPerioToothState MostRecentToothState(short tooth) { return ToothIsExtracted(tooth) ? EPerioToothState.Extracted : EPerioToothState.Normal; }
	}

	public class PerioTests
	{
		private static PerioPatient OpenPatient(int id)
		{
			DatabaseFacade database = new DatabaseFacade();
			PerioPatient patient = new PerioPatient(database);
			// The test fails here unless SelectInitialPatient reports success.
			Assert.True(database.SelectInitialPatient(new PatientID(id), patient));
			return patient;
		}

		private static PerioPatient NewPatient(int id, string last)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Perry', ?, 'DR01')", id, last);
			return OpenPatient(id);
		}

		private static void SetPocketDepth(IPerioExam exam, int tooth, SiteLocationDentistPOV location, int depth)
		{
			ISite site = exam[tooth].GetSite(location);
			site.PocketDepth = depth;
			// The blank flag is cleared together with the depth, because the site keeps the two
			// separately.
			site.PocketDepthBlank = false;
		}

		[Fact]
		public void AnExamIsSavedReadBackMovedToAnotherDateAndDeleted()
		{
			PerioPatient patient = NewPatient(6201, "Probe");
			DatabaseFacade database = new DatabaseFacade();
			IPerioExam exam = patient.CurrentExam;
			Assert.Equal(DateTime.Today, exam.DateOfExam);
			Assert.False(exam.HasExamBeenSaved);
			ISite site = exam[3].GetSite(ToothSide.Facial, Laterality.Mesial);
			site.PocketDepth = 5;
			site.PocketDepthBlank = false;
			site.Bleeding = true;
			ISite lingual = exam[3].GetSite(ToothSide.Lingual, Laterality.Distal);
			lingual.GingivalMargin = -2;
			lingual.GingivalMarginBlank = false;
			exam[14].Mobility = 2;
			exam[30].Plaque = PlaqueEnum.plaqueHeavy;
			exam.GetNote(NoteType.Color).Value = 2;
			exam.MiscellaneousNotes = "Floss daily";
			Assert.True(exam.Dirty);
			database.WriteExamToDatabase(exam);

			// The legacy block: tooth 3's first side starts at 2 * 54 + 18, depths stored plus one.
			PerioRecord record = new PerioRecord(6201, DateTime.Today);
			// 1728 is 32 teeth times 54 bytes each.
			Assert.Equal(1728, record.ExamData.Length);
			// Tooth 3's block starts at 2 * 54 + 18 = 126, and the depth 5 entered above is stored
			// there as 6.
			Assert.Equal(6, record.ExamData[2 * 54 + 18]);
			Assert.Equal(1, record.ExamData[2 * 54 + 18 + 3]);

			// A patient reloaded from the database sees the exam as saved and unchanged.
			IPerioExam loaded = OpenPatient(6201).CurrentExam;
			Assert.True(loaded.HasExamBeenSaved);
			Assert.False(loaded.Dirty);
			Assert.Equal(5, loaded[3].GetSite(ToothSide.Facial, Laterality.Mesial).PocketDepth);
			Assert.True(loaded[3].GetSite(ToothSide.Facial, Laterality.Mesial).Bleeding);
			Assert.True(loaded[3].GetSite(ToothSide.Facial, Laterality.Center).PocketDepthBlank);
			Assert.Equal(-2, loaded[3].GetSite(ToothSide.Lingual, Laterality.Distal).GingivalMargin);
			Assert.Equal(2, loaded[14].Mobility);
			Assert.Equal(PlaqueEnum.plaqueHeavy, loaded[30].Plaque);
			// Color note value 2 reads back as Red.
			Assert.Equal("Red", loaded.GetNote(NoteType.Color).ValueDisplayString);
			Assert.Equal("Floss daily", loaded.MiscellaneousNotes);

			PerioPatient again = OpenPatient(6201);
			DateTime lastWeek = DateTime.Today.AddDays(-7);
			// ChangeExamDate moves the stored record: nothing remains under today, and the depth
			// comes back under last week.
			ChangeExamDateData change = new ChangeExamDateData(again.Exams);
			change.NewDate = lastWeek;
			change.ChangeExamDate();
			Assert.False(PerioRecordWrapper.ExamForDateExists(new PatientID(6201), DateTime.Today));
			Assert.True(PerioRecordWrapper.ExamForDateExists(new PatientID(6201), lastWeek));
			Assert.Equal(5, OpenPatient(6201).Exams[lastWeek][3].GetSite(ToothSide.Facial, Laterality.Mesial).PocketDepth);

			// Deleting through the same patient removes last week's record.
			again.Exams.DeleteExam(lastWeek);
			Assert.False(PerioRecordWrapper.ExamForDateExists(new PatientID(6201), lastWeek));
			Assert.Equal(1, OpenPatient(6201).Exams.Count);
		}

		[Fact]
		public void ExamsAreComparedAndIteratedPastTheTeethTheSkipRulesLeaveOut()
		{
			PerioExam older = new PerioExam();
			PerioExam newer = new PerioExam();
			SetPocketDepth(older, 19, SiteLocationDentistPOV.Site2, 6);
			SetPocketDepth(newer, 19, SiteLocationDentistPOV.Site2, 4);
			older.InjectDatabase(new MissingTeeth());
			newer.InjectDatabase(new MissingTeeth());
			// Older 6 minus newer 4 gives a change of 2 at tooth 19's second site.
			Assert.Equal(2, new ExamComparison(older, newer)[19][SiteLocationDentistPOV.Site2].PocketDepthChange);

			// The skip preference is stored before ToothIter runs, because the iteration below
			// depends on it.
			new SkipTeethWithSelectedConditionsPreferences().SaveSkipConditions(new SkipConditions { SkipExtracted = true });
			// With teeth 1, 16 and 17 missing, 32 - 3 = 29 teeth remain, and iteration begins at
			// tooth 2.
			newer.InjectDatabase(new MissingTeeth(1, 16, 17));
			ArrayList teeth = new ArrayList();
			foreach (IPerioTooth tooth in new ToothIter(newer))
				teeth.Add(tooth.ToothPosition);
			Assert.Equal(29, teeth.Count);
			Assert.False(teeth.Contains((byte)16));
			Assert.Equal((byte)2, teeth[0]);
			int sites = 0;
			foreach (ISite site in new SiteIter(newer))
				sites++;
			// Six sites for each of the 29 teeth, 174 in all.
			Assert.Equal(29 * 6, sites);
		}

		[Fact]
		public void PreferencesAreSavedAndLoadedAgain()
		{
			SkipConditions saved = new SkipConditions { SkipCrown = true, SkipExtracted = false, SkipPontic = true };
			SkipTeethWithSelectedConditionsPreferences skipPreferences = new SkipTeethWithSelectedConditionsPreferences();
			skipPreferences.SaveSkipConditions(saved);
			SkipConditions loaded = new SkipConditions();
			skipPreferences.LoadSkipConditions(loaded);
			Assert.True(loaded.SkipCrown);
			Assert.False(loaded.SkipExtracted);
			Assert.True(loaded.SkipPontic);

			PreferencesFacade preferences = new PreferencesFacade();
			PrintOptionsData print = new PrintOptionsData(preferences);
			print.HideSSN = true;
			print.PrintPreview = false;
			// Update writes the print options, and a second PrintOptionsData on the same facade
			// reads them back.
			print.Update();
			PrintOptionsData reread = new PrintOptionsData(preferences);
			Assert.True(reread.HideSSN);
			Assert.False(reread.PrintPreview);
		}

		[Fact]
		public void APathAndAScriptAreSavedConvertedAndFollowed()
		{
			PathSetupData paths = new PathSetupData();
			paths.Add(new Path(new PathName("Back And Forth"), "3,2,1"));
			Assert.True(paths.Paths.Contains("Back And Forth"));
			Assert.Equal("3,2,1", ((IPath)paths.GetPathFromName("Back And Forth")).LegacyPathString.Value);

			// The random suffix gives a script name that no earlier run has saved.
			ScriptName upperRight = new ScriptName("Upper Right " + Guid.NewGuid().ToString("N"));
			ScriptSetupData scripts = new ScriptSetupData(PathManager.GetPathManager(), ScriptManager.GetScriptManager());
			ArrayList lines = new ArrayList();
			lines.Add(new PathSideToothList(ToothSide.Facial, new PathName("Back And Forth"), new ToothListString("1-3")));
			lines.Add(new PathSideToothList(ToothSide.Facial, new PathName("Back And Forth"), new ToothListString("4")));
			lines.Add(new PathSideToothList(ToothSide.Lingual, new PathName("P1"), new ToothListString("4,3")));
			Assert.True(scripts.Update(new ScriptName(""), upperRight, RecalculationType.CAL, lines, true));
			// The two facial lines on the same path merge into one run of teeth 1 to 4; the
			// lingual line keeps its own order, 4 then 3.
			Assert.Equal("F,PBack And Forth,1,2,3,4,L,P1,4,3", scripts.GetScriptAsString(upperRight));
			Assert.Equal(RecalculationType.CAL, scripts.GetCalculationOption(upperRight));
			Assert.True(scripts.GetLettersTrail(upperRight));
			ArrayList merged = scripts.GetLines(upperRight);
			// The merge leaves two lines out of the three given.
			Assert.Equal(2, merged.Count);
			Assert.Equal("1,2,3,4", ((PathSideToothList)merged[0]).Teeth.ToothList);

			// A legacy text of side letter, path and teeth becomes a script whose only path is P1.
			scripts.CreateScriptFromLegacyText(new ScriptName("Imported"), new ScriptLegacyString("L,P1,32,31"));
			Assert.True(ScriptManager.GetScriptManager().CurrentScripts().Contains("Imported"));
			Assert.Equal(new ArrayList { "P1" }, scripts.GetPathsUsedInScript(new ScriptName("Imported")));

			Trail trail = new Trail();
			trail.ChooseScript(upperRight);
			CursorPosition first = trail.ComputeFirstPosition();
			Assert.Equal((byte)1, first.ToothPosition);
			Assert.Equal(ToothSide.Facial, first.Side);
			Assert.Equal(Laterality.Distal, first.Laterality);
			// Facial teeth 1 to 4 and lingual teeth 4 and 3 make six tooth sides at three sites
			// each: 6 * 3 = 18 steps.
			Assert.Equal((4 + 2) * 3, trail.Length);
			// The path counts as in use once a script refers to it.
			Assert.True(paths.InUse(new PathName("Back And Forth")));
		}

		[Fact]
		public void TheDialogFacadesReadTheExamsOfThePatient()
		{
			PerioPatient patient = NewPatient(6202, "Facade");
			DatabaseFacade database = new DatabaseFacade();
			// The earlier exam gets 7 at tooth 8's mesial-facial site and is saved; today's exam
			// gets 4 and stays unsaved.
			DateTime earlier = DateTime.Today.AddMonths(-3);
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			SetPocketDepth(patient.CurrentExam, 8, SiteLocationDentistPOV.MesialFacial, 7);
			database.WriteExamToDatabase(patient.CurrentExam);
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);
			SetPocketDepth(patient.CurrentExam, 8, SiteLocationDentistPOV.MesialFacial, 4);
			PatientHolder holder = new PatientHolder { Patient = patient };

			ExamComparisonData comparison = new ExamComparisonData(holder, new VisualDisplayOptions(false),
				new ArrayList { earlier, DateTime.Today }, UIToothNumberingSystem.US);
			Assert.Equal(earlier.ToShortDateString(), comparison.ExamDates[0]);
			ISite compared = patient.CurrentExam[8].GetSite(SiteLocationDentistPOV.MesialFacial);
			// Finds which laterality holds tooth 8's mesial-facial site by comparing the site
			// objects, so the comparison below addresses that same site.
			Laterality mesialFacial = compared == patient.CurrentExam[8].GetSite(ToothSide.Facial, Laterality.Mesial) ? Laterality.Mesial : Laterality.Distal;
			// Today's 4 minus the earlier 7 gives -3.
			Assert.Equal(-3, comparison.GetComparison(earlier, DateTime.Today, Measure.ProbingDepth, 8, MouthQuadrant.UpperRight, ToothSide.Facial, mesialFacial));
			// No gingival margin was set, so today's site is blank for it.
			Assert.True(comparison.SiteIsBlank(DateTime.Today, Measure.GingivalMargin, 8, MouthQuadrant.UpperRight, ToothSide.Facial, mesialFacial));

			GraphicalPerioData graphical = new GraphicalPerioData(new VisualPreferencesProvider(), holder, new VisualDisplayOptions(true), UIToothNumberingSystem.US);
			// The graphic data reads today's unsaved 4 from the patient held.
			Assert.Equal(4, graphical.GetPocketDepth(8, SiteLocationDentistPOV.MesialFacial));
			Assert.Contains("Facade", graphical.TitleBarText);

			ExamInfoData info = new ExamInfoData(holder);
			// This case type name sets CaseType 3 on the current exam.
			info.SetCaseType("Type III - Agressive Periodontitis");
			info.SetPatientStatus("Juvenile", true);
			info.Notes[NoteType.Bleeding].SetValueByString("Generalized");
			Assert.Equal(3, patient.CurrentExam.CaseType);
			Assert.True(info.GetPatientStatus("Juvenile"));
			Assert.False(info.GetPerioStatus("Acute"));
			// CopyToClipboard returns the text it builds, which is checked for the case type, the
			// status and the bleeding note.
			string text = info.CopyToClipboard();
			Assert.Contains("Type III - Agressive Periodontitis", text);
			Assert.Contains("Juvenile", text);
			Assert.Contains("Generalized", text);
		}

		[Fact]
		public void ADentalProviderIsLoadedWithItsAddress()
		{
			// The cache is refreshed after the provider row changes, so the load sees the new
			// street and city.
			TestDatabase.Execute("UPDATE RscProv_dat SET Street = '5 Oak Lane', City = 'Springfield' WHERE RscId = 'DR01'");
			Rallato.POAssist.RallatoSysCache.Refresh();
			DentalProvider provider = new DentalProvider();
			new DatabaseFacade().LoadDentalProvider("DR01", provider);
			Assert.Equal("DR01", provider.ProviderId.Id);
			Assert.Contains("Smith", provider.FullName);
			Assert.Equal("5 Oak Lane", provider.Address.Line1);
			Assert.Equal("Springfield", provider.Address.City);
		}
	}
}
