/*
 * Rebuilds a perio exam from a stored record, the reverse of ExamToRecord. DecodePerioRecord
 * copies the header fields, DecodeAllTeeth unpacks the 32 tooth blocks and their buccal and
 * lingual side blocks from the flat byte array, and UnpackNotes restores notes and statuses. It
 * uses the same offsets as the encoder, and a stored 0 turns into a blank flag. The exam's teeth
 * and sites must already exist, because values are written into them rather than created.
 */
namespace Rallato.Perio.Database
{
	using System;
	using Rallato.Perio.Common;

	public class RecordToExam : LegacyExamDataPerioRecordInfo
	{
		// External acccess
		public static IPerioExam DecodePerioRecord (IPerioRecord record, IPerioExam exam) 
		{
			// An exam that already has a legal patient id keeps it; the record's id is used only
			// when the exam's id is missing or not legal.
			if (exam.PatientId == null || !exam.PatientId.IsLegal)
			{
				exam.PatientId = record.PatientId;
			}

			exam.CaseType = record.CaseType;
			
			exam.DateOfExam = record.Date;

			exam.DentalProviderId = new ProviderID (record.ProviderId);

			exam.SetAllPatientStatus ((int)record.PatientStatus);

			exam.SetAllPerioStatus ((int)record.PerioStatus);
			
			exam.MiscellaneousNotes = record.MiscNotes;

			DecodeAllTeeth(exam, record);
			UnpackNotes(exam,record);
			// This is cleared after every setter has run, so the freshly loaded exam is not
			// reported as changed.
			exam.Dirty = false;
			return exam;
		}

		// Create a site from this
		private static void UnpackBlankPocketDepth (int packed, ISite site)
		{
			// Reverses the +1 encoding: 0 means blank with a depth of 0, and a stored 6 becomes a
			// depth of 5.
			if (packed == 0) 
			{
				// if 0 set blank to true
				site.PocketDepth = 0;
				site.PocketDepthBlank = true;
			}
			else 
			{
				// Set to 0 - (n-1), blank to false
				site.PocketDepth = packed - 1;
				site.PocketDepthBlank = false;
			}
		}

		private static void UnpackBlankGingivalMargin (sbyte packed, ISite site)
		{
			if (packed == 0) 
			{
				site.GingivalMargin = 0;
				site.GingivalMarginBlank = true;
			}
			else 
			{
				// Values above 15 come from the negative encoding |d| + 21, so 24 becomes -3.
				// Values 1–15 are d + 1, so 5 becomes 4.
				if (packed > 15) 
				{
					site.GingivalMargin = (packed - 21) * -1;
				}
				else 
				{
					site.GingivalMargin = packed - 1;
				}
				site.GingivalMarginBlank = false;
			}
		}

		/// <summary>
		/// Sets level 0 and the blank flag for 0; otherwise it sets the stored value minus 1.
		/// </summary>
		private static void UnpackBlankClinicalAttachmentLevel (int packed, ISite site)
		{
			// values 0-(1+n)
			if (packed == 0) 
			{
				site.ClinicalAttachmentLevel = 0;
				site.ClinicalAttachmentLevelBlank = true;
			}
			else 
			{
				//values 1-(n)
				site.ClinicalAttachmentLevel = packed - 1;
				site.ClinicalAttachmentLevelBlank = false;
			}
		}
		/// <summary>
		/// Sets 0 and the blank flag for 0; otherwise it sets the stored value minus 1. This
		/// mirrors EncodeMucogingivalJunction.
		/// </summary>
		private static void UnpackBlankMucogingivalJunction (int packed, ISite site)
		{
			// values 0-(1+n)
			if (packed == 0) 
			{
				site.MucogingivalJunction=0;
				site.MucogingivalJunctionBlank = true;
			} 
			else 
			{	//values 1-(1+n)
				site.MucogingivalJunction = packed-1;
				site.MucogingivalJunctionBlank = false;
			}
		}

