using System;
using Rallato.POAssist;
using Rallato.PORep;

namespace Rallato.Questionnaire
{
	public class ResponsiblePartyQuestion : PatientQuestion, ICloneable
	{
		public ResponsiblePartyQuestion( eQuestionTypes type, QuestionnaireData qData )
			: base( type, qData )
		{
		}

		public override void AddResponse( QResponseManager response )
		{
			try
			{
				// Head-of-house and guarantor answers of the patient type are never passed on.
				if( response.ResponseType == (short)eResponsiblePartyResponseTypes.headofhouse )		// there is a head of house response
					Responses.Add( new ResponseData( eResponsiblePartyResponseTypes.headofhouse.ToString( "G" ), response.ResponseText, response.ResponseType ) );
				else if( response.ResponseType != (short)ePatientResponseTypes.headofhouse && response.ResponseType != (short)ePatientResponseTypes.guarantor )
					base.AddResponse( response );
			}
			catch( Exception )
			{
			}
		}

		public void AddThisPatientInfo( Patient patient, short newHOH )
		{
			// Drops any earlier responses so only this patient's answers remain.
			m_Responses = null;
			if( QuestionType == eQuestionTypes.RespPartyAll && patient != null )	// if the responsible party is asking for additional stuff and patient isn't null then go for it
			{
				if( patient.DriversLicense.Length > 0 )
					Responses.Add( new ResponseData( ePatientResponseTypes.license.ToString( "G" ), patient.DriversLicense, (short)ePatientResponseTypes.license ) );
			}
			Responses.Add( new ResponseData( eResponsiblePartyResponseTypes.headofhouse.ToString( "G" ), newHOH.ToString(), (short)eResponsiblePartyResponseTypes.headofhouse ) );
			// Calls the base version, not this override, so the patient's own details are filled
			// in without looking up a spouse or guarantor.
			base.AddInfo( patient );
		}

		/// <summary>
		/// add responsible party information
		/// if the patient is the head of house and a spouse, the other spouse is stored as the responsible patient
		/// otherwise the patient's guarantor is stored as the responsible patient
		/// </summary>
		public override void AddInfo( Patient patient )
		{
			short n = (short)eResponsiblePartyResponseTypes.patient;
			Patient rpPat = null;
			if( patient.IsHeadOfHouse )
			{
				if( patient.FamPos == (short)eFamPos.spouse )
				{
					rpPat = patient.Spouse;
					if( rpPat != null )
						n = (short)eResponsiblePartyResponseTypes.spouse;
				}
				// Without a spouse record, a head of house is responsible for themselves.
				if( rpPat == null )
					n = (short)eResponsiblePartyResponseTypes.patient;
			}
			else
			{
				if( patient.FamPos == (short)eFamPos.spouse )
					n = (short)eResponsiblePartyResponseTypes.patient2;
				else
					n = (short)eResponsiblePartyResponseTypes.patient1;
				rpPat = patient.Guarantor;
			}
			// A deceased responsible party ends here, before any choice or details are recorded,
			// so the question is left with no head-of-house selection.
			if( rpPat != null && rpPat.Status == EPatientStatus.Deceased )
				return;
			Responses.Add( new ResponseData( eResponsiblePartyResponseTypes.headofhouse.ToString( "G" ), n.ToString(), (short)eResponsiblePartyResponseTypes.headofhouse ) );

			if( rpPat != null )		// there is a responsible patient
			{
				if( QuestionType == eQuestionTypes.RespPartyAll && rpPat.DriversLicense != null )
					Responses.Add( new ResponseData( ePatientResponseTypes.license.ToString( "G" ), rpPat.DriversLicense, (short)ePatientResponseTypes.license ) );

				base.AddInfo( rpPat );
			}
		}

		/// <summary>
		/// gets the checked value for the responsible party question
		/// </summary>
		/// <returns></returns>
		public short GetCheckedResponsibleParty()
		{
			short n;
			foreach( ResponseData rd in Responses )
			{
				if( rd.ResponseType == (short)eResponsiblePartyResponseTypes.headofhouse )		// there is a head of house response
				{
					// A value that does not parse leaves n at 0, the same result as having no
					// selection.
					short.TryParse( rd.Value, out n );
					return n;
				}
			}
			return 0;
		}

		#region ICloneable Members

		public object Clone()
		{
			// Shallow copy, so reference fields such as the response list stay shared with the
			// original.
			return this.MemberwiseClone();
		}

		#endregion
	}
}
