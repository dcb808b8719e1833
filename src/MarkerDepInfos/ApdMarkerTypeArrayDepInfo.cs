/*
 * Keeps each marker's settings consistent when its type (Normal, Delta or Off) changes, and sets
 * the type from the marker's on/off state when Adjust runs. ElementFirstChanged and ElementChanged
 * both lead to MarkerTypeChanged, and a flag stops one change from being handled twice.
 * MarkerTypeChanged rewrites X values, display names and reference markers. Through the dependency
 * resolver it calls ApdMarkerYDepInfo and MarkerXIndexArrayDepInfo to refresh the markers it
 * switches on or converts. Relative-to values are 1-based marker numbers, so index i matches the
 * value i + 1.
 */
namespace BriroDor.Measurements.MarkerDepInfos
{
    using Keysight.SA.Data;
    using global::Common.DR;

    public class ApdMarkerTypeArrayDepInfo : ParameterArrayDepInfo
    {
        protected IEnumParameterArray _markerTypeArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameter _centerFrequency;
        protected IBooleanParameter _isMarkerCoupling;
        /// <summary>
        /// ElementFirstChanged sets this so that a following ElementChanged does not run
        /// MarkerTypeChanged a second time; ElementChanged then clears it.
        /// </summary>
        protected bool _isFirstChanged;

        public ApdMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray,
                                IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null, new System.Type[] { typeof(MarkerStateArrayDepInfo) })
        {
            _markerTypeArray = markerTypeArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;

        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            _isFirstChanged = true;
            MarkerTypeChanged(indexThatChanged);
        }

        public override void ElementChanged(int indexThatChanged)
        {
            // When ElementChanged arrives with no ElementFirstChanged before it, the flag is false
            // and the change is handled here.
            if(!_isFirstChanged)
            {
                MarkerTypeChanged(indexThatChanged);
            }
            _isFirstChanged = false;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if(instigator != null)
            {
                // The instigator's ChangedIndex selects the marker. An on marker becomes Normal
                // and an off marker becomes Off, so this path never produces Delta.
                if((_markerStateArray[instigator.ChangedIndex] as IParameter<bool>).Value)
                {
                    _markerTypeArray[instigator.ChangedIndex].Value = MarkerType.Normal;
                }
                else
                {
                    _markerTypeArray[instigator.ChangedIndex].Value = MarkerType.Off;
                }
            }
        }

        protected virtual void MarkerTypeChanged(int indexThatChanged)
        {
            // Coupling is held false while this marker and its siblings are rewritten below, then
            // restored to the saved value at the end.
            bool couplingWasOn = (_isMarkerCoupling as IParameter<bool>).Value;
            (_isMarkerCoupling as IParameter<bool>).Value = false;
            // This runs before the type branches, so a marker leaving Off first takes the center
            // frequency as its absolute X, whether it becomes Normal or Delta.
            InitMarkerXValue(indexThatChanged);

            if((_markerTypeArray[indexThatChanged].Value as MarkerType?).Equals(MarkerType.Normal))
            {
                _markerXArray[indexThatChanged].DisplayName = "Marker " + (indexThatChanged + 1).ToString();
            }
            else if((_markerTypeArray[indexThatChanged].Value as MarkerType?).Equals(MarkerType.Delta))
            {
                // Relative-to holds a 1-based marker number, so a value of 3 refers to index 2.
                int relativeToIndex = (_relativeToArray[indexThatChanged] as IParameter<int>).Value - 1;
                // A Delta marker needs a live reference. An Off reference is switched to Normal
                // and placed at this marker's absolute X, and its Y and X index are then
                // recomputed.
                if((_markerTypeArray[relativeToIndex].Value as MarkerType?).Equals(MarkerType.Off))
                {
                    _markerTypeArray[relativeToIndex].Value = MarkerType.Normal;
                    (_markerStateArray[relativeToIndex] as IParameter<bool>).Value = true;
                    (_markerXArray[relativeToIndex] as IParameter<double>).Value = (_markerAbsXArray[indexThatChanged] as IParameter<double>).Value;
                    (_markerAbsXArray[relativeToIndex] as IParameter<double>).Value = (_markerAbsXArray[indexThatChanged] as IParameter<double>).Value;
                    (_dependencyResolver.GetDependencyInfo(typeof(ApdMarkerYDepInfo)) as ApdMarkerYDepInfo).AdjustMarkerY(relativeToIndex);
                    (_dependencyResolver.GetDependencyInfo(typeof(MarkerXIndexArrayDepInfo)) as MarkerXIndexArrayDepInfo).CalcMarkerXIndex(relativeToIndex);

                }
                (_markerXArray[indexThatChanged] as IParameter<double>).Value = (_markerAbsXArray[indexThatChanged] as IParameter<double>).Value - (_markerAbsXArray[relativeToIndex] as IParameter<double>).Value;
                // The X set just above is the absolute difference, for example 1200 minus a
                // reference at 1000 gives 200. It is 0 when the reference was only now placed at
                // this marker's X.
                _markerXArray[indexThatChanged].DisplayName = "Marker " + (indexThatChanged + 1).ToString() + " Δ";
            }
            else if((_markerTypeArray[indexThatChanged].Value as MarkerType?).Equals(MarkerType.Off))
            {
                for(int i = 0; i < _markerTypeArray.Size; i++)
                {
                    // Turning a marker off releases every Delta marker whose relative-to number
                    // equals this marker's number (index + 1). Each one becomes Normal and is
                    // switched on, shows its absolute X again and has its Y recomputed.
                    if ((_markerTypeArray[i].Value as MarkerType?).Equals(MarkerType.Delta) &&
                        (_relativeToArray[i] as IParameter<int>).Value == (indexThatChanged + 1))
                    {
                        _markerTypeArray[i].Value = MarkerType.Normal;
                        (_markerStateArray[i] as IParameter<bool>).Value = true;
                        (_markerXArray[i] as IParameter<double>).Value = (_markerAbsXArray[i] as IParameter<double>).Value;
                        _markerXArray[i].DisplayName = "Marker " + (i + 1).ToString();
                        (_dependencyResolver.GetDependencyInfo(typeof(ApdMarkerYDepInfo)) as ApdMarkerYDepInfo).AdjustMarkerY(i);
                    }
                }
            }
            else
            {
                throw new System.Exception("MarkerTypeArrayDepInfo: Unsupported Marker Type is specified");
            }
            (_isMarkerCoupling as IParameter<bool>).Value = couplingWasOn;
        }

        protected virtual void InitMarkerXValue(int index)
        {
            // Only a marker whose previous type was Off is moved; switching between Normal and
            // Delta keeps the absolute X.
            if((_markerTypeArray[index].PreviousValue as MarkerType?).Equals(MarkerType.Off))
            {
                (_markerAbsXArray[index] as IParameter<double>).Value = (_centerFrequency as IParameter<double>).Value;
            }
        }
    }
}
