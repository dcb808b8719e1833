/*
 * Computes marker Y readings, meaning the trace value at the marker's X: directly for Normal
 * markers and as a difference from the reference marker for Delta markers. When Adjust is
 * triggered by a result-trace change, AdjustMarkerYArray recalculates every eligible marker on
 * that trace. Any other instigator goes to AdjustMarkerY, which recalculates one marker and the
 * Delta markers that reference it. Both paths end in CalculateMarkerY, which maps an absolute X
 * within center ± span/2 onto a trace point index. AdjustMarkerY is public, so
 * ApdMarkerTypeArrayDepInfo can call it directly, and trace and relative-to numbers are 1-based.
 */
namespace BriroDor.Measurements.MarkerDepInfos
{
    using Keysight.SA.Data;
    using System;
    using global::Common.DR;
    using Ccl = Keysight.Ccl;

    public class ApdMarkerYDepInfo : ParameterArrayDepInfo
    {
        protected IListParameterArray _traceArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameterArray _markerYArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IIntParameterArray _markerTraceArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _isMarkerFctnOnArray;
        protected IBooleanParameter _isAnyMarkerOn;
        /// <summary>
        /// CalculateMarkerY reads X from here when a marker's absolute X is NaN.
        /// </summary>
        protected IAmplitudeParameterArray _markerXArrayAbs;

        protected IDoubleParameter _centerFrequency;
        protected IDoubleParameter _span;

