/*
 * Switches the manual RF level controls off while auto set RF levels is on, and back on when it is
 * off. Adjust runs after the base adjust and reads the switch and the rules parameter, whose
 * dependency infos are listed in sups. With auto set on, m_MechAtten is disabled only under the
 * OptimizeMPAttenFastCapture rule.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using BriroDor.Types;
    using BriroDor.Utils;

    /// <summary>
    /// Dependency Info for Master Auto Set RF Levels
    /// </summary> 
    internal class GeneralAutoSetRfLevelsDepInfo : DependencyInfo
    {
        private IBooleanParameter m_AutoSetRfLevel;
        private IEnumParameter m_AutoSetRfLevelRules;
        private IEnumParameterArray m_AcqInstGain;
        private IEnumParameter m_AcqActiveInstGain;
        private IEnumParameter m_IFGain;
        private IRelativeAmplitudeParameter m_MechAtten;

        /// <summary>
        /// Passed to the base constructor; these are the dependency infos of the two parameters
        /// Adjust reads first.
        /// </summary>
        private static Type[] sups = { typeof(AutoSetRfLevelsDepInfo), typeof(AutoSetRfLevelRulesDepInfo) };
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralAutoSetRfLevelsDepInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public GeneralAutoSetRfLevelsDepInfo(IDataDictionary data)
            : base(sups)
        {
            m_AutoSetRfLevel = data.SafeGet<IBooleanParameter>("Auto Set RF Levels");
            m_AutoSetRfLevelRules = data.SafeGet<IEnumParameter>("Auto Set Rf Level Rules");
            // The inst gain pair is fetched only under this condition and stays null otherwise, so
            // both branches of Adjust repeat the same test; change all three together.
            if (!IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                m_AcqInstGain = data.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
                m_AcqActiveInstGain = data.SafeGet<IEnumParameter>("List Seq Active Inst Gain Enum");
            }

            m_IFGain = data.SafeGet<IEnumParameter>("List Seq IF Gain");
            m_MechAtten = data.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (m_AutoSetRfLevel.Value)
            {
                if (!IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
                {
                    m_AcqInstGain.Enabled = false;
                    m_AcqActiveInstGain.Enabled = false;
                }

                m_IFGain.Enabled = false;

                if (m_AutoSetRfLevelRules.Value == ListSequencerAutoRfLevelRules.OptimizeMPAttenFastCapture)
                {
                    m_MechAtten.Enabled = false;
                }
                else
                {
                    // Re-enabled explicitly because an earlier Adjust under the fast-capture rule
                    // may have left it disabled.
                    m_MechAtten.Enabled = true;
                }
            }
            else
            {
                if (!IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
                {
                    m_AcqInstGain.Enabled = true;
                    m_AcqActiveInstGain.Enabled = true;
                }

                // With auto set off, every control is restored, including m_MechAtten, whatever
                // the rule.
                m_IFGain.Enabled = true;
                m_MechAtten.Enabled = true;
            }
        }
    }
}
