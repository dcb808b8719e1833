/*
 * Keeps the stop code number of a code span at least one base code length above the start code
 * number. Adjust takes 32 for uplink or 64 for any other device, resets stop to base - 1, then
 * raises it to start + base - 1 when that is larger. The start side of the span is kept by
 * CodeSpanStartCodeNumberDefInfo.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class CodeSpanStopCodeNumberDefInfo : DataObjDepInfo
    {
        IIntParameter _startCodeNumber;
        IIntParameter _stopCodeNumber;
        IEnumParameter _deviceSelection;
        IDoubleParameterArray _markerAbsXArray;
        IIntParameter _selectedMarker;
        IEnumParameterArray _markerTypeArray;
        IEnumParameterArray _markerTraceArray;

        public CodeSpanStopCodeNumberDefInfo(IIntParameter startCodeNumber, IIntParameter stopCodeNumber,
            IEnumParameter deviceSelection, IDoubleParameterArray markerAbsXArray, IIntParameter selectedMarker,
                IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray)
            : base(stopCodeNumber, typeof(CodeSpanStartCodeNumberDefInfo))
        {
            _startCodeNumber = startCodeNumber;
            _stopCodeNumber = stopCodeNumber;
            _deviceSelection = deviceSelection;
            _markerAbsXArray = markerAbsXArray;
            _selectedMarker = selectedMarker;
            _markerTypeArray = markerTypeArray;
            _markerTraceArray = markerTraceArray;
        }
 
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);
            // Stop is written here before it is read back, so the comparison below starts from
            // base - 1 rather than from the stop value held before Adjust ran.
            _stopCodeNumber.Value = baseCodeLength - 1;
            int startCodeNumber = _startCodeNumber.Value;
            int stopCodeNumber = _stopCodeNumber.Value;
 
            // With downlink and start 10, stop reads 63, which is below 73, so stop becomes 73.
            // With start 0 it stays at 63.
            if (stopCodeNumber < startCodeNumber + (baseCodeLength - 1))
            {
                stopCodeNumber = startCodeNumber + (baseCodeLength - 1);
            }
            _stopCodeNumber.Value = stopCodeNumber;
        }
    }
}
