/*
 * Keeps each waveform marker's absolute time position (the "WAV_MarkerXValueAbs" array) consistent
 * with whatever changed it during a dependency-resolution pass. Adjust reads the resolver's
 * instigator and the HasChanged state of peer dependency infos, then picks a branch: an edited
 * displayed X value, a marker turned on or off, a mode switch, a reference change, a
 * trace-position move or a band-function edge. Each branch writes the absolute value, and several
 * of them set flags on MarkerXValueDepInfo (NeedAllSyncWithXValAbs, RefMarkerActivated,
 * IsActuallyNORM) that steer how that class later derives displayed X values. InitRelatedDepInfo
 * must run before Adjust, because Adjust dereferences the peer references it fills in.
 */
using BriroDor.InstInterfaces;
using System;
using BriroDor.Application;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerXValueAbsDepInfo : MarkerIndexBaseDepInfo 
    {
        /// <summary>
        /// Raised when a new absolute X value follows an edit of the displayed X value. It carries
        /// the marker index, the current X value, the new absolute value, the mode and the trace.
        /// </summary>
        public event EventHandler MarkerXValueAbsChanged;

        /// <summary>
        /// The base constructor receives the static m_superiors list. Static field initializers run
        /// before the first instance is created, so the list is already populated at that point.
        /// </summary>
        public MarkerXValueAbsDepInfo(IDataDictionary data,IApplication app, DependencyResolver theDR)
            : base((data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs")), data, m_superiors, app, theDR)
        {
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_MarkerXValue = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValue");
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerCoupleState = data.SafeGet<IBooleanParameter>("WAV_MarkerCoupleState");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_BandFunctionSpan = data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("WAV_MarkerFunctionBandWidth");
            m_BandFunctionLeft = data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("WAV_MarkerFunctionBandLeft");
            m_BandFunctionRight = data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("WAV_MarkerFunctionBandRight");
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        #region Members

        /// <summary>
        /// Dependency-info types passed to the base class as this class's superiors. Adjust tests
        /// the resolver's instigator name against several of these types.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(MarkerXValueDepInfo),
            typeof(MarkerXPositionAbsDepInfo),
            typeof(MarkerTraceDepInfo),
            typeof(MarkerModeDepInfo),
            typeof(MarkerRelativeToDepInfo),
            typeof(ResultsUpdatedDepInfo),
            typeof(MarkerSelectedDepInfo),
            typeof(MarkerCenterFreqDepInfo),
            typeof(MarkerFunctionSpanDepInfo)
        };

        /// <summary>
        /// Peer dependency infos resolved in InitRelatedDepInfo. Adjust reads their HasChanged
        /// state and sets flags on the X-value peer.
        /// </summary>
        MarkerXValueDepInfo m_MarkerXValueDepInfo;
        MarkerStateDepInfo m_StateDepInfo;
        MarkerModeDepInfo m_MarkerModeDepInfo;

        ITimeParameterArray m_MarkerXValueAbs;
        ITimeParameterArray m_MarkerXValue;
        ITimeParameterArray m_MarkerXPositionAbs;
        IEnumParameterArray m_MarkerTrace;
        IBooleanParameterArray m_MarkerState;
        IBooleanParameter m_MarkerCoupleState;
        IEnumParameterArray m_MarkerMode;
        IIntParameterArray m_RelativeTo;
        IBooleanParameterArray m_Is_A_RelativeMarker;
        Keysight.SA.Data.ITimeParameterArray m_BandFunctionSpan;
        Keysight.SA.Data.ITimeParameterArray m_BandFunctionLeft;
        Keysight.SA.Data.ITimeParameterArray m_BandFunctionRight;
        IFrequencyParameter m_CenterFrequency;
        ITimeParameter m_CaptureTime;
        ITimeParameter m_UsedCaptureTime;
        NativeSingleListParameter m_RfEnvTrace;
        NativeSingleListParameter m_ITrace;
        NativeSingleListParameter m_QTrace;

        #endregion

        #region Overrides

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
        }

        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();

            // The resolver returns these by type. The casts assume it holds instances of exactly
            // these classes.
            m_MarkerXValueDepInfo = (MarkerXValueDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXValueDepInfo));
            m_StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            m_MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));

        }

        public override void Adjust()
        {
            base.Adjust();
            // m_IndexInAdjust is the marker being adjusted. A negative value means there is no
            // single marker to work on.
            int indexThatChanged = m_IndexInAdjust;

            if (indexThatChanged < 0)
            {
                return;
            }

            // During a preset the absolute value is cleared to NaN. If the X-value peer has not
            // changed in this pass, it is told to re-copy all of its values from the absolute
            // array on its next Adjust.
            if (m_IsPresettingFlag)
            {
                m_MarkerXValueAbs[m_IndexInAdjust].Value = double.NaN;
                if (!m_MarkerXValueDepInfo.HasChanged) 
                {
                    m_MarkerXValueDepInfo.NeedAllSyncWithXValAbs = true;
                }
                return;
            }

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigatorName = _dependencyResolver.Instigator.Name;

            // The user edited the displayed X value, so the absolute value is rebuilt from it.
            if (instigatorName == typeof(MarkerXValueDepInfo).Name)
            {
                // fix for low value rounded to 0
                if ((Math.Abs(m_MarkerXValue[indexThatChanged].Value) < 1e-9) && (m_MarkerXValue[indexThatChanged].Value != 0))
                    m_MarkerXValue[indexThatChanged].Value = 0;

                // RelativeTo holds a 1-based marker number, hence the minus one. Example: marker
                // index 2 relative to marker 1 reads reference index 0; an X value of 2e-6 s plus
                // a reference absolute of 5e-6 s gives 7e-6 s. Values below 1e-9 in magnitude,
                // such as 3e-12, have already been zeroed above.
                if ((eMarkerMode)m_MarkerMode[indexThatChanged].Value == eMarkerMode.Delta)
                {
                    int relativeTo = m_RelativeTo[indexThatChanged].Value - 1;
                    // We use absolute values to do all of the math. This value is already updated, 
                    // in the meantime, we need to wait the relative marker to be updated.
                    m_MarkerXValueAbs[indexThatChanged].Value = m_MarkerXValue[indexThatChanged].Value + m_MarkerXValueAbs[relativeTo].Value;

                }
                else
                {
                    m_MarkerXValueAbs[indexThatChanged].Value = m_MarkerXValue[indexThatChanged].Value;
                }

                // Notifies listeners first, then updates every delta marker that uses this marker
                // as its reference.
                SetMarkerXValAbsAfterXValChange(indexThatChanged, m_MarkerXValueAbs[indexThatChanged].Value);

                CheckRelativeMarkerUpdate(indexThatChanged);
            }
            else if (m_StateDepInfo.HasChanged && instigatorName != typeof(MarkerModeDepInfo).Name
                && instigatorName != typeof(MarkerRelativeToDepInfo).Name)
            {
                // From Off to On
                if (m_MarkerState[indexThatChanged].Value)
                {
                    // A marker turning on is placed at its default position, which is the middle
                    // of the capture time.
                    SetDefaultXValueAbs(indexThatChanged);
                }
                else
                {
                    // From On to Off
                    m_MarkerXValueAbs[indexThatChanged].Value = double.NaN;
                }
            }

            else if (m_MarkerModeDepInfo.HasChanged)
            {
                // From Off to Marker or Delta
                if ((eMarkerMode)m_MarkerMode[indexThatChanged].PreviousValue == eMarkerMode.Off)
                {
                    // Turning on from Off starts at the default position. If the new mode is
                    // Delta, the reference marker is also given the default position when it is
                    // off, when it is on a different trace, or when it has no absolute value
                    // (NaN).
                    SetDefaultXValueAbs(indexThatChanged);
                    // From Off to Delta
                    if ((eMarkerMode)m_MarkerMode[indexThatChanged].Value == eMarkerMode.Delta)
                    {
                        int relativeMarker = m_RelativeTo[indexThatChanged].Value - 1;
                        MarkerTraceType selfTrace = (MarkerTraceType)m_MarkerTrace[indexThatChanged].Value;
                        MarkerTraceType relativeTrace = (MarkerTraceType)m_MarkerTrace[relativeMarker].Value;
                        if ((eMarkerMode)m_MarkerMode[relativeMarker].Value == eMarkerMode.Off)
                        {
                            // 1. When there is only 1 marker on, the XVal of relative = its own XVal
                            SetDefaultXValueAbs(relativeMarker);
                        }
                        else
                        {
                            double valOfRelativeMkr = m_MarkerXValueAbs[relativeMarker].Value;
                            // 2. If different trace, XVal of relative = its own XVal
                            if (selfTrace != relativeTrace 
                                || Double.IsNaN(valOfRelativeMkr))
                            {
                                SetDefaultXValueAbs(relativeMarker);
                            }
                        }
                        // Tells the X-value peer to refresh the reference marker's displayed value
                        // on its next Adjust as well.
                        m_MarkerXValueDepInfo.RefMarkerActivated = true;
                    }
                }
                else
                {
                    if ((eMarkerMode)m_MarkerMode[indexThatChanged].Value == eMarkerMode.Off)
                    {
                        // From Marker or Delta to Off
                        m_MarkerXValueAbs[indexThatChanged].Value = double.NaN;
                    }
                    else
                    {
                        //from Normal to Delta or vice versa

                        if ((eMarkerMode)m_MarkerMode[indexThatChanged].Value == eMarkerMode.Delta)
                        {
                            int relativeMarker = m_RelativeTo[indexThatChanged].Value - 1;
                            double valOfRelativeMkr = m_MarkerXValueAbs[relativeMarker].Value;
                            if (Double.IsNaN(valOfRelativeMkr))
                            {
                                // A reference with no position takes this marker's position, so
                                // the delta starts at zero.
                                m_MarkerXValueAbs[relativeMarker].Value = m_MarkerXValueAbs[indexThatChanged].Value;
                                m_MarkerXValueDepInfo.RefMarkerActivated = true;
                            }
                            // The intermediate write of val+1 followed by val leaves the stored
                            // value unchanged, but the value still passes through a different
                            // number, so the relative time gets recomputed.
                            double val = m_MarkerXValueAbs[indexThatChanged].Value;
                            // jitra 11731, 11515, ensure the relative time will be updated
                            m_MarkerXValueAbs[indexThatChanged].Value = val + 1;
                            m_MarkerXValueAbs[indexThatChanged].Value = val;
                        }
                        else
                        {
                            // Set so the X-value peer copies the absolute value straight into the
                            // displayed value, with no difference taken, on its next Adjust.
                            m_MarkerXValueDepInfo.IsActuallyNORM = true;
                            // jitra 11731, 11515, ensure the relative time will be updated
                            double val = m_MarkerXValueAbs[indexThatChanged].Value;
                            m_MarkerXValueAbs[indexThatChanged].Value = val+1;
                            m_MarkerXValueAbs[indexThatChanged].Value = val;                            
                        }
                    }
                }

            }
            else if (instigatorName == typeof(MarkerSelectedDepInfo).Name)
            {
                //jitra 11692 - when marker gets selected, we need to apply defaults so this
                //upates the aMarkerXValueAbs
                if (!m_MarkerState[indexThatChanged].Value)
                {
                    // Only a marker that is currently off is moved to the default position when it
                    // is selected.
                    SetDefaultXValueAbs(indexThatChanged);
                }
            }
            else if (instigatorName == typeof(MarkerTraceDepInfo).Name)
            {
                // After a trace change, the displayed X value is taken directly from the absolute
                // value on the next X-value Adjust.
                m_MarkerXValueDepInfo.IsActuallyNORM = true;
            }
            else if (instigatorName == typeof(MarkerRelativeToDepInfo).Name)
            {
                // A reference marker that is off is given the default position before it is used
                // as a reference.
                int relativeMarker = m_RelativeTo[indexThatChanged].Value - 1;
                if (!m_MarkerState[relativeMarker].Value)
                {
                    SetDefaultXValueAbs(relativeMarker);
                }

                m_MarkerXValueDepInfo.RefMarkerActivated = true;

                // The marker is reset to the default either when its state changed in this pass
                // and is now on, or when its state did not change and it is off.
                if ((m_StateDepInfo.HasChanged && m_MarkerState[indexThatChanged].Value)
                    || (!m_StateDepInfo.HasChanged && !m_MarkerState[indexThatChanged].Value))
                {
                     SetDefaultXValueAbs(indexThatChanged);
                }               
            }
            else if (instigatorName == typeof(MarkerXPositionAbsDepInfo).Name
                || instigatorName == typeof(MarkerXPositionDepInfo).Name)
            {
                // If the envelope trace is missing or has fewer than 2 points, the absolute value
                // becomes 0.
                double val = 0;

                // RF Envelope only available in modes FFT and CPSD 
                if (m_RfEnvTrace.Value != null && m_RfEnvTrace.Value.Length > 1)
                {
                    // A trace index maps linearly onto the used capture time. Example: 1001
                    // points, position 500 and a 10 ms capture give 500 × 10 ms / 1000 = 5 ms.
                    int length = m_RfEnvTrace.Value.Length;
                    int position = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[indexThatChanged].Value);
                    // -1 is because we start counting from 0
                    val = position * m_UsedCaptureTime.Value / (length-1);
                }
                m_MarkerXValueAbs[indexThatChanged].Value = val;
            }
            else if (instigatorName == typeof(MarkerFunctionLeftDepInfo).Name)
            {
                double xVal = m_MarkerXValue[indexThatChanged].Value;
                // The marker sits at the centre of its band, which is the left edge plus half the
                // span. Example: left 1 ms with span 2 ms gives 2 ms.
                double spanVal = m_BandFunctionLeft[indexThatChanged].Value 
                    + m_BandFunctionSpan[indexThatChanged].Value / 2;
                m_MarkerXValueAbs[indexThatChanged].Value = spanVal;
            }
            else if (instigatorName == typeof(MarkerFunctionRightDepInfo).Name)
            {
                double xVal = m_MarkerXValue[indexThatChanged].Value;
                // The centre is the right edge minus half the span. Example: right 3 ms with span
                // 2 ms gives 2 ms.
                double spanVal = m_BandFunctionRight[indexThatChanged].Value 
                    - m_BandFunctionSpan[indexThatChanged].Value / 2;
                m_MarkerXValueAbs[indexThatChanged].Value = spanVal;
            }
        }

        /// <summary>
        /// The default absolute position is half the capture time, for example 10 ms for a 20 ms
        /// capture.
        /// </summary>
        private void SetDefaultXValueAbs(Int32 index)
        {
            MarkerTraceType trace = (MarkerTraceType)m_MarkerTrace[index].Value;
            m_MarkerXValueAbs[index].Value = m_CaptureTime.Value/2;
        }

        private void DoMarkerCoupling()
        {
            // Computes how far the adjusted marker moved from its previous absolute value. If it
            // did not move, nothing is shifted.
            double deltaXVal = m_MarkerXValueAbs[m_IndexInAdjust].Value - m_MarkerXValueAbs[m_IndexInAdjust].PreviousValue;
            if (deltaXVal == 0)
            {
                return;
            }
            // Loops over marker indices 0 to 11, adding the same offset to every marker except the
            // adjusted one, provided the adjusted marker is on.
            for (int i = 0; i < 12; ++i)
            {
                if (m_MarkerState[m_IndexInAdjust].Value && (m_IndexInAdjust != i))
                {
                    m_MarkerXValueAbs[i].Value = m_MarkerXValueAbs[i].Value + deltaXVal;
                }
            }
        }

        /// <summary>
        /// Recomputes the displayed X value of each delta marker whose 1-based RelativeTo points at
        /// this index, as its absolute value minus this marker's absolute value. Example: if the
        /// reference moves to 6 ms, a dependent marker at 9 ms shows 3 ms.
        /// </summary>
        private void CheckRelativeMarkerUpdate(int index)
        {
            if (m_Is_A_RelativeMarker[index].Value)
            {
                // SCPI: if the selected marker is a "relative to" marker for another OTHER marker 
                // in delta state, we need to redo the whole date range of this marker

                for (int i = 0; i < 12; ++i)
                {
                    if (i != index)
                    {
                        if ((eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Delta && m_RelativeTo[i].Value == index + 1)
                        {
                            double othersValX = m_MarkerXValueAbs[i].Value - m_MarkerXValueAbs[index].Value;
                            m_MarkerXValue[i].Value = othersValX;
                            SetMarkerXValAfterXValChange(i, othersValX);
                        }
                    }
                }
            }
        }
        #region Private helpers

        /// <summary>
        /// Raises the event whenever there is a subscriber, with no change check, passing the
        /// marker's current X value alongside the new absolute value.
        /// </summary>
        private void SetMarkerXValAbsAfterXValChange(Int32 index, double valAbs)
        {
            MarkerTraceType traceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            eMarkerMode markerMode = (eMarkerMode)m_MarkerMode[index].Value;
            double preValX = m_MarkerXValue[index].Value;

            if (MarkerXValueAbsChanged != null)
            {
                MarkerXValueAbsChanged(this, new MarkerXValueEventArgs(index, preValX, valAbs, markerMode, traceType, false));
            }
        }

        /// <summary>
        /// Raises the event only if the X value now differs from its previous value. The event
        /// carries the new X value and the current absolute value.
        /// </summary>
        private void SetMarkerXValAfterXValChange(Int32 index, double xVal)
        {
            MarkerTraceType traceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            eMarkerMode markerMode = (eMarkerMode)m_MarkerMode[index].Value;
            double preValXAbs = m_MarkerXValueAbs[index].Value;

            // If the XValue changed get the new actual XValue from the hardware. 
            // Else the XValue was determined to be out of range.  Fall 
            // through and send the event to the controller.
            if ((m_MarkerXValue[index].Value != m_MarkerXValue[index].PreviousValue) && (MarkerXValueAbsChanged != null))
            {
                MarkerXValueAbsChanged(this, new MarkerXValueEventArgs(index, xVal, preValXAbs, markerMode, traceType, false));
            }

        }
        #endregion
        #endregion
    }
}
