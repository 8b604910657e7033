/*
 * Decides whether a tooth position is skipped by checking the on/off flags inherited from
 * SkipConditions against that tooth's states, which are read from an IPerioMouthFilter. The filter
 * comes from the constructor or from InjectToothCodeStates, and it must be set before ShouldSkip
 * is called. ShouldSkip tests the rules one after another, returns true at the first match and
 * false when none match.
 */
namespace Rallato.Perio.Business
{
    using System;

    using Rallato.Common.POAssist;
    
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    public class Skip : SkipConditions, Rallato.Perio.Common.ISkip 
   {
        // ToothState Must be injected the first time:  
        private IPerioMouthFilter _toothStates;


        /// <summary>
        /// 
        /// </summary>
        public Skip()
        {
            // With no filter, ShouldSkip throws until InjectToothCodeStates supplies one.
            _toothStates = null;
        }


		/// <summary>
		/// 
		/// </summary>
		/// <param name="tcs"></param>
		public Skip(IPerioMouthFilter tcs) 
        {
			// The given filter is stored as is, so a null here leads to the same exception in
			// ShouldSkip.
			_toothStates = tcs;
        }


		/// <summary>
		/// 
		/// </summary>
		/// <param name="toothPosition"></param>
		/// <returns></returns>
		public bool ShouldSkip(byte toothPosition)
		{
			// Every call fails with a plain Exception while no filter is set; there is no default
			// answer.
			if(_toothStates == null)
			{
				throw new Exception("Must inject Tooth States one way or another...");
			}

			//
			// Order is important.
			//
			if(_toothStates.ToothIsImplant((short)toothPosition)
				&&_toothStates.ToothHasCrown((short)toothPosition)
				&& this.SkipImplantAndCrown)
			{
				// This rule needs both states and the combined flag. For example, an implant with
				// a crown is skipped by SkipImplantAndCrown alone, even when SkipImplant and
				// SkipCrown are both off.
				return true;
			}

			if(_toothStates.ToothIsUnerupted((short)toothPosition)
					&& this.SkipUnerupted)
			{
				return true;
			}

			if(_toothStates.ToothIsImplant((short)toothPosition)
					&& this.SkipImplant)
			{
				return true;
			}

			if(_toothStates.ToothIsPontic((short)toothPosition)
					&& this.SkipPontic)
			{
				return true;
			}

			if(_toothStates.ToothHasCrown((short)toothPosition)
					&& this.SkipCrown)
			{
				return true;
			}

			// SkipExtracted applies only to a missing tooth that is not also an implant, crowned
			// or a pontic. A missing tooth that is replaced by a pontic is therefore skipped only
			// through SkipPontic.
			if(_toothStates.ToothIsExtracted((short)toothPosition)
				&& this.SkipExtracted
				&& !_toothStates.ToothIsImplant((short)toothPosition)
				&& !_toothStates.ToothHasCrown((short)toothPosition)
				&& !_toothStates.ToothIsPontic((short)toothPosition))
			{
				return true;
			}

			// Hidden teeth have no flag of their own and also use SkipExtracted. They are excluded
			// under the same conditions, and also when the tooth is unerupted.
			if(_toothStates.ToothIsHidden((short)toothPosition)
				&& this.SkipExtracted
				&& !_toothStates.ToothIsUnerupted((short)toothPosition)
				&& !_toothStates.ToothIsImplant((short)toothPosition)
				&& !_toothStates.ToothHasCrown((short)toothPosition)
				&& !_toothStates.ToothIsPontic((short)toothPosition))
			{
				return true;
			}

			if(_toothStates.ToothIsImpactedDistal((short)toothPosition)
					&& this.SkipImpactedDistal)
			{
				return true;
			}

			if(_toothStates.ToothIsImpactedMesial((short)toothPosition)
					&& this.SkipImpactedMesial)
			{
				return true;
			}

			// This is reached only when no enabled flag matches a state of the tooth.
			return false;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="toothStates"></param>
		public void InjectToothCodeStates(IPerioMouthFilter toothStates)
		{
			_toothStates = toothStates;
		}
    }
}
