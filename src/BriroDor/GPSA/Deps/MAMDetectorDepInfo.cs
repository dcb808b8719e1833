using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info class for MAM Detector
    /// </summary>
    public class MAMDetectorDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor for MAM Detector Dependency Info
        /// </summary>
        /// <param name="info">External Object</param>
        public MAMDetectorDepInfo(IDataDictionary info)
            : base((IParameterArray)info["MAMDetector"]  , _sups)
        {
            _data = (DataDictionary)info;
            _mamDetType = (IEnumParameterArray)info["MAMDetector"];
            _detValues = info.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            _dwellTime = info.SafeGet<ITimeParameterArray>("MAMDetDwell");


            ConnectDataTouchedEvent();

        }
        /// <summary>
        /// Adjust for 
        /// a single change
        /// </summary>
        /// <param name="indexThatChanged">Index</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            //Reset the-det res value
            _detValues[indexThatChanged].Value = _detValues[indexThatChanged].DefaultValue;

            //Setting the defaults since all modes could already be on
            //Since they're stored in the data dictionary this is required
            if (_mamDetType[indexThatChanged].Value.Equals(DetectorMAM.Average) ||
                _mamDetType[indexThatChanged].Value.Equals(DetectorMAM.AsyncPhasePeak) ||
                _mamDetType[indexThatChanged].Value.Equals(DetectorMAM.Sample))
            {
                // Average, async phase peak and sample get 1.0 dwell; other detectors get 0.2. The
                // value is reset every time because settings persist in the data dictionary.
                _dwellTime[indexThatChanged].Value = 1.0;
            }
            else
            {
                _dwellTime[indexThatChanged].Value = 0.2;
            }
        
        }

        private IEnumParameterArray _mamDetType;
        private IAmplitudeParameterArray _detValues;
        private ITimeParameterArray _dwellTime;

        private static Type[] _sups = { };
    }
}
