using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using System.ComponentModel;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Summary description for StateFactoryDataAcq.
    /// </summary>
    [DesignerCategory("")] // don't show this class in designer views.
    public class StateFactoryDataAcq : StateFactoryBase
    {
        #region Private members
        private IIntParameter m_acqPoints;
        private IBooleanParameter m_adcDither;
        private IBooleanParameter m_adcDitherAuto;
        private IAmplitudeParameter m_meanPwr;
        private IAmplitudeParameter m_peakToMean;
        private IFrequencyParameter m_preselAdjust;
        private IBooleanParameter m_internalPreampOnOff;
        private IEnumParameter m_internalPreampBand;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data sent in as this object's owner's data dictionary</param>
        /// <param name="measNode">MEasnode</param>
        public StateFactoryDataAcq(IDataDictionary data, string measNode)
            : base("StateFactoryDataAcq")
        {
            /* 
             * States should be initialized first, since relying on defaults in
             * setupscpi is dangerous.  If you do change stuff after the setupscpi(), 
             * you should invoke the INotifyPropertyChanged.PropertyChanged event to 
             * notify clients of a property change.
             */

            // Actual Acquired points (for display only)
            m_acqPoints = new IntParameter();
            // These keys must match NameStringDataAcq.AcqPoints and the other constants, or
            // lookups by name will miss.
            m_acqPoints.Key = "PVT_ActualAcqPoints";
            m_acqPoints.MinValue = 0;
            m_acqPoints.DefaultValue = 0;
            m_acqPoints.Value = 0;
            // A None save/recall type keeps a display-only count out of saved state.
            m_acqPoints.SaveRecallType = SaveRecallType.None;

            // ADC Dither
            m_adcDither = new BooleanParameter();
            m_adcDither.Key = "PVT_AdcDither";
            m_adcDither.DefaultValue = false;
            m_adcDither.Value = false;
            m_adcDither.SaveRecallType = SaveRecallType.Measurement;

            // ADC Dither Auto
            m_adcDitherAuto = new BooleanParameter();
            m_adcDitherAuto.Key = "PVT_AdcDitherAuto";
            m_adcDitherAuto.DefaultValue = false;
            m_adcDitherAuto.Value = false;
            m_adcDitherAuto.SaveRecallType = SaveRecallType.Measurement;

            // Immediate Mean Power
            m_meanPwr = new AmplitudeParameter();
            m_meanPwr.Key = "PVT_MeanPwr";
            m_meanPwr.MinValue = 0.0;
            m_meanPwr.MaxValue = 1000000.0;
            m_meanPwr.DefaultValue = 0.0;
            m_meanPwr.Value = 0.0;
            // Mean power is a measured result, so it is neither saved nor recalled.
            m_meanPwr.SaveRecallType = SaveRecallType.None;

            // Immediate Peak to Mean Power
            m_peakToMean = new AmplitudeParameter();
            m_peakToMean.Key = "PVT_PeakToMean";
            m_peakToMean.MinValue = 0.0;
            m_peakToMean.MaxValue = 1000000.0;
            m_peakToMean.DefaultValue = 0.0;
            m_peakToMean.Value = 0.0;
            m_peakToMean.SaveRecallType = SaveRecallType.None;

            // Preselector Adjust
            // check parent data for an existing setting
            m_preselAdjust = data.SafeGetIfExists<IFrequencyParameter>("Preselector Adjust");
            if (m_preselAdjust == null)
            {
                m_preselAdjust = new FrequencyParameter();
                m_preselAdjust.Key = "Preselector Adjust";
                m_preselAdjust.DisplayName = "Presel Adjust";
                m_preselAdjust.FormattedValue = "1.0000 MHz";
                // The full double range means no clamping is applied to this value.
                m_preselAdjust.MinValue = double.MinValue;
                m_preselAdjust.MaxValue = double.MaxValue;
                m_preselAdjust.DefaultValue = -999.999;
                m_preselAdjust.Value = m_preselAdjust.DefaultValue;
                m_preselAdjust.SaveRecallType = SaveRecallType.Measurement;
            }
            // Enabled is set on either path, including a reused shared parameter.
            m_preselAdjust.Enabled = true;

            // turn on/off the Internal Low Band Pre-AMP
            m_internalPreampOnOff = new BooleanParameter();
            m_internalPreampOnOff.Key = "Internal Preamp";
            m_internalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage( CommonResources.ModelDoesNotSupport);
            m_internalPreampOnOff.DefaultValue = false;
            m_internalPreampOnOff.Value = m_internalPreampOnOff.DefaultValue;
            m_internalPreampOnOff.SaveRecallType = SaveRecallType.Measurement;
            // Without an internal preamp no SCPI command is bound, so the setting has no
            // remote-control path.
            if(IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampOnOff, ScpiStrings.SensPowRfGainStat, true);
            }

            // Low band preamp parameter
            m_internalPreampBand = new EnumParameter<PreampBand>(true);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.Measurement;
            // The band command is bound under the same availability check as on/off, so both stay
            // consistent.
            if(IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand, true);
            }
        }
        #endregion
    }
}
