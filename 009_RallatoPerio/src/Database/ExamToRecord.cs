/*
 * Converts an in-memory perio exam into a stored record and packs all tooth and site data into one
 * flat byte array at fixed offsets. EncodePerioRecord is the entry point: it copies the header
 * fields, then EncodeAllTeeth writes each of the 32 teeth, then PackNotes writes notes and
 * statuses. Each tooth gets a fixed block at ToothOffset for tooth-level values and two 18-byte
 * side blocks at ToothSideOffset for per-site values. Most site values are stored as value + 1 so
 * that 0 can mean blank. RecordToExam reads the same offsets and the same encodings back.
 */
namespace Rallato.Perio.Database
{
	using System;
	using Rallato.Perio.Common;
	using Rallato.Common.POAssist;

	public class ExamToRecord : LegacyExamDataPerioRecordInfo
	{
		/// <summary>
		/// Set by EncodeAllTeeth before any tooth is encoded and read only by EncodeToothCode.
		/// Because it is static, it keeps the mouth state of the last exam encoded until the next
		/// call replaces it.
		/// </summary>
		private static IPerioMouthFilter _mouthToothState;


		// Encode a site to this
		private static byte EncodePocketDepth (ISite site) 
		{
			// A byte of 0 means blank, so a real depth d is stored as d + 1; for example, a depth
			// of 5 is stored as 6 and a depth of 0 as 1.
			if (site.PocketDepthBlank) 
			{
				// if the pocketdepth is blank 0 the pocket
				return 0;
			}
			// Set to n+1 (0-n)
			return (byte)(site.PocketDepth + 1);
		}

		/// <summary>
		/// Stores 0 for blank and d + 1 for non-negative margins. Negative margins are stored as
		/// |d| + 21, and RecordToExam treats any value above 15 as negative.
		/// </summary>
		private static byte EncodeGingivalMargin (ISite site) 
		{
			if (site.GingivalMarginBlank) 
			{
				return 0;
			}
			//if it is negative pack in another way
			if (site.GingivalMargin<0) 
			{
				// Worked example: a margin of -3 gives 3 + 21 = 24, which decodes as (24 - 21) *
				// -1 = -3.
				return (byte)(site.GingivalMargin * -1 + 21);
			}
			//values 1-(n)
			return (byte)(site.GingivalMargin + 1);
		}

		/// <summary>
		/// Stores 0 for blank and level + 1 otherwise, so a level of 2 is stored as 3.
		/// </summary>
		private static byte EncodeClinicalAttachmentLevel (ISite site) 
		{
			// values 0-(1+n)
			if (site.ClinicalAttachmentLevelBlank) 
			{
				return 0;
			}
			//values 1-(1+n)
			return (byte)(site.ClinicalAttachmentLevel + 1);
		}

		/// <summary>
		/// Same scheme as the attachment level: 0 for blank, otherwise value + 1.
		/// </summary>
		private static byte EncodeMucogingivalJunction (ISite site) 
		{
			if (site.MucogingivalJunctionBlank) 
			{
				return 0;
			}
			return (byte)(site.MucogingivalJunction +1);
		}

