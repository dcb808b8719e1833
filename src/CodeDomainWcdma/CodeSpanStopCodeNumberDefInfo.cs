/*
 * Keeps the stop code of the 64-code window consistent with the start code, the device selection
 * and the code-span expand switch, mirroring the start-code class branch for branch. Adjust
 * branches on the name of the instigating dependency. Expand either recentres the stop on the
 * selected marker or moves it to the last code. A device change resets the limits and moves the
 * stop to the last code. Any other change clamps the stop against the start code and the code
 * range.
 */
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    ///  This class acts as parameter dependency information for stop code number. It contains parameters
    /// on which stop code number depends and implements the logic to modify stop code number based on changes in 
    /// these dependent parameters.
    /// </summary>
    public class CodeSpanStopCodeNumberDefInfo : DataObjDepInfo
    {
        private readonly IIntParameter _startCodeNumber;
        private readonly IIntParameter _stopCodeNumber;
        private readonly IEnumParameter _deviceSelection;
        private readonly IBooleanParameter _codeSpanExpand;
        private readonly IDoubleParameterArray _markerAbsXArray;
        private readonly IIntParameter _selectedMarker;
        private readonly IEnumParameterArray _markerTypeArray;
        private readonly IEnumParameterArray _markerTraceArray;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="startCodeNumber">Start Code Number</param>
        /// <param name="stopCodeNumber">Stop Code Number</param>
        /// <param name="deviceSelection">Device selection</param>
        /// <param name="codeSpanExpand">Code span expand</param>
        public CodeSpanStopCodeNumberDefInfo(IIntParameter startCodeNumber, IIntParameter stopCodeNumber, IEnumParameter deviceSelection, IBooleanParameter codeSpanExpand, IDoubleParameterArray markerAbsXArray,
    IIntParameter selectedMarker, IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray)
            : base(stopCodeNumber, new[]
                                      {
                                          typeof (CodeSpanStartCodeNumberDefInfo),
                                          typeof (CodeSpanExpandDepInfo),
                                          typeof (DeviceSelectionDepInfo)
                                      }
                  )
        {
            _startCodeNumber = startCodeNumber;
            _stopCodeNumber = stopCodeNumber;
            _deviceSelection = deviceSelection;
            _codeSpanExpand = codeSpanExpand;
            _markerAbsXArray = markerAbsXArray;
            _selectedMarker = selectedMarker;
            _markerTypeArray = markerTypeArray;
            _markerTraceArray = markerTraceArray;
        }

        public override void Adjust()
        {
            // With no instigating change the stop code is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            int stopCode;
            // The base length is read up front because both the expand-off branch and the device
            // branch need it.
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);

            if (_dependencyResolver.Instigator.Name == "CodeSpanExpandDepInfo")
            {
                // Turning expand off sets the stop to 511 for downlink or 255 for uplink, and the
                // limits are not reset.
                if (_codeSpanExpand.Value)
                {
                    // _selectedMarker is one-based, so marker 1 reads slot 0 of each marker array.
                    int selectedMarkerIndex = _selectedMarker.Value - 1;
                    AdjustForExpand((MarkerType)_markerTypeArray[selectedMarkerIndex].Value,
                        (MarkerTrace)_markerTraceArray[selectedMarkerIndex].Value,
                        (int) _markerAbsXArray[selectedMarkerIndex].Value);

                }
                else
                {
                    _stopCodeNumber.Value = baseCodeLength - 1;
                }
                return;
            }
            // The limits are reset for every instigator except expand, and this happens before the
            // device branch runs.
            SetStopCodeNumberMinMax(_stopCodeNumber, baseCodeLength);

            if (_dependencyResolver.Instigator.Name == "DeviceSelectionDepInfo")
            {
                _stopCodeNumber.Value = baseCodeLength - 1;
                return;
            }

            int startCode = _startCodeNumber.Value;
            stopCode = _stopCodeNumber.Value;
            // Clamping runs in this order: 63 above a start that the stop reaches or falls below,
            // then no later than the last code, then no lower than 63. On downlink, start 448 with
            // stop 400 gives 511, and start 100 with stop 90 gives 163. On uplink, start 250 with
            // stop 240 gives 313 and then 255.
            if (stopCode <= startCode)
            {
                stopCode = startCode + 63;
            }
            if (stopCode > baseCodeLength - 1)
            {
                stopCode = baseCodeLength - 1;
            }
            if (stopCode < 63)
            {
                stopCode = 63;
            }
            _stopCodeNumber.Value = stopCode;

        }

        /// <summary>
        /// The limits are 63 to 511 for downlink and 63 to 255 for uplink.
        /// </summary>
        public static void SetStopCodeNumberMinMax(IIntParameter stopCodeNumber, int baseCodeLength)
        {
            stopCodeNumber.MaxValue = baseCodeLength - 1;
            stopCodeNumber.MinValue = CodeSpanUtility.DEFAULT_CODE_RANGE - 1;
        }

        private void AdjustForExpand(MarkerType markerType, MarkerTrace theTrace, int xIndex)
        {
            int startCode;
            int stopCode;
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);

            // Uses the same marker rule and arithmetic as the start-code class, so the two classes
            // write the two ends of the same window.
            if (markerType != MarkerType.OffScreen)
            {
                if (theTrace == MarkerTrace.CodeDomainPower || theTrace == MarkerTrace.CodeDomainError)
                {
                    startCode = xIndex - CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                    stopCode = xIndex + CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                    CodeSpanUtility.AdjustStartStopCodeNumberInRange(ref startCode, ref stopCode, baseCodeLength);
                    _stopCodeNumber.Value = stopCode;
                    return;
                }
            }

            // A downlink centre of 255 gives a stop of 287, and an uplink centre of 127 gives 159.
            int xValue = baseCodeLength / 2 - 1;
            _stopCodeNumber.Value = xValue + CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
        }
    }
}
