/*
 * Checks how QuestionnaireManager and QResponseSetManager save to the database. Saving one form
 * must leave another form's link to a shared question untouched. A response set whose formGuid
 * does not match its form is refused, and one manager must save correctly for two patients in
 * turn. WriteForm, Xml and Answer come from QuestionnaireTests through the static using.
 */
using System;
using System.Xml;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire;
using Rallato.Tests;
using Xunit;
using static Rallato.QuestionnaireTests.QuestionnaireTests;

namespace Rallato.QuestionnaireTests
{
	public class FormLinksAndResponseSetSavingTests
	{
		[Fact]
		public void SavingAFormKeepsTheOrderOfAnotherFormSharingAQuestion()
		{
			// Form 10705 already links question 10711 at order 5; saving form 10710, which also
			// links 10711, must leave that link's order alone.
			TestDatabase.Execute("INSERT INTO QFormQuestionLink_dat (FormUniqueID, QuestionUniqueID, QuestionOrder) VALUES (10705, 10711, 5)");
			WriteForm(10710);
			QuestionnaireManager manager = new QuestionnaireManager();
			manager.SetQuestionnaireByFormID(10710);
			Assert.True(manager.SaveQuestionnaire());

			Assert.Equal(5, Order(10705, 10711));
			Assert.Equal(0, Order(10710, 10711));
			Assert.Equal(3, Order(10710, 10714));
		}

		private static int Order(int form, int question)
		{
			// Links are loaded by question and filtered by form; -1 means the form has no link to
			// that question.
			foreach (QFormQuestionLinkRecord link in QFormQuestionLinkRecord.LoadByQuestionUID(null, question))
				if (link.FormUniqueID == form)
					return link.QuestionOrder;
			return -1;
		}

		[Fact]
		public void AnswersForAnotherFormsGuidStoreNoSet()
		{
			WriteForm(10740);
			QResponseSetManager manager = new QResponseSetManager();
			manager.OpenNewResponseSet(10740, 10740, false);
			XmlDocument xml = Xml(manager.GetXml());
			((XmlElement)xml.DocumentElement).SetAttribute("formGuid", "G-other");

			// With formGuid changed to a value that matches no form, both save paths throw
			// ArgumentException and no response set is written for form 10740.
			Assert.Throws<ArgumentException>(() => new QResponseSetManager().SaveResponses(xml.OuterXml, false));
			Assert.Throws<ArgumentException>(() => new QResponseSetManager().SaveNewPatientResponses(xml.OuterXml, "Ward", "Nina", "J", "PG-new-10740", new DateTime(2026, 6, 1), true));
			Assert.Equal(0, QResponseSetRecord.LoadByFormUID(null, 10740).Count);
		}

		[Fact]
		public void AManagerSavingForASecondPatientStoresThatPatientsGuid()
		{
			WriteForm(10750);
			WriteForm(10760);
			QResponseSetManager opened = new QResponseSetManager();
			opened.OpenNewResponseSet(10750, 10750, false);
			string first = Answer(opened.GetXml());
			opened.OpenNewResponseSet(10760, 10760, false);
			string second = Answer(opened.GetXml());

			QResponseSetManager manager = new QResponseSetManager();
			// Both response sets go through the same manager; the second save must record PG-10760
			// and not carry over the first patient's guid.
			Assert.True(manager.SaveResponses(first, false));
			Assert.True(manager.SaveResponses(second, false));
			Assert.Equal("PG-10760", ((QResponseSetRecord)QResponseSetRecord.LoadByPatient(null, 10760)[0]).NewPatientGUID);
		}
	}
}
