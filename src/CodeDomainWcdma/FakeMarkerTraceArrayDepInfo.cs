/*
 * Copies each marker's trace choice into a second integer array and resets the X step size of all
 * markers when a marker's trace first changes. ElementFirstChanged stores the changed marker's
 * trace value plus one, making it 1-based like the other trace arrays. It then walks markers 0 to
 * 11. Code domain power or error markers on an MS device get half-unit steps. All others get unit
 * steps, with their X truncated to a whole number.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        IEnumParameterArray _markerTraceArray;
        IIntParameterArray _fakeMarkerTraceArray;
        IDoubleParameterArray _markerXArray;
        IEnumParameter _radioDevice;

        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IEnumParameter radioDevice)
            : base(markerTraceArray)
        {
            _markerTraceArray = markerTraceArray;
            _fakeMarkerTraceArray = fakeMarkerTraceArray;
            _markerXArray = markerXArray;
            _radioDevice = radioDevice;
        }

        /// <summary>
        /// main function for first change
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Example: a trace value of 0 is stored as 1.
            _fakeMarkerTraceArray[indexThatChanged].Value = (int)((MarkerTrace)_markerTraceArray[indexThatChanged].Value + 1);

            // All twelve markers are revisited, not only the changed one, and both arrays are
            // indexed up to 11.
            for (int i = 0; i < 12; i++)
            {
                double minVal;

                if (((MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainPower ||
                    (MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainError) &&
                    _radioDevice.Value == RadioDevice.MS)
                {
                    minVal = 0.5;
                }
                else
                {
                    minVal = 1;
                    // A NaN X is left alone, because truncating it to int would not give a
                    // meaningful whole number.
                    if (!double.IsNaN(_markerXArray[i].Value))
                        _markerXArray[i].Value = (int)_markerXArray[i].Value;
                }

                ((INumericParameter)_markerXArray[i]).StepProvider = new ConstantStepProvider(minVal);
                ((INumericParameter)_markerXArray[i]).RpgProvider = new ConstantStepProvider(minVal);
            }
        }
    }
}
