/*
 * SINAD measurement on top of the shared audio measurement base. After the base initializes, it
 * looks up its own ratio reference and display unit. Fetch index 0 returns the raw acquisition
 * data. Index 1 returns four numbers: SINAD in the chosen unit, the ratio readout and the
 * reference from the conversion handler, and the distortion result from the base.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Audio
{
    public class AudioSinadMeasurement : AudioMeasurement
    {
        public const string SCPI_NAME = "AUDSinad";
        public const string DISPLAY_NAME = "Audio SINAD";
        private IRelativeAmplitudeParameter _ratioRef;
        private IEnumParameter<AudioRatioUnit> _displayUnit;
        public AudioSinadMeasurement(IApplication parent, IMeasConfig measConfig)
            : base("AUDS", parent, measConfig, SCPI_NAME, DISPLAY_NAME)
        {
            Initialize();
        }
        /// <summary>
        /// Base initialization runs first, and then this class looks up its own parameters.
        /// </summary>
        protected void Initialize()
        {
            base.Initialize();
            InitializeDataObjects();
        }

        private void InitializeDataObjects()
        {
            _ratioRef = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RatioReference");
            _displayUnit = DataDictionary.SafeGet<IEnumParameter<AudioRatioUnit>>("DisplayUnit");
        }

        public override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0: //Audio Acquisition Data 
                    return new ListValue(_audioMac.AudioAcqData.ToArray());
                case 1: //AUDSinad
                    return new ListValue(new double[] {
                       GetSinadValue(), AudioConversionHandler.GetRatioValue(_audioRatioSinad),
                       AudioConversionHandler.GetRefValue(_ratioRef), GetDistortionResultFromBebop() });
                default:
                    // Any index other than 0 or 1 has no data and returns null.
                    return null;
            }
        }

        /// <summary>
        /// In Dbc the stored SINAD is returned unchanged. Otherwise the base's GetRatioResult of it
        /// is scaled by 100.
        /// </summary>
        private double GetSinadValue()
        {
            bool displayDbc = _displayUnit.Value == AudioRatioUnit.Dbc;
            if (displayDbc)
            {
                return _audioSinad.Value;
            }
            else
            {
                return GetRatioResult(_audioSinad.Value) * 100.0;
            }
        }
    }
}
