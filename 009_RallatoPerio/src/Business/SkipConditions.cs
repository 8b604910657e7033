/*
 * Holds the eight boolean skip flags that Skip reads when it decides which teeth to pass over.
 * Each flag can be set directly through its property, or chosen by an EPerioToothState value
 * through SetSkip, and Reset turns all eight off. Every flag starts false as a field default. The
 * [Serializable] attribute allows the flag values to be carried along when an instance is
 * serialized.
 */
namespace Rallato.Perio.Business
{
    using System;

    using Rallato.Common.POAssist;
    using Rallato.Perio.Common;

    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    public class SkipConditions : ISkipConditions
    {
        private bool _skipUnerupted;
        private bool _skipImpactedMesial;
        /// <summary>
        /// This field backs the SkipExtracted property, even though its name differs from the
        /// property's.
        /// </summary>
        private bool _missing;
        private bool _skipImpactedDistal;
        private bool _skipImplant;
        private bool _skipPontic;
        private bool _skipCrown;
        private bool _skipImplantAndCrown;

        /// <summary>
        /// 
        /// </summary>
        public void Reset()
        {
            // Puts every flag back to false, which is the same state a new instance starts in.
            SkipUnerupted = false;
            SkipPontic = false;
            SkipImplantAndCrown = false;
            SkipCrown = false;
            SkipExtracted = false;
            SkipImpactedDistal = false;
            SkipImpactedMesial = false;
            SkipImplant = false;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="skipType"></param>
        /// <param name="state"></param>
        public void SetSkip(EPerioToothState skipType, bool state)
        {
            // Maps each tooth state to one flag. Any EPerioToothState value without a case here is
            // ignored, and all flags stay unchanged.
            switch (skipType)
            {
                case EPerioToothState.UneruptedTooth:
                    SkipUnerupted = state;
                    break;
                case EPerioToothState.Pontic:
                    SkipPontic = state;
                    break;
                case EPerioToothState.Crown:
                    SkipCrown = state;
                    break;
                case EPerioToothState.MissingTooth:
                    // MissingTooth controls SkipExtracted, and in Skip that flag also governs
                    // hidden teeth.
                    SkipExtracted = state;
                    break;
                case EPerioToothState.ImpactedMesialTooth:
                    SkipImpactedMesial = state;
                    break;
                case EPerioToothState.ImpactedDistalTooth:
                    SkipImpactedDistal = state;
                    break;
                case EPerioToothState.Implant:
                    SkipImplant = state;
                    break;
                case EPerioToothState.ImplantCrown:
                    // ImplantCrown sets only the combined flag and leaves SkipImplant and
                    // SkipCrown unchanged.
                    SkipImplantAndCrown = state;
                    break;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipUnerupted
        {
            get { return _skipUnerupted; }
            set { _skipUnerupted = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipImpactedMesial
        {
            get { return _skipImpactedMesial; }
            set { _skipImpactedMesial = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipPontic
        {
            get { return _skipPontic; }
            set { _skipPontic = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipExtracted
        {
            // This property reads and writes the _missing field.
            get { return _missing; }
            set { _missing = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipImplant
        {
            get { return _skipImplant; }
            set { _skipImplant = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipImplantAndCrown
        {
            get { return _skipImplantAndCrown; }
            set { _skipImplantAndCrown = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipCrown
        {
            get { return _skipCrown; }
            set { _skipCrown = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool SkipImpactedDistal
        {
            get { return _skipImpactedDistal; }
            set { _skipImpactedDistal = value; }
        }
    }
}
