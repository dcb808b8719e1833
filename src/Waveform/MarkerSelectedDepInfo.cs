/*
 * Defines dependency-resolver nodes for the waveform markers, each bound by key to one parameter
 * in the data dictionary. Each node also reads sibling marker arrays (mode, state, trace,
 * relative-to, band function) that several nodes share. When the resolver calls Adjust after an
 * upstream change, a node checks which dependency info instigated the pass and whether the mode or
 * function-type node reports HasChanged. It then rewrites its own parameter and raises a .NET
 * event carrying the marker index and related settings. InitRelatedDepInfo must run before Adjust
 * on the nodes that define it, because Adjust reads the sibling nodes it looks up there.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Keeps WAV_SelectedMarker, a one-based marker number, following whichever marker the user
    /// last turned on or edited, and reports the new selection with the selected marker's trace
    /// type.
    /// </summary>
    public class MarkerSelectedDepInfo : DataObjDepInfo
    {
        // Adjust method : when mode change, modify the MarkerSelected
        private MarkerModeDepInfo m_ModeDepInfo;

        /// <summary>
        /// Holds a one-based marker number, so zero-based array indexes are written here as index +
        /// 1.
        /// </summary>
        private IIntParameter m_MarkerSelected;

        /// <summary>
        /// Per-marker on/off flags, read by zero-based index to decide whether an edit to that
        /// marker may move the selection.
        /// </summary>
        private IBooleanParameterArray m_MarkerState;

        private IEnumParameterArray m_MarkerMode;

        private IEnumParameterArray m_MarkerTrace;

        /// <summary>
        /// When true, X absolute value edits do not move the selection.
        /// </summary>
        private IBooleanParameter m_MarkerCoupleState;

        /// <summary>
        /// The base receives the same selected-marker parameter that is cached below, together with
        /// the static superiors list; the other parameters are only read or written from Adjust and
        /// the helpers.
        /// </summary>
        public MarkerSelectedDepInfo(IDataDictionary data, DependencyResolver theDR)
            : base((IParameter)data.SafeGet<IIntParameter>("WAV_SelectedMarker"), data, m_superiors)
        {
            m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_MarkerCoupleState = data.SafeGet<IBooleanParameter>("WAV_MarkerCoupleState");
        }

        /// <summary>
        /// Looks up the mode node from the resolver by type; Adjust dereferences m_ModeDepInfo, so
        /// this must run first.
        /// </summary>
        public void InitRelatedDepInfo()
        {
            m_ModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Reports the value already stored in WAV_SelectedMarker; it does not change it.
            SetFirstChange(m_MarkerSelected.Value);
        }

        public override void Adjust()
        {
            // Null whenever the instigator is absent or is not an index-based marker node.
            MarkerIndexBaseDepInfo depInfo = _dependencyResolver.Instigator as MarkerIndexBaseDepInfo;
            // GetIndex yields 0 with no instigator, -1 with an instigator that is not index-based,
            // and otherwise the instigator's changed index.
            int index = GetIndex(depInfo);

            // A negative index means a non-indexed node started this pass, so the selection is
            // left alone.
            if (index < 0)
            {
                return;
            }

            //  When preset, there is an element missing in the dependencyResolver.Superiors. 
            //  So, we should add this method.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Instigator names are compared with class names through typeof(...).Name below.
            string dependencyName = _dependencyResolver.Instigator.Name;

            // On a mode change, the marker whose mode changed becomes selected unless it was
            // switched Off; for example, index 3 set to a non-Off mode gives selected marker 4.
            // Reaching this branch implies depInfo is non-null, so IndexThatChanged equals index.
            if (m_ModeDepInfo.HasChanged)
            {
                if ((eMarkerMode)m_MarkerMode[index].Value == eMarkerMode.Off)
                {
                    return;
                }
                int selectedIndex = depInfo.IndexThatChanged + 1;
                SetMarkerSelected(selectedIndex);
            }
            else
            {
                // Without a mode change, only edits to a marker that is on can move the selection.
                if (!m_MarkerState[index].Value)
                {
                    return;
                }
                // Y value and relative-to edits never move the selection; X absolute edits move it
                // only while coupling is off.
                if (dependencyName == typeof(MarkerXValueAbsDepInfo).Name && m_MarkerCoupleState.Value)
                {
                    return;
                }
                else if (dependencyName != typeof(MarkerYValueDepInfo).Name && dependencyName != typeof(MarkerRelativeToDepInfo).Name)
                {
                    // Zero-based index 0 becomes marker 1.
                    SetMarkerSelected(index + 1);
                }
            }
        }

        /// <summary>
        /// Values above 12 are limited to 12 before the one-based number is turned into a
        /// zero-based trace index. The event fires only if the stored selection differs from its
        /// previous value and a handler is attached.
        /// </summary>
        private void SetFirstChange(int selectedIndex)
        {
            if (selectedIndex < 1)
            {
                selectedIndex = 0;
            }
            else if (selectedIndex > 12)
            {
                selectedIndex = 12;
            }

            MarkerTraceType traceType;
            traceType = (MarkerTraceType)m_MarkerTrace[selectedIndex - 1].Value;
            if (m_MarkerSelected.Value != m_MarkerSelected.PreviousValue &&
                MarkerSelectedChanged != null)
            {
                MarkerSelectedChanged(this,
                    new MarkerSelectedEventArgs(selectedIndex, traceType));
            }
        }

        /// <summary>
        /// The unclamped value is stored first; only the local copy used for the trace lookup and
        /// event is limited. The event again requires the stored value to differ from
        /// PreviousValue.
        /// </summary>
        private void SetMarkerSelected(int selectedIndex)
        {
            m_MarkerSelected.Value = selectedIndex;
            if (selectedIndex < 1)
            {
                selectedIndex = 0;
            }
            else if (selectedIndex > 12)
            {
                selectedIndex = 12;
            }

            MarkerTraceType traceType;
            traceType = (MarkerTraceType)m_MarkerTrace[selectedIndex - 1].Value;
            if (m_MarkerSelected.Value != m_MarkerSelected.PreviousValue &&
                MarkerSelectedChanged != null)
            {
                MarkerSelectedChanged(this,
                    new MarkerSelectedEventArgs(selectedIndex, traceType));
            }
        }

        /// <summary>
        /// If the changed marker is now Off, this selects the lowest-numbered marker whose mode is
        /// not Off. For example, modes Off, Off, Normal give i = 2 and selected marker 3. If all
        /// twelve are Off, the loop stops at i = 12 and marker 1 is selected.
        /// </summary>
        private void MarkerSelectedTurnedOff(MarkerIndexBaseDepInfo depInfo)
        {
            if ((eMarkerMode)m_MarkerMode[depInfo.IndexThatChanged].Value == eMarkerMode.Off)
            {
                int i = 0;
                while ((eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Off)
                {
                    i++;
                    if (i > 11)
                    {
                        i = 12;
                        break;
                    }
                }
                if (i == 12)
                {
                    m_MarkerSelected.Value = 1;
                }
                else
                {
                    m_MarkerSelected.Value = i + 1;
                }
            }
        }

        /// <summary>
        /// The changed index is read from depInfo, which the caller derives from the same
        /// instigator.
        /// </summary>
        private int GetIndex(MarkerIndexBaseDepInfo depInfo)
        {
            DependencyInfo dependencyInfo = _dependencyResolver.Instigator;
            int indexThatChanged = 0;

            if (dependencyInfo != null)
            {
                if (depInfo != null)
                {
                    indexThatChanged = depInfo.IndexThatChanged;
                }
                else
                {
                    indexThatChanged = -1;
                }
            }
            return indexThatChanged;
        }

        /// <summary>
        /// Static field initializers run before any instance constructor, so the base call in the
        /// constructor already sees this array.
        /// </summary>
        private static Type[] m_superiors = {typeof(MarkerModeDepInfo)};

        /// <summary>
        /// Raised with the one-based selected marker and the trace type of that marker.
        /// </summary>
        public event EventHandler MarkerSelectedChanged;
    }

    /// <summary>
    /// Turns WAV_MarkerState on or off for the marker whose mode just changed. For Delta it also
    /// turns on the marker it is relative to.
    /// </summary>
    public class MarkerStateDepInfo : MarkerIndexBaseDepInfo
    {
        // Adjust method : when markermode change to Off or not, modify the MarkerState

        private MarkerModeDepInfo m_MarkerModeDepInfo;

        private IBooleanParameterArray m_MarkerState;

        private IEnumParameterArray m_MarkerMode;

        private IIntParameterArray m_RelativeTo;

        private IIntParameter m_MarkerSelected;

        private static Type[] m_superiors =
        {
            typeof (MarkerModeDepInfo)
        };

        public MarkerStateDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IBooleanParameterArray>("WAV_MarkerState"), data, m_superiors, app, theDR)
        {
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
        }

        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            // Adjust reads HasChanged on this node, so the lookup has to happen before any
            // adjustment.
            m_MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        public override void Adjust()
        {
            base.Adjust();

            // Nothing is written while presetting or when the changed index is negative.
            if (m_IsPresettingFlag) return;

            int index = m_IndexInAdjust;
            if (index < 0)
            {
                return;
            }
            eMarkerMode oldMode = (eMarkerMode)m_MarkerMode[index].PreviousValue;
            eMarkerMode newMode = (eMarkerMode)m_MarkerMode[index].Value;
            // Off clears the marker's state; Delta turns on both the reference marker and this
            // one; any other mode turns this one on. WAV_RelativeTo is one-based, so relative-to 5
            // for index 2 turns on indexes 4 and 2.
            if (m_MarkerModeDepInfo.HasChanged)
            {
                if (newMode == eMarkerMode.Off)
                {
                    SetStateOFF(index);
                }
                else if (newMode == eMarkerMode.Delta)
                {
                    int refer = m_RelativeTo[index].Value - 1;
                    SetStateON(refer);
                    SetStateON(index);
                }
                else
                {
                    SetStateON(index);
                }
            }
        }

        /// <summary>
        /// m_HasChanged is raised only on a false-to-true flip, but the value is written either
        /// way.
        /// </summary>
        private void SetStateON(int index)
        {
            if (!m_MarkerState[index].Value)
            {
                m_HasChanged = true;
            }
            m_MarkerState[index].Value = true;
        }

        /// <summary>
        /// Mirror of SetStateON: m_HasChanged is raised only on a true-to-false flip.
        /// </summary>
        private void SetStateOFF(int index)
        {
            if (m_MarkerState[index].Value)
            {
                m_HasChanged = true;
            }
            m_MarkerState[index].Value = false;
        }
    }

    /// <summary>
    /// When a marker enters Delta mode, its trace choice is copied onto the marker it is relative
    /// to, and MarkerTraceChanged reports each write that changes a value.
    /// </summary>
    public class MarkerTraceDepInfo : MarkerIndexBaseDepInfo
    {
        // Adjust method : when markermode change to Delta, modify the MarkerTrace to IQ or RfEnv

        private IEnumParameterArray m_MarkerTrace;

        private IEnumParameterArray m_MarkerMode;

        private IIntParameterArray m_RelativeTo;

        private static Type[] m_superiors = { typeof(MarkerModeDepInfo) };

        public event EventHandler MarkerTraceChanged;

        public MarkerTraceDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace"), data, m_superiors, app, theDR)
        {
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // A direct edit of a marker's trace is reported with its zero-based index, provided
            // the value differs from its previous one.
            SetFirstChange(indexThatChanged);
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_IsPresettingFlag) return;

            int index = m_IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            //  When preset, there is an element missing in the dependencyResolver.Superiors. 
            //  So, we should add this method.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string dependencyName = _dependencyResolver.Instigator.Name;
            // One-based relative-to value turned into a zero-based index; relative-to 3 gives
            // index 2.
            int reference = m_RelativeTo[index].Value - 1;

            // Only mode changes that put this marker into Delta copy the trace.
            if (dependencyName == typeof(MarkerModeDepInfo).Name )
            {
                if ((eMarkerMode)m_MarkerMode[index].Value == eMarkerMode.Delta)
                {
                    // RfEnvelope and Q are copied as they are; every other trace type on this
                    // marker sets the reference marker to I.
                    MarkerTraceType trace = (MarkerTraceType)m_MarkerTrace[index].Value;
                    if (trace == MarkerTraceType.RfEnvelope)
                    {
                        SetToRfEnv(reference);
                    }
                    else if (trace == MarkerTraceType.Q)
                    {
                        SetToQ(reference);
                    }
                    else
                    {
                        SetToI(reference);
                    }
                }
            }
        }

        /// <summary>
        /// The event carries the zero-based index, unlike the one-based number used by the
        /// selected-marker event.
        /// </summary>
        private void SetFirstChange(int index)
        {
            MarkerTraceType traceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            if (m_MarkerTrace[index].Value != m_MarkerTrace[index].PreviousValue &&
                MarkerTraceChanged != null)
            {
                MarkerTraceChanged(this,
                    new MarkerTraceEventArgs(index, traceType));
            }
        }

        /// <summary>
        /// m_HasChanged follows the value before the write. The event compares the new value with
        /// PreviousValue and needs an attached handler.
        /// </summary>
        private void SetToRfEnv(int index)
        {
            if ((MarkerTraceType)m_MarkerTrace[index].Value != MarkerTraceType.RfEnvelope)
            {
                m_HasChanged = true;
            }
            m_MarkerTrace[index].Value = MarkerTraceType.RfEnvelope;
            if (m_MarkerTrace[index].Value != m_MarkerTrace[index].PreviousValue &&
                MarkerTraceChanged != null)
            {
                MarkerTraceChanged(this,
                    new MarkerTraceEventArgs(index, MarkerTraceType.RfEnvelope));
            }
        }

        private void SetToI(int index)
        {
            if ((MarkerTraceType)m_MarkerTrace[index].Value != MarkerTraceType.I
                || (MarkerTraceType)m_MarkerTrace[index].Value != MarkerTraceType.IQ)
            {
                m_HasChanged = true;
            }
            m_MarkerTrace[index].Value = MarkerTraceType.I;
            if (m_MarkerTrace[index].Value != m_MarkerTrace[index].PreviousValue &&
                MarkerTraceChanged != null)
            {
                MarkerTraceChanged(this,
                    new MarkerTraceEventArgs(index, MarkerTraceType.I));
            }
        }

        /// <summary>
        /// Same pattern as SetToRfEnv, for Q.
        /// </summary>
        private void SetToQ(int index)
        {
            if ((MarkerTraceType)m_MarkerTrace[index].Value != MarkerTraceType.Q)
            {
                m_HasChanged = true;
            }
            m_MarkerTrace[index].Value = MarkerTraceType.Q;
            if (m_MarkerTrace[index].Value != m_MarkerTrace[index].PreviousValue &&
                MarkerTraceChanged != null)
            {
                MarkerTraceChanged(this,
                    new MarkerTraceEventArgs(index, MarkerTraceType.Q));
            }
        }
    }

    /// <summary>
    /// Wraps the Center Frequency parameter with no superiors, so it changes only through direct
    /// edits. MarkerConfigResolvedDepInfo lists it among its superiors.
    /// </summary>
    public class MarkerCenterFreqDepInfo : MarkerScalarBaseDepInfo
    {
        private static Type[] m_superiors =
        {
           
        };

        public MarkerCenterFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency"), data, m_superiors)
        { }
    }

    /// <summary>
    /// Wraps WAV_Used_CaptureTime; MarkerConfigResolvedDepInfo depends on it, and
    /// MarkerFunctionSpanDepInfo reads the same parameter for its default span.
    /// </summary>
    public class MarkerCaptureTimeDepInfo : MarkerScalarBaseDepInfo
    {
        private static Type[] m_superiors =
        {
           
        };

        public MarkerCaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_Used_CaptureTime"), data, m_superiors)
        { }
    }

    /// <summary>
    /// Wraps the RF envelope trace length with no superiors; it appears in
    /// MarkerConfigResolvedDepInfo's superiors.
    /// </summary>
    public class MarkerRfEnvTraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        private static Type[] m_superiors =
        {
           
        };

        public MarkerRfEnvTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("WAV_RfEnvTraceLength"), data, m_superiors)
        { }
    }

    public class MarkerITraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        private static Type[] m_superiors =
        {
           
        };

        public MarkerITraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("WAV_ITraceLength"), data, m_superiors)
        { }
    }

    /// <summary>
    /// Wraps the Q trace length with no superiors; it appears in MarkerConfigResolvedDepInfo's
    /// superiors.
    /// </summary>
    public class MarkerQTraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        private static Type[] m_superiors =
        {
           
        };

        public MarkerQTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("WAV_QTraceLength"), data, m_superiors)
        { }
    }

    public class MarkerConfigResolvedDepInfo : DataObjDepInfo
    {
        // Adjust method : When those depInfo changed, 
        // make the markerconfigResolved call back.
        private IBooleanParameter m_MarkerConfigResolved;

        /// <summary>
        /// Every marker node whose change should end in a configuration-resolved callback is listed
        /// here.
        /// </summary>
        private static Type[] m_superiors = 
        {
            typeof(MarkerSelectedDepInfo),
            typeof(MarkerStateDepInfo),
            typeof(MarkerTraceDepInfo),
            typeof(MarkerCenterFreqDepInfo),
            typeof(MarkerCaptureTimeDepInfo),
            typeof(MarkerRfEnvTraceLengthDepInfo),
            typeof(MarkerQTraceLengthDepInfo),
            typeof(MarkerRelativeToDepInfo),
            typeof(MarkerFunctionTypeDepInfo),
            typeof(MarkerFunctionLeftDepInfo),
            typeof(MarkerFunctionRightDepInfo),
            typeof(MarkerModeDepInfo),
            typeof(MarkerXValueAbsDepInfo),
            typeof(MarkerXValueDepInfo),
            typeof(MarkerXPositionAbsDepInfo),
            typeof(MarkerXPositionDepInfo),
            typeof(MarkerYValueDepInfo),
        };

        public MarkerConfigResolvedDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("WAV_MarkerConfigResolved"), data, m_superiors)
        {
            m_MarkerConfigResolved = data.SafeGet<IBooleanParameter>("WAV_MarkerConfigResolved");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Passes started by results updates, the Q trace or a Y value change end without the
            // callback. A pass with no instigator still raises it.
            if (_dependencyResolver.Instigator != null)
            {
                string dependencyName = _dependencyResolver.Instigator.Name;
                if (dependencyName == typeof(ResultsUpdatedDepInfo).Name ||
                    dependencyName == typeof(QTraceDepInfo).Name ||
                    dependencyName == typeof(MarkerYValueDepInfo).Name)
                {
                    return;
                }
            }
            if (MarkerConfigResolvedEvent != null)
            {
                MarkerConfigResolvedEvent(this, EventArgs.Empty);
            }
        }

        public event EventHandler MarkerConfigResolvedEvent;
    }

    /// <summary>
    /// Marker coupling for the waveform view that lets only X-axis edits reach the base coupling
    /// logic.
    /// </summary>
    public class MarkerCouplingDepInfo_WAV : MarkerCouplingDepInfo
    {
        private IIntParameter m_SelectedMarker;

        public MarkerCouplingDepInfo_WAV(IDoubleParameterArray markerAbsXArray, IBooleanParameterArray markerStateArray, IBooleanParameter isCoupling,
            IIntParameter selectedMarker)
            : base(markerAbsXArray, markerStateArray, isCoupling)
        {
            m_SelectedMarker = selectedMarker;
        }

        /// <summary>
        /// Element changes are forwarded to the base only when one of the four X value or X
        /// position nodes started the pass; any other instigator, or none, is ignored.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            //  When preset, there is an element missing in the dependencyResolver.Superiors. 
            //  So, we should add this method.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            var dependencyName = _dependencyResolver.Instigator.Name;
            if (dependencyName == typeof(MarkerXValueAbsDepInfo).Name
                || dependencyName == typeof(MarkerXValueDepInfo).Name
                || dependencyName == typeof(MarkerXPositionAbsDepInfo).Name
                || dependencyName == typeof(MarkerXPositionDepInfo).Name)
            {
                base.ElementChanged(indexThatChanged);
            }
        }
    }

    /// <summary>
    /// Tracks which marker each Delta marker is relative to, keeps the per-marker "is a reference"
    /// flags current and reports relative-to settings through MarkerRelativeToChanged.
    /// </summary>
    public class MarkerRelativeToDepInfo : MarkerIndexBaseDepInfo
    {
        private MarkerModeDepInfo m_MarkerModeDepInfo;

        private IIntParameterArray m_RelativeTo;

        /// <summary>
        /// Per-marker flags, indexed zero-based, telling whether some Delta marker uses that marker
        /// as its reference.
        /// </summary>
        private IBooleanParameterArray m_IsRelativeTo;

        private IEnumParameterArray m_MarkerMode;

        private IEnumParameterArray m_MarkerTrace;

        private static Type[] m_superiors = { typeof(MarkerModeDepInfo) };

        public MarkerRelativeToDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IIntParameterArray>("WAV_RelativeTo"), data, m_superiors, app, theDR)
        {
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_IsRelativeTo = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
        }

        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            // Adjust reads HasChanged on the mode node, so this lookup must precede it.
            m_MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (m_IsPresettingFlag)
            {
                return;
            }

            // A marker cannot be relative to itself, revert.
            if (indexThatChanged + 1 == m_RelativeTo[indexThatChanged].Value)
            {
                // For example, index 2 given relative-to 3 refers to itself and is restored to its
                // previous value before anything else runs.
                m_RelativeTo[indexThatChanged].Value = m_RelativeTo[indexThatChanged].PreviousValue;
                return;
            }
            base.ElementFirstChanged(indexThatChanged);
            SetFirstChange(indexThatChanged);

            // When relativeto changed, update the IsRelativetoMarker
            int index = indexThatChanged;
            // Set when some Delta marker still refers to the previous reference, so its flag must
            // stay on.
            bool flag = false;
            // Zero-based index of the marker this one pointed at before the edit.
            int previousReference = m_RelativeTo[index].PreviousValue - 1;
            // All twelve markers are scanned; every Delta marker's reference gets its flag set.
            for (int i = 0 ; i < 12 ; i++)
            {
                if ((eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Delta)
                {
                    int reference = m_RelativeTo[i].Value - 1;
                    m_IsRelativeTo[reference].Value = true;
                    if (reference == previousReference)
                    {
                        flag = true;
                    }
                }
            }
            // If index 0 moves from relative-to 2 to 4 and no other Delta marker uses 2, index 3
            // is flagged and index 1 is cleared.
            if (!flag)
            {
                m_IsRelativeTo[previousReference].Value = false;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_IsPresettingFlag) return;

            int index = m_IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            //  When preset, there is an element missing in the dependencyResolver.Superiors. 
            //  So, we should add this method.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string dependencyName = _dependencyResolver.Instigator.Name;

            // A mode change into Delta reports the marker's current relative-to setting, even
            // though the relative-to value itself did not change.
            if (m_MarkerModeDepInfo.HasChanged)
            {
                if ((eMarkerMode)m_MarkerMode[index].Value == eMarkerMode.Delta)
                {
                    SetFirstChange(index);
                }
            }
        }

        /// <summary>
        /// Raised whenever a handler is attached, without comparing to a previous value. The index
        /// is zero-based and relativeTo is one-based.
        /// </summary>
        private void SetFirstChange(int index)
        {
            MarkerTraceType trace = (MarkerTraceType)m_MarkerTrace[index].Value;
            eMarkerMode mode = (eMarkerMode)m_MarkerMode[index].Value;
            int relativeTo = m_RelativeTo[index].Value;
            if (MarkerRelativeToChanged != null)
            {
                MarkerRelativeToChanged(this,
                    new MarkerRelativeToEventArgs(index, relativeTo, mode, trace));
            }
        }

        public event EventHandler MarkerRelativeToChanged;
    }

    /// <summary>
    /// Keeps WAV_MarkerFunctionBandWidth, the band span, consistent with the band function type and
    /// its left and right edges. It reports each span write that changes the value through
    /// MarkerFunctionSpanChanged.
    /// </summary>
    public class MarkerFunctionSpanDepInfo : MarkerIndexBaseDepInfo
    {
        // Adjust method : when band functiontype change to on or off, modify the bandfunctionSpan
        // when band functionleft change, modify the band function span
        // when band functionright change, modify the band functiin span

        private ITimeParameter m_UsedCaptureTime;

        private MarkerFunctionTypeDepInfo m_BandFunctionTypeDepInfo;

        private MarkerFunctionLeftDepInfo m_BandFunctionLeftDepInfo;

        private MarkerFunctionRightDepInfo m_BandFunctionRightDepInfo;

        /// <summary>
        /// The parameter this node is bound to; every span write goes through it.
        /// </summary>
        private ITimeParameterArray m_BandFunctionSpan;

        private ITimeParameterArray m_BandFunctionLeft;

        private ITimeParameterArray m_BandFunctionRight;

        private IEnumParameterArray m_BandFunctionType;

        private IBooleanParameterArray m_MarkerState;

        private IEnumParameterArray m_MarkerTrace;

        private NativeSingleListParameter m_RfEnvTrace;

        private NativeSingleListParameter m_ITrace;

        private NativeSingleListParameter m_QTrace;

        private static Type[] m_superiors = 
        { 
            typeof(MarkerFunctionTypeDepInfo),
            typeof(MarkerFunctionLeftDepInfo),
            typeof(MarkerFunctionRightDepInfo),
            typeof(MarkerXValueAbsDepInfo)
        };

        public MarkerFunctionSpanDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR) :
            base(data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandWidth"), data, m_superiors, app, theDR)
        {
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_BandFunctionSpan = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandWidth");
            m_BandFunctionLeft = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandLeft");
            m_BandFunctionRight = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandRight");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        /// <summary>
        /// A direct span edit is rejected while the marker is off or its band function is Off: the
        /// previous value is restored and m_HasChanged is cleared. Otherwise the edit is reported.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            if (m_IsPresettingFlag) return;

            if (!m_MarkerState[indexThatChanged].Value ||
                (eBandFunctionType)m_BandFunctionType[indexThatChanged].Value == eBandFunctionType.Off)
            {
                m_BandFunctionSpan[indexThatChanged].Value = m_BandFunctionSpan[indexThatChanged].PreviousValue;
                m_HasChanged = false;
            }
            else
            {
                SetFirstChange(indexThatChanged);
            }
        }

        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            // All three are read for HasChanged in Adjust.
            m_BandFunctionTypeDepInfo = (MarkerFunctionTypeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionTypeDepInfo));
            m_BandFunctionLeftDepInfo = (MarkerFunctionLeftDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionLeftDepInfo));
            m_BandFunctionRightDepInfo = (MarkerFunctionRightDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionRightDepInfo));
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_IsPresettingFlag) return;

            //  When preset, there is an element missing in the dependencyResolver.Superiors. 
            //  So, we should add this method.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            int index = m_IndexInAdjust;
            string dependencyName = _dependencyResolver.Instigator.Name;
            if (index < 0)
            {
                return;
            }
            // Previous and current function type decide whether the span is initialised or zeroed.
            eBandFunctionType oldType = (eBandFunctionType)m_BandFunctionType[index].PreviousValue;
            eBandFunctionType newType = (eBandFunctionType)m_BandFunctionType[index].Value;

            // A type change coming from Off seeds the span at 5% of the used capture time, so 2 ms
            // gives 0.1 ms. A change to Off sets the span to 0 and stops. Off to Off applies both
            // writes and ends at 0.
            if (m_BandFunctionTypeDepInfo.HasChanged)
            {
                if (oldType == eBandFunctionType.Off)
                {
                    double defaultValue = m_UsedCaptureTime.Value * 0.05;
                    SetBandFuncSpan(index, defaultValue);
                }

                if (newType == eBandFunctionType.Off)
                {
                    SetBandFuncSpan(index, 0);
                    return;
                }
            }
            else
            {
                // An edge change sets the span to the distance between the edges in either order;
                // left 1.0 ms and right 1.4 ms give 0.4 ms.
                if (m_BandFunctionLeftDepInfo.HasChanged ||
                    m_BandFunctionRightDepInfo.HasChanged)
                {
                    double value = Math.Abs(m_BandFunctionLeft[index].Value - m_BandFunctionRight[index].Value);
                    SetBandFuncSpan(index, value);
                }
                else
                {
                    // For any other instigator, such as an X absolute value change, the span is
                    // written one higher and then back, ending at its original value after two
                    // writes.
                    double originSpan = m_BandFunctionSpan[index].Value;
                    m_BandFunctionSpan[index].Value = originSpan + 1;
                    m_BandFunctionSpan[index].Value = originSpan;
                }
            }
        }

        /// <summary>
        /// Reports the span with the current function type only if it differs from its previous
        /// value.
        /// </summary>
        private void SetFirstChange(int index)
        {
            eBandFunctionType functionType = (eBandFunctionType)m_BandFunctionType[index].Value;
            double span = m_BandFunctionSpan[index].Value;
            if (m_BandFunctionSpan[index].Value != m_BandFunctionSpan[index].PreviousValue &&
                MarkerFunctionSpanChanged != null)
            {
                MarkerFunctionSpanChanged(this,
                    new BandFunctionSpanEventArgs(index, functionType, span));
            }
        }

        /// <summary>
        /// The value is written first. m_HasChanged and the event then compare against
        /// PreviousValue as it stands after the write.
        /// </summary>
        private void SetBandFuncSpan(int index, double span)
        {
            eBandFunctionType functionType = (eBandFunctionType)m_BandFunctionType[index].Value;
            m_BandFunctionSpan[index].Value = span;
            if (m_BandFunctionSpan[index].PreviousValue != span)
            {
                m_HasChanged = true;
            }
            if (m_BandFunctionSpan[index].Value != m_BandFunctionSpan[index].PreviousValue
                && MarkerFunctionSpanChanged != null)
            {
                MarkerFunctionSpanChanged(this,
                    new BandFunctionSpanEventArgs(index, functionType, span));
            }
        }

        /// <summary>
        /// Carries the zero-based marker index, the band function type and the span.
        /// </summary>
        public event EventHandler MarkerFunctionSpanChanged;
    }
}
