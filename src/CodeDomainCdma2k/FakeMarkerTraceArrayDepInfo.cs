/*
 * Reacts to a change in a marker's trace selection. The enum value plus 1 is copied into the
 * integer fake marker trace array, matching the 1-based trace numbers that other dep infos
 * subtract 1 from. The X step settings of all 12 markers are then refreshed. Markers on the code
 * domain power and error traces in BTS mode step by 0.5. Other markers step by 1, and any non-NaN
 * X they have is truncated to a whole number.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;
using Common;
using Common.DR;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    /// <summary>
    /// This class is used to resolve the fake marker trace
    /// dependency relationship
    /// </summary>
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo 
    {
        IEnumParameterArray _markerTraceArray;
        IIntParameterArray _fakeMarkerTraceArray;
        IDoubleParameterArray _markerXArray;
        IEnumParameter _radioDevice;

        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray,
            IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IEnumParameter radioDevice)
            : base(markerTraceArray,null,null)
        {
            _markerTraceArray = markerTraceArray;
            _fakeMarkerTraceArray = fakeMarkerTraceArray;
            _markerXArray = markerXArray;
            _radioDevice = radioDevice;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Example: trace enum value 2 is stored as 3.
            _fakeMarkerTraceArray[indexThatChanged].Value = (int)_markerTraceArray[indexThatChanged].Value + 1;
            // The loop covers all 12 markers, not just the one that changed.
            int numArraySize = 12;
            double Step;
            for (int i = 0; i < numArraySize; i++)
            {
                if (((MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainPower || (MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainError)
                    && (RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                {
                    Step = 0.5;
                }
                else
                {
                    Step = 1;
                    if (!double.IsNaN(_markerXArray[i].Value))
                        _markerXArray[i].Value = (int)_markerXArray[i].Value;
                }
                // The step and RPG (knob) providers get the same constant step size.
                _markerXArray[i].StepProvider = new ConstantStepProvider(Step);
                _markerXArray[i].RpgProvider = new ConstantStepProvider(Step);
            }
        }

     }
}