		/// <summary>
		/// Fills the 18-byte block for one side of one tooth. The block holds six groups of three
		/// bytes, each ordered mesial, center, distal: pocket depth, bleeding, suppuration,
		/// gingival margin, attachment level and mucogingival junction.
		/// </summary>
		private static void EncodeToothSide (byte[] examData, byte toothNumber, ToothSide side, IPerioTooth tooth) 
		{
			//offset for this tooth, this side and this laterality and pack using the blank functions.
			int offset = ToothSideOffset (toothNumber, side);
			// Byte order inside the block: +0..+2 depth, +3..+5 bleeding flag, +6..+8 suppuration
			// flag, +9..+11 margin, +12..+14 attachment, +15..+17 junction. UnpackToothSide must
			// read these same positions.
			ISite mesial = tooth.GetSite (side, Laterality.mesial);
			ISite center = tooth.GetSite (side, Laterality.center);
			ISite distal = tooth.GetSite (side, Laterality.distal);

			//pack pocket depths, bleed, suppurate, gingivalmargins, attachment levels, mucogingivaljuncitons
			examData[offset] = EncodePocketDepth(mesial);
			examData[offset + 1] = EncodePocketDepth(center);
			examData[offset + 2] = EncodePocketDepth(distal);

			//pack bleed suppurate
			examData[offset + 3] = (byte)(mesial.Bleeding?1:0);
			examData[offset + 4] = (byte)(center.Bleeding?1:0);
			examData[offset + 5] = (byte)(distal.Bleeding?1:0);
			examData[offset + 6] = (byte)(mesial.Suppuration?1:0);
			examData[offset + 7] = (byte)(center.Suppuration?1:0);
			examData[offset + 8] = (byte)(distal.Suppuration?1:0);
		
			//pack gingival margins
			examData[offset + 9] = EncodeGingivalMargin(mesial);
			examData[offset + 10] = EncodeGingivalMargin(center);
			examData[offset + 11] = EncodeGingivalMargin(distal);

			//packclincalattachmentlevel
			examData[offset + 12] = EncodeClinicalAttachmentLevel(mesial);
			examData[offset + 13] = EncodeClinicalAttachmentLevel(center);
			examData[offset + 14] = EncodeClinicalAttachmentLevel(distal);
	
			//pack mucogingival jascnction
			examData[offset + 15] = EncodeMucogingivalJunction(mesial);
			examData[offset + 16] = EncodeMucogingivalJunction(center);
			examData[offset + 17] = EncodeMucogingivalJunction(distal);
		}
		
		// Tooth

		private static void EncodeToothNumber (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// The tooth's own position must equal the slot it is being written into; otherwise the
			// whole encode stops with an exception before anything is written for this tooth.
			if (tooth.ToothPosition != toothNumber) 
			{
				throw new Exception("Toothposition and number do not match in EncodeToothNumber");
			}
			examData[ToothOffset (toothNumber)] = toothNumber;
		}
		/// <summary>
		/// Writes the tooth's numbering type into the type byte at offset + 1.
		/// </summary>
		private static void PackToothType (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// only 0 or 1 for type
			byte type;
			
			// Universal numbering is stored as 0. Every other numbering type is stored as 1, which
			// RecordToExam reads back as primary.
			if (tooth.ToothType == ToothNumberingType.universal) {
				type = 0;
			}
			else {
				type = 1;
			}
			examData[ToothOffset (toothNumber) + 1] = type;
		}

		private static void EncodeBoneLoss (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// up to 255 levels
			byte boneLoss;
			// Maps the four bone-loss kinds to 0–3. Any other enum value throws, which aborts
			// EncodeTooth for this tooth and the rest of the exam.
			switch (tooth.BoneLoss) 
			{
				case BoneLossEnum.normal:
					boneLoss=0;
					break;
				case BoneLossEnum.horizntal:
					boneLoss=1;
					break;
				case BoneLossEnum.angular :
					boneLoss=2;
					break;
				case BoneLossEnum.terracing:
					boneLoss=3;
					break;
				default:
					throw new Exception("Morgan doesn't know beans.");
					
			}
			// The tooth block uses these bytes: +0 number, +1 type, +2 tooth code, +6 mobility,
			// +7..+10 furcation, +11 plaque, +12 bone loss.
			examData[ToothOffset (toothNumber) + 12] = boneLoss;
		}
		
		/// <summary>
		/// Mobility is copied unchanged into byte +6, with no range check.
		/// </summary>
		private static void EncodeMobility (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			// 0-6
			examData[ToothOffset (toothNumber) + 6] = tooth.Mobility;
		}

		private static void EncodePlaque (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			byte plaque;
			// Maps the four plaque levels to 0–3 and throws on any other value.
			switch (tooth.Plaque) 
			{
				case PlaqueEnum.none:
					plaque=0;
					break;
				case PlaqueEnum.plaqueLight :
					plaque=1;
					break;
				case PlaqueEnum.plaqueMedium :
					plaque=2;
					break;
				case PlaqueEnum.plaqueHeavy:
					plaque=3;
					break;
				default:
					throw new Exception("morgan is a weeny backwards");
			}
			examData[ToothOffset (toothNumber) + 11]=plaque;
		}

