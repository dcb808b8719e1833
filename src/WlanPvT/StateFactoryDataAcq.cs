/*
 * Builds the data-acquisition parameters for the power-vs-time measurement: acquired point count,
 * ADC dither flags, mean and peak-to-mean power, preselector adjust, and internal preamp state and
 * band. All setup happens in the constructor, in declaration order. Results are tagged
 * MeasurementData, while settings are tagged RestartSetting plus InstrumentSettingOnly.
 * Preselector adjust is reused from the data dictionary when present, and the preamp parameters
 * receive SCPI commands only when an internal preamp is available.
 */
using System.ComponentModel;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
	public class StateFactoryDataAcq : StateFactoryBase
	{
        /// <summary>
        /// Count of acquired points, at least 0; it is saved as MeasurementData, like the two power
        /// values.
        /// </summary>
        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_PeakToMean;
        /// <summary>
        /// Holds either the dictionary's shared instance or a locally built fallback.
        /// </summary>
        private IFrequencyParameter m_PreselAdjust;

        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;

        public StateFactoryDataAcq(IDataDictionary data, string measNode)
			: base("StateFactoryDataAcq")
		{
            m_AcqPoints = new IntParameter();
            m_AcqPoints.Key = NameStringDataAcq.AcqPoints;
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.MeasurementData;

            m_AdcDither = new BooleanParameter();
            m_AdcDither.Key = NameStringDataAcq.AdcDither;
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            m_AdcDither.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;

            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = NameStringDataAcq.AdcDitherAuto;
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;

            m_MeanPwr = new AmplitudeParameter();
            m_MeanPwr.Key = NameStringDataAcq.MeanPwr;
            // Mean and peak-to-mean power both range from 0 to 1e6 and start at 0.
            m_MeanPwr.MinValue = 0.0;
            m_MeanPwr.MaxValue = 1e6;
            m_MeanPwr.DefaultValue = 0.0;
            m_MeanPwr.Value = 0.0;
            m_MeanPwr.SaveRecallType = SaveRecallType.MeasurementData;

             m_PeakToMean = new AmplitudeParameter();
             m_PeakToMean.Key = NameStringDataAcq.PeakToMean;
             m_PeakToMean.MinValue = 0.0;
             m_PeakToMean.MaxValue = 1e6;
             m_PeakToMean.DefaultValue = 0.0;
             m_PeakToMean.Value = 0.0;
             m_PeakToMean.SaveRecallType = SaveRecallType.MeasurementData;

            /////Preselector Adjust
            m_PreselAdjust = data.SafeGetIfExists<IFrequencyParameter>("Preselector Adjust");
            // When the dictionary has no "Preselector Adjust" entry, a fallback is built with an
            // unbounded range and default -999.999; a found instance keeps all of its own
            // settings.
            if (m_PreselAdjust == null)
            {
                m_PreselAdjust = new FrequencyParameter();
                m_PreselAdjust.Key = "Preselector Adjust";
                m_PreselAdjust.DisplayName = "Presel Adjust";
                m_PreselAdjust.FormattedValue = "1.0000 MHz";
                m_PreselAdjust.MinValue = double.MinValue;
                m_PreselAdjust.MaxValue = double.MaxValue;
                m_PreselAdjust.DefaultValue = -999.999;
                m_PreselAdjust.Value = m_PreselAdjust.DefaultValue;
                m_PreselAdjust.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;
            }

            // Runs on both paths, so a shared instance that arrives disabled is enabled here.
            m_PreselAdjust.Enabled = true;

            ////InternalPreamp
            m_InternalPreampOnOff = new BooleanParameter();
            m_InternalPreampOnOff.Key = "Internal Preamp";

            // The message text comes from the common resource catalog and is read once, at
            // construction.
            m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PreampDisableMessage);
            m_InternalPreampOnOff.DefaultValue = false;
            m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
            m_InternalPreampOnOff.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;

            // Without an internal preamp no SCPI command is bound, but the parameter still exists
            // and defaults to off.
            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat, true, true);
            }

            m_InternalPreampBand = new EnumParameter<PreampBand>(true);
            m_InternalPreampBand.Key = "Internal Preamp Band";

            // Band defaults to LowBand; like the state above, it gets a SCPI command only when a
            // preamp is available.
            m_InternalPreampBand.DefaultValue = PreampBand.LowBand;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
            m_InternalPreampBand.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;

            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand, true, true);
            }
        }
	}
}
