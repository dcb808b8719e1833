/*
 * Computes marker Y readings for Normal and Delta markers from the result traces, the same way as
 * ApdMarkerYDepInfo with some differences. Both entry paths skip markers of type Off, and an unset
 * absolute X is not filled from another array. The reference point index is computed directly in
 * trace points, and an unexpected type throws. Adjust sends a result-trace change to
 * AdjustMarkerYArray, which updates every eligible marker on that trace; any other instigator goes
 * to AdjustMarkerY, which updates one marker and the Delta markers that reference it. Trace and
 * relative-to numbers are 1-based.
 */
namespace BriroDor.Measurements.MarkerDepInfos
{
    using Keysight.SA.Data;
    using System;
    using global::Common.DR;
    using Ccl = Keysight.Ccl;

    public class MarkerYDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Indexed by 0-based trace index; each element's value is a ListValue of trace points.
        /// </summary>
        protected IListParameterArray _traceArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameterArray _markerYArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IIntParameterArray _markerTraceArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _isMarkerFctnOnArray;
        /// <summary>
        /// While false, a trace change recalculates nothing.
        /// </summary>
        protected IBooleanParameter _isAnyMarkerOn;
        protected IDoubleParameter _centerFrequency;
        protected IDoubleParameter _span;

        public MarkerYDepInfo(IListParameterArray resultTrace, IDoubleParameterArray markerYArray, IDoubleParameterArray markerAbsXArray, IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray, IEnumParameterArray markerTypeArray, IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFreq, IDoubleParameter span)
            : base(markerYArray, null, new Type[] { 
                typeof(ResultTraceDepInfo),
                typeof(MarkerAbsXArrayDepInfo), 
                typeof(MarkerStateArrayDepInfo), 
                typeof(MarkerTraceArrayDepInfo), 
                typeof(MarkerTypeArrayDepInfo), 
                typeof(RelativeToArrayDepInfo),
                typeof(IsMarkerFctnOnArrayDepInfo)
            })
        {
            _traceArray = resultTrace;
            _markerStateArray = markerStateArray;
            _markerYArray = markerYArray;
            _markerAbsXArray = markerAbsXArray;
            _markerTraceArray = markerTraceArray;
            _markerTypeArray = markerTypeArray;
            _relativeToArray = relativeToArray;
            _isMarkerFctnOnArray = isMarkerFctnOnArray;
            _isAnyMarkerOn = isAnyMarkerOn;
            _centerFrequency = centerFreq;
            _span = span;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if(instigator != null)
            {
                // ChangedIndex is a trace index for a trace instigator and a marker index
                // otherwise.
                if(instigator is ResultTraceDepInfo)
                {
                    AdjustMarkerYArray(instigator.ChangedIndex);
                }
                else
                {
                    AdjustMarkerY(instigator.ChangedIndex);
                }
            }
        }

        protected virtual void AdjustMarkerYArray(int traceIndex)
        {
            if((_isAnyMarkerOn as IParameter<bool>).Value)
            {
                for(int i = 0; i < _markerYArray.Size; i++)
                {
                    int markerTraceIndex = GetMarkerTraceIndex(i);

                    // A marker is updated only when it is on, its type is not Off, it has no
                    // marker function and it sits on the changed trace.
                    if((_markerStateArray[i] as IParameter<bool>).Value && //If marker is on
                        !(_markerTypeArray[i].Value as MarkerType?).Equals(MarkerType.Off) &&
                        !(_isMarkerFctnOnArray[i] as IParameter<bool>).Value && //If marker function is off
                        markerTraceIndex == traceIndex) //If the result trace changed is the one the marker is on
                    {
                        CalculateMarkerY(i, (_traceArray[traceIndex] as IParameter<Ccl.Api.UI.ListValue>).Value);
                    }
                }
            }
        }

        public virtual void AdjustMarkerY(int index)
        {
            // If the marker is off or of type Off, neither it nor any Delta marker referencing it
            // is recalculated, because the loop below is inside this check.
            if((_markerStateArray[index] as IParameter<bool>).Value &&
                !(_markerTypeArray[index].Value as MarkerType?).Equals(MarkerType.Off))
            {
                int markerTraceIndex = GetMarkerTraceIndex(index);

                // With a marker function on, this marker keeps its own Y, but its dependent Delta
                // markers are still recalculated below.
                if (!(_isMarkerFctnOnArray[index] as IParameter<bool>).Value)
                {
                    CalculateMarkerY(index, (_traceArray[markerTraceIndex] as IParameter<Ccl.Api.UI.ListValue>).Value);
                }

                for (int j = 0; j < _markerYArray.Size; j++)
                {
                    // A relative-to value minus 1 equal to index selects the Delta markers that
                    // reference this one. Each is read from its own trace.
                    if ((_markerStateArray[j] as IParameter<bool>).Value &&
                        (_markerTypeArray[j].Value as MarkerType?).Equals(MarkerType.Delta) &&
                        !(_isMarkerFctnOnArray[j] as IParameter<bool>).Value &&
                        (_relativeToArray[j] as IParameter<int>).Value - 1 == index)
                    {
                        markerTraceIndex = GetMarkerTraceIndex(j);
                        CalculateMarkerY(j, (_traceArray[markerTraceIndex] as IParameter<Ccl.Api.UI.ListValue>).Value);
                    }
                }
            }
        }