		private static void EncodeToothCode (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			byte toothState = 0;
			short toothNumberAsShort = toothNumber;

			// The order of the checks sets precedence, because the first match wins. Implant with
			// a crown gives 6 and is tested before extracted. After that come extracted 1,
			// unerupted 2, pontic 3, implant alone 4, impacted distal 7, impacted mesial 8, and
			// crown alone 5. A tooth that matches none of these stays 0.
			if(_mouthToothState.ToothIsImplant(toothNumberAsShort) && _mouthToothState.ToothHasCrown(toothNumberAsShort))
			{
				toothState = 6;
			} 
			else if(_mouthToothState.ToothIsExtracted(toothNumberAsShort)) 
			{
				toothState = 1;
			}
			else if (_mouthToothState.ToothIsUnerupted(toothNumberAsShort)) 
			{
				toothState = 2;
			}
			else if (_mouthToothState.ToothIsPontic(toothNumberAsShort)) 
			{
				toothState = 3;
			}
			else if(_mouthToothState.ToothIsImplant(toothNumberAsShort)) 
			{
				toothState = 4;
			}
			else if (_mouthToothState.ToothIsImpactedDistal(toothNumberAsShort)) 
			{
				toothState = 7;
			}
			else if (_mouthToothState.ToothIsImpactedMesial(toothNumberAsShort)) 
			{
				toothState = 8;
			}
			else if (_mouthToothState.ToothHasCrown(toothNumberAsShort))
			{
				toothState = 5;
			}
			//write the result
			examData[ToothOffset (toothNumber) + 2] = toothState;
		}