		/// <summary>
		/// Reads the same 18-byte side layout that EncodeToothSide writes, at the same offsets.
		/// </summary>
		private static void UnpackToothSide (byte[] examData, byte toothNumber, ToothSide side, IPerioTooth tooth) 
		{
			//offset for this tooth, this side and this laterality and unpack using the blank functions.
			int offset = ToothSideOffset (toothNumber, side);
			ISite mesial = tooth.GetSite (side, Laterality.mesial);
			ISite center = tooth.GetSite (side, Laterality.center);
			ISite distal = tooth.GetSite (side, Laterality.distal);

			//unpack pocket depths, blank
			UnpackBlankPocketDepth (examData[offset], mesial);
			UnpackBlankPocketDepth (examData[offset + 1], center);
			UnpackBlankPocketDepth (examData[offset + 2], distal);

			//unpackbleed, suppurate
			mesial.Bleeding = (examData[offset + 3]==0 ? false : true);
			// Any non-zero byte counts as true, not only 1.
			center.Bleeding = (examData[offset + 4]==0 ? false : true);
			distal.Bleeding = (examData[offset + 5]==0 ? false : true);
			mesial.Suppuration = (examData[offset + 6]==0 ? false : true);
			center.Suppuration = (examData[offset + 7]==0 ? false : true);
			distal.Suppuration = (examData[offset + 8]==0 ? false : true);
		
			//unpack gingival margins, blank
			UnpackBlankGingivalMargin ((sbyte)examData[offset + 9], mesial);
			// Each byte is cast to sbyte before the margin is decoded, so stored values up to 127
			// keep their sign and the > 15 test works on them.
			UnpackBlankGingivalMargin ((sbyte)examData[offset + 10], center);
			UnpackBlankGingivalMargin ((sbyte)examData[offset + 11], distal);

			//clincalattachmentlevel, blank
			UnpackBlankClinicalAttachmentLevel (examData[offset + 12], mesial);
			UnpackBlankClinicalAttachmentLevel (examData[offset + 13], center);
			UnpackBlankClinicalAttachmentLevel (examData[offset + 14], distal);
	
			//unpack mucogingival jascnction, blank
			UnpackBlankMucogingivalJunction(examData[offset + 15], mesial);
			UnpackBlankMucogingivalJunction(examData[offset + 16], center);
			UnpackBlankMucogingivalJunction(examData[offset + 17], distal);
		}

		// Tooth
		private static void UnpackToothType (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// only 0 or 1 for type
			byte type = examData[ToothOffset (toothNumber) + 1];
			
			// Only 0 maps to universal; any other stored value becomes primary.
			if (type == 0) 
			{
				tooth.ToothType = ToothNumberingType.universal;
			}
			else 
			{
				tooth.ToothType = ToothNumberingType.primary;
			}
		}

		private static void UnpackBoneLoss (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// up to 255 levels
			byte boneLoss = examData[ToothOffset (toothNumber) + 12];
			
			// A stored value outside 0–3 throws, which stops decoding for the whole exam.
			switch (boneLoss) 
			{
				case 0:
					tooth.BoneLoss = BoneLossEnum.normal;
					break;
				case 1 :
					tooth.BoneLoss = BoneLossEnum.horizntal;
					break;
				case 2 :
					tooth.BoneLoss = BoneLossEnum.angular;
					break;
				case 3:
					tooth.BoneLoss = BoneLossEnum.terracing;
					break;
				default:
					throw new Exception("Morgan doesn't know beans.");
			}
		}
		/// <summary>
		/// The byte is copied unchanged, with no range check.
		/// </summary>
		private static void UnpackMobility (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// 0-6
			byte mobility = examData[ToothOffset (toothNumber) + 6];
			tooth.Mobility = mobility;
		}

