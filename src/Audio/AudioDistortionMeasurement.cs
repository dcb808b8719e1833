/*
 * Distortion measurement on top of the shared audio measurement base. After the base initializes,
 * it looks up its own ratio reference and display unit. Fetch index 0 returns the raw acquisition
 * data. Index 1 returns four numbers: distortion in the chosen unit, the ratio readout and the
 * reference from the conversion handler, and a SINAD dB result from the base.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Audio
{
    public class AudioDistortionMeasurement : AudioMeasurement
    {
        public const string SCPI_NAME = "AUDDist";
        public const string DISPLAY_NAME = "Audio Distortion";
        private IRelativeAmplitudeParameter _ratioRef;
        private IEnumParameter<AudioRatioUnit> _displayUnit;
        public AudioDistortionMeasurement(IApplication parent, IMeasConfig measConfig)
            : base("AUDD", parent, measConfig, SCPI_NAME, DISPLAY_NAME)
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
                case 1: //AUDDist
                    return new ListValue(new double[] {
                       GetDistortionValue(), AudioConversionHandler.GetRatioValue(_audioRatioDist),
                       AudioConversionHandler.GetRefValue(_ratioRef),GetSinadDbResult() });
                default:
                    // Any index other than 0 or 1 has no data and returns null.
                    return null;
            }
        }

        /// <summary>
        /// In Dbno the stored distortion is returned as is. Otherwise it is read as a percentage
        /// and converted to dB, so 1 becomes -40.
        /// </summary>
        private double GetDistortionValue()
        {
            double audioDist = _audioDist.Value;
            bool displayDbno = _displayUnit.Value == AudioRatioUnit.Dbno;
            if (displayDbno)
            {
                return audioDist;
            }
            else
            {
                return 20.0 * Math.Log10(audioDist / 100.0);
            }
        }

    }
}