        protected virtual void CalculateMarkerY(int index, Ccl.Api.UI.ListValue trace)
        {
            // An empty trace gives NaN and returns before any index is computed.
            if(trace.Length == 0)
            {
                (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                return;
            }
            //Currently, we are using the CenterFreq as the reference.
            double firstFreq = (_centerFrequency as IParameter<double>).Value - (_span as IParameter<double>).Value / 2;
            double lastFreq = (_centerFrequency as IParameter<double>).Value + (_span as IParameter<double>).Value / 2;
            double resIndex = 0;
            double markerX = (_markerAbsXArray[index] as IParameter<double>).Value;
            // For example, with center 1000, span 200 and 1001 points, X 1000 gives 1000 * 100 /
            // 200 = 500. At exactly firstFreq the index stays 0 without the division, which also
            // avoids 0/0 when span is zero.
            if((_markerAbsXArray[index] as IParameter<double>).Value != firstFreq)
                resIndex = (trace.Length - 1) * (markerX - firstFreq) / (_span as IParameter<double>).Value;
            if((_markerTypeArray[index].Value as MarkerType?).Equals(MarkerType.Normal))
            {
                // Outside the range reported by HelperFunctions, Y is NaN. Math.Round rounds
                // halves to even by default, so 3.5 reads point 4.
                if(HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[index] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value))
                {
                    (_markerYArray[index] as IParameter<double>).Value = trace[(int)Math.Round(resIndex)];
                }
                else
                {
                    (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
            }
            else if((_markerTypeArray[index].Value as MarkerType?).Equals(MarkerType.Delta))
            {
                // Relative-to is 1-based, so a value of 2 names marker index 1.
                int relativeToIndex = (_relativeToArray[index] as IParameter<int>).Value - 1;
                double RelativeResIndex = 0;
                // If either marker is out of range, the difference is NaN.
                if(HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[index] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value) && HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value))
                {
                    Ccl.Api.UI.ListValue relativeToTrace = null;
                    // Markers on the same trace number reuse the trace passed in; otherwise the
                    // reference marker's 1-based trace number selects its trace.
                    if((_markerTraceArray[index] as IParameter<int>).Value == (_markerTraceArray[relativeToIndex] as IParameter<int>).Value)
                    {
                        relativeToTrace = trace;
                    }
                    else
                    {
                        relativeToTrace = (_traceArray[(_markerTraceArray[relativeToIndex] as IParameter<int>).Value - 1] as IParameter<Ccl.Api.UI.ListValue>).Value;
                    }
                    // The reference index is in points of the reference trace. For example, 950
                    // with firstFreq 900 and span 200 on 1001 points gives 1000 * 50 / 200 = 250.
                    // Math.Max keeps the factor at 0 for an empty trace.
                    if((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value != firstFreq)
                        RelativeResIndex = Math.Max(relativeToTrace.Length - 1, 0) * ((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value - firstFreq) / (_span as IParameter<double>).Value;
                    int mResIndex = (int)Math.Round(resIndex);
                    int rResIndex = (int)Math.Round(RelativeResIndex);
                    // An index at or beyond its trace length gives NaN; otherwise Y is the marker
                    // value minus the reference value.
                    if(mResIndex < trace.Length && rResIndex < relativeToTrace.Length)
                        (_markerYArray[index] as IParameter<double>).Value = trace[(int)Math.Round(resIndex)] - relativeToTrace[(int)Math.Round(RelativeResIndex)];
                    else
                        (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
                else
                {
                    (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
            }
            else
            {
                // The callers in this class skip Off markers, so reaching here means some type
                // other than Normal or Delta arrived.
                throw new Exception("MarkerYDepInfo : Unspecified MarkerType");
            }
        }

        /// <summary>
        /// Turns the marker's 1-based trace number into a 0-based index into _traceArray.
        /// </summary>
        protected virtual int GetMarkerTraceIndex(int markerIndex)
        {
            return (_markerTraceArray[markerIndex] as IParameter<int>).Value - 1;
        }
    }
}
