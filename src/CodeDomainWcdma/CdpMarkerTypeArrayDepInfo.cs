/*
 * Reacts to a marker's type change, except for a marker whose trace is FakeMarkerTrace and whose
 * type is Differential. ElementFirstChanged runs MarkerTypeChanged and sets _isFirstChanged. A
 * following ElementChanged sees the flag, skips a second MarkerTypeChanged and clears the flag, so
 * the pair runs MarkerTypeChanged once. InitMarkerXValue zeroes the absolute X when the type was
 * previously Fixed.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CdpMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo
    {
        /// <summary>
        /// This trace array is an enum array, and its value is cast straight to MarkerTrace without
        /// the minus-one offset used by the other marker classes here.
        /// </summary>
        IEnumParameterArray _markerTraceArray;

        public CdpMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency, IEnumParameterArray markerTraceArray)
            : base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, isMarkerCoupling, centerFrequency)
        {
            _name = typeof(MarkerTypeArrayDepInfo).Name;
            _markerTraceArray = markerTraceArray;
        }

        /// <summary>
        /// main function for first change
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            MarkerTrace traceOfIndex = (MarkerTrace)_markerTraceArray[indexThatChanged].Value;
            MarkerType typeOfIndex = (MarkerType)_markerTypeArray[indexThatChanged].Value;

            // Only the one combination is skipped: a FakeMarkerTrace marker of type Normal, or a
            // Differential marker on any other trace, is still processed.
            if (!(traceOfIndex == MarkerTrace.FakeMarkerTrace && typeOfIndex == MarkerType.Differential))
            {
                _isFirstChanged = true;
                MarkerTypeChanged(indexThatChanged);
            }
        }

        /// <summary>
        /// main function for changed
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            MarkerTrace traceOfIndex = (MarkerTrace)_markerTraceArray[indexThatChanged].Value;
            MarkerType typeOfIndex = (MarkerType)_markerTypeArray[indexThatChanged].Value;

            if (!(traceOfIndex == MarkerTrace.FakeMarkerTrace && typeOfIndex == MarkerType.Differential))
            {
                if (!_isFirstChanged)
                {
                    MarkerTypeChanged(indexThatChanged);
                }
                // The flag is cleared after every change that is not skipped, so a later
                // ElementChanged with no first change before it runs MarkerTypeChanged.
                _isFirstChanged = false;
            }
        }

        /// <summary>
        /// initialize the markerx, if type has changed from fixed, change the value to 0.0
        /// </summary>
        protected override void InitMarkerXValue(int index)
        {
            // PreviousValue is the type before this change. Example: Fixed to Normal sets the
            // absolute X to 0, while Normal to Differential leaves it unchanged.
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.Fixed))
            {
                _markerAbsXArray[index].Value = 0;
            }
        }
    }
}
