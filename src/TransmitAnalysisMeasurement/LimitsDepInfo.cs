/*
 * Recomputes the transmit-analysis test limits from the radio standard, device type and LE PHY.
 * The constructor caches every limit parameter and the three selectors from the data dictionary.
 * Adjust then overwrites the limits with fixed values, chosen first by radio standard and then by
 * device type or PHY. It also switches which peak-power limit is enabled: the absolute one for
 * Basic, the relative one for LowEnergy. Any value held by a limit that the active branch writes
 * is replaced on every call.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;

    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class LimitsDepInfo : DependencyInfo
    {
        private IEnumParameter m_deviceType = null;
        private IEnumParameter m_radioStand = null;
        private IFrequencyParameter m_ICFTUpper = null;
        private IFrequencyParameter m_ICFTLower = null;
        private IFrequencyParameter m_DF1AvgUpper = null;
        private IFrequencyParameter m_DF1AvgLower = null;
        private IFrequencyParameter m_DF2MaxLower = null;
        private IAmplitudeParameter m_AvgPowerUpper = null;
        private IAmplitudeParameter m_AvgPowerLower = null;
        private IAmplitudeParameter _peakPowerUpper = null;
        private IRelativeAmplitudeParameter _peakPwrUpperRel = null;
        private IFrequencyParameter _LEDriftUpper = null;
        private IFrequencyParameter _LEDriftLower = null;
        private IFrequencyParameter _LEDriftRateUpper = null;
        private IFrequencyParameter _LEDriftRateLower = null;
        private IEnumParameter _lePhy = null;

        /// <summary>
        /// Types passed to the base as superiors; the first three match the selectors Adjust reads
        /// (radio mode, device type, LE PHY).
        /// </summary>
        private static Type[] m_superiors =
            new Type[]
            {
                typeof(TXRadioStdDepInfo),
                typeof(DeviceTypeDepInfo),
                typeof(LEPhyDepInfo),
                typeof(TXAbortRestartDepInfo),
                typeof(BTPresetEventDepInfo),
            };

        public LimitsDepInfo(IDataDictionary data)
            : base(m_superiors)
        {
            m_deviceType = data.SafeGet<IEnumParameter>(ParameterNames.DeviceType);
            m_radioStand = data.SafeGet<IEnumParameter>(ParameterNames.RadioMode);
            m_ICFTUpper = data.SafeGet<IFrequencyParameter>(ParameterNames.ICFTUpper);
            m_ICFTLower = data.SafeGet<IFrequencyParameter>(ParameterNames.ICFTLower);
            m_DF1AvgUpper = data.SafeGet<IFrequencyParameter>(ParameterNames.DF1AvgUpper);
            m_DF1AvgLower = data.SafeGet<IFrequencyParameter>(ParameterNames.DF1AvgLower);
            m_DF2MaxLower = data.SafeGet<IFrequencyParameter>(ParameterNames.DF2MaxLower);
            m_AvgPowerUpper = data.SafeGet<IAmplitudeParameter>(ParameterNames.AvgPowerUpper);
            m_AvgPowerLower = data.SafeGet<IAmplitudeParameter>(ParameterNames.AvgPowerLower);
            _peakPowerUpper = data.SafeGet<IAmplitudeParameter>(ParameterNames.PeakPowerUpper);
            _peakPwrUpperRel = data.SafeGet<IRelativeAmplitudeParameter>(ParameterNames.PeakPowerRel);
            _LEDriftUpper = data.SafeGet<IFrequencyParameter>(ParameterNames.LEDriftUpper);
            _LEDriftLower = data.SafeGet<IFrequencyParameter>(ParameterNames.LEDriftLower);
            _LEDriftRateUpper = data.SafeGet<IFrequencyParameter>(ParameterNames.LEDriftRateUpper);
            _LEDriftRateLower = data.SafeGet<IFrequencyParameter>(ParameterNames.LEDriftRateLower);
            _lePhy = data.SafeGet<IEnumParameter>(ParameterNames.LEPhy);
        }

        public override void Adjust()
        {
            // Basic branch: ICFT is fixed at ±75000, DF1 average at 175000/140000 and DF2 minimum
            // at 115000, peak power is capped at 23.0, and only the absolute peak limit stays
            // enabled. LE drift limits are not written here.
            if (BtModeStateFactory.RadioStd.Basic == (BtModeStateFactory.RadioStd)m_radioStand.Value)
            {
                _peakPowerUpper.Enabled = true;
                _peakPwrUpperRel.Enabled = false;

                m_ICFTUpper.Value = 75000;
                m_ICFTLower.Value = -75000;
                m_DF1AvgUpper.Value = 175000;
                m_DF1AvgLower.Value = 140000;
                m_DF2MaxLower.Value = 115000;

                _peakPowerUpper.Value = 23.0;

                // Average power window by device type: PC1 gives 20 down to 0, PC2 gives 4 down to
                // -6, and any other device type falls through to upper 0, lower -100.
                if (BtModeStateFactory.DeviceType.PC1 == (BtModeStateFactory.DeviceType)m_deviceType.Value)
                {
                    m_AvgPowerUpper.Value = 20;
                    m_AvgPowerLower.Value = 0;
                }
                else if (BtModeStateFactory.DeviceType.PC2 == (BtModeStateFactory.DeviceType)m_deviceType.Value)
                {
                    m_AvgPowerUpper.Value = 4;
                    m_AvgPowerLower.Value = -6;
                }
                else
                {
                    m_AvgPowerUpper.Value = 0;
                    m_AvgPowerLower.Value = -100;
                }
            }
            else if (BtModeStateFactory.RadioStd.LowEnergy == (BtModeStateFactory.RadioStd)m_radioStand.Value)
            {
                _peakPowerUpper.Enabled = false;
                _peakPwrUpperRel.Enabled = true;

                // LE2M doubles the deviation limits used for the other PHYs: 550000/450000/370000
                // versus 275000/225000/185000.
                if (BtModeStateFactory.LEPhyEnum.LE2M == (BtModeStateFactory.LEPhyEnum)_lePhy.Value)
                {
                    m_DF1AvgUpper.Value = 550000;
                    m_DF1AvgLower.Value = 450000;
                    m_DF2MaxLower.Value = 370000;
                }
                else
                {
                    m_DF1AvgUpper.Value = 275000;
                    m_DF1AvgLower.Value = 225000;
                    m_DF2MaxLower.Value = 185000;
                }

                // Drift rate is picked by a second, separate PHY test: LECoded gets ±19200, and
                // every other PHY, LE2M included, gets ±20000.
                if (BtModeStateFactory.LEPhyEnum.LECoded == (BtModeStateFactory.LEPhyEnum)_lePhy.Value)
                {
                    _LEDriftRateUpper.Value = 19200;
                    _LEDriftRateLower.Value = -19200;
                }
                else
                {
                    _LEDriftRateUpper.Value = 20000;
                    _LEDriftRateLower.Value = -20000;
                }

                // Limits shared by every LE PHY; the absolute peak limit was disabled above and
                // keeps its last value, while the relative limit is set to 3.
                m_ICFTUpper.Value = 150000;
                m_ICFTLower.Value = -150000;
                _LEDriftUpper.Value = 50000;
                _LEDriftLower.Value = -50000;
                m_AvgPowerUpper.Value = 10;
                m_AvgPowerLower.Value = -20;
                _peakPwrUpperRel.Value = 3;
            }
        }
    }
}
