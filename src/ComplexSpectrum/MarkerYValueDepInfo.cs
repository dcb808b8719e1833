using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class takes care of marker y-value.  It updates the marker values.
    /// </summary>
    public class MarkerYValueDepInfo : MarkerIndexBaseDepInfo
    {
        /// <summary>
        /// DepInfo types handed to the base constructor as this node's superiors: marker position,
        /// trace, function type, mode, function span, left and right edges, and results-updated.
        /// </summary>
        private static Type[] _superiors =
            {
                typeof (MarkerXPositionAbsDepInfo),
                typeof (MarkerTraceDepInfo),
                typeof (MarkerFunctionTypeDepInfo),
                typeof (MarkerModeDepInfo),
                typeof (MarkerFunctionSpanDepInfo),
                typeof (MarkerFunctionLeftDepInfo),
                typeof (MarkerFunctionRightDepInfo),
                typeof (ResultsUpdatedDepInfo),
            };

        /// <summary>
        /// GetBandFunction runs DoBandCalculation on this object before reading BandNoise,
        /// BandDensity or BandPower. GetYVal reads its AvgBandPower for the display value.
        /// </summary>
        public BandFunctionGenerator _BandFunctionGenerator;

        // Dependency classes
        private MarkerStateDepInfo _StateDepInfo;
        /// <summary>
        /// Adjust reads only HasChanged from the state and mode nodes.
        /// </summary>
        private MarkerModeDepInfo _MarkerModeDepInfo;
        private MarkerTraceDepInfo _MarkerTraceDepInfo;

        // Instrument data
        private IDoubleParameterArray _MarkerYValue;
        private IDoubleParameterArray _MarkerIValue;
        private IDoubleParameterArray _MarkerQValue;
        /// <summary>
        /// Written only while the marker has a band function on.
        /// </summary>
        private IDoubleParameterArray _MarkerBandResultValue;
        private IDoubleParameterArray _MarkerXPositionAbs;
        private IEnumParameterArray _MarkerTrace;
        private IBooleanParameterArray _MarkerState;
        private IEnumParameterArray _MarkerMode;
        /// <summary>
        /// The 1-based number of the marker that a delta marker is measured against. Subtracting
        /// one gives the array index.
        /// </summary>
        private IIntParameterArray _RelativeTo;
        private IIntParameter _MarkerSelected;
        private IEnumParameterArray _BandFunctionType;
        /// <summary>
        /// With a band function on, this shows the average band power rather than the selected
        /// function's result. Otherwise it shows the marker's own reading before any delta
        /// subtraction.
        /// </summary>
        private IDoubleParameterArray _MarkerYDisplayValue;
        /// <summary>
        /// Traces are indexed by the integer x position. Positions past Value.Length produce NaN.
        /// </summary>
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;
  
        public MarkerYValueDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue"), data, _superiors, app, theDR)
        {
            _BandFunctionGenerator = new BandFunctionGenerator(data);
            _MarkerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
            _MarkerIValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerIValue");
            _MarkerQValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerQValue");
            _MarkerBandResultValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerFunctionResult");
            _MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _MarkerSelected = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            _BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
            _MarkerYDisplayValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYDisplayValue");
            _SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
        }

        /// <summary>
        /// Adjust dereferences _StateDepInfo and _MarkerModeDepInfo, so it depends on this lookup
        /// having run first.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            _StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            _MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
            _MarkerTraceDepInfo = (MarkerTraceDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerTraceDepInfo));
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
        }

        public override void Adjust()
        {
            base.Adjust();
            // Adjust only one index, the one that changed
            int adjIndex = _IndexInAdjust;
            if (adjIndex >= 0)
            {
                // Force any markers without state on to NaN
                if (_IsPresettingFlag)
                {
                    // The bound check keeps the NaN write within the twelve markers. During a
                    // preset the method returns before UpdateYTraceValue, so no other marker is
                    // recomputed.
                    if (adjIndex < 12)
                        SetNaN_DataObjects(adjIndex);
                    // means we are presetting
                    return;
                }

                // Without an instigator the method returns without recomputing any marker.
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }

                // This clear happens only when the state node reports a change and this marker's
                // state is now off.
                if (_StateDepInfo.HasChanged && !_MarkerState[adjIndex].Value)
                {
                    // State is off
                    SetNaN_DataObjects(adjIndex);
                }

                if (_MarkerModeDepInfo.HasChanged && (eMarkerMode)_MarkerMode[adjIndex].Value == eMarkerMode.Off)
                {
                    // Mode is off
                    SetNaN_DataObjects(adjIndex);
                }
            }
            // Every marker is recomputed, whichever index triggered the adjust.
            UpdateYTraceValue();
        }

        private void UpdateYTraceValue()
        {
            // A marker whose state is off or whose mode is Off is set to NaN, unless its Y is
            // already NaN. A marker that is on is routed by trace type: spectrum or averaged
            // spectrum to SetYVal, Q to SetQVal, and any other type to SetIVal.
            for (int adjIndex = 0; adjIndex < 12; ++adjIndex)
            {
                if (!_MarkerState[adjIndex].Value || (eMarkerMode)_MarkerMode[adjIndex].Value == eMarkerMode.Off)
                {
                    // Set marker to NaN if store on until marker state is on
                    if (!Double.IsNaN(_MarkerYValue[adjIndex].Value))
                        SetNaN_DataObjects(adjIndex);
                }
                else
                {
                    // Set value based on selected trace type
                    MarkerTraceType markerTraceType = (MarkerTraceType)_MarkerTrace[adjIndex].Value;

                    if (MarkerCommon.IsTraceSpecOrSpecAvg(markerTraceType))
                    {
                        SetYVal_DataObjects(adjIndex);
                    }
                    else if (markerTraceType == MarkerTraceType.Q)
                    {
                        SetQVal_DataObjects(adjIndex);
                    }
                    else
                    {
                        SetIVal_DataObjects(adjIndex);
                    }
                }
            }
        }

        /// <summary>
        /// yVal is computed once and written to Y, and also to the band result while a band
        /// function is on.
        /// </summary>
        private void SetYVal_DataObjects(int index)
        {
            double yVal = GetYVal(index);

            if (((eBandFunctionType)_BandFunctionType[index].Value) != eBandFunctionType.Off)
            {
                _MarkerBandResultValue[index].Value = yVal;
                if (Double.IsNaN(yVal))
                {
                    _MarkerYValue[index].Value = yVal;
                    _MarkerBandResultValue[index].Value = yVal;
                }
            }
            _MarkerYValue[index].Value = yVal;
        }
        private void SetIVal_DataObjects(int index)
        {
            _MarkerIValue[index].Value = GetYVal_I(index, true);;
            _MarkerQValue[index].Value = GetYVal_Q(index, false);
            _MarkerYValue[index].Value = _MarkerIValue[index].Value;
        }
        private void SetQVal_DataObjects(int index)
        {
            // Mirror of SetIVal_DataObjects: here Q drives the display and Y copies Q.
            _MarkerIValue[index].Value = GetYVal_I(index, false);;
            _MarkerQValue[index].Value = GetYVal_Q(index, true);
            _MarkerYValue[index].Value = _MarkerQValue[index].Value;
        }

        private void SetNaN_DataObjects(int index)
        {
            _MarkerYValue[index].Value = Double.NaN;
            _MarkerIValue[index].Value = Double.NaN;
            _MarkerQValue[index].Value = Double.NaN;
        }

        private double GetYVal(int index)
        {
            double yValResult = 0.0;
            // A negative position means the marker has no point, and both the result and the
            // display become NaN.
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                yValResult = Double.NaN;
                _MarkerYDisplayValue[index].Value = yValResult;
            }
            else
            {
                // Function
                if (((eBandFunctionType)_BandFunctionType[index].Value)!= eBandFunctionType.Off)
                {
                     yValResult = GetBandFunction(index);
                    // The returned value is the selected function's result, while the display gets
                    // the average band power.
                    _MarkerYDisplayValue[index].Value = _BandFunctionGenerator.AvgBandPower;
                }
                else
                {
                    // Set y value
                    // SPEC, SPECAVG now only others
                    yValResult = GetSpecVal(index);
                    // The display is written before the delta subtraction below, so it shows the
                    // marker's own reading and not the difference.
                    _MarkerYDisplayValue[index].Value = yValResult;
                }

                // Check mode, if delta then we need to "subtract" a different one
                if ((eMarkerMode)_MarkerMode[index].Value == eMarkerMode.Delta)
                {
                    double relativeVal = Double.NaN;
                    // RelativeTo is 1-based, so 3 reads index 2. The reference is evaluated by its
                    // own band-function setting, not by this marker's setting. For example, a
                    // reading of -40 against a reference of -55 gives 15.
                    int relativeToAdjustedIndex = _RelativeTo[index].Value - 1;

                    // Function
                    if (((eBandFunctionType)_BandFunctionType[relativeToAdjustedIndex].Value) != eBandFunctionType.Off)
                    {
                        // Get reference value
                        relativeVal = GetBandFunction(relativeToAdjustedIndex);
                        // Subtract reference value from marker value
                        yValResult -= relativeVal;
                    }
                    else
                    {
                        // SPEC, SPECAVG only others
                        relativeVal = GetSpecVal(relativeToAdjustedIndex);
                        yValResult -= relativeVal;
                    }
                }
            }
            return yValResult;
        }

        private double GetYVal_I(int index, bool ITraceSelected)
        {
            double yValResult = 0.0;
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                yValResult = Double.NaN;
            }
            else
            {
                yValResult = GetIVal(index);

                if(ITraceSelected)
                    _MarkerYDisplayValue[index].Value = yValResult;

                // Check mode, if delta then we need to "subtract" a different one
                if ((eMarkerMode)_MarkerMode[index].Value == eMarkerMode.Delta)
                {
                    double relativeVal = Double.NaN;
                    int relativeToAdjustedIndex = _RelativeTo[index].Value - 1;

                    relativeVal = GetIVal(relativeToAdjustedIndex);
                    yValResult -= relativeVal;
                }
            }
            return yValResult;
        }

        /// <summary>
        /// Same as GetYVal_I but on the Q trace, with QTraceSelected controlling the display write.
        /// </summary>
        private double GetYVal_Q(int index, bool QTraceSelected)
        {
            double yValResult = 0.0;
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                yValResult = Double.NaN;
            }
            else
            {
                yValResult = GetQVal(index);
                if (QTraceSelected)
                    _MarkerYDisplayValue[index].Value = yValResult;

                // Check mode, if delta then we need to "subtract" a different one
                if ((eMarkerMode)_MarkerMode[index].Value == eMarkerMode.Delta)
                {
                    double relativeVal = Double.NaN;
                    int relativeToAdjustedIndex = _RelativeTo[index].Value - 1;

                    relativeVal = GetQVal(relativeToAdjustedIndex);
                    yValResult -= relativeVal;
                }
            }
            return yValResult;
        }

        /// <summary>
        /// SpectrumAvg reads the averaged trace, and every other type reads the plain spectrum. A
        /// negative position or one at or past the trace end gives NaN.
        /// </summary>
        private double GetSpecVal(int index)
        {
            double yValResult;
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);
            MarkerTraceType selectedTrace = (MarkerTraceType)_MarkerTrace[index].Value;

            if (xPos < 0)
            {
                yValResult = Double.NaN;
            }
            else if (selectedTrace == MarkerTraceType.SpectrumAvg)
            {
                if (xPos < _AvgSpectrumTrace.Value.Length)
                {
                    yValResult = InterpolateYValue(index, xPos, _AvgSpectrumTrace, true);
                }
                else
                {
                    yValResult = Double.NaN;
                }

            }
            else
            {
                if (xPos < _SpectrumTrace.Value.Length)
                {
                    yValResult = InterpolateYValue(index, xPos, _SpectrumTrace, true);
                }
                else
                {
                    yValResult = Double.NaN;
                }
            }

            return yValResult;
        }


        /// <summary>
        /// There is no length check here. InterpolateYValue returns NaN for a position past the
        /// trace end.
        /// </summary>
        private double GetIVal(int index)
        {
            double yValResult = 0.0;
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                yValResult = Double.NaN;
            }
            else
            {
                yValResult = InterpolateYValue(index, xPos, _ITrace, false);
            }
            return yValResult;
        }

        private double GetQVal(int index)
        {
            double yValResult = 0.0;
            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);

            if (xPos < 0)
            {
                yValResult = Double.NaN;
            }
            else
            {
                yValResult = InterpolateYValue(index, xPos, _QTrace, false);
            }
            return yValResult;
        }

        /// <summary>
        /// Steps linearly from trace[xPos] toward one neighbour. The sign of
        /// SPEC_MarkerXPositionDiff picks the direction and its magnitude the fraction. A NaN diff
        /// or a magnitude above 1 becomes 0, which returns the point itself. For example, trace[5]
        /// = -40, trace[4] = -44 and diff -0.25 give -40 + (-4 × 0.25) = -41. At either end of the
        /// trace the neighbour falls back to the same point.
        /// </summary>
        private double InterpolateYValue(int index, int xPos, NativeSingleListParameter trace, bool isLog)
        {
            double yValResult;

            if (xPos < trace.Value.Length)
            {
                double yValArray, yValNextMinusArray;
                // Fetched from the dictionary on every call rather than held in a field.
                IDoubleParameterArray _markerXPositionDiff = _data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionDiff");
                double diffSign = _markerXPositionDiff[index].Value;
                if (Double.IsNaN(diffSign) || Math.Abs(diffSign) > 1)
                    diffSign = 0;

                // Interpolate the y-value
                yValArray = trace.Value[xPos];

                double yValNext = 0;

                // We walk both sides since sometimes the non-marker pos is to the right of the marker
                if (diffSign < 0)
                {
                    if (xPos - 1 >= 0)
                        yValNext = trace.Value[xPos - 1];
                    else
                        yValNext = trace.Value[xPos];
                }
                else
                {
                    if (xPos + 1 < trace.Value.Length)
                        yValNext = trace.Value[xPos + 1];
                    else
                        yValNext = trace.Value[xPos];
                }

                yValNextMinusArray = yValNext - yValArray;

                yValResult = yValArray + yValNextMinusArray * Math.Abs(diffSign);
            }
            else
            {
                // Trace is NaN or has been deleted, return NaN
                yValResult = Double.NaN;
            }
            return yValResult;
        }

        private double GetBandFunction(int index)
        {
            double resultVal = Double.NaN;
            // A function type other than Noise, Bdensity or Bpower leaves the result NaN, although
            // the band calculation still runs.
            eBandFunctionType bandFunc = (eBandFunctionType)_BandFunctionType[index].Value;
            _BandFunctionGenerator.DoBandCalculation(index);

            switch (bandFunc)
            {
                case eBandFunctionType.Noise:
                    resultVal = _BandFunctionGenerator.BandNoise;
                    break;

                case eBandFunctionType.Bdensity:
                    resultVal = _BandFunctionGenerator.BandDensity;
                    break;

                case eBandFunctionType.Bpower:
                    resultVal = _BandFunctionGenerator.BandPower;
                    break;
            }
            return resultVal;
        }
    }
}
