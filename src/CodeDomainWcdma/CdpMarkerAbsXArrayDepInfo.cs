/*
 * Keeps each marker's absolute X in step with its X index after a marker parameter changes. Adjust
 * acts only when the dependency resolver's instigator is a parameter array other than the result
 * trace. For the changed marker, if it is on, Adjust copies the X index into the absolute X. It
 * halves the value for code domain power or code domain error traces when the radio device is MS.
 */
using BriroDor.Measurements.MarkerDepInfos;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CdpMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo
    {
        IEnumParameter _radioDevice;

        public CdpMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, IEnumParameterArray markerTypeArray, IListParameterArray traceArray, IIntParameterArray markerRefArray, IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
            : base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray, markerTraceArray, markerTypeArray, traceArray, markerRefArray, centerFrequency, span)
        {
            _name = typeof(MarkerAbsXArrayDepInfo).Name;
            _radioDevice = radioDevice;
        }

        /// <summary>
        /// Adjust the value of _markerAbsXArray
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // Return if
            // 1. is not a ParameterArrayDepInfo
            // 2. is REsultTrace, it is the parents of _markerX.
            if (depInfo == null ||
                depInfo.Name == typeof(ResultTraceDepInfo).Name)
            {
                return;
            }

            int index = depInfo.ChangedIndex;

            // Marker trace values are 1-based, so subtracting one gives a value that can be
            // compared with MarkerTrace members.
            int traceIndex = _markerTraceArray[index].Value - 1;
            // A marker that is off keeps its previous absolute X.
            if (_markerStateArray[index].Value)
            {
                double markerX = _markerXIndexArray[index].Value;

                if (traceIndex == (int)MarkerTrace.CodeDomainPower ||
                    traceIndex == (int)MarkerTrace.CodeDomainError)
                {
                    if (_radioDevice.Value == RadioDevice.MS)
                    {
                        // Example: on MS a code domain X index of 7 gives an absolute X of 3.5.
                        // The return skips the plain copy below.
                        _markerAbsXArray[index].Value = markerX / 2;
                        return;
                    }
                }

                _markerAbsXArray[index].Value = markerX;
            }
        }
    }
}
