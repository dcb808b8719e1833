/*
 * Keeps each marker's displayed X either as its absolute X or, for a delta marker, relative to its
 * reference marker. The constructor passes the absolute X, marker type and relative-to dep info
 * types to the base. Adjust rebuilds X for the changed marker from the absolute X array.
 * ElementFirstChanged snaps a newly entered X to the nearest half in BTS mode on code domain power
 * and error traces, and to a whole number with halves rounded up elsewhere. Polar and ChipPower
 * markers are not snapped.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class MarkerRelXArrayDepInfo : ParameterArrayDepInfo
    {

        protected IDoubleParameterArray _markerXArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;
        protected IEnumParameterArray _markerTraceArray;

        IEnumParameter _radioDevice;

        public MarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray,
                                        IDoubleParameterArray markerAbsXArray,
                                        IEnumParameterArray markerTypeArray,
                                        IIntParameterArray markerRefArray,
                                        IEnumParameterArray markerTrace, 
                                        IEnumParameter radioDevice) 
            : base(markerXArray, null, new Type[] { typeof(MarkerAbsXArrayDepInfo), typeof(MarkerTypeArrayDepInfo), typeof(RelativeToArrayDepInfo) })
        {

            _markerXArray = markerXArray;
            _markerAbsXArray = markerAbsXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
            _markerTraceArray = markerTrace;
            _radioDevice = radioDevice;
      }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if ((MarkerTrace)_markerTraceArray[indexThatChanged].Value != MarkerTrace.Polar 
                && (MarkerTrace)_markerTraceArray[indexThatChanged].Value != MarkerTrace.ChipPower)
            {
                double markerXRound;

                if ((MarkerTrace)_markerTraceArray[indexThatChanged].Value == MarkerTrace.CodeDomainPower
                    || (MarkerTrace)_markerTraceArray[indexThatChanged].Value == MarkerTrace.CodeDomainError)
                {
                    if ((RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                    {
                        markerXRound = Math.Round(_markerXArray[indexThatChanged].Value);
                        // Together with Math.Round, this step gives the floor of X, so the
                        // remaining fraction lies between 0 and 1.
                        if ((_markerXArray[indexThatChanged].Value - markerXRound) < 0)
                            markerXRound = markerXRound - 1.0;
                        // Example: 3.2 snaps to 3, 3.3 to 3.5, and 3.8 to 4.
                        if ((_markerXArray[indexThatChanged].Value - markerXRound) < 0.25)
                            _markerXArray[indexThatChanged].Value = markerXRound;
                        else if ((_markerXArray[indexThatChanged].Value - markerXRound) < 0.75)
                            _markerXArray[indexThatChanged].Value = markerXRound + 0.5;
                        else
                            _markerXArray[indexThatChanged].Value = markerXRound + 1.0;
                        // Returning here keeps the whole-number rounding below from undoing the
                        // half step.
                        return;
                    }
                }
                markerXRound = Math.Round(_markerXArray[indexThatChanged].Value);
                // Math.Round sends 2.5 to 2, so adding 1 makes halves round up.
                if (_markerXArray[indexThatChanged].Value - markerXRound == 0.5)
                    _markerXArray[indexThatChanged].Value = markerXRound + 1.0;
                else
                    _markerXArray[indexThatChanged].Value = markerXRound;
            }
        }

        public override void Adjust()
        {
            // Only an array dep info supplies the ChangedIndex used to choose the marker.
            ParameterArrayDepInfo elementThatChanged = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (elementThatChanged == null)
                return;

            int index = elementThatChanged.ChangedIndex;
            if (_markerTypeArray[index].Value.Equals(MarkerType.Delta))
            {
                // Reference marker numbers are 1-based. Example: an absolute X of 10 with the
                // reference at 4 gives X 6.
                int markerRef = _markerRefArray[index].Value - 1;
                _markerXArray[index].Value = _markerAbsXArray[index].Value - _markerAbsXArray[markerRef].Value;
            }
            else
            {
                _markerXArray[index].Value = _markerAbsXArray[index].Value;
            }
        }
    }
}
