/*
 * Keeps a group of per-marker parameter arrays consistent with one another: marker mode and on/off
 * state, reference markers, a BWCC mode that mirrors the mode, the X readout type, a flag telling
 * whether the selected marker is in time units, and the marker Z position. Most classes wrap one
 * entry of the shared IDataDictionary, look up sibling parameters by name in their constructor,
 * and pass a list of superior dependency types to their base. ElementFirstChanged reacts to a
 * change of a single element, while Adjust re-derives the whole array from the parameters it
 * depends on. Marker and trace numbers held in MarkerRef, SelectedMarker and MarkerTraceNum are
 * one-based and become array indices by subtracting one. MarkerModeMapping converts between
 * MarkerMode and MarkerBWCCMode in both directions.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using BriroDor.Types;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency for the MarkerMode array: ties each marker's mode to its on/off state, to the
    /// markers that reference it, to the band parameters' enabled flags and to the BWCC mode
    /// mirror.
    /// </summary>
    public class MarkerModeDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Types passed to the base as this dependency's superiors; MarkerStateDepInfo and
        /// MarkerBWCCModeDepInfo each list MarkerModeDepInfo among their own superiors in turn.
        /// </summary>
        static Type[] m_sups = {typeof(MarkerStateDepInfo), typeof(PresetEventDepInfo),
                                typeof(MarkerBWCCModeDepInfo),
                                };

        /// <summary>
        /// Sibling per-marker arrays, all indexed by zero-based marker index and fetched once by
        /// name in the constructor.
        /// </summary>
        IEnumParameterArray m_mode;
        IBooleanParameterArray m_state;
        IIntParameterArray m_ref;
        /// <summary>
        /// Band width and edge values plus the three point arrays below are enabled or disabled as
        /// one group by UpdateBandEnabled.
        /// </summary>
        ITimeFreqParameterArray m_width, m_left, m_right;
        IDoubleParameterArray m_spanPt, m_leftPt, m_rightPt;
        IEnumParameterArray m_func;
        IEnumParameterArray m_bwccMode;
        
        
        /// <summary>
        /// The wrapped MarkerMode array becomes _externalObj, so the dictionary entry must
        /// implement IEnumParameterArray for these casts to succeed.
        /// </summary>
        public MarkerModeDepInfo(IDataDictionary info) : base((IParameterArray)((IEnumParameterArray)info["MarkerMode"]), info, m_sups)
        {
            m_mode = (IEnumParameterArray)_externalObj;
            m_state = _data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_ref = _data.SafeGet<IIntParameterArray>("MarkerRef");
            m_width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
            m_left = _data.SafeGet<ITimeFreqParameterArray>("BandLeft");
            m_right = _data.SafeGet<ITimeFreqParameterArray>("BandRight");
            m_func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
            m_bwccMode = _data.SafeGet<IEnumParameterArray>("MarkerBWCCMode");
            m_spanPt = _data.SafeGet<IDoubleParameterArray>("BandSpanPoint");
            m_leftPt = _data.SafeGet<IDoubleParameterArray>("BandLeftPoint");
            m_rightPt = _data.SafeGet<IDoubleParameterArray>("BandRightPoint");
            // Called only after every field has been assigned, so any callback it enables finds
            // the sibling arrays already in place.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Acts only when the changed marker is now OFF: any DELTA marker whose MarkerRef points at
        /// it falls back to NORMAL, so no delta marker is left referencing a marker that is off.
        /// For any other mode nothing changes.
        /// </summary>
        private void UpdateRefMarker(int indexThatChanged)
        {
            MarkerMode mkrMode = (MarkerMode)m_mode[indexThatChanged].Value;
            MarkerMode oldMode = (MarkerMode)m_mode[indexThatChanged].PreviousValue;
            
            if (mkrMode == MarkerMode.OFF)
            {
                for (int i = 0; i < m_ref.Size; i++)
                {
                    // MarkerRef is one-based; for example a ref value of 3 gives 2, matching the
                    // marker at index 2.
                    int thisMarkerRef = (int)m_ref[i].Value - 1;
                    if (thisMarkerRef == indexThatChanged && (MarkerMode)m_mode[i].Value == MarkerMode.DELTA)
                        m_mode[i].Value = MarkerMode.NORMAL;
                }
            }
        }

        /// <summary>
        /// In FIXED mode the band width, left and right edges, the three point values and the
        /// marker function are disabled, each with a reason message; any other mode re-enables all
        /// seven without clearing the messages.
        /// </summary>
        private void UpdateBandEnabled(int index)
        {
            MarkerMode mkrMode = (MarkerMode)m_mode[index].Value;

            if (mkrMode == MarkerMode.FIXED)
            {
                m_width[index].Enabled = false;
                m_width[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_left[index].Enabled = false;
                m_left[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_right[index].Enabled = false;
                m_right[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_spanPt[index].Enabled = false;
                m_spanPt[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_leftPt[index].Enabled = false;
                m_leftPt[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_rightPt[index].Enabled = false;
                m_rightPt[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenBandInfoIsTheMarkerMode);
                m_func[index].Enabled = false;
                // The function parameter carries a different message from the six band parameters
                // above it.
                m_func[index].DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.InvalidWhenMarkerFunctionIsNotDelta);
            }
            else
            {
                m_width[index].Enabled = true;
                m_left[index].Enabled = true;
                m_right[index].Enabled = true;
                m_spanPt[index].Enabled = true;
                m_leftPt[index].Enabled = true;
                m_rightPt[index].Enabled = true;
                m_func[index].Enabled = true;
            }
        }

        /// <summary>
        /// Order: base handling first, then references to this marker are cleared, then band
        /// enablement follows the new mode, and last the BWCC mirror is written.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            UpdateRefMarker(indexThatChanged);
            UpdateBandEnabled(indexThatChanged);

            //do a reverse mapping for bwcc mode
            MarkerMode oldMode = (MarkerMode)m_mode[indexThatChanged].PreviousValue;
            MarkerMode mode = (MarkerMode)m_mode[indexThatChanged].Value;
            // The BWCC mirror is written only when Value equals PreviousValue; a change to a
            // different mode leaves m_bwccMode untouched here and is synchronised later by
            // MarkerBWCCModeDepInfo.Adjust.
            if(mode == oldMode)
                m_bwccMode[indexThatChanged].Value = MarkerModeMapping.ToBWCCMode(mode);
        }

        /// <summary>
        /// Re-derives every marker's mode from MarkerState, then from the BWCC mode when that
        /// parameter started the resolution, then clears stale delta references and refreshes band
        /// enablement.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            for (int i = 0; i < m_mode.Size; i++)
            {
                MarkerMode mkrMode = (MarkerMode)m_mode[i].Value;
                // State takes precedence: false forces OFF, true turns an OFF marker into NORMAL
                // and leaves other modes alone; for example state true with mode FIXED stays
                // FIXED.
                if (m_state[i].Value == false)
                {
                    if (mkrMode != MarkerMode.OFF)
                        m_mode[i].Value = MarkerMode.OFF;
                }
                else
                {
                    if (mkrMode == MarkerMode.OFF && mkrMode != MarkerMode.NORMAL)
                        m_mode[i].Value = MarkerMode.NORMAL;
                }
            }

            #region handle MarkerBWCCMode, which does not show on UI
            // Only when MarkerBWCCModeDepInfo instigated the resolution is the mode rebuilt from
            // the BWCC value through ToMode; for example Span with a FIXED mode yields NORMAL, and
            // Fixed with a NORMAL mode yields FIXED.
            if (_dependencyResolver.Instigator is MarkerBWCCModeDepInfo)
            {
                for (int i = 0; i < m_mode.Size; i++)
                {
                    MarkerMode mkrMode = (MarkerMode)m_mode[i].Value;
                    MarkerBWCCMode bwMode = (MarkerBWCCMode)m_bwccMode[i].Value;
                    MarkerMode expectedMode = MarkerModeMapping.ToMode(mkrMode, bwMode);
                    if (expectedMode != mkrMode)
                        m_mode[i].Value = expectedMode;
                }
            }
            #endregion

            // Only the selected marker's dependents are checked, and UpdateRefMarker does
            // something only if that marker is OFF; SelectedMarker is one-based, hence the minus
            // one.
            var selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            UpdateRefMarker((int)selectedMarker.Value - 1); //one indexed
            // Run for every marker after the loops above, so enablement reflects any mode they
            // just wrote.
            for (int i = 0; i < m_mode.Size; i++)
                UpdateBandEnabled(i);
        }
    }

    /// <summary>
    /// Derives each marker's on/off flag from its mode: on for every mode except OFF.
    /// </summary>
    public class MarkerStateDepInfo : SelectMarkerBaseDepInfo
    {
        static Type[] m_sups = new Type[] { typeof(MarkerModeDepInfo) };
        IEnumParameterArray m_mode;

        public MarkerStateDepInfo(IDataDictionary info):base((IBooleanParameterArray)info["MarkerState"], info, m_sups)
        {
            m_mode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
        }

        /// <summary>
        /// Writes _state only where it differs from the value the mode implies, so markers already
        /// in agreement are not written again.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            for (int i = 0; i < m_mode.Size;i++)
            {
                var mkrMode = (MarkerMode)m_mode[i].Value;
                if (mkrMode != MarkerMode.OFF)
                {
                    if (_state[i].Value != true)
                        _state[i].Value = true;
                }
                else
                {
                    if (_state[i].Value != false)
                        _state[i].Value = false;
                }
            }
        }
    }

    /// <summary>
    /// Reacts to a change of one marker's reference number by turning that marker into a delta
    /// marker and selecting it.
    /// </summary>
    public class MarkerRefDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Empty list: this dependency is given no superiors.
        /// </summary>
        static Type[] m_sups = new Type[] { };
        IIntParameterArray m_ref;
        IEnumParameterArray m_mode;
        IDoubleParameterArray m_markerX;
        IIntParameterArray m_trace;
        IIntParameter m_selectMarker;

        public MarkerRefDepInfo(IDataDictionary info): base((IParameterArray)(IIntParameterArray)info["MarkerRef"], info, m_sups)
        {
            m_ref = (IIntParameterArray)_externalObj;
            m_mode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerX = _data.SafeGet<IDoubleParameterArray>("MarkerX");
            m_trace = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            m_selectMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            ConnectDataTouchedEvent();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // One-based reference to zero-based index; a ref of 1 gives index 0. It is read only
            // in the else-if branch.
            int refMarkerNo = (int)m_ref[indexThatChanged].Value - 1;

            // A marker that is not already DELTA becomes DELTA and its X display name gets a delta
            // suffix; for example index 1 becomes "Marker 2 Δ".
            if ((MarkerMode)m_mode[indexThatChanged].Value != MarkerMode.DELTA)
            {
                m_markerX[indexThatChanged].DisplayName = "Marker " + (indexThatChanged + 1).ToString() + " Δ";
                m_mode[indexThatChanged].Value = MarkerMode.DELTA;
            }
            else if ((MarkerMode)m_mode[refMarkerNo].Value == MarkerMode.OFF)
            {
                // Already DELTA but the referenced marker is OFF: the display name is refreshed
                // and DELTA is written again.
                m_markerX[indexThatChanged].DisplayName = "Marker " + (indexThatChanged + 1).ToString() + " Δ";
                m_mode[indexThatChanged].Value = MarkerMode.DELTA;
            }

            // if changing mode to Delta then select this one so you can see the Delta function
            if ((MarkerMode)m_mode[indexThatChanged].Value != MarkerMode.OFF)
                m_selectMarker.Value = indexThatChanged + 1;
        }
    }

    /// <summary>
    /// Chooses each auto marker's X readout as frequency or time from the span of the trace the
    /// marker sits on, and drops a marker out of auto when its readout is set directly.
    /// </summary>
    public class MarkerXReadTypeDepInfo : SelectMarkerBaseDepInfo
    {
        /// <summary>
        /// Trace span, marker trace assignment and the auto flag are listed as superiors, the
        /// inputs Adjust reads.
        /// </summary>
        static Type[] m_sups = new Type[] { typeof(TraceSpanDepInfo), typeof(MarkerTraceDepInfo), typeof(MarkerXReadAutoDepInfo) };
        IBooleanParameterArray m_auto;
        IEnumParameterArray m_read;
        IDoubleParameterArray m_traceSpan;
        IIntParameterArray m_traceNum;

        public MarkerXReadTypeDepInfo(IDataDictionary info) : base((IEnumParameterArray)info["MarkerXReadOut"], info, m_sups)
        {
            m_read = (IEnumParameterArray)_externalObj;
            m_auto = _data.SafeGet<IBooleanParameterArray>("MarkerXAuto");
            m_traceSpan = _data.SafeGet<IDoubleParameterArray>("TraceSpan");
            m_traceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
        }

        /// <summary>
        /// Any direct change of a readout element clears that marker's auto flag, so Adjust stops
        /// overriding it.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // take marker out of auto mode if manually changed
            m_auto[indexThatChanged].Value = false;     // clear bool
        }

        /// <summary>
        /// For each trace, finds the markers placed on it whose auto flag is set and forces their
        /// readout type; markers with auto off are never touched.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // Trace span != 0 
            //      if (span > 0) then FREQUENCY
            //      else IS_TIME
            for (int i = 0; i < m_traceSpan.Size; i++)
            {
                // TraceSpan is indexed by zero-based trace while MarkerTraceNum holds one-based
                // trace numbers, hence the comparison with i + 1.
                double span = m_traceSpan[i].Value;
                for (int j = 0; j < m_traceNum.Size;j++)
                {
                    if (m_traceNum[j].Value == i + 1 && m_auto[j].Value)
                    {
                        var mkrReadOut = m_read[j];
                        MarkerReadOutType markerType = (MarkerReadOutType)mkrReadOut.Value;
                        // A positive span gives Frequency; zero, or any non-positive span, gives
                        // IsTime. For example TraceSpan[0] = 0 and marker 3 on trace 1 with auto
                        // on gives IsTime.
                        if (span > 0)
                        {   // frequency domain trace
                            if (markerType != MarkerReadOutType.Frequency)
                                mkrReadOut.Value = MarkerReadOutType.Frequency;
                        }
                        else  // if Zero span
                        {
                            if (markerType != MarkerReadOutType.IsTime)
                                mkrReadOut.Value = MarkerReadOutType.IsTime;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts every marker whose base _state flag is false back into X readout auto mode; markers
    /// that are on keep their auto setting.
    /// </summary>
    public class MarkerXReadAutoDepInfo : SelectMarkerBaseDepInfo
    {
        static Type[] m_sups = new Type[] { typeof(MarkerStateDepInfo) };
        IBooleanParameterArray m_xAuto;

        public MarkerXReadAutoDepInfo(IDataDictionary info) : base((IBooleanParameterArray)info["MarkerXAuto"], info, m_sups)
        {
            m_xAuto = (IBooleanParameterArray)_externalObj;
        }

        public override void Adjust()
        {
            base.Adjust();

            for (int i = 0; i < m_xAuto.Size; i++)
            {
                if (_state[i].Value == false)
                {
                    var xAuto = m_xAuto[i];
                    if (xAuto.Value != true)
                        xAuto.Value = true;
                }
            }
        }
    }

    /// <summary>
    /// Handle the propagation of change in Selected Maker number triggers update to dependent SelectedMarkerIsTime, MarkerXRead etc.
    /// </summary>
    public class SelectedMarkerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// No superiors and a null final argument; it only wraps SelectedMarker and listens for
        /// touches so its change can reach dependents.
        /// </summary>
        public SelectedMarkerDepInfo(IDataDictionary info) : base(info["SelectedMarker"], info, new Type[] { }, null)
        {
            ConnectDataTouchedEvent();
        }
    }

    /// <summary>
    /// Sets SelectedMarkerIsTime from the internal unit of the selected marker's X value.
    /// </summary>
    public class SelectedMarkerIsTimeDepInfo : DataObjDepInfo
    {
        static Type[] superiors = { typeof(SelectedMarkerDepInfo), typeof(ZeroSpanDepInfo), typeof(MarkerTraceDepInfo), typeof(MarkerXDepInfo) };
        IIntParameter m_selectedMarker;
        IBooleanParameter m_selectedMarkerIsTime;
        ITimeFreqParameterArray m_markerX;

        public SelectedMarkerIsTimeDepInfo(IDataDictionary info): base((IBooleanParameter)info["SelectedMarkerIsTime"], info, superiors, null)
        {
            m_selectedMarkerIsTime = _externalObj as IBooleanParameter;
            m_selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerX = _data.SafeGet<ITimeFreqParameterArray>("MarkerX");
        }

        public override void Adjust()
        {
            base.Adjust();
            // SelectedMarker is one-based, so marker 2 reads MarkerX[1]; Hertz means frequency and
            // any other internal unit is treated as time.
            if (m_markerX[m_selectedMarker.Value - 1].InternalUnit.Equals(TimeFrequencyUnit.Hertz))
                m_selectedMarkerIsTime.Value = false;
            else
                m_selectedMarkerIsTime.Value = true;
        }
    }

    /// <summary>
    /// Dependency for the BWCC mode array, a second view of the marker mode that adds Band and Span
    /// values; it keeps the array in step with MarkerMode and gives a delta marker's reference a
    /// mode other than Off.
    /// </summary>
    public class MarkerBWCCModeDepInfo : ParameterArrayDepInfo
    {
        static Type[] m_sups = new Type[]{typeof(MarkerModeDepInfo)};

        IEnumParameterArray m_mode;
        IEnumParameterArray m_bwccMode;
        IIntParameterArray m_ref;
        IIntParameter m_selectMarker;
        
        public MarkerBWCCModeDepInfo(IDataDictionary info)
            : base((IParameterArray)(IEnumParameterArray)info["MarkerBWCCMode"], info, m_sups)
        {
            m_bwccMode = (IEnumParameterArray)_externalObj;
            m_mode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_ref = _data.SafeGet<IIntParameterArray>("MarkerRef");
            m_selectMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// If this marker is Delta and its reference is Off, the reference becomes Fixed; for
        /// example marker 2 in Delta referencing marker 1 that is Off makes marker 1 Fixed.
        /// </summary>
        void UpdateDeltaMode(int index)
        {
            // MarkerRef is one-based; subtracting one gives the reference's array index.
            int refMarkerNo = m_ref[index].Value - 1;
            //set the ref marker to Fixed if Off
            if ((MarkerBWCCMode)m_bwccMode[index].Value == MarkerBWCCMode.Delta && (MarkerBWCCMode)m_bwccMode[refMarkerNo].Value == MarkerBWCCMode.Off)
                m_bwccMode[refMarkerNo].Value = MarkerBWCCMode.Fixed;
        }

        /// <summary>
        /// Handles a direct change of one marker's BWCC mode: selects the marker, replaces Band or
        /// Span with Normal, gives a delta marker's reference a mode and passes Delta through to
        /// MarkerMode.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            MarkerBWCCMode bwMode = (MarkerBWCCMode)m_bwccMode[indexThatChanged].Value;
            // Any value other than Off selects this marker, using the one-based numbering of
            // SelectedMarker.
            if (bwMode != MarkerBWCCMode.Off)
            {
                m_selectMarker.Value = indexThatChanged + 1;
                // Band and Span are replaced by Normal, and the return skips the reference update
                // and the mapping back to MarkerMode.
                if (bwMode == MarkerBWCCMode.Band || bwMode == MarkerBWCCMode.Span)
                {
                    //no such mode for non zero span
                    m_bwccMode[indexThatChanged].Value = MarkerBWCCMode.Normal;
                    return;
                }

            }
            //update the reference
            UpdateDeltaMode(indexThatChanged);

            // MarkerMode is set to DELTA only when both the new and the previous BWCC value are
            // Delta.
            var oldMode = (MarkerBWCCMode)m_bwccMode[indexThatChanged].PreviousValue;
            //do a reverse mapping for marker mode
            if (bwMode == MarkerBWCCMode.Delta && oldMode == MarkerBWCCMode.Delta)
                m_mode[indexThatChanged].Value = MarkerMode.DELTA;
        }

        /// <summary>
        /// Overwrites every BWCC element with the value mapped from MarkerMode, then checks the
        /// selected marker's reference.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < m_mode.Size; i++)
            {
                MarkerMode mode = (MarkerMode)m_mode[i].Value;
                // ToBWCCMode never returns Band or Span, so neither value survives this loop.
                MarkerBWCCMode expected = MarkerModeMapping.ToBWCCMode(mode);
                var bwccMode = m_bwccMode[i];
                if ((MarkerBWCCMode)bwccMode.Value != expected)
                    bwccMode.Value = expected;
            }

            // Only the selected marker (one-based, hence minus one) gets its reference checked
            // here.
            UpdateDeltaMode((int)m_selectMarker.Value - 1);
        }
    }

    /// <summary>
    /// Static conversions between the two marker mode enums; for DELTA, FIXED, NORMAL and OFF,
    /// ToMode applied to ToBWCCMode's result returns the original mode.
    /// </summary>
    public class MarkerModeMapping
    {
        /// <summary>
        /// Maps each of the four listed MarkerMode values to the BWCC value of the same name.
        /// </summary>
        public static MarkerBWCCMode ToBWCCMode(MarkerMode mode)
        {
            MarkerBWCCMode bwMode = MarkerBWCCMode.Off;

            switch (mode)
            {
                case MarkerMode.DELTA:
                    bwMode = MarkerBWCCMode.Delta;
                    break;
                case MarkerMode.FIXED:
                    bwMode = MarkerBWCCMode.Fixed;
                    break;
                case MarkerMode.NORMAL:
                    bwMode = MarkerBWCCMode.Normal;
                    break;
                case MarkerMode.OFF:
                    bwMode = MarkerBWCCMode.Off;
                    break;
                // Any MarkerMode not listed above maps to Off through the initial value.
                default:
                  break;
            }
            return bwMode;
        }

        /// <summary>
        /// Maps a BWCC value to a MarkerMode, sending Band, Span and Normal to NORMAL; oldMode is
        /// returned unchanged for any BWCC value not listed.
        /// </summary>
        public static MarkerMode ToMode(MarkerMode oldMode, MarkerBWCCMode bwMode)
        {
            MarkerMode newMode = oldMode;
            switch (bwMode)
            {
                case MarkerBWCCMode.Band:
                    newMode = MarkerMode.NORMAL;
                    break;
                case MarkerBWCCMode.Span:
                    newMode = MarkerMode.NORMAL;
                    break;
                case MarkerBWCCMode.Delta:
                    newMode = MarkerMode.DELTA;
                    break;
                case MarkerBWCCMode.Fixed:
                    newMode = MarkerMode.FIXED;
                    break;
                case MarkerBWCCMode.Normal:
                    newMode = MarkerMode.NORMAL;
                    break;
                case MarkerBWCCMode.Off:
                    newMode = MarkerMode.OFF;
                    break;
            }
            return newMode;
        }
    }

    /// <summary>
    /// Wraps the MarkerLines boolean array with no superiors and no overrides, so all behaviour
    /// comes from the base class.
    /// </summary>
    public class MarkerLineDepInfo : SelectMarkerBaseDepInfo
    {
        static Type[] m_sups = new Type[] { };

        public MarkerLineDepInfo(IDataDictionary info): base((IBooleanParameterArray)info["MarkerLines"], info, m_sups)
        {}
    }


    /// <summary>
    /// This calls classes reside with their usage domain and is not really a shared code
    /// </summary>
    #region Dependencies related to MarkerZPosUI start
    public class MarkerZPosUIInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Keeps each marker's displayed Z position within the trace storage depth and in step with
        /// the trace marker when the two are coupled; callers may add superiors of their own.
        /// </summary>
        static Type[] m_sups = { typeof(MarkerZSlotNumberDepInfo), typeof(MarkerModeDepInfo), typeof(TraceMarkerDepInfo), typeof(TraceStorageDepthDepInfo), typeof(SpectrogramViewDepInfo) };

        IIntParameterArray m_markerZPosUI;
        IIntParameterArray m_markerZPos;
        IIntParameterArray m_markerZSlotNumber;
        IEnumParameterArray m_markerMode;
        IBooleanParameterArray m_markerCoupledToTrace;
        IIntParameterArray m_traceMarker;
        IIntParameter m_storageDepth;
        IBooleanParameter m_coupleTraceMarker;
        IIntParameterArray _markerTraceNum;

        /// <summary>
        /// Caller-supplied superiors are merged with the fixed list before reaching the base.
        /// </summary>
        public MarkerZPosUIInfo(IDataDictionary info, params Type[] superiors)
            : base((IParameterArray)(IIntParameterArray)info["MarkerZPosUI"], info, DependencyInfo.GenerateMergedSuperiors(m_sups, superiors))
        {
            m_markerZPosUI = (IIntParameterArray)_externalObj;
            m_markerZPos = info.SafeGet<IIntParameterArray>("MarkerZPos");
            m_markerZSlotNumber = info.SafeGet<IIntParameterArray>("MarkerZSlotNumber");
            m_markerMode = info.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerCoupledToTrace = info.SafeGet<IBooleanParameterArray>("MarkerCoupledOnTrace");
            m_traceMarker = info.SafeGet<IIntParameterArray>("TraceMarkers");
            m_storageDepth = info.SafeGet<IIntParameter>("TraceStorageDepth");
            m_coupleTraceMarker = _data.SafeGet<IBooleanParameter>("CoupleTraceMarker");
            _markerTraceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
        }

        /// <summary>
        /// When coupling is on both globally and for this marker, a new UI position is copied to
        /// the trace marker of the trace this marker sits on.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            if (m_coupleTraceMarker.Value && m_markerCoupledToTrace[indexThatChanged].Value)
            {
                // Update coupled trace marker to same location as UI marker
                int traceForMarker = _markerTraceNum[indexThatChanged].Value - 1;
                // MarkerTraceNum is one-based, so marker trace 2 writes TraceMarkers[1].
                m_traceMarker[traceForMarker].Value = m_markerZPosUI[indexThatChanged].Value;
            }
        }

        /// <summary>
        /// For every marker, caps the UI position at the storage depth, resets it when the marker
        /// is OFF, and otherwise takes it from the trace marker or the slot number.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < m_markerZPosUI.Size; i++)
            {
                // An OFF marker gets the storage depth as its maximum and is reset to its default
                // value.
                if ((MarkerMode)m_markerMode[i].Value == MarkerMode.OFF)
                {
                    m_markerZPosUI[i].MaxValue = m_storageDepth.Value;
                    m_markerZPosUI[i].Value = m_markerZPosUI[i].DefaultValue;
                }
                else
                {
                    int traceForMarker = _markerTraceNum[i].Value - 1;

                    m_markerZPosUI[i].MaxValue = m_storageDepth.Value;

                    // A coupled marker still sitting on the trace marker's previous position
                    // follows it to its new value; this check uses only the per-marker flag, not
                    // CoupleTraceMarker.
                    if (m_markerCoupledToTrace[i].Value &&
                        m_markerZPosUI[i].Value == m_traceMarker[traceForMarker].PreviousValue)
                    {
                        //----------------------------------------------------------------------------
                        // Slot# of each marker moved by change to Storage Depth (which then moved Trace Marker)
                        //      Move Marker UI to new trace marker position (new trace position that was previously moved by storage depth change)
                        //      Leave Marker Z position alone
                        //----------------------------------------------------------------------------
                        m_markerZPosUI[i].Value = m_traceMarker[traceForMarker].Value;
                    }
                    else
                    {
                        // Otherwise the UI position is taken from the marker's slot number.
                        m_markerZPosUI[i].Value = m_markerZSlotNumber[i].Value;
                    }
                    // Clamped to the storage depth; for example a slot number of 15 with a depth
                    // of 10 gives 10.
                    if (m_markerZPosUI[i].Value > m_storageDepth.Value)
                    {
                        m_markerZPosUI[i].Value = m_storageDepth.Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies each marker's UI Z position into MarkerZPos once MarkerZPosUIInfo has settled it.
    /// </summary>
    public class MarkerZPosDepInfo : ParameterArrayDepInfo
    {
        static Type[] m_sups = { typeof(MarkerZPosUIInfo) };
        IIntParameterArray m_markerZPosUI;
        IIntParameterArray m_markerZPos;

        public MarkerZPosDepInfo(IDataDictionary info) : base((IIntParameterArray)info["MarkerZPos"], info, m_sups)
        {
            m_markerZPos = (IIntParameterArray)_externalObj;
            m_markerZPosUI = info.SafeGet<IIntParameterArray>("MarkerZPosUI");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Indexes MarkerZPosUI with the MarkerZPos size, so the UI array must be at least as
            // long.
            for (int i = 0; i < m_markerZPos.Size; i++)
            {
                m_markerZPos[i].Value = m_markerZPosUI[i].Value;
            }
        }
    }

    /// <summary>
    /// Wraps MarkerZSlotNumber with the single-argument base constructor, without superiors or
    /// sibling lookups.
    /// </summary>
    public class MarkerZSlotNumberDepInfo : ParameterArrayDepInfo
    {
        public MarkerZSlotNumberDepInfo(IDataDictionary info)
            : base((IParameterArray)(IIntParameterArray)info["MarkerZSlotNumber"])
        { }
    }
    #endregion Dependencies related to MarkerZPosUI end
}
