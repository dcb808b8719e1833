/*
 * Sets up the acquisition, result and front-end parameters for Power vs Time, all within the
 * constructor. The constructor gives each parameter its key, limits, default, starting value and
 * save behavior in turn. The preselector adjust parameter is taken from the passed data dictionary
 * when one already exists there, and a new one is built only otherwise. The internal preamp
 * parameters are always created, but get SCPI commands only when the hardware reports a preamp.
 * NameStringDataAcq holds the keys for most of these parameters.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.PvT {
    /// <summary>
    /// Description of StateFactoryDataAcq.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase {

        #region Definition of Parameters
        /// <summary>
        /// Define Parameter
        /// </summary>

        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_PeakToMean;
        private IFrequencyParameter m_PreselAdjust;
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;
        #endregion

        #region Constructors

        #region StateFactoryDataAcq
        /// <summary>
        /// StateFactoryDataAcq
        /// </summary>
        public StateFactoryDataAcq(IDataDictionary data, string measNode)
            : base("StateFactoryDataAcq") {

            #region Initialize the Parameter

            // Actual Acq Points
            m_AcqPoints = new IntParameter();
            // The point count, mean power and peak to mean use SaveRecallType None, so they stay
            // out of saved state, and each starts at 0.
            m_AcqPoints.Key = NameStringDataAcq.AcqPoints;
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.None;

            // Adc Dither
            m_AdcDither = new BooleanParameter();
            // Dither and its auto flag are both stored with instrument state and both start off.
            m_AdcDither.Key = NameStringDataAcq.AdcDither;
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            m_AdcDither.SaveRecallType = SaveRecallType.InstrState; // state

            // Adc Dither Auto
            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = NameStringDataAcq.AdcDitherAuto;
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.InstrState; // state

         
            // Mean power [w]
            m_MeanPwr = new AmplitudeParameter();
            m_MeanPwr.Key = NameStringDataAcq.MeanPwr;
            // Mean power is limited to the range 0 through 1e6 and defaults to 0; peak to mean
            // below uses the same range.
            m_MeanPwr.MinValue = 0.0;
            m_MeanPwr.MaxValue = 1000000.0;
            m_MeanPwr.DefaultValue = 0.0;
            m_MeanPwr.Value = 0.0;
            m_MeanPwr.SaveRecallType = SaveRecallType.None;

            // Peak to Mean
            m_PeakToMean = new AmplitudeParameter(); // [dB]
            m_PeakToMean.Key = NameStringDataAcq.PeakToMean;
            m_PeakToMean.MinValue = 0.0;
            m_PeakToMean.MaxValue = 1000000.0;
            m_PeakToMean.DefaultValue = 0.0;
            m_PeakToMean.Value = 0.0;
            m_PeakToMean.SaveRecallType = SaveRecallType.None;
           
            // Preselector Adjust
            m_PreselAdjust = data.SafeGetIfExists<IFrequencyParameter>("Preselector Adjust");
            // Only when the dictionary has no such parameter is a new one built with the settings
            // below, so those settings never touch an existing one.
            if (m_PreselAdjust == null)
            {
                m_PreselAdjust = new FrequencyParameter();
                m_PreselAdjust.Key = "Preselector Adjust";
                m_PreselAdjust.DisplayName = "Presel Adjust";
                m_PreselAdjust.FormattedValue = "1.0000 MHz";
                // These limits span the whole double range, so they impose no practical bound.
                m_PreselAdjust.MinValue = double.MinValue;
                m_PreselAdjust.MaxValue = double.MaxValue;
                m_PreselAdjust.DefaultValue = -999.999;
                m_PreselAdjust.Value = m_PreselAdjust.DefaultValue;
                m_PreselAdjust.SaveRecallType = SaveRecallType.InstrState;
            }
            // This runs for both the reused and the newly built parameter, so it ends up enabled
            // either way.
            m_PreselAdjust.Enabled = true; // Always enabled
            #endregion

            #region Internal Preamp
            m_InternalPreampOnOff = new BooleanParameter();
            m_InternalPreampOnOff.Key = "Internal Preamp";
            m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InternalPreampDisabledHelp);
            m_InternalPreampOnOff.DefaultValue = false;
            m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
            m_InternalPreampOnOff.SaveRecallType = SaveRecallType.InstrState; // state
            // Without an internal preamp the parameter still exists and keeps its default, but it
            // gets no SCPI command.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat, true, true);
            }

            // The band defaults to Low. Like the on/off switch, it is saved with instrument state
            // and bound to SCPI only when the preamp is available.
            m_InternalPreampBand = new EnumParameter<PreampBand>(true);
            m_InternalPreampBand.Key = "Internal Preamp Band"; // Internal Preamp Band
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
            m_InternalPreampBand.SaveRecallType = SaveRecallType.InstrState; // state
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand, true, true);
            }
            
            #endregion
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// For Scpi and Save and Recall.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringDataAcq {

        /// <summary>
        /// These are the keys under which the acquisition and result parameters above are
        /// registered.
        /// </summary>
        public const string AcqPoints = "PVT_ActualAcqPoints";
        public const string AdcDither = "PVT_AdcDither";
        public const string AdcDitherAuto = "PVT_AdcDitherAuto";
        public const string MeanPwr = "PVT_MeanPwr";
        public const string PeakToMean = "PVT_PeakToMean";
        public const string MaxCurrentPwr = "PVT_MaxCurrentPwr";
    }
}