		/// <summary>
		/// Reads the four furcation slots at +7..+10 and sends each one to the site that
		/// EncodeFurcationGrades took it from. Unused slots are ignored.
		/// </summary>
		private static void UnpackFurcationGrades (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			int buccalMesialFurKey = examData[ToothOffset (toothNumber) + 7];
			int buccalDistalFurKey = examData[ToothOffset (toothNumber) + 7 + 1];
			int lingualMesialFurKey = examData[ToothOffset (toothNumber) + 7 + 2];
			int lingualDistalFurKey = examData[ToothOffset (toothNumber) + 7 + 3];
			//number is the old universal num for teeth.
			switch (toothNumber) 
			{
				// if there are furcation issues set them
				case 17:
				case 18:
				case 19:
				case 30:
				case 31:
				case 32:
					// For 17–19 and 30–32, slot +7 goes to the buccal center site and slot +8 to
					// the lingual center site.
					tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade = buccalMesialFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.center).FurcationGrade = buccalDistalFurKey;
					break;
				case 1:
				case 2:
				case 3:
					tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade = buccalMesialFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade = buccalDistalFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade = lingualMesialFurKey;
					break;
				case 5:
					tooth.GetSite(ToothSide.buccal, DentalLaterality.mesial).FurcationGrade = buccalMesialFurKey;
					tooth.GetSite(ToothSide.buccal, DentalLaterality.distal).FurcationGrade = buccalDistalFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade = lingualMesialFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade = lingualDistalFurKey;
					break;
				case 12:
					tooth.GetSite(ToothSide.buccal, DentalLaterality.distal).FurcationGrade = buccalMesialFurKey;
					tooth.GetSite(ToothSide.buccal, DentalLaterality.mesial).FurcationGrade = buccalDistalFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade = lingualMesialFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade = lingualDistalFurKey;
					break;
				case 14:				
				case 15:
				case 16:
					tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade = buccalMesialFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade = buccalDistalFurKey;
					tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade = lingualMesialFurKey;
					break;
				case 4:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:	
				case 11:
				// For these teeth, and for any number not listed such as 20–29, the sites keep
				// whatever furcation grades they already had.
				case 13:
					break;
			}
		}

		private static void UnpackPlaque (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			byte plaque = examData[ToothOffset (toothNumber) + 11];
			// Stored values 0–3 map to the four plaque levels; any other value throws.
			switch (plaque) 
			{
				case 0:
					tooth.Plaque= PlaqueEnum.none;
					break;
				case 1 :
					tooth.Plaque = PlaqueEnum.plaqueLight;
					break;
				case 2 :
					tooth.Plaque = PlaqueEnum.plaqueMedium;
					break;
				case 3:
					tooth.Plaque = PlaqueEnum.plaqueHeavy;
					break;
				default:
					throw new Exception("morgan is a weeny");
			}
		}

		private static void DecodeTooth (IPerioExam exam,byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// The tooth is checked through the exam's indexer, but the values are written to the
			// tooth object that was passed in. DecodeAllTeeth passes the same tooth for both.
			if (exam[toothNumber] == null)
			{
				throw new Exception("tooth not initialized");
			}
			UnpackBoneLoss (examData, toothNumber, tooth);
			UnpackMobility (examData, toothNumber, tooth);
			UnpackPlaque(examData, toothNumber, tooth);
			UnpackToothType(examData, toothNumber, tooth);
			UnpackFurcationGrades(examData, toothNumber, tooth);
			
			//Now importing the site data
			UnpackToothSide(examData, toothNumber, ToothSide.buccal, tooth);
			UnpackToothSide(examData, toothNumber, ToothSide.lingual, tooth);
		}

		private static void DecodeAllTeeth (IPerioExam exam, IPerioRecord record) 
		{
			// Visits teeth 1–32 in order. An exception from any tooth stops the loop, leaving the
			// teeth before it already decoded.
			for (byte n=0;n<32;n++) 
			{
				DecodeTooth(exam, record.ExamData,(byte)(n + 1), exam[n + 1]);				
			}
		}

		private static void UnpackNotes (IPerioExam exam, IPerioRecord record) 
		{
			INotes unpack = exam.GetNotesList ();
			// Reads 14 note bytes, one per NoteType 0–13, so record.Notes needs at least 14
			// entries.
			for (int n = 0; n < 14; n++) 
			{
				unpack[(NoteType)n].Value = record.Notes[n];
			}
			// These lines run after DecodePerioRecord has already set the statuses and case type,
			// so these assignments are the final values.
			exam.PatientStatus.Bits = (int)record.PatientStatus;
			exam.PerioStatus.Bits = (int)record.PerioStatus;
			exam.CaseType = record.CaseType;
		}
	}
}
