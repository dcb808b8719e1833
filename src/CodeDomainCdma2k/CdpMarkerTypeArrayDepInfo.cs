/*
 * Extends the shared marker type handling for the code domain measurement. A delta marker on the
 * Polar trace is skipped by both handlers. Otherwise a first change runs MarkerTypeChanged and
 * sets _isFirstChanged, so the next ElementChanged call skips it once and clears the flag. When a
 * marker's previous type was Polar, its absolute X is reset to 0.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class CdpMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo {

        /// <summary>
        /// Holds the trace chosen for each marker; its value is cast to int and compared with
        /// MarkerTrace.Polar.
        /// </summary>
        private IEnumParameterArray _markerTraceArray;

        public CdpMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, 
                                            IDoubleParameterArray markerAbsXArray,
                                            IDoubleParameterArray markerXArray, 
                                            IIntParameterArray relativeToArray,
                                            IBooleanParameterArray markerStateArray, 
                                            IBooleanParameter isMarkerCoupling,
                                            IDoubleParameter centerFrequency,
                                            IEnumParameterArray markerTraceArray)
            : base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray,
                    markerStateArray, isMarkerCoupling, centerFrequency) {

            // Uses the base class name so that lookups by typeof(MarkerTypeArrayDepInfo).Name also
            // match this subclass.
            _name = typeof(MarkerTypeArrayDepInfo).Name;
            _markerTraceArray = markerTraceArray;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            int markerTrace = (int)_markerTraceArray[indexThatChanged].Value;
            MarkerType markerType = (MarkerType)_markerTypeArray[indexThatChanged].Value;
 
            // A delta marker on the polar trace is left unchanged
            if (markerTrace == (int)MarkerTrace.Polar && markerType == MarkerType.Delta)
            {
                return;
            }

            _isFirstChanged = true;
            MarkerTypeChanged(indexThatChanged);
        }

        public override void ElementChanged(int indexThatChanged)
        {
            int markerTrace = (int)_markerTraceArray[indexThatChanged].Value;
            MarkerType markerType = (MarkerType)_markerTypeArray[indexThatChanged].Value;

            // A delta marker on the polar trace is left unchanged
            if (markerTrace == (int)MarkerTrace.Polar && markerType == MarkerType.Delta)
            {
                return;
            }

            if (!_isFirstChanged)
                MarkerTypeChanged(indexThatChanged);
            // Cleared on every call, so only the single ElementChanged call after a first change
            // is skipped.
            _isFirstChanged = false;
        }

        protected override void InitMarkerXValue(int index) {
            // Only a switch away from Polar resets absolute X; other type switches keep the
            // current X.
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.Polar))
                _markerAbsXArray[index].Value = 0;
        }
    }
}