        public ApdMarkerYDepInfo(IListParameterArray resultTrace, IDoubleParameterArray markerYArray, IDoubleParameterArray markerAbsXArray, IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray, IEnumParameterArray markerTypeArray, IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFreq, IDoubleParameter span, IAmplitudeParameterArray markerXArrayAbs)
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
            _markerXArrayAbs = markerXArrayAbs;
            _centerFrequency = centerFreq;
            _span = span;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (instigator != null)
            {
                // For a trace instigator ChangedIndex is a trace index; for any other instigator
                // it is a marker index.
                if (instigator is ResultTraceDepInfo)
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
            // While no marker is on, a trace change recomputes nothing.
            if ((_isAnyMarkerOn as IParameter<bool>).Value)
            {
                for (int i = 0; i < _markerYArray.Size; i++)
                {
                    int markerTraceIndex = GetMarkerTraceIndex(i);

                    // Markers with a marker function on keep their Y. The marker type is not
                    // checked here, and CalculateMarkerY assigns no Y for types other than Normal
                    // and Delta unless the trace is empty.
                    if ((_markerStateArray[i] as IParameter<bool>).Value && //If marker is on
                        //Support both Normal and Delta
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
            // A marker that is off is skipped, and so are the Delta markers that reference it,
            // because the loop below sits inside this check.
            if ((_markerStateArray[index] as IParameter<bool>).Value)
            {
                //Support normal and relative
                int markerTraceIndex = GetMarkerTraceIndex(index);

                if (!(_isMarkerFctnOnArray[index] as IParameter<bool>).Value)
                {
                    CalculateMarkerY(index, (_traceArray[markerTraceIndex] as IParameter<Ccl.Api.UI.ListValue>).Value);
                }

                // Delta markers qualify if they are on, have no marker function and reference this
                // marker (relative-to minus 1 equals index). Each is recalculated from its own
                // trace against the reference's new position.
                for (int j = 0; j < _markerYArray.Size; j++)
                {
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
            // An empty trace has no point to read, so Y becomes NaN before any index is computed.
            if (trace.Length == 0)
            {
                (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                return;
            }
            //Currently, we are using the CenterFreq as the reference.
            double firstFreq = (_centerFrequency as IParameter<double>).Value - (_span as IParameter<double>).Value / 2;
            double lastFreq = (_centerFrequency as IParameter<double>).Value + (_span as IParameter<double>).Value / 2;
            double resIndex = 0;
            // double.Equals treats NaN as equal to NaN, so the check below does catch an unset
            // absolute X and fills it from _markerXArrayAbs.
            double markerX = (_markerAbsXArray[index] as IParameter<double>).Value;
            //In most of the cases, markerXIndex changed after markerY, so need to use markerXArrayAbs to calc
            if (markerX.Equals(double.NaN))
            {

                (_markerAbsXArray[index] as IParameter<double>).Value = (_markerXArrayAbs[index] as IParameter<double>).Value;
                markerX = (_markerAbsXArray[index] as IParameter<double>).Value;
            }
            // Absolute X maps linearly onto trace points. With center 1000, span 200 and 1001
            // points, firstFreq is 900 and X 1000 gives 1000 * 100 / 200 = 500. At exactly
            // firstFreq the index stays 0 without dividing, which also avoids 0/0 when span is
            // zero.
            if ((_markerAbsXArray[index] as IParameter<double>).Value != firstFreq)
                resIndex = (trace.Length - 1) * (markerX - firstFreq) / (_span as IParameter<double>).Value;
            // If HelperFunctions reports X outside the center/span range, Y is NaN and no index is
            // read. Math.Round rounds halves to even by default, so 2.5 reads point 2.
            if ((_markerTypeArray[index].Value as MarkerType?).Equals(MarkerType.Normal))
            {
                if (HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[index] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value))
                {
                    (_markerYArray[index] as IParameter<double>).Value = trace[(int)Math.Round(resIndex)];
                }
                else
                {
                    (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
            }
            else if ((_markerTypeArray[index].Value as MarkerType?).Equals(MarkerType.Delta))
            {
                // Relative-to is 1-based, so a value of 1 names marker index 0.
                int relativeToIndex = (_relativeToArray[index] as IParameter<int>).Value - 1;
                double RelativeResIndex = 0;
                // Unlike resIndex, this is only the fraction of the span (0 to 1 inside the
                // range). It is scaled by the reference trace's own length when rResIndex is
                // formed.
                if ((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value != firstFreq)
                    RelativeResIndex = ((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value - firstFreq) / (_span as IParameter<double>).Value;
                // If either marker is out of range, the difference is NaN.
                if (HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[index] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value) && HelperFunctions.IsInTheFrequencyRange((_markerAbsXArray[relativeToIndex] as IParameter<double>).Value, (_centerFrequency as IParameter<double>).Value, (_span as IParameter<double>).Value))
                {
                    Ccl.Api.UI.ListValue relativeToTrace = null;
                    // Markers on the same trace number reuse the trace already passed in;
                    // otherwise the reference marker's 1-based trace number picks its trace from
                    // _traceArray.
                    if ((_markerTraceArray[index] as IParameter<int>).Value == (_markerTraceArray[relativeToIndex] as IParameter<int>).Value)
                    {
                        relativeToTrace = trace;
                    }
                    else
                    {
                        relativeToTrace = (_traceArray[(_markerTraceArray[relativeToIndex] as IParameter<int>).Value - 1] as IParameter<Ccl.Api.UI.ListValue>).Value;
                    }
                    int mResIndex = (int)Math.Round(resIndex);
                    // For example, a reference at 950 with firstFreq 900 and span 200 gives
                    // fraction 0.25, which on a 1001-point trace is point 250. Math.Max keeps the
                    // factor at 0 for an empty reference trace.
                    int rResIndex = (int)Math.Round(Math.Max(0, relativeToTrace.Length - 1) * RelativeResIndex);
                    // An index at or beyond its trace length gives NaN rather than a read past the
                    // end. Otherwise Y is the marker's trace value minus the reference's trace
                    // value.
                    if (mResIndex < trace.Length && rResIndex < relativeToTrace.Length)
                        (_markerYArray[index] as IParameter<double>).Value = trace[(int)Math.Round(resIndex)] - relativeToTrace[rResIndex];
                    else
                        (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
                else
                {
                    (_markerYArray[index] as IParameter<double>).Value = double.NaN;
                }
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
