/*
 * Extends the shared SEM setup for WLAN. SetupToMac runs the base setup first, then marks the SEM
 * interface as WLAN and copies the limit state and radio standard from the dictionary. Initialize
 * adds nothing beyond the base.
 */
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapWlanSemMeasurement : FlexCapSemMeasurement
    {
        public FlexCapWlanSemMeasurement(SemInterface semInterface)
            : base(semInterface)
        {
        }

        /// <summary>
        /// setup to mac
        /// </summary>
        public override void SetupToMac()
        {
            // Running the base setup first makes these three WLAN values the last ones written to
            // m_SemMacInterface in this call.
            base.SetupToMac();

            // Special Case for WLAN
            m_SemMacInterface.SemIsWlan = true;
            m_SemMacInterface.SemWlanLimitState = m_Dict.SafeGetValue<MAC.Sem.LimitState>("LimitState");
            m_SemMacInterface.SemWlanRadioStd = m_Dict.SafeGetValue<BriroDor.Types.WLANRadioStandard>("WLANRadioStd");
        }

        protected override void Initialize()
        {
            base.Initialize();
        }
    }
}