		private static void EncodeFurcationGrades (byte[] examData, byte toothNumber, IPerioTooth tooth) 
		{
			int buccalMesialFurKey=0;
			int buccalDistalFurKey=0;
			int lingualMesialFurKey=0;
			int lingualDistalFurKey=0;

			// The four furcation bytes at +7..+10 are filled from specific sites, and which sites
			// are used depends on the tooth number. Slots that a case does not set stay 0.
			// UnpackFurcationGrades uses the same case-by-case mapping in reverse.
			switch (toothNumber) 
			{
				// if there are furcation issues set them
			
				case 17:
				case 18:
				case 19:
				case 30:
				case 31:
				case 32:
					// For 17–19 and 30–32, only two slots are used: the buccal center site goes to
					// +7 and the lingual center site goes to +8.
					buccalMesialFurKey = (tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade);
					buccalDistalFurKey = (tooth.GetSite(ToothSide.lingual, DentalLaterality.center).FurcationGrade);
					break;
				case 1:
				case 2:
				case 3:
					buccalMesialFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade;
					// For 1–3, the lingual mesial grade goes to +8 and the lingual distal grade
					// goes to +9.
					buccalDistalFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade;
					lingualMesialFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade;
					break;
				case 5:
					buccalMesialFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.mesial).FurcationGrade;
					buccalDistalFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.distal).FurcationGrade;
					lingualMesialFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade;
					lingualDistalFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade;
					break;
				case 12:
					// Tooth 12 uses the opposite mesial/distal order from tooth 5: its distal
					// sites go to the +7 and +9 slots.
					buccalMesialFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.distal).FurcationGrade;
					buccalDistalFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.mesial).FurcationGrade;
					lingualMesialFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade;
					lingualDistalFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade;
					break;
				case 14:				
				case 15:
				case 16:
					buccalMesialFurKey = tooth.GetSite(ToothSide.buccal, DentalLaterality.center).FurcationGrade;
					buccalDistalFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.distal).FurcationGrade;
					lingualMesialFurKey = tooth.GetSite(ToothSide.lingual, DentalLaterality.mesial).FurcationGrade;
					break;
				case 4:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:	
				case 11:
				case 13:
					// These teeth, and any number not listed such as 20–29, write 0 into all four
					// furcation bytes.
					break;
			}
			//done switch
			//write
			examData[ToothOffset (toothNumber) + 7] = (byte)buccalMesialFurKey;
			// The grades are cast straight to byte, so only values 0–255 are stored without
			// wrapping.
			examData[ToothOffset (toothNumber) + 7 + 1] = (byte)buccalDistalFurKey;
			examData[ToothOffset (toothNumber) + 7 + 2] = (byte)lingualMesialFurKey;
			examData[ToothOffset (toothNumber) + 7 + 3] = (byte)lingualDistalFurKey ;
		}

		/// <summary>
		/// Writes every tooth-level field first and then the buccal and lingual side blocks. The
		/// number check in EncodeToothNumber runs first, so a mismatched tooth is rejected before
		/// any of its bytes are written.
		/// </summary>
		private static void EncodeTooth (IPerioTooth tooth, byte[] examData, byte toothNumber) 
		{
			//Pack tooth stuff
			EncodeToothNumber(examData,toothNumber, tooth);
			PackToothType(examData, toothNumber, tooth);
			EncodeMobility(examData, toothNumber, tooth);		
			EncodePlaque(examData, toothNumber, tooth);
			EncodeToothCode(examData, toothNumber,tooth);
			EncodeFurcationGrades(examData, toothNumber,tooth);
			EncodeBoneLoss(examData, toothNumber, tooth);
		
			//Pack pocket depyyths, bleed, suppurates
			EncodeToothSide(examData,toothNumber, ToothSide.buccal, tooth);
				EncodeToothSide(examData,toothNumber, ToothSide.lingual, tooth);
		}

		/// <summary>
		/// Mmm... default data.
		/// </summary>
		/// <returns></returns>
		public static byte[] NewExamData () 
		{
			// Starts from an all-zero array, so every site is blank and plaque, bone loss, type
			// and tooth code all take their 0 meanings. Only the number byte of teeth 1–32 is
			// filled in.
			byte[] ret = new byte[ExamDataSize];

			for (byte n = 1; n <= 32; n++) 
			{
				ret[ToothOffset(n)] = n;
			}
			return ret;
		}
	
		public static void EncodeAllTeeth (IPerioExam exam, IPerioRecord record) 
		{
			// An existing array is overwritten in place rather than replaced.
			if (record.ExamData == null)
			{
				record.ExamData = new byte[ExamDataSize];
			}
			// Encode each tooth using a byte array, a PerioTooth, and its number

			//sets the _mouthToothState - a reference to the exam's MouthState
			_mouthToothState = exam.MouthState;
			
			// The exam's teeth are indexed 1–32, so slot n + 1 is both the indexer argument and
			// the stored tooth number.
			for (byte n=0;n<32;n++) 
			{
				EncodeTooth(exam[n + 1],record.ExamData,(byte)(n+1));
			}
		}

		// Pack notes into an array of bytes
		private static void PackNotes (IPerioExam exam, IPerioRecord record) 
		{
			// Stores the first 14 note types, one byte each, indexed by the NoteType value 0–13.
			// Record.Notes must therefore hold at least 14 bytes.
			INotes pack = exam.GetNotesList ();
			for (int n = 0; n < 14; n++) 
			{
				record.Notes[n] = (byte)pack[(NoteType)n].Value;
			}
			// These three assignments run after EncodePerioRecord has set the same fields, so the
			// values written here are the ones that remain.
			record.PatientStatus = (short)exam.PatientStatus.Bits;
			record.PerioStatus = (short)exam.PerioStatus.Bits;
			record.CaseType = (short)exam.CaseType;
		}
		// External Acccess
		public static void EncodePerioRecord (IPerioExam exam, IPerioRecord record) 
		{
			record.PatientId = exam.PatientId;
			record.CaseType = (short)exam.CaseType;
			// A default DateTime means no date has been set. The exam itself is given today's
			// date, so the exam and the record end up with the same date.
			if (exam.DateOfExam == new DateTime())
			{
				exam.DateOfExam = DateTime.Today;
			}

			record.Date = exam.DateOfExam;
			// Both status fields are set from GetAllPerioStatus here, and PackNotes later replaces
			// them with the separate PatientStatus and PerioStatus bits.
			record.PatientStatus = (short)exam.GetAllPerioStatus();
			record.PerioStatus = (short)exam.GetAllPerioStatus();
			record.ProviderId = exam.DentalProviderId.Id;
			record.MiscNotes = exam.MiscellaneousNotes;
			// The teeth are written before the notes, so the status and case-type values set by
			// PackNotes are the final ones.
			EncodeAllTeeth(exam, record);
			PackNotes(exam, record);
		}

	}
}
