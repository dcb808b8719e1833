/*
 * Keeps the start code number of a code span in range against the stop code number and the link
 * direction. Adjust pulls start down so that the span from start to stop is at least one base code
 * length wide, then floors start at zero. CodeSpanStopCodeNumberDefInfo, named in the base call,
 * handles the stop side of the same span.
 */
using Common.DR;
using Keysight.SA.Data;

using BriroDor.Types;



namespace BriroDor.Measurements.CodeDomainCdma2k
{
	public class CodeSpanStartCodeNumberDefInfo:DataObjDepInfo
	{
		IIntParameter _startCodeNumber;
		IIntParameter _stopCodeNumber;
		IEnumParameter _deviceSelection;
		IDoubleParameterArray _markerAbsXArray;
		IIntParameter _selectedMarker;
        IEnumParameterArray _markerTypeArray;
        IEnumParameterArray _markerTraceArray;
		
		public CodeSpanStartCodeNumberDefInfo(IIntParameter startCodeNumber, IIntParameter stopCodeNumber, 
			IEnumParameter deviceSelection, IDoubleParameterArray markerAbsXArray, IIntParameter selectedMarker,
                IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray)
			:base(startCodeNumber, typeof(CodeSpanStopCodeNumberDefInfo))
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
			int startCodeNumber = _startCodeNumber.Value;
			int stopCodeNumber = _stopCodeNumber.Value;
			int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);
			
			// The widest allowed start is stop - (base - 1). With downlink base 64, stop 100 and
			// start 50, the limit is 37, so start becomes 37. With stop 40 the limit is -23, and
			// the next check lifts that to 0.
			if (startCodeNumber > stopCodeNumber - (baseCodeLength - 1))
			{
				startCodeNumber = stopCodeNumber - (baseCodeLength - 1);
			}
			if (startCodeNumber < 0)
			{
				startCodeNumber = 0;
			}
			_startCodeNumber.Value = startCodeNumber;
		}
	}
}
