/*
 * Keeps each marker's on/off state and its type in step. Switching a marker off clears its Y
 * reading and X index to NaN. Adjust sets the state from the type: off for Off and on for any
 * other type.
 */
namespace BriroDor.Measurements.MarkerDepInfos
{
    using Keysight.SA.Data;
    using global::Common.DR;

    public class MarkerStateArrayDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameterArray _markerYArray;
        protected IDoubleParameterArray _markerXIndexArray;
        protected IEnumParameterArray _markerTypeArray;

        public MarkerStateArrayDepInfo(IBooleanParameterArray markerStateArray, IDoubleParameterArray markerYArray, IDoubleParameterArray markerXIndexArray, IEnumParameterArray markerTypeArray) : base(markerStateArray, null, new System.Type[] { typeof(MarkerTypeArrayDepInfo) })
        {
            _markerStateArray = markerStateArray;
            _markerYArray = markerYArray;
            _markerXIndexArray = markerXIndexArray;
            _markerTypeArray = markerTypeArray;
        }

        public override void ElementChanged(int indexThatChanged)
        {
            // Only switching off is handled here; switching a marker on leaves Y and X index as
            // they are.
            if(!(_markerStateArray[indexThatChanged] as IParameter<bool>).Value)
            {
                (_markerYArray[indexThatChanged] as IParameter<double>).Value = double.NaN;
                (_markerXIndexArray[indexThatChanged] as IParameter<double>).Value = double.NaN;
            }
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if(instigator != null)
            {
                // The instigator's ChangedIndex picks the marker, and both Normal and Delta turn
                // the state on.
                if((_markerTypeArray[instigator.ChangedIndex].Value as MarkerType?).Equals(MarkerType.Off))
                {
                    (_markerStateArray[instigator.ChangedIndex] as IParameter<bool>).Value = false;
                }
                else
                {
                    (_markerStateArray[instigator.ChangedIndex] as IParameter<bool>).Value = true;
                }
            }
        }
    }
}
