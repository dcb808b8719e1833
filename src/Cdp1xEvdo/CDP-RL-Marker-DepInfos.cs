using System;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// handle the dependency relationship between y and the rest parameters 
    /// </summary>
    public class RLCdpMarkerYDepInfo : MarkerYDepInfo
    {
        /// <summary>
        /// Selects whether constellation-style traces use marker X directly or doubled.
        /// </summary>
        private IBooleanParameter m_IQCombined;

        public RLCdpMarkerYDepInfo(SAListParameterArray<double> resultTrace, IDoubleParameterArray markerYArray,
           IDoubleParameterArray markerAbsXArray, IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray,
           IEnumParameterArray markerTypeArray, IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray,
           IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFreq, IDoubleParameter span, IBooleanParameter IQCombined)
            : base(resultTrace, markerYArray, markerAbsXArray, markerTraceArray, markerStateArray,
           markerTypeArray, relativeToArray, isMarkerFctnOnArray,
           isAnyMarkerOn, centerFreq, span)
        {
            // Takes the base class's name, so code that compares dependency names, as
            // ChipOffsetDepInfo does with Instigator.Name, treats this object as the
            // MarkerYDepInfo.
            _name = typeof(MarkerYDepInfo).Name;
            m_IQCombined = IQCombined;
        }

        /// <summary>
        /// Writes the Y value for one marker from the given trace. It yields NaN whenever an index
        /// lands outside the trace, and throws for marker types other than Normal and Delta.
        /// </summary>
        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            // An empty trace has no valid point, so Y is NaN rather than an index error.
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = double.NaN;
                return;
            }

            double x;

            // Marker trace values are one-based. On trace index 8 the method returns early and
            // leaves the existing Y untouched.
            int selectedTrace = _markerTraceArray[index].Value - 1;
            if (selectedTrace == 8)
            {
                return;
            }

            if (selectedTrace == 2 || selectedTrace == 13) // corresponds to TraceType.IQConst or TraceType.ErrConst )
            {
                if (!m_IQCombined.Value)
                {
                    x = (_markerAbsXArray[index].Value) * 2.0;
                }
                else
                {
                    x = _markerAbsXArray[index].Value;
                }
            }
            else
            {
                x = _markerAbsXArray[index].Value;
            }

            if (_markerTypeArray[index].Value.Equals(MarkerType.Normal))
            {
                // Fractional X is truncated by the int cast, so X 2.7 on a normal trace reads
                // point 2.
                if (x >= 0 && x <= trace.Length - 1)
                {
                    _markerYArray[index].Value = (double)trace[(int)x];
                }
                else
                {
                    _markerYArray[index].Value = double.NaN;
                }
            }
            else if (_markerTypeArray[index].Value.Equals(MarkerType.Delta))
            {
                // The relative-to marker is one-based as well; its X is scaled by the rule of its
                // own trace.
                int reference = _relativeToArray[index].Value - 1;
                // The reference marker's own trace index decides whether its X is doubled,
                // independently of the current marker.
                int referenceTraceIndex = _markerTraceArray[reference].Value - 1;

                int referenceAbsX;
                if (referenceTraceIndex == 2 || referenceTraceIndex == 13) // corresponds to TraceType.IQConst or TraceType.ErrConst )
                {
                    if (!m_IQCombined.Value)
                    {
                        referenceAbsX = (int)((_markerAbsXArray[reference].Value) * 2.0);
                    }
                    else
                    {
                        referenceAbsX = (int)_markerAbsXArray[reference].Value;
                    }
                }
                else
                {
                    referenceAbsX = (int)_markerAbsXArray[reference].Value;
                }

                ListValue referenceTrace = null;
                // When both markers share a trace, the trace passed in is reused; otherwise the
                // reference trace is fetched by its one-based number.
                if (_markerTraceArray[index].Value == _markerTraceArray[reference].Value)
                {
                    referenceTrace = trace;
                }
                else
                {
                    referenceTrace = _traceArray[_markerTraceArray[reference].Value - 1].Value;
                }


                // Both indices must lie inside their own traces. For example, 5.0 on trace A minus
                // 2.0 on trace B gives the difference, while either out of range gives NaN.
                if (x >= 0 && x <= trace.Length - 1 && referenceAbsX >= 0 && referenceAbsX <= referenceTrace.Length - 1)
                {
                    _markerYArray[index].Value = (double)trace[(int)x] - (double)referenceTrace[referenceAbsX];
                }
                else
                {
                    _markerYArray[index].Value = double.NaN;
                }
            }
            else
            {
                // Reached for any type other than Normal or Delta, such as Best.
                throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
            }
        }
    }


    /// <summary>
    /// TypeArray should not be adjusted when new trace is added
    /// </summary>
    public class RLCdpMarkerTypeArrayDepInfo : BriroDor.Measurements.MarkerDepInfos.MarkerTypeArrayDepInfo
    {
        private IEnumParameterArray m_markerTraceArray;

        public RLCdpMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray,
                                             IDoubleParameterArray markerXArray,
                                             IIntParameterArray relativeToArray,
                                             IBooleanParameterArray markerStateArray,
                                             IBooleanParameter isMarkerCoupling,
                                             IDoubleParameter centerFrequency, IEnumParameterArray markerTraceArray)
            : base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, isMarkerCoupling, centerFrequency)
        {
            // Uses the base class's name for the same name-based matching as the Y dependency
            // info.
            _name = typeof(MarkerTypeArrayDepInfo).Name;
            m_markerTraceArray = markerTraceArray;    
        }

        /// <summary>
        /// Raw trace value 8 together with a Delta type is skipped, so no type-change handling runs
        /// for it. Otherwise handling runs here and the flag is set.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            int markerTrace = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (MarkerType)_markerTypeArray[indexThatChanged].Value;
            if (markerTrace == 8 && type == MarkerType.Delta)
            {
                return; 
            }
            _isFirstChanged = true;
            MarkerTypeChanged(indexThatChanged);
        }

        /// <summary>
        /// The flag keeps the handling from running twice: if it already ran during the first
        /// change it is skipped here, and the flag is cleared for the next change.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            int markerTrace = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (MarkerType)_markerTypeArray[indexThatChanged].Value;
            if (markerTrace == 8 && type == MarkerType.Delta)
            {
                return; 
            } 
            if(!_isFirstChanged)
            {
                MarkerTypeChanged(indexThatChanged);
            }
            _isFirstChanged = false;
        }

        /// <summary>
        /// Replaces the base behaviour: X is reset to 0 only when the marker leaves the Best type,
        /// and is otherwise kept.
        /// </summary>
        protected override void InitMarkerXValue(int index)
        {
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.Best))
            {
                _markerAbsXArray[index].Value = 0;
            }
        }
    }

    /// <summary>
    /// fakeMarkerTraceArray dependency relationship : one-based copy of the marker trace, and marker X step per trace
    /// </summary>
    public class RLFakeMarkerTraceArrayDepInfo :
            ParameterArrayDepInfo
    {
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_fakeMarkerTraceArray;
        private IDoubleParameterArray m_markerXArray;
        private IBooleanParameter m_IQCombined;

        public RLFakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray,
                                           IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IBooleanParameter IQCombined)
            : base(markerTraceArray, null, null)
        {
            m_markerTraceArray = markerTraceArray;
            m_fakeMarkerTraceArray = fakeMarkerTraceArray;
            m_markerXArray = markerXArray;
            m_IQCombined = IQCombined;
        }

        /// <summary>
        /// Called with the index of the changed marker, but the step loop below refreshes the first
        /// 12 markers regardless of that index.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Stores the trace enum plus one, e.g. enum 0 becomes 1.
            m_fakeMarkerTraceArray[indexThatChanged].Value = (int)m_markerTraceArray[indexThatChanged].Value + 1;
            // A fixed count of 12 is used, not the array length, so the arrays need at least 12
            // elements.
            int count = 12;
            double step;
            for (int i = 0; i < count; i++)
            {
                if (((RLMarkerTrace)m_markerTraceArray[i].Value) == RLMarkerTrace.CodeDomainPower ||
                    ((RLMarkerTrace)m_markerTraceArray[i].Value) == RLMarkerTrace.CodeDomainError)
                {
                    if (!m_IQCombined.Value)
                    {
                        step = 0.5;
                    }
                    else
                    {
                        // A whole step is used here, so any existing X is truncated to an integer
                        // (3.5 becomes 3); NaN, meaning an unset marker, is left as is.
                        step = 1.0;
                        if (!double.IsNaN(m_markerXArray[i].Value))
                            m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
                    }
                }
                else
                {
                    step = 1.0;
                    if (!double.IsNaN(m_markerXArray[i].Value))
                        m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
                }
                // The same constant step is set for both the step keys and the knob, so both move
                // X by identical amounts.
                m_markerXArray[i].StepProvider=new ConstantStepProvider(step);
                m_markerXArray[i].RpgProvider = new ConstantStepProvider(step);
            }
        }
    }

}
