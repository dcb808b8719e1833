/*
 * Adapts the generic marker handlers to the code-domain traces, zero-based trace 2
 * (CodeDomainError) and trace 8 (CodeDomainPower), where each marker X step covers two trace
 * points while IQ Combined is off. For those traces, marker absolute X is kept at half the trace
 * index. CdpMarkerAbsXArrayDepInfo halves the X index on the way in, and
 * CdpMarkerXIndexArrayDepInfo and CdpMarkerYDepInfo double it again before indexing a trace.
 * FakeMarkerTraceArrayDepInfo gives those traces a 0.5 step so that half positions can be reached.
 * Zero-based trace 5, the fake result, is passed over by the Y and X-index updates. All handlers
 * share the marker parameter arrays by marker index and are driven by the dependency resolver.
 */
using System;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Utility;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Computes each marker's Y from its trace. A Normal marker reads the trace point at its X, and
    /// a Delta marker subtracts the point under its reference marker. Any index outside its trace
    /// yields NaN.
    /// </summary>
    public class CdpMarkerYDepInfo : MarkerYDepInfo
    {
        /// <summary>
        /// When false, code-domain traces are indexed at twice the marker X.
        /// </summary>
        private IBooleanParameter _iqCombined;

        public CdpMarkerYDepInfo(SAListParameterArray<double> resultTrace, 
            IDoubleParameterArray markerYArray,
            IDoubleParameterArray markerAbsXArray, 
            IIntParameterArray markerTraceArray, 
            IBooleanParameterArray markerStateArray,
            IEnumParameterArray markerTypeArray,
            IIntParameterArray relativeToArray,
            IBooleanParameterArray isMarkerFctnOnArray,
            IBooleanParameter isAnyMarkerOn, 
            IDoubleParameter centerFreq, 
            IDoubleParameter span,
            IBooleanParameter iqCombined
            )
            : base(resultTrace, markerYArray, markerAbsXArray, markerTraceArray, markerStateArray, markerTypeArray,
                relativeToArray, isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span
            )
        {
            // Uses the base type's name, so comparisons of Name against
            // typeof(MarkerYDepInfo).Name still match this subclass.
            _name = typeof (MarkerYDepInfo).Name;
            _iqCombined = iqCombined;
        }


        /// <summary>
        /// Writes its result into _markerYArray[index] and returns nothing.
        /// </summary>
        protected override void CalculateMarkerY(Int32 index, ListValue trace)
        {
            // An empty trace gives NaN before any indexing is tried.
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = Double.NaN;
                return;
            }

            // The marker trace parameter is 1-based, and subtracting one gives the zero-based
            // numbers tested below.
            Int32 traceNum = _markerTraceArray[index].Value - 1;

            // Markers on the fake result keep whatever Y they already had.
            if (traceNum == 5 /* Fake Result */)
            {
                // Do nothing.

                return;
            }

            // The split path below is taken only for code-domain traces with IQ Combined off.
            // Every other case falls through to the generic path.
            if (traceNum == 2 /* CodeDomainError */ || traceNum == 8 /* CodeDomainPower */)
            {
                if (_iqCombined.Value == false)
                {
                    // Turns half-scale X into a trace index, e.g. X 12.5 gives index 25 and X 31.5
                    // gives 63, the last point of a 64-point trace.
                    Double compensatedMarkerX = _markerAbsXArray[index].Value*2; // Compensating.

                    if (_markerTypeArray[index].Value.Equals(MarkerType.Normal))
                    {
                        // When IQ Combined of the IQ Select is off.
                        // MarkerX of the Normal Marker = 0.0 ~ 32.0 
                        // Max Index = memories - 1 = 63
                        if (compensatedMarkerX >= 0.0 && compensatedMarkerX <= (trace.Length - 1))
                        {
                            // The cast truncates, so an X off the half grid, such as 12.3, becomes
                            // 24.6 and then index 24.
                            _markerYArray[index].Value = (Double)trace[(Int32)compensatedMarkerX];
                        }
                        else
                        {
                            _markerYArray[index].Value = Double.NaN;
                        }
                    }
                    else if (_markerTypeArray[index].Value.Equals(MarkerType.Delta))
                    {
                        // Get reference index.
                        Int32 refIndex = _relativeToArray[index].Value - 1;

                        // When IQ Combined of the IQ Select is off.
                        // MarkerX and RefX = 0.0 ~ 32.0 
                        // Max Index = memories - 1 = 63
                        Int32 refTraceNum = _markerTraceArray[refIndex].Value - 1;
                        // The reference is doubled only when it also sits on a code-domain trace.
                        // For example, a reference at X 10 on trace 8 reads index 20, but on any
                        // other trace it reads index 10.
                        Double refCompensatedMarkerX = (refTraceNum == 2 || refTraceNum == 8) ? _markerAbsXArray[refIndex].Value * 2 : _markerAbsXArray[refIndex].Value; // Compensating.

                        ListValue refTrace = null;
                        // Compares the 1-based trace values; if they are equal, the already-passed
                        // trace is reused instead of being looked up.
                        if (_markerTraceArray[index].Value == _markerTraceArray[refIndex].Value)
                        {
                            // The Rel Mkr and Ref Mkr are on the same trace.
                            refTrace = trace;
                        }
                        else
                        {
                            // The Rel Mkr and Ref Mkr are on the different trace.
                            refTrace = _traceArray[_markerTraceArray[refIndex].Value - 1].Value;
                        }

                        // Both indices must lie inside their own traces; otherwise the result is
                        // NaN rather than an out-of-range read.
                        if (compensatedMarkerX >= 0.0 && compensatedMarkerX <= (trace.Length -1) &&
                            refCompensatedMarkerX >= 0.0 && refCompensatedMarkerX <= (refTrace.Length - 1))
                        {                            
                            // Delta is this marker's point minus the reference point, e.g. -10.0
                            // minus -13.0 gives 3.0.
                            _markerYArray[index].Value = (Double)trace[(Int32)compensatedMarkerX] - (Double)refTrace[(Int32)refCompensatedMarkerX];
                        }
                        else
                        {
                            _markerYArray[index].Value = Double.NaN;
                        }
                    }
                    else
                    {
                        // Any type other than Normal or Delta throws, both here and in the generic
                        // path.
                        throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
                    }

                    // Returns so that the generic path below cannot overwrite the split-mode
                    // result.
                    return;
                }
            }

            // Generic path: marker absolute X is used directly as the trace index.
            if (_markerTypeArray[index].Value.Equals(MarkerType.Normal))
            {
                // Trace Length = 64, Marker range = 0~63 : Trace
                if (_markerAbsXArray[index].Value >= 0.0 && _markerAbsXArray[index].Value <= (trace.Length - 1))
                {
                    // The cast truncates, so X 7.9 reads point 7.
                    _markerYArray[index].Value = (Double)trace[(Int32) _markerAbsXArray[index].Value];
                }
                else
                {
                    _markerYArray[index].Value = Double.NaN;
                }
            }
            else if (_markerTypeArray[index].Value.Equals(MarkerType.Delta))
            {
                // Get reference index.
                Int32 refIndex = _relativeToArray[index].Value - 1;

                // Trace Length = 64, Marker range = 0~63 : Trace
                Int32 refTraceNum = _markerTraceArray[refIndex].Value - 1;
                // This marker may be on a plain trace while its reference is on a split
                // code-domain trace. In that case only the reference X is doubled, e.g. reference
                // X 5 gives index 10.
                Double refAbsX = ((refTraceNum == 2 || refTraceNum == 8) && !_iqCombined.Value) ? _markerAbsXArray[refIndex].Value * 2 : _markerAbsXArray[refIndex].Value;

                ListValue refTrace = null;

                if (_markerTraceArray[index].Value == _markerTraceArray[refIndex].Value)
                {
                    // The Rel Mkr and Ref Mkr are on the same trace.
                    refTrace = trace;
                }
                else
                {
                    // The Rel Mkr and Ref Mkr are on the different trace.
                    refTrace = _traceArray[_markerTraceArray[refIndex].Value - 1].Value;
                }

                // Same range rule as the split path: either index out of range gives NaN.
                if (_markerAbsXArray[index].Value >= 0.0 && _markerAbsXArray[index].Value <= (trace.Length - 1) &&
                    refAbsX >= 0.0 && refAbsX <= (refTrace.Length - 1))
                {
                    _markerYArray[index].Value = (Double)trace[(Int32)_markerAbsXArray[index].Value] - (Double)refTrace[(Int32)refAbsX];
                }
                else
                {
                    _markerYArray[index].Value = Double.NaN;
                }
            }
            else
            {
                throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
            }
        }
    }

    /// <summary>
    /// Passes marker-type changes on to the base MarkerTypeChanged, except for a Delta marker whose
    /// raw trace enum value is 5.
    /// </summary>
    public class CdpMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo
    {
        /// <summary>
        /// Read as a raw enum value and not decremented, unlike the 1-based integer trace arrays.
        /// </summary>
        private IEnumParameterArray _markerTraceArray;

        public CdpMarkerTypeArrayDepInfo(
            IEnumParameterArray markerTypeArray,
            IDoubleParameterArray markerAbsXArray,
            IDoubleParameterArray markerXArray,
            IIntParameterArray relativeToArray,
            IBooleanParameterArray markerStateArray,
            IBooleanParameter isMarkerCoupling, 
            IDoubleParameter centerFrequency,
            IEnumParameterArray markerTraceArray)
            : base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, isMarkerCoupling, centerFrequency)
        {
            _name = typeof (MarkerTypeArrayDepInfo).Name;

            _markerTraceArray = markerTraceArray;
        }

 
        /// <summary>
        /// Sets _isFirstChanged so that the ElementChanged that follows for the same edit does not
        /// call MarkerTypeChanged a second time.
        /// </summary>
        public override void ElementFirstChanged(Int32 indexThatChanged)
        {
            Int32 traceNum = (Int32)(_markerTraceArray[indexThatChanged].Value);
            MarkerType markerType = (MarkerType)(_markerTypeArray[indexThatChanged].Value);
            // With raw trace value 5 and type Delta, neither the flag nor MarkerTypeChanged is
            // touched.
            if(traceNum != 5 || markerType != MarkerType.Delta)
            {
                _isFirstChanged = true;
                // Markerの直前の状態を変更する.
                MarkerTypeChanged(indexThatChanged);
            }
        }

        public override void ElementChanged(Int32 indexThatChanged)
        {
            Int32 traceNum = (Int32)(_markerTraceArray[indexThatChanged].Value);
            MarkerType markerType = (MarkerType)(_markerTypeArray[indexThatChanged].Value);
            if (traceNum != 5 || markerType != MarkerType.Delta)
            {
                // Skips the call if ElementFirstChanged already made it. Clearing the flag
                // afterwards means a later ElementChanged without a first change does call it.
                if (!_isFirstChanged)
                {
                    // Markerの直前の状態を変更する.
                    MarkerTypeChanged(indexThatChanged);
                }
                _isFirstChanged = false;
            }
        }

        /// <summary>
        /// Resets absolute X to 0.0 only when the marker was previously Fixed. Other previous types
        /// keep their X.
        /// </summary>
        protected override void InitMarkerXValue(Int32 index)
        {
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.Fixed))
            {
                _markerAbsXArray[index].Value = 0.0;
            }
        }
    }

    /// <summary>
    /// Mirrors the marker trace enum into a 1-based integer array. It then resets the X step and
    /// knob step of all markers to suit each marker's trace.
    /// </summary>
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _markerTraceArray;
        /// <summary>
        /// Holds the enum value plus one, matching the 1-based integer trace arrays the other
        /// handlers read.
        /// </summary>
        private IIntParameterArray _fakeMarkerTraceArray;

        private IDoubleParameterArray _markerXArray;
        private IBooleanParameter _iqCombined;

        public FakeMarkerTraceArrayDepInfo(
            IEnumParameterArray markerTraceArray,
            IIntParameterArray fakeMarkerTraceArray,
            IDoubleParameterArray markerXArray,
            IBooleanParameter iqCombined
            ) : base(markerTraceArray, null, null)
        {
            _markerTraceArray = markerTraceArray;
            _fakeMarkerTraceArray = fakeMarkerTraceArray;

            _markerXArray = markerXArray;
            _iqCombined = iqCombined;
        }

        public override void ElementFirstChanged(Int32 indexThatChanged)
        {
            // Example: an enum value of 2 is stored as 3.
            _fakeMarkerTraceArray[indexThatChanged].Value = (Int32)(_markerTraceArray[indexThatChanged].Value) + 1;
            // A fixed 12 markers are all reevaluated whenever any single marker's trace changes.
            Int32 maxMarkerNum = 12;
            for (Int32 i = 0; i < maxMarkerNum; ++i)
            {
                Double step;
                
                // Only code-domain traces can use half steps.
                if ((MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainPower || (MarkerTrace)_markerTraceArray[i].Value == MarkerTrace.CodeDomainError)
                {
                    if (!_iqCombined.Value)
                    {
                        // Half steps with IQ split; X is left as is, so a value like 12.5
                        // survives.
                        step = 0.5;
                    }
                    else
                    {
                        step = 1.0;
                        // Truncates X to a whole number, e.g. 12.5 becomes 12, so that a marker
                        // stepping by 1.0 stays on whole indices.
                        _markerXArray[i].Value = (Int32)_markerXArray[i].Value;
                    }
                }
                else
                {
                    step = 1.0;
                    _markerXArray[i].Value = (Int32)_markerXArray[i].Value;
                }

                // The step and knob providers get the same constant step, and both are replaced on
                // every change.
                _markerXArray[i].StepProvider = new ConstantStepProvider(step);
                _markerXArray[i].RpgProvider = new ConstantStepProvider(step);
            }
        }
    }

    /// <summary>
    /// Turns a marker's X index into its absolute X, halving it for code-domain traces while IQ
    /// Combined is off.
    /// </summary>
    public class CdpMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo
    {
        private IBooleanParameter _iqCombined;

        public CdpMarkerAbsXArrayDepInfo(
            IDoubleParameterArray markerAbsXArray,
            IDoubleParameterArray markerXArray,
            IDoubleParameterArray markerXIndexArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            IEnumParameterArray markerTypeArray,
            SAListParameterArray<Double> traceArray,
            IIntParameterArray markerRefArray,
            IDoubleParameter centerFrequency,
            IDoubleParameter span,
            IBooleanParameter iqCombined)
            : base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray, markerTraceArray, markerTypeArray,
                traceArray, markerRefArray, centerFrequency, span)
        {
            _name = typeof (MarkerAbsXArrayDepInfo).Name;
            _iqCombined = iqCombined;
        }

        public override void Adjust()
        {
            //加法計算するのでbaseを利用しない.

            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // Does nothing without an array instigator or when the result trace itself changed, so
            // new trace data never moves a marker's absolute X.
            if (instigator == null || instigator.Name == typeof(ResultTraceDepInfo).Name)
            {
                return;
            }

            // The instigator's changed index identifies the marker whose trace is checked.
            Int32 index = instigator.ChangedIndex;
            Int32 traceNum = (Int32)(_markerTraceArray[index].Value) - 1;

            // Markers that are off keep their absolute X.
            if (_markerStateArray[index].Value)
            {
                // Change MarkerX index to MarkerX in Hz.
                Double markerXIndex = _markerXIndexArray[index].Value;

                if (traceNum == 2 /* CodeDomainError */ || traceNum == 8 /* CodeDomainPower */)
                {
                    // For I/Q split.
                    if (_iqCombined.Value == false)
                    {
                        // Example: index 25 gives absolute X 12.5. CalcMarkerXIndex and
                        // CalculateMarkerY double this value again.
                        _markerAbsXArray[index].Value = markerXIndex / 2;
                        return;
                    }
                }

                // Other traces, or IQ Combined on, use the index unchanged.
                _markerAbsXArray[index].Value = markerXIndex;
            }
        }
    }

    /// <summary>
    /// Derives each marker's X index from its absolute X. On code-domain traces with IQ Combined
    /// off, the index is twice X.
    /// </summary>
    public class CdpMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo
    {
        private IBooleanParameter _iqCombined;

        public CdpMarkerXIndexArrayDepInfo(
            IDoubleParameterArray markerXIndexArray,
            IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            SAListParameterArray<Double> traceArray,
            IBooleanParameter isAnyMarkerOn,
            IDoubleParameter centerFrequency,
            IDoubleParameter span,
            IBooleanParameter iqCombined)
            : base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray,
                isAnyMarkerOn, centerFrequency, span)
        {
            _name = typeof (MarkerXIndexArrayDepInfo).Name;
            _iqCombined = iqCombined;
        }

        public override void Adjust()
        {
            // Chooses which markers to recompute based on the type of the handler that instigated
            // the change.
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (instigator == null)
            {
                return;
            }

            // On new result data, recomputes the X index of every marker on the changed trace, but
            // only while any marker is on. The changed index is compared as a zero-based trace
            // number.
            if (instigator is ResultTraceDepInfo)
            {
                // if not scpi or capture buffer
                if (_isAnyMarkerOn.Value)
                {
                    for (Int32 i = 0; i < _markerXIndexArray.Size; ++i)
                    {
                        Int32 traceNum = _markerTraceArray[i].Value - 1;

                        // Markers on the fake result are skipped.
                        if (traceNum != 5)
                        {
                            if (instigator.ChangedIndex == traceNum)
                            {
                                CalcMarkerXIndex(i);
                            }
                            
                        }
                    }
                }
            }
            else if (instigator is FakeMarkerTraceArrayDepInfo)
            {
                // setting fake marker does not influence marker x index is zero.
                Int32 traceNum = _markerTraceArray[instigator.ChangedIndex].Value - 1;
                // A marker moved onto a real trace starts at index 0; one moved onto the fake
                // result keeps its index.
                if (traceNum != 5 /*Fake*/)
                {
                    _markerXIndexArray[instigator.ChangedIndex].Value = 0;
                }
            }
            else
            {
                // Any other instigator recomputes only the one marker it changed, unless that
                // marker is on the fake result.
                Int32 traceNum = _markerTraceArray[instigator.ChangedIndex].Value - 1;
                if (traceNum != 5 /* Fake */)
                {
                    CalcMarkerXIndex(instigator.ChangedIndex);
                }
            }
        }

        /// <summary>
        /// Writes an index, 0.0 or NaN into _markerXIndexArray[index] from the marker's absolute X.
        /// </summary>
        public override void CalcMarkerXIndex(Int32 index)
        {
            if (_markerStateArray[index].Value)
            {
                Int32 traceNum = _markerTraceArray[index].Value - 1;
                Double markerX;
                if (traceNum == 2 /* CodeDomainError */ || traceNum == 8 /* CodeDomainPower */)
                {
                    if (_iqCombined.Value == false)
                    {
                        // Example: absolute X 12.5 gives index 25.
                        markerX = _markerAbsXArray[index].Value * 2;
                    }
                    else
                    {
                        markerX = _markerAbsXArray[index].Value;
                    }
                }
                else
                {
                    markerX = _markerAbsXArray[index].Value;
                }
	
                // The trace is looked up with the 1-based trace value minus one.
                Int32 traceLength = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
                // A single-point trace always gives index 0.0, whatever X is.
                if (traceLength == 1)
                {
                    _markerXIndexArray[index].Value = 0.0;
                }
                else if (markerX >= 0.0 && markerX <= (traceLength -1))
                {
                    _markerXIndexArray[index].Value = markerX;
                }
                else
                {
                    // Out of range gives NaN, e.g. markerX 64 on a 64-point trace.
                    _markerXIndexArray[index].Value = Double.NaN;
                }
            }
            else
            {
                // A marker that is off always reads NaN.
                _markerXIndexArray[index].Value = Double.NaN;
            }
        }
    }
}
