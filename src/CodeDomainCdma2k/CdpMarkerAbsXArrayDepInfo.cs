/*
 * Turns a marker's trace index into the absolute X value shown for it whenever the dependency
 * resolver runs after another marker array element changes. For the codeDomainPowerRTraceIndex and
 * blerRMetricsRTraceIndex traces in BTS mode the index is halved, so each displayed X step covers
 * two trace points. Other traces and devices copy the index unchanged. CdpMarkerXIndexArrayDepInfo
 * applies the matching doubling, so the two must change together.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class CdpMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo {

        IEnumParameter _radioDevice;

        public CdpMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
                                            IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray,
                                            IIntParameterArray markerTraceArray, IEnumParameterArray markerTypeArray,
                                            SAListParameterArray<float> traceArray, IIntParameterArray markerRefArray,
                                            IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
            : base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray,
                      markerTraceArray, markerTypeArray, traceArray, markerRefArray,
                      centerFrequency, span) {

            // _name is set to the base class name, so any code that compares Name with
            // typeof(MarkerAbsXArrayDepInfo).Name also matches this subclass.
            _name = typeof(MarkerAbsXArrayDepInfo).Name;
            _radioDevice = radioDevice;
        }


        public override void Adjust() {
            ParameterArrayDepInfo elementThatChanged = _dependencyResolver.Instigator as ParameterArrayDepInfo;


            // Only array dep infos carry a ChangedIndex. A result trace update is skipped, so new
            // trace data never rewrites absolute X.
            if (elementThatChanged == null || elementThatChanged.Name == typeof(ResultTraceDepInfo).Name)
                return;

            int index = elementThatChanged.ChangedIndex;
            // Marker trace values are 1-based, so 1 is subtracted before comparing with TraceIndex
            // values.
            int traceIndex = _markerTraceArray[index].Value - 1;
            
            // A marker that is off keeps its previous absolute X.
            if (_markerStateArray[index].Value) 
            {
                double markerXIndex = _markerXIndexArray[index].Value;
                
                if(traceIndex == (int)TraceIndex.codeDomainPowerRTraceIndex ||
                   traceIndex == (int)TraceIndex.blerRMetricsRTraceIndex)
                {
                    if ((RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                    {
                        // Example: in BTS mode a trace index of 7 gives an absolute X of 3.5.
                        _markerAbsXArray[index].Value = markerXIndex / 2.0;
                        return;
                    }
                }
                _markerAbsXArray[index].Value = markerXIndex;
            }
        }   
    }
}
