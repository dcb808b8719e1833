/*
 * Keeps the start code of a 64-code window consistent with the stop code, the device selection and
 * the code-span expand switch. The dependency framework calls FirstChange and Adjust. Adjust
 * branches on the name of the instigating dependency: expand recentres or resets the start, a
 * device change resets the limits and the start, and any other change clamps the start against the
 * stop code. CodeSpanStopCodeNumberDefInfo mirrors each branch for the stop code, and both classes
 * take the base code length and window shifting from CodeSpanUtility.
 */
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// This class acts as parameter dependency information for start code number. It contains parameters
    /// on which start code number depends and implements the logic to modify start code number based on changes in 
    /// these dependent parameters.
    /// </summary>
    public class CodeSpanStartCodeNumberDefInfo : DataObjDepInfo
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
        public CodeSpanStartCodeNumberDefInfo(IIntParameter startCodeNumber, IIntParameter stopCodeNumber, IEnumParameter deviceSelection, IBooleanParameter codeSpanExpand, IDoubleParameterArray markerAbsXArray,
                                              IIntParameter selectedMarker, IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray)
            : base(startCodeNumber, new[]
                                      {
                                          typeof (CodeSpanStopCodeNumberDefInfo),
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

        /// <summary>
        /// On the first change the start code is pulled below the last full window. For downlink,
        /// with 512 codes and a window of 64, any start of 449 or more becomes 448.
        /// </summary>
        public override void FirstChange()
        {
            // The base handling runs first. For uplink, which has 256 codes, the same rule turns
            // any start of 193 or more into 192.
            base.FirstChange();
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);
            if (_startCodeNumber.Value >= baseCodeLength - CodeSpanUtility.DEFAULT_CODE_RANGE + 1)
            {
                _startCodeNumber.Value = baseCodeLength - CodeSpanUtility.DEFAULT_CODE_RANGE;
            }
        }

        public override void Adjust()
        {
            // With no instigating change the start code is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            int startCode;
            int stopCode;
            int baseCodeLength;

            // Turning expand on centres the window on the selected marker, and turning it off
            // returns the start to code 0. In both cases the limits are not reset.
            if (_dependencyResolver.Instigator.Name == "CodeSpanExpandDepInfo")
            {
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
                    _startCodeNumber.Value = 0;
                }
                return;
            }
            // Both codes are read before the limits are reset, so the clamping below starts from
            // the values as they stood.
            startCode = _startCodeNumber.Value;
            stopCode = _stopCodeNumber.Value;
            baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);
            SetStartCodeNumberMinMax(_startCodeNumber, baseCodeLength);

            // A device change restarts the window at code 0, whatever the previous start was.
            if (_dependencyResolver.Instigator.Name == "DeviceSelectionDepInfo")
            {
                _startCodeNumber.Value = 0;
                return;
            }

            // Clamping runs in this order: 63 below a stop that the start reaches or passes, then
            // no later than the last full window, then no lower than 0. On downlink, start 500
            // with stop 510 gives 448, start 100 with stop 80 gives 17, and start 50 with stop 30
            // gives -33 and then 0.
            if (startCode >= stopCode)
            {
                startCode = stopCode - 63;
            }
            if (startCode > baseCodeLength - 64)
            {
                startCode = baseCodeLength - 64;
            }
            if (startCode < 0)
            {
                startCode = 0;
            }
            _startCodeNumber.Value = startCode;
        }

        /// <summary>
        /// The limits are 0 to 448 for downlink and 0 to 192 for uplink.
        /// </summary>
        public static void SetStartCodeNumberMinMax(IIntParameter startCodeNumber, int baseCodeLength)
        {
            startCodeNumber.MaxValue = baseCodeLength - CodeSpanUtility.DEFAULT_CODE_RANGE;
            startCodeNumber.MinValue = 0;
        }

        private void AdjustForExpand(MarkerType markerType, MarkerTrace theTrace, int xIndex)
        {
            int startCode;
            int stopCode;
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)_deviceSelection.Value);

            // Only a marker that is on screen and on the code-domain power or error trace sets the
            // centre. Any other marker falls through to the middle of the code range.
            if (markerType != MarkerType.OffScreen)
            {
                if (theTrace == MarkerTrace.CodeDomainPower || theTrace == MarkerTrace.CodeDomainError)
                {
                    // A marker at code 100 gives 68..132. At code 10 the start of -22 is shifted
                    // to 0..63. At code 500 on downlink the stop of 532 passes 511, which gives
                    // 448..511.
                    startCode = xIndex - CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                    stopCode = xIndex + CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                    CodeSpanUtility.AdjustStartStopCodeNumberInRange(ref startCode, ref stopCode, baseCodeLength);
                    _startCodeNumber.Value = startCode;
                    return;
                }
            }

            // A downlink centre of 255 gives a start of 223, and an uplink centre of 127 gives 95.
            int xValue = baseCodeLength/2 - 1;
            _startCodeNumber.Value = xValue - CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
        }
    }
}
