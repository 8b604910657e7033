/*
 * Builds a 32-position model of a patient's mouth from a progress filter's procedures and answers
 * per-tooth questions about it. It also offers static helpers that convert between positions 1 to
 * 32, quadrants, sextants, arches, dentition-specific tooth numbers and display strings. The
 * constructor creates one DisplayTooth per position, shares each instance among the whole-mouth
 * list and the quadrant, side and arch lists, and then calls UpdateTeethInfo. UpdateTeethInfo
 * resets every tooth to the parent filter's dentition state as of ToDate, hides removed teeth,
 * orders the paintable procedures with SortByDate and applies them in that order, so later items
 * can add to or clear earlier ones. Change notifications from the parent filter and its dentition
 * rerun that pass where needed and are raised again as this object's own InfoChanged or
 * InfoChanging events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep;
using Rallato.Common.POAssist;
using Rallato.POAssist;
using ERallatoToothNumberingSystem = Rallato.POAssist.EToothNumberingSystem;

namespace Rallato.POAssist.Progress.Mouth
{
    /// <summary>
    /// Every per-tooth query below reads m_allTeeth at index toothPosition - 1, so the valid
    /// positions are 1 to 32, the range the constructor fills in order.
    /// </summary>
    public class MouthFilter : Rallato.Common.POAssist.IPerioMouthFilter, IChartMouthFilter, IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
    {
        //Quadrant bounds
        public const short QUAD1BOUND = 8;
        /// <summary>
        /// Together with QUAD1BOUND, each quadrant bound is the inclusive last position that
        /// Quadrant tests in turn, which gives positions 1-8, 9-16, 17-24 and 25-32.
        /// </summary>
        public const short QUAD2BOUND = 16;
        public const short QUAD3BOUND = 24;
        public const short QUAD4BOUND = 32;

        //Sextant bounds
        public const short SEXTANT1BOUND = 5;
        /// <summary>
        /// Sextant tests these inclusive upper limits in order, which gives positions 1-5, 6-11,
        /// 12-16, 17-21, 22-27 and 28-32.
        /// </summary>
        public const short SEXTANT2BOUND = 11;
        public const short SEXTANT3BOUND = 16;
        public const short SEXTANT4BOUND = 21;
        public const short SEXTANT5BOUND = 27;
        public const short SEXTANT6BOUND = 32;

        //Arch bounds
        public const short ARCHUPPERBOUND = 16;
        /// <summary>
        /// Arch tests only the upper bound, so every position above 16 counts as Lower.
        /// </summary>
        public const short ARCHLOWERBOUND = 32;
		
        #region Variables
		
        //Parent Data Filter
        private ProgressFilter m_parentFilter;

        //All teeth in the mouth
        private ToothCollection m_allTeeth = new ToothCollection();

        //Subdivided teeth arrays
        private ToothCollection m_quadUL = new ToothCollection();
        /// <summary>
        /// These lists hold the same DisplayTooth instances as m_allTeeth, so a flag that
        /// UpdateTeethInfo sets on a tooth shows through every view. The right half is the
        /// upper-right plus lower-right quadrants (positions 1-8 and 25-32), and the left half is
        /// positions 9-24.
        /// </summary>
        private ToothCollection m_quadUR = new ToothCollection();
        private ToothCollection m_quadLL = new ToothCollection();
        private ToothCollection m_quadLR = new ToothCollection();
        private ToothCollection m_archTop = new ToothCollection();
        private ToothCollection m_archBottom = new ToothCollection();
        private ToothCollection m_rightHalf = new ToothCollection();
        private ToothCollection m_leftHalf = new ToothCollection();
		
        #endregion Variables
		
        #region Constructor
		
        /// <summary>
        /// Requires a parent filter that has a Dentition, because the constructor subscribes to
        /// both and reads dentition states immediately.
        /// </summary>
        public MouthFilter(ProgressFilter parentFilter)
        {
            m_parentFilter = parentFilter;
            // A filter change reaches FilterModifiedEvent, which reruns UpdateTeethInfo before it
            // raises InfoChanged again.
            m_parentFilter.FilterModifiedEvent += new FilterModified(FilterModifiedEvent);
            m_parentFilter.Dentition.InfoChangedEvent += new InfoChanged(Dentition_InfoChangedEvent);
            m_parentFilter.Dentition.InfoChangingEvent += new CancelablePOAssistEventHandler(Dentition_InfoChangingEvent);

            short pos;
            Rallato.PORep.EProcedureQuadrant eQuad;

            // Positions are created in ascending order, and every later lookup depends on that
            // order to use index pos - 1.
            for (pos = 1; pos <= 32; pos++)
            {
                DisplayTooth dt = new DisplayTooth(pos);
                // Sets the tooth's dentition as of the parent's ToDate. UpdateTeethInfo sets it
                // again at the end of the constructor.
                dt.SetDentitionState(m_parentFilter.Dentition.GetDentitionState(pos, m_parentFilter.ToDate));
                // For example, position 20 is above 16 and at most 24, so it is LowerLeft and goes
                // into the lower-left quadrant, the left half and the bottom arch.
                eQuad = Quadrant(pos);
                switch (eQuad)
                {
                    case EProcedureQuadrant.UpperRight:
                        m_quadUR.Add(dt);
                        m_rightHalf.Add(dt);
                        m_archTop.Add(dt);
                        break;

                    case EProcedureQuadrant.UpperLeft:
                        m_quadUL.Add(dt);
                        m_leftHalf.Add(dt);
                        m_archTop.Add(dt);
                        break;
                    case EProcedureQuadrant.LowerLeft:
                        m_quadLL.Add(dt);
                        m_leftHalf.Add(dt);
                        m_archBottom.Add(dt);
                        break;
                    case EProcedureQuadrant.LowerRight:
                        m_quadLR.Add(dt);
                        m_rightHalf.Add(dt);
                        m_archBottom.Add(dt);
                        break;
                }
                // m_allTeeth is filled last in each pass so that it ends up with exactly 32
                // entries in position order.
                m_allTeeth.Add(dt);
            }
            // Paint flags can be computed only once all 32 teeth exist, because a procedure may
            // name any position.
            UpdateTeethInfo();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Analash filtered procedures and set up corresponding tooth flags
        /// </summary>
        public void UpdateTeethInfo()
        {
            //Analize filtered procedures and set up corresponding tooth flags 
            ArrayList procunidatedTeethList = new ArrayList();
            // Reset step: every tooth drops its paint information and takes its dentition state at
            // the current ToDate, so each call rebuilds the picture from the filtered data alone.
            foreach(DisplayTooth dt in m_allTeeth)
            {
                dt.ClearPaintInfo();
                dt.SetDentitionState(m_parentFilter.Dentition.GetDentitionState(dt.ToothPosition, m_parentFilter.ToDate));
            }
            // First pass: only ProcedureContainer items that have a ProcedureCode are considered,
            // and every other container type is ignored.
            foreach (IProgressItemContainer container in m_parentFilter.FilteredData)
            {
                if (container is ProcedureContainer)
                {
                    ProcedureContainer procContainer = (ProcedureContainer)container;
                    if (procContainer.ProcedureCode != null)
                    {
                        ERallatoToothNumber rangeStart = procContainer.RangeStart;
                        // GetToothPosition returns 0 for a number outside every known range, so
                        // pos is 0 in that case.
                        short pos = GetToothPosition(rangeStart);

                        // The range check keeps pos - 1 within the list at the top end. A
                        // RangeStart of 0 skips hiding but still lets the procedure reach the
                        // paint list below.
                        if (rangeStart != 0 && pos <= m_allTeeth.Count)
                        {
                            DisplayTooth dt = (DisplayTooth)m_allTeeth[pos - 1];

                            //CORRUPT TOOTH DATA
                            //
                            //Check to see if tooth matches dentition state, otherwise skip as this prevents corruption in the mouth.
                            //There have been cases where bogus data is selected, but the dentition ends up being wrong and
                            //therefore the tooth ends up being a point cloud in the mouth or not mapping correctly.
                            if (dt == null)
                                continue;

                            // Skips the procedure when a permanent number (Tooth1 to Tooth32)
                            // lands on a tooth that is not Permanent, when a primary number
                            // (Tooth33 to Tooth52) lands on a tooth that is not Primary, or when
                            // the number is in neither range, which includes supernumerary
                            // numbers. Because continue leaves the foreach, such a procedure is
                            // also never added to procunidatedTeethList and is not painted.
                            if (((rangeStart >= ERallatoToothNumber.Tooth1 && rangeStart <= ERallatoToothNumber.Tooth32)
                                && (dt.DentitionState != EDentitionState.Permanent)) 
                                || ((rangeStart >= ERallatoToothNumber.Tooth33 && rangeStart <= ERallatoToothNumber.Tooth52) 
                                && (dt.DentitionState != EDentitionState.Primary))
                               || (!((rangeStart >= ERallatoToothNumber.Tooth1 && rangeStart <= ERallatoToothNumber.Tooth32)
                                || (rangeStart >= ERallatoToothNumber.Tooth33 && rangeStart <= ERallatoToothNumber.Tooth52))) )
                                continue;

                            // Hides the tooth for removal procedures that are not treatment
                            // planned. A planned removal leaves the tooth visible here.
                            if (procContainer.ProcedureCode.RemoveTooth != 0 && !procContainer.IsTreatementPlanned)
                            {
                                dt.SetHidden(true);
                            }
                        }

                        // Only procedures that carry a paint type go on to the ordered second
                        // pass.
                        if (procContainer.ProcedureCode.PaintId != EPaintType.None)
                        {
                            procunidatedTeethList.Add(procContainer);
                        }
                    }
                }
            }
            // SortByDate puts the items that should win later in the list, because the second pass
            // applies them in list order.
            procunidatedTeethList.Sort(new SortByDate());

            // Second pass: each sorted procedure paints every tooth it affects, and clearing cases
            // such as extraction remove whatever was painted by items earlier in the list.
            foreach (ProcedureContainer victim in procunidatedTeethList)
            {
                if (victim.RangeStart != ERallatoToothNumber.None && victim.ProcedureCode != null)
                {
                    // With no date limit (ToDate equal to DateTime.MaxValue) every invalidated
                    // procedure is skipped. With a limit, an invalidated procedure is skipped only
                    // when its TpDate is earlier than ToDate, so one invalidated after the cutoff
                    // is still painted.
                    if (victim.IsInvalidated && (m_parentFilter.ToDate == DateTime.MaxValue || victim.TpDate < m_parentFilter.ToDate))
                    {
                        continue;

                    }

                    // Supernumerary numbers map to the same position as the base tooth (for
                    // example Tooth61 gives position 1), so they paint the DisplayTooth at that
                    // position.
                    foreach (ERallatoToothNumber rallatoToothNumber in victim.AffectedTeeth)
                    {
                        PaintInformation unprocessedVictim = new PaintInformation();
                        short pos = GetToothPosition(rallatoToothNumber);
                        DisplayTooth afflictedTooth = (DisplayTooth)m_allTeeth[pos - 1];
                        if (afflictedTooth != null)
                        {          
                            // The base entry carries only type, tooth number and chart status.
                            // Cases below may add surface flags to it or replace it with
                            // per-surface entries.
                            unprocessedVictim.PaintType = victim.ProcedureCode.PaintId;
                            unprocessedVictim.ToothNumber = rallatoToothNumber;
                            unprocessedVictim.ChartStatus = victim.ChartStatus;
                            // Inside this switch, continue moves on to the next affected tooth and
                            // skips the common add-or-hide block after the switch, while break
                            // falls into that block.
                            switch( victim.ProcedureCode.PaintId )
                            {
                                case EPaintType.Amalgam:
                                case EPaintType.CompositeRestoration:
                                case EPaintType.PFM:
                                case EPaintType.AllCeramic:       
                                    char[] split_chars = { ',' };
                                    String[] paint_strs;
                                    String occlusal = "OI";
                                    String facial = "BF";
                                    // Restorations are not drawn on an extracted tooth.
                                    if( afflictedTooth.Extracted ) // un-necesarry but may be better safe than sorry
                                        continue;
                                    if (victim.ProcedureCode.RemoveTooth == 0)
                                    {
                                        // Each comma-separated group becomes its own entry, with
                                        // at most 10 groups because the count argument leaves the
                                        // rest in the last piece. For example, "MOD,B5" gives one
                                        // entry with Mesial, Occulsal and Distal set and one with
                                        // Facial and Classfive set.
                                        paint_strs = victim.Surface.Split(split_chars, 10);                                        
                                        foreach (String paint_str in paint_strs)
                                        {
                                            // Empty groups, such as those from ",," or a trailing
                                            // comma, add nothing.
                                            if (paint_str.Length == 0)
                                                continue;

                                            PaintInformation dippy = new PaintInformation();
                                            dippy.PaintType = unprocessedVictim.PaintType;
                                            dippy.ToothNumber = unprocessedVictim.ToothNumber;
                                            dippy.ChartStatus = unprocessedVictim.ChartStatus;
                                            dippy.Mesial = -1 != paint_str.IndexOf('M');
                                            dippy.Occulsal = -1 != paint_str.IndexOfAny(occlusal.ToCharArray());
                                            dippy.Distal = -1 != paint_str.IndexOf('D');
                                            dippy.Lingual = -1 != paint_str.IndexOf('L');
                                            dippy.Facial = -1 != paint_str.IndexOfAny(facial.ToCharArray());
                                            dippy.Classfive = -1 != paint_str.IndexOf('5');
                                            dippy.SurfaceRestorationFlag = victim.SurfaceRestorationCustomizationFlags;
                                            afflictedTooth.AddPaintInfo( dippy );
                                        }
                                        // The per-surface entries stand in for the base entry,
                                        // which is never added for these types.
                                        continue;
                                    }
                                    // A restoration with RemoveTooth set falls through to the
                                    // common block, which hides the tooth unless the procedure is
                                    // treatment planned.
                                    break;
                                case EPaintType.Crown_Gold:
                                case EPaintType.Crown_PFM:
                                case EPaintType.Crown_Porcelain:
                                case EPaintType.Pontic_AC:
                                case EPaintType.Pontic_PFM:
                                case EPaintType.Pontic_Gold:
                                    // Crown and pontic types set only the crown flag here. The
                                    // base entry is then added below when RemoveTooth is 0 or the
                                    // item is planned.
                                    afflictedTooth.SetCrown(true);
                                    break;
                                case EPaintType.Denture_Lower:
                                case EPaintType.Denture_Upper:
                                case EPaintType.Denture_Bridge:
                                    afflictedTooth.SetDenture(true);
                                    break;
                                case EPaintType.LowerPontic:
                                case EPaintType.UpperPontic:
                                case EPaintType.MixedPonticKludgeNoncholantType:
                                    // A pontic is flagged as a crown as well. MostRecentToothState
                                    // checks pontic before crown, so it still reports Pontic.
                                    afflictedTooth.SetPontic(true);
                                    afflictedTooth.SetCrown(true);
                                    break;
                                case EPaintType.RetainerCrown_Gold:
                                case EPaintType.RetainerCrown_PFM:
                                case EPaintType.RetainerCrown_Porcelain:
                                    // A retainer crown also sets the plain crown flag, so
                                    // ToothHasCrown is true for it.
                                    afflictedTooth.SetRetainerCrown(true);
                                    afflictedTooth.SetCrown(true);
                                    break;
                                case EPaintType.Extracted:
                                    // Only a non-planned extraction clears the tooth, removing
                                    // paint from items sorted earlier. Items sorted later still
                                    // add their paint afterwards.
                                    if (!victim.IsTreatementPlanned)
                                    {
                                        afflictedTooth.ClearPaintInfo(); //Extraction overrides all other procedures.
                                        afflictedTooth.SetExtacted(true);
                                    }
                                    break;
                                case EPaintType.Unerupted:
                                    // Unerupted clears the tooth whether or not it is planned. The
                                    // common block below then re-adds the unerupted entry.
                                    afflictedTooth.ClearPaintInfo();
                                    afflictedTooth.SetUnerupted(true);
                                    break;
                                case EPaintType.Implant_Body:
                                case EPaintType.Implant_Crown:
                                    // Implant body and implant crown set the same flag.
                                    // MostRecentToothState tells them apart only by whether the
                                    // crown flag is also set.
                                    afflictedTooth.SetImplant(true);
                                    break;
                                case EPaintType.ImpactedLowerTeeth:
                                    // The lower impacted type maps to the mesial flag and the
                                    // upper type to the distal flag.
                                    afflictedTooth.SetImpactedMesial(true);
                                    break;
                                case EPaintType.ImpactedUpperTeeth:
                                    afflictedTooth.SetImpactedDistal(true);
                                    break;
                                case EPaintType.PartialDenture:
                                    // A partial denture is not drawn on an extracted tooth, and
                                    // continue also skips the common block.
                                    if (afflictedTooth.Extracted)
                                        continue; //Can't use a partial on a non-existing tooth.
                                    if (victim.ProcedureCode.RemoveTooth == 0)
                                    {
                                        // Mesial is read as a number and only the value 1 sets the
                                        // flag. The other five surface values are copied
                                        // unchanged.
                                        if (victim.Mesial == 1)
                                        {
                                            unprocessedVictim.Mesial = true;
                                        }

                                        unprocessedVictim.Occulsal = victim.Occlusal;
                                        unprocessedVictim.Distal = victim.Distal;
                                        unprocessedVictim.Lingual = victim.Lingual;
                                        unprocessedVictim.Facial = victim.Facial;                                            
                                        unprocessedVictim.Classfive = victim.ClassFive;
                                    }
                                        break;
                            }


                            //If Unerupted or Primary Unerupted, do not call clear as we could have an extraction AND an unerupted tooth
                            //procedure on the same tooth ID.  The extraction will clear the tooth but since the unerupted procedure has
                            //the removal flag set, it should not clear so we handle it here.
                            if (victim.ProcedureCode.PaintId == EPaintType.Unerupted)
                            {
                                // The unerupted entry is added even when RemoveTooth is set. The
                                // tooth is then also hidden when RemoveTooth is exactly 1.
                                afflictedTooth.AddPaintInfo(unprocessedVictim);
                                if (victim.ProcedureCode.RemoveTooth == 1)
                                {
                                    afflictedTooth.SetHidden(true);
                                }
                            }
                            else if (victim.ProcedureCode.RemoveTooth == 0 || victim.IsTreatementPlanned)
                            {
                                // This is still needed as a PartialReoval will have a RemoveTooth flag set and
                                // we want to display it on the mouth
                                afflictedTooth.AddPaintInfo(unprocessedVictim);
                            }                            
                            else
                            {
                                // A non-planned procedure with RemoveTooth set adds no paint and
                                // only hides the tooth. Paint types that no case names reach this
                                // block with just type, number and status.
                                afflictedTooth.SetHidden(true);
                            }
                        }


                    }
                    // Each victim is complete at this point.
                }
            }
        }

        /// <summary>
        /// Determine the tooth quadrant given the tooth position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EProcedureQuadrant Quadrant(short toothPosition)
        {
            // Bounds are tested from the lowest up. For example, position 9 fails 9 <= 8 and
            // passes 9 <= 16, so it is UpperLeft. Any value up to 8, including 0, is UpperRight,
            // and anything above 32 is OtherQuadrant.
            if (toothPosition <= QUAD1BOUND)
                return EProcedureQuadrant.UpperRight;

            if (toothPosition <= QUAD2BOUND)
                return EProcedureQuadrant.UpperLeft;

            if (toothPosition <= QUAD3BOUND)
                return EProcedureQuadrant.LowerLeft;

            if (toothPosition <= QUAD4BOUND)
                return EProcedureQuadrant.LowerRight;

            return EProcedureQuadrant.OtherQuadrant;
        }

        /// <summary>
        /// Determine the tooth sextant given the tooth position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EProcedureSextant Sextant(short toothPosition)
        {
            // For example, position 12 fails 12 <= 11 and passes 12 <= 16, so it is Sextant3.
            // Anything above 32 gives OtherSextant.
            if (toothPosition <= SEXTANT1BOUND)
                return EProcedureSextant.Sextant1;

            if (toothPosition <= SEXTANT2BOUND)
                return EProcedureSextant.Sextant2;

            if (toothPosition <= SEXTANT3BOUND)
                return EProcedureSextant.Sextant3;

            if (toothPosition <= SEXTANT4BOUND)
                return EProcedureSextant.Sextant4;

            if (toothPosition <= SEXTANT5BOUND)
                return EProcedureSextant.Sextant5;

            if (toothPosition <= SEXTANT6BOUND)
                return EProcedureSextant.Sextant6;

            return EProcedureSextant.OtherSextant;
        }

        /// <summary>
        /// Determine the tooth arch given the tooth position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EArch Arch(short toothPosition)
        {
            // Any value up to 16, including 0, is Upper, and every other value is Lower.
            if (toothPosition <= ARCHUPPERBOUND)
                return EArch.Upper;

            return EArch.Lower;
        }

        /// <summary>
        /// Determine the tooth position given the tooth position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EToothPosition Position(short toothPosition)
        {
            // Sextants 2 and 5 (positions 6-11 and 22-27) give Anterior, and the other four give
            // Premolar. A position above 32 keeps OtherTooth.
            EToothPosition toothPos = EToothPosition.OtherTooth;

            switch(Sextant(toothPosition))
            {
                case EProcedureSextant.Sextant1:
                case EProcedureSextant.Sextant3:
                case EProcedureSextant.Sextant4:
                case EProcedureSextant.Sextant6:
                    toothPos = EToothPosition.Premolar;
                    break;
                case EProcedureSextant.Sextant2:
                case EProcedureSextant.Sextant5:
                    toothPos = EToothPosition.Anterior;
                    break;

                default:
                        break;
            }

            return toothPos;
        }

        /// <summary>
        /// Convert the 1 thru 32 based tooth position to a RallatoToothNumber
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static ERallatoToothNumber RallatoToothNumber(short toothPosition, EDentitionState estate)
        {
            // Primary numbers exist only for positions 4-13 and 20-29. Position 4 gives Tooth33,
            // position 13 gives Tooth33 plus 9, and position 20 gives Tooth43. Other positions,
            // and an Undefined state, return None.
            ERallatoToothNumber ret = ERallatoToothNumber.None;
            switch (estate)
            {
                case EDentitionState.Primary:
                    if (toothPosition > 3 && toothPosition < 14)
                    {
                        ret = (ERallatoToothNumber)(toothPosition - 4 + (short)ERallatoToothNumber.Tooth33);
                    }
                    else if (toothPosition > 19 && toothPosition < 30)
                    {
                        ret = (ERallatoToothNumber)(toothPosition - 20 + (short)ERallatoToothNumber.Tooth43);
                    }
                    break;
                case EDentitionState.PrimarySuperNumerary:
                    if (toothPosition > 3 && toothPosition < 14)
                    {
                        ret = (ERallatoToothNumber)(toothPosition - 4 + (short)ERallatoToothNumber.Tooth93);
                    }
                    else if (toothPosition > 19 && toothPosition < 30)
                    {
                        ret = (ERallatoToothNumber)(toothPosition - 20 + (short)ERallatoToothNumber.Tooth103);
                    }
                    break;
                case EDentitionState.Permanent:
                    {
                        // The position is cast directly, so the result is the member whose numeric
                        // value equals the position.
                        ret = (ERallatoToothNumber)toothPosition;
                    }
                    break;
                case EDentitionState.PermamentSuperNumerary:
                    {
                        // Permanent supernumerary numbers start at Tooth61, so position 1 gives
                        // Tooth61 and position 32 gives Tooth61 plus 31.
                        ret = (ERallatoToothNumber)(toothPosition - 1 + (short)ERallatoToothNumber.Tooth61);
                    }
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Determine the tooth dentition given the tooth number
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static EDentitionState DentitionStateFromRallatoToothNumber(ERallatoToothNumber edtxToothNumber)
        {
            // The four ranges are tested in order. A number that falls between or outside them,
            // such as None, stays Undefined.
            EDentitionState es = EDentitionState.Undefined;
            if (edtxToothNumber >= ERallatoToothNumber.Tooth1 && edtxToothNumber <= ERallatoToothNumber.Tooth32)
            {
                es = EDentitionState.Permanent;

            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth33 && edtxToothNumber <= ERallatoToothNumber.Tooth52)
            {
                es = EDentitionState.Primary;

            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth61 && edtxToothNumber <= ERallatoToothNumber.Tooth92)
            {
                es = EDentitionState.PermamentSuperNumerary;


            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth93 && edtxToothNumber <= ERallatoToothNumber.Tooth112)
            {
                es = EDentitionState.PrimarySuperNumerary;
            }

            return (es);
        }

        /// <summary>
        /// Convert RallatoToothNumber to the 1 thru 32 based tooth position
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static short GetToothPosition(ERallatoToothNumber edtxToothNumber)
        {
            //permanents
            if (edtxToothNumber >= ERallatoToothNumber.Tooth1 && edtxToothNumber <= ERallatoToothNumber.Tooth32)
            {
                // Reverses RallatoToothNumber. Permanent numbers are cast straight back to their
                // value, and a number outside every range falls through to a return of 0, which
                // callers treat as no tooth.
                return (short)edtxToothNumber;

            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth33 && edtxToothNumber <= ERallatoToothNumber.Tooth52)
            {
                //Primary
                if (edtxToothNumber <= ERallatoToothNumber.Tooth42)
                {
                    // Upper primary numbers count from Tooth33 and start at position 4, so Tooth33
                    // gives 4.
                    return (short)((short)(edtxToothNumber - ERallatoToothNumber.Tooth33) + 4);
                }
                else
                {
                    // Lower primary numbers also count from Tooth33 and add 10, so the number 10
                    // above Tooth33 gives position 20, matching what RallatoToothNumber produces
                    // for position 20.
                    return (short)((short)(edtxToothNumber - ERallatoToothNumber.Tooth33) + 10);
                }
            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth61 && edtxToothNumber <= ERallatoToothNumber.Tooth92)
            {
                //Permanents Supernumerary
                return (short)((short)(edtxToothNumber - ERallatoToothNumber.Tooth61) + 1);

            }
            else if (edtxToothNumber >= ERallatoToothNumber.Tooth93 && edtxToothNumber <= ERallatoToothNumber.Tooth112)
            {
                //Primaries Supernumerary
                if (edtxToothNumber <= ERallatoToothNumber.Tooth102)
                {
                    // Primary supernumerary numbers follow the same layout counted from Tooth93:
                    // upper ones start at position 4.
                    return (short)((short)(edtxToothNumber - ERallatoToothNumber.Tooth93) + 4);
                }
                else
                {
                    // Lower primary supernumerary numbers add 10 to their offset from Tooth93,
                    // which gives positions 20-29.
                    return (short)((short)(edtxToothNumber - ERallatoToothNumber.Tooth93) + 10);
                }
            }

            //something went wrong
            return (short)0;
        }

        /// <summary>
        /// Determine the tooth status as a molar given the tooth number
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsMolar(ERallatoToothNumber edtxToothNumber)
        {
            // The dentition state decides which position table applies, because one position holds
            // different tooth types in permanent and primary dentitions.
            EDentitionState dentState = MouthFilter.DentitionStateFromRallatoToothNumber(edtxToothNumber);
            short toothPosition = GetToothPosition(edtxToothNumber);
            
            if ((dentState == EDentitionState.Permanent) || (dentState == EDentitionState.PermamentSuperNumerary))
            {
                // Permanent molar positions are 1-3, 14-19 and 30-32.
                if ((toothPosition <= 3) || ((toothPosition >= 14) && (toothPosition <= 19)) || ((toothPosition >= 30) && (toothPosition <= 32)))
                {
                    return (true);
                }

            }
            else
            {
                // In a primary dentition the positions used are 4-13 and 20-29, so this table
                // marks 4-5, 12-13, 20-21 and 28-29 as molars. For example, Tooth33 maps to
                // position 4 and counts as a molar.
                if ((toothPosition <= 5) || ((toothPosition >= 12) && (toothPosition <= 21)) || ((toothPosition >= 28) && (toothPosition <= 32)))
                {
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Determine the tooth status as a bicuspid given the tooth number
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsBicuspid(ERallatoToothNumber edtxToothNumber)
        {
            EDentitionState dentState = MouthFilter.DentitionStateFromRallatoToothNumber(edtxToothNumber);
            short toothPosition = GetToothPosition(edtxToothNumber);

            //4,5 12,13 20,21 28,29

 
            if ((dentState == EDentitionState.Permanent) || (dentState == EDentitionState.PermamentSuperNumerary))
            {
                // Only permanent and permanent supernumerary states can return true, so a primary
                // number always gives false.
                if ((toothPosition == 4) || (toothPosition == 5) || (toothPosition == 13) || (toothPosition == 12) || (toothPosition == 20) || (toothPosition == 21) || (toothPosition == 28) || (toothPosition == 29))
                {
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Determine the tooth status as an incisor given the tooth number
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsIncisor(ERallatoToothNumber edtxToothNumber)
        {
            // No dentition check is made, so a primary number whose position is in 6-11 or 22-27
            // counts as well. For example, the number 2 above Tooth33 maps to position 6.
            short toothPosition = GetToothPosition(edtxToothNumber);

            // 6,7,8,9,10,11 22,23,24,25,26,27

            if ((toothPosition >= 6) && (toothPosition <= 11) || (toothPosition >= 22) && (toothPosition <= 27))
            {
                return (true);
            }

            return (false);
        }

        public static string GetQuadrantString( EProcedureQuadrant equad )
        {
            // The numbering system is read from the practice settings on every call. OtherQuadrant
            // matches no case and returns an empty string.
            string quad_code = "";
            switch( equad )
            {
                case EProcedureQuadrant.UpperRight:
                    if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
                        quad_code = "UR";
                    else
                   	    quad_code = "10";
                    break;

                case EProcedureQuadrant.UpperLeft:
                    if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
                        quad_code = "UL";
                    else
                 	    quad_code = "20";
                    break;

                case EProcedureQuadrant.LowerLeft:
                    if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
                        quad_code = "LL";
                    else
                 	    quad_code = "30";
                    break;

                case EProcedureQuadrant.LowerRight:
                    if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
                        quad_code = "LR";
                    else
                 	    quad_code = "40";
                    break;
            }

            return quad_code;
        }

        public static string GetSextantString( EProcedureSextant esex )
        {
            string sex_code = "";
            // Any value outside Sextant1 to Sextant6 returns two spaces, not an empty string, in
            // both numbering systems.
            if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
            {
            	switch( esex )
                {
                    case EProcedureSextant.Sextant1:
                        sex_code = "S1";
                        break;

                    case EProcedureSextant.Sextant2:
                        sex_code = "S2";
                        break;

                    case EProcedureSextant.Sextant3:
                        sex_code = "S3";
                        break;

                    case EProcedureSextant.Sextant4:
                        sex_code = "S4";
                        break;

                    case EProcedureSextant.Sextant5:
                        sex_code = "S5";
                        break;

                    case EProcedureSextant.Sextant6:
                        sex_code = "S6";
                        break;

                    default:
                        sex_code = "  ";
                        break;
                }
            }
            else
            {
                switch( esex )
                {
                    case EProcedureSextant.Sextant1:
                        sex_code = "03";
                        break;

                    case EProcedureSextant.Sextant2:
                        sex_code = "04";
                        break;

                    case EProcedureSextant.Sextant3:
                        sex_code = "05";
                        break;

                    case EProcedureSextant.Sextant4:
                        sex_code = "06";
                        break;

                    case EProcedureSextant.Sextant5:
                        sex_code = "07";
                        break;

                    case EProcedureSextant.Sextant6:
                        sex_code = "08";
                        break;

                    default:
                        sex_code = "  ";
                        break;

                }
            }

            return sex_code;
        }

        public static string GetToothString( ERallatoToothNumber eToothNumber )
        {
            string tooth_num_str = "";
            if( RallatoSysCache.Practice.ToothNumberingSystem == ERallatoToothNumberingSystem.AADRA )
            {
                if( eToothNumber >= ERallatoToothNumber.Tooth33 &&  eToothNumber <= ERallatoToothNumber.Tooth52 )
                {
                    // Primary numbers become letters by their offset from Tooth33: Tooth33 gives
                    // "A", and the number 19 above it gives "T".
                    char new_char = (char)( eToothNumber - ERallatoToothNumber.Tooth33 );
                    new_char += (char)('A');
                    tooth_num_str = new_char.ToString();
                }
                else if(eToothNumber >= ERallatoToothNumber.Tooth93 &&  eToothNumber <= ERallatoToothNumber.Tooth112 )
                {
                    // Primary supernumerary numbers use the same letters counted from Tooth93, and
                    // the check below then appends S.
                    char new_char = (char)( eToothNumber - ERallatoToothNumber.Tooth93 );
                    new_char += (char)('A');
                    tooth_num_str = new_char.ToString();
                }
                else if(eToothNumber >= ERallatoToothNumber.Tooth1 &&  eToothNumber <= ERallatoToothNumber.Tooth32 )
                {
                    // Permanent numbers print their 1-based offset, so Tooth1 gives "1" and
                    // Tooth32 gives "32".
                    short tootnum1 = (short)( eToothNumber - ERallatoToothNumber.Tooth1 );
                    tootnum1 += 1;
                    tooth_num_str += tootnum1.ToString();
                }
                else if(eToothNumber >= ERallatoToothNumber.Tooth61 &&  eToothNumber <= ERallatoToothNumber.Tooth92 )
                {
                    // Permanent supernumerary numbers start at 51, so Tooth61 gives "51" and the
                    // number 31 above it gives "82".
                    short tootnum1 = (short)( eToothNumber - ERallatoToothNumber.Tooth61 );
                    tootnum1 += 51;
                    tooth_num_str += tootnum1.ToString();
                }

                // For the primary supernumerary range the last clause holds, so Tooth93 ends up as
                // "AS".
                if( ERallatoToothNumber.Tooth67 == eToothNumber || ( eToothNumber >= ERallatoToothNumber.Tooth61 && eToothNumber >= ERallatoToothNumber.Tooth92 ) ||
                    ( eToothNumber >= ERallatoToothNumber.Tooth93 && eToothNumber <= ERallatoToothNumber.Tooth112 )
                 )
                {
                    tooth_num_str += "S"; //suppernumary teeth
                }
            }
            else
            {
                //PCS
                short tooth_nois = 99;
                // tooth_nois holds the dentition offset: 0 for permanent and 40 for primary. The
                // quadrant switch below adds the quadrant's tens digit to it.
                short tooth_num = 0;  // quad * 10 - tooth_num
                short tooth_pos = 0;  // position indepentant CODE in general
                tooth_pos = GetToothPosition( eToothNumber );
                EDentitionState eState = DentitionStateFromRallatoToothNumber( eToothNumber );
                switch( eState )
                {
                    case EDentitionState.Permanent:
                        tooth_nois = 0;
                        break;  

                    case EDentitionState.Primary:
                        tooth_nois = 40;
                        break;

                    case EDentitionState.PermamentSuperNumerary:
                    case EDentitionState.PrimarySuperNumerary: 
                    default:

                        // Supernumerary and Undefined numbers never reach the formula below. In
                        // the Canada region they get a per-quadrant code, and everywhere else they
                        // get "99".
                        if( RallatoSysCache.Practice.BusinessRegion == EBusinessRuleRegion.Canada )
                        {
                            switch( Quadrant( tooth_pos ) )
                            {
                                case EProcedureQuadrant.UpperRight:
                                    // For Tooth67, break leaves only the inner switch, so
                                    // execution falls through to the "99" return.
                                    if( eToothNumber != ERallatoToothNumber.Tooth67 )
                                    return "19"; //supernumerary
                                    break;

                                case EProcedureQuadrant.UpperLeft:
                                    return "29";

                                case EProcedureQuadrant.LowerLeft:
                                    return "39";

                                case EProcedureQuadrant.LowerRight:
                                    return "49";

                            }
                        }
                        return "99";
                }

                // For the upper right, position 1 gives 10 + 7 + 1 = 18 and position 8 gives 11;
                // for the upper left, 9 gives 21 and 16 gives 28. For the lower left, 17 gives 38
                // and 24 gives 31; for the lower right, 25 gives 41 and 32 gives 48. Primary adds
                // 40, so position 4 gives 55 and position 20 gives 75.
                switch( MouthFilter.Quadrant( tooth_pos ) )
                {
                    case EProcedureQuadrant.UpperRight:
                        tooth_nois += 10;
                        tooth_num = (short)( tooth_nois + ( 8 - tooth_pos ) + 1 );
                        break;

                    case EProcedureQuadrant.UpperLeft:
                        tooth_nois += 20;
                        tooth_num = (short)( tooth_nois + ( tooth_pos - 8 ) );
                        break;

                    case EProcedureQuadrant.LowerLeft:
                        tooth_nois += 30;
                        tooth_num = (short)( tooth_nois + ( 24 - tooth_pos )  + 1 );
                        break;

                    case EProcedureQuadrant.LowerRight:
                        tooth_nois += 40;
                        tooth_num = (short)( tooth_nois + ( tooth_pos - 24 )  );
                        break;

                    default:
                        return "99";  // other quadrant
                }


                // The result is always two digits, because every reachable position yields a value
                // from 11 to 85.
                tooth_num_str = tooth_num.ToString();
            }
            //
            return tooth_num_str;
        }

        #endregion Public Methods

        /// <summary>
        /// Orders paintable procedures for UpdateTeethInfo, where an item sorted later is applied
        /// later. The rules run in this order, and the first one that decides wins. (1) When
        /// exactly one side is Completed and the completed one's paint type is a marker-style type (fluoride,
        /// sealant, root canal and so on), the completed one goes after. (2) A denture always goes
        /// after an extraction, whatever the dates. (3) Treatment-planned items go after everything
        /// with another status. (4) Otherwise the earlier calendar day comes first, ignoring time
        /// of day. (5) On a day tie the rules below apply, then ProcedureId breaks the last tie.
        /// </summary>
        private class SortByDate : IComparer
        {
            public int Compare(object x, object y)
            {
                // The sorted list holds only ProcedureContainer items with a ProcedureCode, so
                // these casts and the PaintId reads hold.
                ProcedureContainer x1 = (ProcedureContainer)x;
                ProcedureContainer y1 = (ProcedureContainer)y;

                // A completed item of a paint type not listed below falls through to the
                // extraction, planned and date rules.
                if (x1.ChartStatus == EChartStatus.Completed || y1.ChartStatus == EChartStatus.Completed)
                {
                    if (x1.ChartStatus != y1.ChartStatus)
                    {
                        // Only the completed one's paint type is checked here, so swapping x and
                        // y only flips the sign of the outcome.
                        switch ((x1.ChartStatus == EChartStatus.Completed ? x1 : y1).ProcedureCode.PaintId)
                        {
                            case EPaintType.Fluoride:
                            case EPaintType.ImpactedUpperTeeth:
                            case EPaintType.ImpactedLowerTeeth:
                            case EPaintType.ToothMobility:
                            case EPaintType.Sealant:
                            case EPaintType.RootCanal:
                            case EPaintType.PostAndCore:
                            case EPaintType.Veneer:
                            case EPaintType.Inlay:
                            case EPaintType.Onlay:
                            case EPaintType.Abscess:
                            case EPaintType.Fracture:
                            case EPaintType.Rotated:
                                return (x1.ChartStatus == EChartStatus.Completed) ? 1 : -1;
                            default:
                                break;
                        }
                    }
                }

                //Denture over extractions
                if (x1.ProcedureCode.PaintId == EPaintType.Extracted)
                {
                    // The check is made in both argument orders so that swapping x and y flips the
                    // sign, which Sort needs for a consistent order.
                    if (y1.ProcedureCode.PaintId == EPaintType.Denture_Bridge ||
                        y1.ProcedureCode.PaintId == EPaintType.Denture_Upper ||
                        y1.ProcedureCode.PaintId == EPaintType.Denture_Lower)
                    {
                        return -1;
                    }
                }
                if (y1.ProcedureCode.PaintId == EPaintType.Extracted)
                {
                    if (x1.ProcedureCode.PaintId == EPaintType.Denture_Bridge ||
                        x1.ProcedureCode.PaintId == EPaintType.Denture_Upper ||
                        x1.ProcedureCode.PaintId == EPaintType.Denture_Lower)
                    {
                        return 1;
                    }
                }

                // A planned item is applied after every item of another status, so its paint ends
                // up on top.
                if (x1.ChartStatus == EChartStatus.TreatmentPlanned || y1.ChartStatus == EChartStatus.TreatmentPlanned)
                {
                    if (x1.ChartStatus != y1.ChartStatus)
                    {
                        if (x1.ChartStatus == EChartStatus.TreatmentPlanned)
                            return (1);
                        else
                            return (-1);
                    }
                }

                // Only the calendar day is compared, so two items at different hours of the same
                // day reach the tie rules.
                DateTime date1 = x1.Date;
                if (date1.Date < y1.Date.Date)
                {
                    return -1;
                }
                else if (date1.Date > y1.Date.Date)
                {
                    return 1;
                }
                else
                {
                    //We sort by date and then procedure id.  If a date tie occurs, it is a discriminator
                    //for crown build ups and the build up should come after and simply build on top of.

                    if (x1.ProcedureCode.PaintId == EPaintType.Cemented &&
                        y1.ProcedureCode.PaintId == EPaintType.Extracted)
                    {
                        // Cemented is the one type that sorts before a same-day extraction. A
                        // non-planned extraction applied after it clears its paint.
                        return -1;
                    }
                    else if (y1.ProcedureCode.PaintId == EPaintType.Cemented &&
                        x1.ProcedureCode.PaintId == EPaintType.Extracted)
                    {
                        return 1;
                    }

                    // On a day tie, an extraction goes before any item of a different type. For
                    // example, an extraction and a crown on the same day with the same status
                    // apply extraction first, so the crown is drawn after the clear.
                    if (x1.ProcedureCode.PaintId == EPaintType.Extracted && x1.ProcedureCode.PaintId != y1.ProcedureCode.PaintId)
                    {
                        return -1;
                    }
                    if (y1.ProcedureCode.PaintId == EPaintType.Extracted && x1.ProcedureCode.PaintId != y1.ProcedureCode.PaintId)
                    {
                        return 1;
                    }

                    // The lower ProcedureId goes first. Two extractions on the same day are
                    // ordered only by this.
                    if (x1.ProcedureId < y1.ProcedureId)
                    {
                        return -1;
                    }
                    else if (x1.ProcedureId > y1.ProcedureId)
                    {
                        return 1;
                    }
                    else
                    {
                        // Zero is returned only when the ProcedureId values are equal, and
                        // ArrayList.Sort does not keep the input order of such items.
                        return 0;
                    }
                }
            }
        }
        #region IPOAssist Members
        /// <summary>
        /// Raised after the mouth model changes, and after UpdateTeethInfo has run whenever the
        /// change needed a recompute.
        /// </summary>
        public event InfoChanged InfoChangedEvent;
        public void OnInfoChanged(POAEventArgs e)
        {
            // Raising is skipped when nobody has subscribed.
            if (InfoChangedEvent != null)
                InfoChangedEvent(this, e);
        }

        /// <summary>
        /// Generate the infoChanged event with the reason stating an object has been refreshed
        /// </summary>
        public void Select()
        {
            // Select and Refresh raise the same ObjectRefreshed reason and do not recompute the
            // teeth.
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }

        /// <summary>
        /// Generate the infoChanged event with the reason stating an object has been cleared
        /// </summary>
        /// <param name="FireClearEvent"></param>
        public void Clear(bool FireClearEvent)
        {
            // Clear changes no tooth state and only raises ObjectCleared when asked to.
            if (FireClearEvent)
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
        }
        /// <summary>
        /// Generate the infoChanged event with the reason stating an object has been refreshed
        /// </summary>
        public void Refresh()
        {
            // Listeners rebuild from the current tooth flags. Call UpdateTeethInfo first if those
            // flags may be out of date.
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }

        #endregion IPOAssist Members


        #region IPerioMouthFilter Members
        /// <summary>
        /// Returns the extraction flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsExtracted(short toothPosition)
        {
            // The flag reflects the last UpdateTeethInfo run. Extracted is set only by a
            // non-planned extraction.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Extracted;
        }
        /// <summary>
        /// Returns the hidden flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsHidden(short toothPosition)
        {
            // Hidden comes from removal procedures and unerupted items with RemoveTooth set.
            // MostRecentToothState treats it the same as extracted.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Hidden;
        }

        /// <summary>
        /// Returns the crown flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothHasCrown(short toothPosition)
        {
            // Crown is also set by pontic and retainer-crown types.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Crown;
        }

        /// <summary>
        /// Returns the denture flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothHasDenture(short toothPosition)
        {

            // Denture is set only by the three denture paint types in UpdateTeethInfo.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Denture;
        }

        /// <summary>
        /// Returns the implant flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsImplant(short toothPosition)
        {
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Implant;
        }

        /// <summary>
        /// Returns the impacted mesial flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsImpactedMesial(short toothPosition)
        {
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).ImpactedMesial;
        }

        /// <summary>
        /// Returns the impacted distal flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsImpactedDistal(short toothPosition)
        {
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).ImpactedDistal;
        }

        /// <summary>
        /// Returns the pontic flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsPontic(short toothPosition)
        {
            // A pontic tooth also has its crown flag set.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Pontic;
        }

        /// <summary>
        /// Returns the Unerupted flag for the tooth at the given position.
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public bool ToothIsUnerupted(short toothPosition)
        {
            // Unerupted is set whether or not the procedure is planned.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).Unerupted;
        }

        /// <summary>
        /// All teeth in the mouth.
        /// </summary>
        public ToothCollection AllTeeth
        {
            get
            {
                // Returns the field itself, so callers see later updates. Adding to or removing
                // from it would shift the position - 1 indexing that every query relies on.
                return m_allTeeth;
            }
        }

        /// <summary>
        /// Return the upper left quadrant of the mouth
        /// </summary>
        public ToothCollection UpperLeftQuadrant
        {
            get
            {
                // Each subset is a view over the same DisplayTooth instances as AllTeeth, filled
                // once in the constructor.
                return m_quadUL;
            }
        }

        /// <summary>
        /// Return the upper right quadrant of the mouth
        /// </summary>
        public ToothCollection UpperRightQuadrant
        {
            get
            {
                return m_quadUR;
            }
        }

        /// <summary>
        /// Return the lower left quadrant of the mouth
        /// </summary>
        public ToothCollection LowerLeftQuadrant
        {
            get
            {
                return m_quadLL;
            }
        }

        /// <summary>
        /// Return the lower right quadrant of the mouth
        /// </summary>
        public ToothCollection LowerRightQuadrant
        {
            get
            {
                return m_quadLR;
            }
        }

        /// <summary>
        /// Return the upper arch of the mouth
        /// </summary>
        public ToothCollection UpperArch
        {
            get
            {
                return m_archTop;
            }
        }

        /// <summary>
        /// Return the lower arch of the mouth
        /// </summary>
        public ToothCollection LowerArch
        {
            get
            {
                return m_archBottom;
            }
        }

        /// <summary>
        /// Return the right side of the mouth
        /// </summary>
        public ToothCollection RightTeeth
        {
            get
            {
                return m_rightHalf;
            }
        }

        /// <summary>
        /// Return the left side of the mouth
        /// </summary>
        public ToothCollection LeftTeeth
        {
            get
            {
                return m_leftHalf;
            }
        }

        /// <summary>
        /// Return the patient this mouthfilter is looking at
        /// </summary>
        public Patient Patient
        {
            get
            {
                // Read from the parent filter on each call. This class keeps no patient of its
                // own.
                return m_parentFilter.Patient;
            }
        }


        /// <summary>
        /// Returns the dentition state of the tooth at the given position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public EDentitionState DentitionState(short toothPosition)
        {

            // Returns the state set by the last UpdateTeethInfo run or dentition change event.
            return ((DisplayTooth)m_allTeeth[toothPosition - 1]).DentitionState;
        }
        /// <summary>
        /// Get and set the mouth istelf forces the filter to rerun itself against a new date
        /// which should either effect users or page interfacing with the mouth
        /// </summary>
        public DateTime ToDate
        {
            // The value lives only on the parent filter, so this getter and setter read and write
            // the parent's ToDate directly.
            get
            {
                return m_parentFilter.ToDate;
            }
            set
            {
                // This class recomputes teeth only when the parent raises FilterModifiedEvent or
                // the dentition raises a change, not here.
                m_parentFilter.ToDate = value;
            }
        }
        #endregion IPerioMouthFilter Members

        private void FilterModifiedEvent(ProgressFilter filter, POAEventArgs e)
        {
            // Other reasons, and SpecificDataModified events with no objects, are forwarded with a
            // full recompute.
            bool ShouldForward = true;
            bool RunTeethUpdate = false;

            if (e.Reason == EInfoChangedReason.SpecificDataModified &&
                e.ModifiedObjects != null && e.ModifiedObjects.Length > 0)
            {
                ArrayList modifiedTeethIndicies = new ArrayList();
                // A specific-data event is forwarded only if at least one modified procedure
                // affects the mouth.
                ShouldForward = false;

                //Sort the modified items to determine if we should update the mouth on a modified teeth event
                //Duplicating some of the logic from UpdateTeethInfo so keep this check in sync.
                foreach (object changeObject in e.ModifiedObjects)
                {
                    // Modified objects that are not ProcedureContainer items are ignored.
                    if (changeObject is ProcedureContainer)
                    {
                        ProcedureContainer container = (ProcedureContainer)changeObject;

                        //We need to check the treatment area for all
                        //teeth so we do not miss restorations sometimes
                        //treated before tooth removal, etc.
                        switch (container.ProcedureCode.TreatmentArea)
                        {
                            // Any tooth-based treatment area counts as a mouth change.
                            case EProcedureTreatmentArea.Tooth:
                            case EProcedureTreatmentArea.AllTeeth:
                            case EProcedureTreatmentArea.SpecifiedTeeth:
                                RunTeethUpdate = true;
                                break;

                            //There are some cases in which the treatment area is not set yet the paint ID should be
                            //shown on the mouth, just a few but it is a hack I'm sure they will find a way to abuse all
                            //the same.                         
                            case EProcedureTreatmentArea.General:
                                // A general-area procedure counts only when it is a denture or
                                // partial denture, because those still paint teeth.
                                if (container.ProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.Denture ||
                                    container.ProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.PartialDenture)
                                {
                                    RunTeethUpdate = true;
                                }
                                break;
                        }

                        if (RunTeethUpdate)
                        {
                            // A range start outside every known number range is listed as position
                            // 0.
                            short position = GetToothPosition(container.RangeStart);
                            // The ArrayList holds boxed short values, and Contains compares them
                            // by value, so each position is listed once.
                            if (!modifiedTeethIndicies.Contains(position))
                            {
                                modifiedTeethIndicies.Add(position);
                            }
                            ShouldForward = true;
                        }
                    }
                }

                //Only need a passed off event if if has procedures that changed
                if (RunTeethUpdate)
                {
                    // The forwarded event is replaced by one that names the changed tooth
                    // positions, so listeners receive positions rather than procedures.
                    e = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ToothInMouthChanged);
                    e.ModifiedObjects = modifiedTeethIndicies.ToArray();
                }
            }

            if (ShouldForward)
            {
                // The teeth are recomputed before listeners are told, so handlers read the new
                // flags.
                UpdateTeethInfo();
                OnInfoChanged(e);
            }
        }

        private void Dentition_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            // Selection and refresh notifications from the dentition are not passed on at all.
            if (e.Reason != EInfoChangedReason.NewObjectSelected &&
                e.Reason != EInfoChangedReason.ObjectRefreshed)
            {
                if (e.Reason == EInfoChangedReason.SpecificDataModified)
                {
                    if (e.ModifiedObjects != null)
                    {
                        // Every modified object must be a ToothChangeInfo, because the foreach
                        // casts each one.
                        foreach (ToothChangeInfo tci in e.ModifiedObjects)
                        {
                            DisplayTooth dt = ((DisplayTooth)m_allTeeth[tci.ToothPosition - 1]);
                            dt.SetDentitionState(tci.Dentition);
                        }
                        // The recompute runs only when a change list is present. Other reasons are
                        // forwarded without it.
                        UpdateTeethInfo();
                    }
                }

                OnInfoChanged(e);
            }
        }

        private void Dentition_InfoChangingEvent(object sender, POAssistCancelEventArgs e)
        {
            // The same arguments object goes to this filter's subscribers, so they see whatever
            // the dentition's event carries.
            OnInfoChanging(e);
        }

        /// <summary>
        /// Determine the most recent state of the tooth at the given position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public Rallato.Common.POAssist.EPerioToothState MostRecentToothState(short toothPosition)
            {
                // Checks run in priority order and the first match wins. For example, a tooth with
                // both crown and extracted flags returns Crown, and an implant with a crown
                // returns ImplantOnly. A tooth with only the denture flag also returns Crown.
                if (this.ToothIsImplant(toothPosition) && this.ToothHasCrown(toothPosition))
                    return EPerioToothState.ImplantOnly;
                else if (this.ToothIsImplant(toothPosition))
                    return EPerioToothState.Implant;
                else if (this.ToothIsPontic(toothPosition))
                    return EPerioToothState.Pontic;
                else if (this.ToothHasCrown(toothPosition))
                    return EPerioToothState.Crown;
                else if (this.ToothIsUnerupted(toothPosition))
                    return EPerioToothState.Unerupted;
                else if (this.ToothIsExtracted(toothPosition) || this.ToothIsHidden(toothPosition))
                    return EPerioToothState.Missing;
                else if (this.ToothIsImpactedDistal(toothPosition))
                    return EPerioToothState.ImpactedDistal;
                else if (this.ToothIsImpactedMesial(toothPosition))
                    return EPerioToothState.ImpactedMesial;
                else if (this.ToothHasDenture(toothPosition))
                    return EPerioToothState.Crown;
                else
                    return EPerioToothState.Present;
            }

        #region IPOAssistInfoChanging Members
        /// <summary>
        /// Relays the dentition's cancelable InfoChanging notifications to this filter's listeners.
        /// </summary>
        public event CancelablePOAssistEventHandler InfoChangingEvent;
        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            // Raising is skipped when nobody has subscribed.
            if (InfoChangingEvent != null)
                InfoChangingEvent(this, e);
        }

        #endregion IPOAssistInfoChanging Members
    }
}
