/*
 * Keeps the absolute x position of each of twelve markers in step with its mode, state, trace,
 * reference marker, X value and trace size. The position is a trace point index. Adjust works on
 * the marker index the base class puts in m_IndexInAdjust, and the instigator's type name picks
 * which rule writes WAV_MarkerXPositionAbs. Positions come from the absolute X value, scaled over
 * the used capture time onto the selected trace's point count, and the rounding remainder goes to
 * WAV_MarkerXPositionDiff. After writing positions, Adjust sets flags on MarkerXPositionDepInfo so
 * that it can rebuild the displayed positions, which may be relative, from these absolute ones.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using System;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerXPositionAbsDepInfo : MarkerIndexBaseDepInfo
    {
        #region private member

        /// <summary>
        /// Absolute marker position as a trace point index: the same parameter passed to the base
        /// constructor, and the one this class writes.
        /// </summary>
        private ITimeParameterArray m_MarkerXPositionAbs;

        /// <summary>
        /// Displayed position, which in Delta mode is an offset from the reference marker; it is
        /// read only in the XPosition branch of Adjust.
        /// </summary>
        private ITimeParameterArray m_MarkerXPosition;

        private ITimeParameterArray m_MarkerXValue;

        private ITimeParameterArray m_MarkerXValueAbs;

        /// <summary>
        /// Fraction lost when a computed point index is rounded; it is set to 0 whenever a position
        /// is set directly or placed at the trace centre.
        /// </summary>
        private IDoubleParameterArray m_MarkerXPosDiff;

        /// <summary>
        /// Read only to check for a NaN Y value on the reference marker when a marker switches
        /// between non-Off modes.
        /// </summary>
        private IDoubleParameterArray m_MarkerYValue;

        private IEnumParameterArray m_MarkerTrace;

        private IBooleanParameterArray m_MarkerState;

        private IEnumParameterArray m_MarkerMode;

        /// <summary>
        /// One-based index of each marker's reference marker; the code subtracts 1 before indexing.
        /// </summary>
        private IIntParameterArray m_RelativeTo;

        private IBooleanParameterArray m_IsRelativeTo;


        // Depends on Center Frequency
        private IFrequencyParameter m_CenterFrequency;

        /// <summary>
        /// Time span mapped onto the full trace by CommonGetXPosFromXVal.
        /// </summary>
        private ITimeParameter m_UsedCaptureTime;

        /// <summary>
        /// The actual Length of these arrays sets the default centre position and the clipping
        /// range, unlike the length parameters, which are used for X value conversion.
        /// </summary>
        private NativeSingleListParameter m_RfEnvTrace;

        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;
        /// <summary>
        /// Point counts used when converting an X value to a point index; a value below 2 makes
        /// that conversion return 0.
        /// </summary>
        private IIntParameter m_RfEnvTraceLength;
        private IIntParameter m_ITraceLength;

        /// <summary>
        /// Dependency infos passed to the base constructor as the superiors of this one.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(MarkerXPositionDepInfo),
            typeof(MarkerTraceDepInfo),
            typeof(MarkerStateDepInfo),
            typeof(MarkerModeDepInfo),
            typeof(MarkerXValueAbsDepInfo),
            typeof(MarkerRelativeToDepInfo),
            typeof(ResultsUpdatedDepInfo),
            typeof(MarkerCenterFreqDepInfo),
            typeof(MarkerCaptureTimeDepInfo),
            typeof(MarkerRfEnvTraceLengthDepInfo),
            typeof(MarkerITraceLengthDepInfo),
            typeof(MarkerQTraceLengthDepInfo),
        };


        /// <summary>
        /// Peer infos fetched in InitRelatedDepInfo; they stay null until then, and Adjust reads
        /// their HasChanged or sets flags on them.
        /// </summary>
        MarkerXPositionDepInfo m_MarkerXPositionDepInfo;
        MarkerTraceDepInfo m_TraceDepInfo;
        MarkerStateDepInfo m_StateDepInfo;
        MarkerModeDepInfo m_MarkerModeDepInfo;
        private string m_RfEnvTraceDepName, m_ITraceDepName, m_QTraceDepName;

        // State definition
        private bool m_NeedUpdateFromXValue;
        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public MarkerXPositionAbsDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : 
            base(data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs"), data,m_superiors, app, theDR)
        {
            // Same key as the base parameter, kept here as a typed field for indexed access.
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerXPosition = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPosition");
            m_MarkerXValue = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValue");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_MarkerXPosDiff = data.SafeGet<IDoubleParameterArray>("WAV_MarkerXPositionDiff");
            m_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_IsRelativeTo = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
            m_RfEnvTraceLength = (IIntParameter)_data["WAV_RfEnvTraceLength"];
            m_ITraceLength = (IIntParameter)_data["WAV_ITraceLength"];
            m_RfEnvTraceDepName = typeof(RfEnvelopeTraceDepInfo).Name;
            m_ITraceDepName = typeof(ITraceDepInfo).Name;
            m_QTraceDepName = typeof(QTraceDepInfo).Name;
        }
        #endregion

        /// <summary>
        /// Resolves the four peer infos through the resolver; this must run before Adjust, which
        /// uses them without null checks.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            m_MarkerXPositionDepInfo = (MarkerXPositionDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXPositionDepInfo));
            m_TraceDepInfo = (MarkerTraceDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerTraceDepInfo));
            m_StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            m_MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }


        /// <summary>
        /// On the first change of a marker's absolute position, clears its remainder and uses
        /// ClipXPosition to roll back a value outside the trace.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            m_MarkerXPosDiff[indexThatChanged].Value = 0;
            ClipXPosition(indexThatChanged);
        }


        #region Adjust()

        public override void Adjust()
        {
            base.Adjust();
            // Marker index the base class set for this pass; a negative value means no single
            // marker.
            int curIndex = m_IndexInAdjust;
            // A negative index goes on only while m_ScalarAllowed is set, which lets the trace
            // length and capture time branch below update all markers.
            if (curIndex < 0 && !m_ScalarAllowed)
            {
                return;
            }
            // During preset no position is computed; the flag defers a full rebuild from X values
            // to the next Adjust with a valid index.
            if (m_IsPresettingFlag)
            {
                m_NeedUpdateFromXValue = true;
                if (m_MarkerXPositionDepInfo.HasChanged)
                {
                    // Writing orig - 1 and then orig leaves element 0 unchanged but passes two
                    // assignments through its setter, and XPosition info is told to copy all
                    // absolute positions.
                    var orig = m_MarkerXPositionAbs[0].Value;
                    m_MarkerXPositionAbs[0].Value = orig - 1;
                    m_MarkerXPositionAbs[0].Value = orig;
                    m_MarkerXPositionDepInfo.NeedAllSyncWithXPosAbs = true;
                }
                return;
            }
            else if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string dependencyName = _dependencyResolver.Instigator.Name;
            // A change to RF envelope or Q trace length or to capture time moves each enabled
            // marker to the point that matches its unchanged X value; disabled markers keep their
            // positions.
            if(dependencyName == typeof(MarkerRfEnvTraceLengthDepInfo).Name 
                || dependencyName == typeof(MarkerQTraceLengthDepInfo).Name
                || dependencyName == typeof(MarkerCaptureTimeDepInfo).Name )
            {
                for (int i = 0; i < 12; i++)
                {  
                    if (m_MarkerState[i].Value)
                    {
                        m_MarkerXPositionAbs[i].Value = CommonGetXPosFromXVal(i);
                    }
                }
                // Cleared after every pass that gets past the preset and instigator checks, so a
                // later pass with a negative index returns at the top.
                m_ScalarAllowed = false;
                return;
            }
            m_ScalarAllowed = false;
            if (curIndex < 0)
            {
                return;
            }
            // A pending rebuild, from preset or a centre frequency change, places enabled markers
            // from their X values and disabled ones at the default position, then flags XPosition
            // info to copy them all.
            if (m_NeedUpdateFromXValue)
            {
                m_NeedUpdateFromXValue = false;
                for (int i = 0; i < 12; i++)
                {
                    if (m_MarkerState[i].Value)
                    {
                        m_MarkerXPositionAbs[i].Value = CommonGetXPosFromXVal(i);
                    }
                    else
                    {
                        this.SetDefaultXPosAbs(i);
                    }
                    
                }
                m_MarkerXPositionDepInfo.NeedAllSyncWithXPosAbs = true;
            }
            // A displayed position was edited. In Delta mode it is an offset, so the reference's
            // absolute position is added: RelativeTo 1, an offset of 50 and marker 1 at 200 give
            // 250.
            if (dependencyName == typeof(MarkerXPositionDepInfo).Name)
            {
                m_MarkerXPosDiff[curIndex].Value = 0;
                if ((eMarkerMode)m_MarkerMode[curIndex].Value == eMarkerMode.Delta)
                {
                    int relateTo = m_RelativeTo[curIndex].Value-1;
                    m_MarkerXPositionAbs[curIndex].Value = m_MarkerXPosition[curIndex].Value + m_MarkerXPositionAbs[relateTo].Value;
                }
                else
                {
                    m_MarkerXPositionAbs[curIndex].Value = m_MarkerXPosition[curIndex].Value;
                }
            }
            else if (m_MarkerModeDepInfo.HasChanged)
            {
                // A marker turned on from Off gets the default position. If it starts in Delta
                // mode, its reference is placed from the reference's own X value, and XPosition
                // info is told to refresh the reference's displayed value too.
                if ((eMarkerMode)m_MarkerMode[curIndex].PreviousValue == eMarkerMode.Off)
                {
                    this.SetDefaultXPosAbs(curIndex);
                    if ((eMarkerMode)m_MarkerMode[curIndex].Value == eMarkerMode.Delta)
                    {
                        int refMarkerIndex = m_RelativeTo[curIndex].Value - 1;
                        if (!m_MarkerState[refMarkerIndex].Value)
                        {
                            m_MarkerXPositionAbs[refMarkerIndex].Value 
                                = m_MarkerXPositionAbs[curIndex].Value;
                        }
                        m_MarkerXPositionAbs[refMarkerIndex].Value 
                            = CommonGetXPosFromXVal(refMarkerIndex);
                        m_MarkerXPositionDepInfo.RefMarkerActivated = true;
                    }
                }
                else if ((eMarkerMode)m_MarkerMode[curIndex].Value == eMarkerMode.Off)
                {
                    this.SetDefaultXPosAbs(curIndex);
                }
                else
                {
                    // On a switch between two non-Off modes, a NaN Y value on the reference makes
                    // the reference take this marker's absolute position and remainder.
                    int refMarkerIndex = m_RelativeTo[curIndex].Value - 1;
                    double orig = m_MarkerYValue[refMarkerIndex].Value;
                    if (Double.IsNaN(orig))
                    {
                        m_MarkerXPositionAbs[refMarkerIndex].Value = m_MarkerXPositionAbs[curIndex].Value;
                        m_MarkerXPosDiff[refMarkerIndex].Value = m_MarkerXPosDiff[curIndex].Value;
                        m_MarkerXPositionDepInfo.RefMarkerActivated = true;
                    }

                    // Writing orig2 + 1 and then orig2 leaves the position as it was but still
                    // passes two assignments through the setter.
                    double orig2 = m_MarkerXPositionAbs[curIndex].Value;
                    m_MarkerXPositionAbs[curIndex].Value = orig2 + 1;
                    m_MarkerXPositionAbs[curIndex].Value = orig2;
                }    
            }
            else if (m_StateDepInfo.HasChanged)
            {
                // Enabling and disabling a marker both reset it to the default position.
                if (m_MarkerState[curIndex].Value)
                {
                    this.SetDefaultXPosAbs(curIndex);
                }
                else
                {
                    this.SetDefaultXPosAbs(curIndex);
                }
            }
            else if (dependencyName == typeof(MarkerSelectedDepInfo).Name)
            {
                // Selecting a disabled marker resets it to the default position; enabled markers
                // keep theirs.
                if (!m_MarkerState[curIndex].Value)
                {
                    this.SetDefaultXPosAbs(curIndex);
                }
            }
            else if(m_TraceDepInfo.HasChanged)
            {
                // After a trace change, XPosition info copies the absolute position as it is, even
                // for a Delta marker.
                m_MarkerXPositionDepInfo.IsActuallyNORM = true;
            }
            else if (dependencyName == typeof(MarkerRelativeToDepInfo).Name)
            {
                // A newly chosen reference that is disabled gets the default position first, and
                // XPosition info then refreshes the reference's displayed value.
                int refMarkerIndex = m_RelativeTo[curIndex].Value - 1;
                if (!m_MarkerState[refMarkerIndex].Value)
                {
                    this.SetDefaultXPosAbs(refMarkerIndex);
                }
                m_MarkerXPositionDepInfo.RefMarkerActivated = true;
                if (m_StateDepInfo.HasChanged && m_MarkerState[curIndex].Value)
                {
                    this.SetDefaultXPosAbs(curIndex);	
                }
                else if (!m_StateDepInfo.HasChanged && !m_MarkerState[curIndex].Value)
                {
                    this.SetDefaultXPosAbs(curIndex);
                }
                
                
            }
            else if (dependencyName == typeof(MarkerXValueAbsDepInfo).Name || dependencyName == typeof(MarkerXValueDepInfo).Name)
            {
                // An edited X value is converted straight to a point index.
                m_MarkerXPositionAbs[curIndex].Value = CommonGetXPosFromXVal(curIndex);
            }
            else if(dependencyName == typeof(MarkerCenterFreqDepInfo).Name)
            {
                // A centre frequency change only schedules the full rebuild for the next pass.
                m_NeedUpdateFromXValue = true;
            }
            else if(dependencyName == typeof(MarkerCaptureTimeDepInfo).Name)
            {
                m_NeedUpdateFromXValue = true;
            }
        }

        /// <summary>
        /// Places a marker from its absolute X value when it has one. With a NaN X value the marker
        /// goes to the middle of the actual trace array and its remainder is zeroed; length 1001
        /// gives Math.Round(500.5) = 500, because halves round to even.
        /// </summary>
        private void SetDefaultXPosAbs(int index)
        {
            var markTraceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            double XValue = m_MarkerXValueAbs[index].Value;
            if (Double.IsNaN(XValue))
            {
                
                if ((int)markTraceType == (int)MarkerTraceType.RfEnvelope)
                {
                    m_MarkerXPositionAbs[index].Value = Math.Round((double)m_RfEnvTrace.Value.Length / 2);
                }
                else
                {
                    m_MarkerXPositionAbs[index].Value = Math.Round((double)m_ITrace.Value.Length / 2);
                }
                m_MarkerXPosDiff[index].Value = 0;
            }
            else
            {
                m_MarkerXPositionAbs[index].Value = CommonGetXPosFromXVal(index);
            }
        }

        /// <summary>
        /// Maps an absolute X value to a point index as (traceLength - 1) * X / captureTime, so X =
        /// 0 is point 0 and X = capture time is the last point. For example, 1001 points, a capture
        /// time of 0.01 and X = 0.002503 give 250.3, so it returns 250 and stores 0.3 as the
        /// remainder.
        /// </summary>
        private int CommonGetXPosFromXVal(int index)
        {
            // Returns 0, leaving the remainder untouched, when a parameter is missing or either
            // trace length is below two points.
            if (m_UsedCaptureTime == null || m_ITraceLength == null || m_RfEnvTraceLength == null)
            {
                return 0;
            }
            if (m_RfEnvTraceLength.Value < 2
                || m_ITraceLength.Value < 2)
            {
                return 0;
            }

            int traceLength = 0;
            var markTraceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            if ((int)markTraceType == (int)MarkerTraceType.RfEnvelope)
            {
                traceLength = m_RfEnvTraceLength.Value;
            }
            else
            {
                traceLength = m_ITraceLength.Value;
            }

            double  XValue = m_MarkerXValueAbs[index].Value;
            
            double xPosInPointNumberDouble = ((traceLength - 1) * XValue) / m_UsedCaptureTime.Value;
            
            int RoundedXPos = (int)Math.Round(xPosInPointNumberDouble);

            if (Double.IsNaN(RoundedXPos) || Double.IsNaN(xPosInPointNumberDouble))
            {
                return 0;
            }
            else if (RoundedXPos < -1 || xPosInPointNumberDouble < -1)
            {
                return 0;
            }
            // The remainder is at most half a point because Math.Round picks the nearest integer;
            // the assert checks only that it is under one point.
            m_MarkerXPosDiff[index].Value = xPosInPointNumberDouble - RoundedXPos;
            BriroDor.Utils.AssertUtil.DebugAssert("MarkerXPositionAbsDepInfo.CommonGetXPosFromXVal", (System.Math.Abs(xPosInPointNumberDouble - RoundedXPos) < 1));
            return RoundedXPos;
        }

        /// <summary>
        /// Rejects a new absolute position outside 0 to the actual trace length, both ends allowed,
        /// by restoring the previous value; the marker's trace type chooses which trace sets the
        /// length.
        /// </summary>
        private void ClipXPosition(int indexThatChanged)
        {
            var markTraceType = (MarkerTraceType)m_MarkerTrace[indexThatChanged].Value;
            if ((int)markTraceType == (int)MarkerTraceType.RfEnvelope)
            {
                int length = m_RfEnvTrace.Value.Length;
                if (m_MarkerXPositionAbs[indexThatChanged].Value > length || m_MarkerXPositionAbs[indexThatChanged].Value < 0)
                {
                    m_MarkerXPositionAbs[indexThatChanged].Value = m_MarkerXPositionAbs[indexThatChanged].PreviousValue;
                }
            }
            else
            {
                int length = m_ITrace.Value.Length;
                if (m_MarkerXPositionAbs[indexThatChanged].Value > length || m_MarkerXPositionAbs[indexThatChanged].Value < 0)
                {
                    m_MarkerXPositionAbs[indexThatChanged].Value = m_MarkerXPositionAbs[indexThatChanged].PreviousValue;
                }
            }
        }

        #endregion
    }
}
