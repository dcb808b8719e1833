/*
 * Maintains each marker's mode (Off, Normal, Delta) together with the IsRelativeTo flags, which
 * mark a marker as the reference of a delta marker. On a user's first change it raises
 * MarkerModeChanged. For a new delta marker, it switches the reference marker on if that marker
 * was Off and flags it as referenced. When a marker is switched off, it turns that marker's delta
 * dependents to Normal. Adjust reacts to whichever related info set the pass off, checked in a
 * fixed order: selection, trace, state, relative-to, Y value, then band function. Reference
 * numbers in WAV_RelativeTo are 1-based and are turned into indexes by subtracting 1.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;


namespace BriroDor.Measurements.Waveform
{
    public class MarkerModeDepInfo : MarkerIndexBaseDepInfo
    {
        #region Constructor

        /// <summary>
        /// The mode array is the watched parameter. m_MarkerXValue and m_MarkerXValueAbs are kept
        /// so that delta dependents can be rebased in CheckIfReferenced.
        /// </summary>
        public MarkerModeDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IEnumParameterArray>("WAV_MarkerMode"), data, m_superiors, app, theDR)
        {
          
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_IsRelativeTo = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_MarkerXValue = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValue");
        }

        #endregion


        #region ISADependencyInfo Members

        override public void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            // Unlike the function-type info, this reacts to first changes even while presetting.
            SetFirstChange(indexThatChanged);

            // For example, marker 3 set to Delta with RelativeTo 1 switches marker 1 to Normal if
            // it was Off, then sets IsRelativeTo[0] to true. The return skips the reference
            // cleanup below.
            if ((eMarkerMode)this.m_MarkerMode[indexThatChanged].Value == eMarkerMode.Delta)
            {
                int refMarkerIndex = this.m_RelativeTo[indexThatChanged].Value - 1;
                if ((eMarkerMode)this.m_MarkerMode[refMarkerIndex].Value == eMarkerMode.Off)
                {
                    this.m_HasChanged = true;
                    this.m_MarkerMode[refMarkerIndex].Value = eMarkerMode.Normal;
                }
                this.m_IsRelativeTo[refMarkerIndex].Value = true;
                return;
            }
            else
            {
                // A marker switched Off releases its dependents: each delta marker pointing at it
                // becomes Normal.
                if ((eMarkerMode)this.m_MarkerMode[indexThatChanged].Value == eMarkerMode.Off)
                {
                    CheckIfReferenced(indexThatChanged);
                }
            }

            // This checks whether the reference named by the changed marker is still used by any
            // delta marker. For example, if marker 3 leaves Delta with RelativeTo 1 and no other
            // delta marker points at 1, IsRelativeTo[0] is cleared. The loop also covers the
            // changed marker itself, but it is no longer Delta here.
            int refMarkerIndex2 = this.m_RelativeTo[indexThatChanged].Value - 1;
            bool isReference = false;
            for (int i = 0; i < MarkerCount; i++)
            {
                if ((eMarkerMode)this.m_MarkerMode[i].Value == eMarkerMode.Delta && this.m_RelativeTo[i].Value == (refMarkerIndex2 + 1))
                {
                    isReference = true;
                }
            }

            if (!isReference)
            {
                this.m_IsRelativeTo[refMarkerIndex2].Value = false;
            }

        }

        /// <summary>
        /// The state, relative-to and band-function infos are fetched from the resolver here.
        /// Adjust dereferences all three, so this must run first.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            m_StateDepInfo = (MarkerStateDepInfo)(_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo)));
            m_RelativeToDepInfo = (MarkerRelativeToDepInfo)(_dependencyResolver.GetDependencyInfo(typeof(MarkerRelativeToDepInfo)));
            m_BandFunctionTypeDepInfo = (MarkerFunctionTypeDepInfo)(_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionTypeDepInfo)));
        }

        #endregion

        #region Private Member Functions
        override public void Adjust()
        {
            base.Adjust();
            if (m_IsPresettingFlag)
                return;

            int mDefinedIndex = m_IndexInAdjust;

            if (mDefinedIndex < 0)
                return;

            if (_dependencyResolver.Instigator == null)
                return;

            string mInstigatorName = _dependencyResolver.Instigator.Name;

            eMarkerMode previousMarkerMode = (eMarkerMode)m_MarkerMode[mDefinedIndex].PreviousValue;
            eMarkerMode markerMode = (eMarkerMode)m_MarkerMode[mDefinedIndex].Value;

            // A change of selected marker never alters any mode.
            if (mInstigatorName == typeof(MarkerSelectedDepInfo).Name)
            {
                return;

            }
            else if (mInstigatorName == typeof(MarkerTraceDepInfo).Name)
            {
                // After a trace change, a delta marker becomes Normal. Other delta markers that
                // use it as their reference are then checked trace by trace.
                if (markerMode == eMarkerMode.Delta)
                {
                    SetModeNORM(mDefinedIndex);
                }

                if (this.m_IsRelativeTo[mDefinedIndex].Value)
                {
                    bool isReference = false;
                    for (int i = 0; i < MarkerCount; i++)
                    {
                        if (i != mDefinedIndex)
                        {
                            if ((eMarkerMode)this.m_MarkerMode[i].Value == eMarkerMode.Delta && this.m_RelativeTo[i].Value == (mDefinedIndex + 1))
                            {
                                // Delta markers on a different trace from their reference are
                                // turned Normal. Those on the same trace keep Delta and keep the
                                // reference flag set.
                                if (this.m_MarkerTrace[i].Value != this.m_MarkerTrace[mDefinedIndex].Value)
                                {
                                    SetModeNORM(i);
                                }
                                else
                                {
                                    isReference = true;
                                }
                            }
                        }
                    }
                    // The flag is cleared when no delta marker on the same trace still refers to
                    // this one.
                    if (isReference == false)
                    {
                        this.m_IsRelativeTo[mDefinedIndex].Value = false;
                    }

                }

            }
            else if (m_StateDepInfo.HasChanged)
            {
                // Turning the state on makes an Off marker Normal and leaves Delta as it is.
                // Turning it off sets the marker Off and releases its delta dependents.
                if (m_MarkerState[mDefinedIndex].Value == true)
                {
                    if (markerMode == eMarkerMode.Off)
                    {
                        SetModeNORM(mDefinedIndex);
                    }

                }
                else
                {
                    if (markerMode != eMarkerMode.Off)
                    {
                        SetModeOFF(mDefinedIndex);
                        CheckIfReferenced(mDefinedIndex);
                    }

                }
            }
            else
                if (m_RelativeToDepInfo.HasChanged)
            {
                // A new reference makes the marker Delta. A reference that is Off is brought to
                // Normal, for example RelativeTo 4 brings index 3 out of Off. IsRelativeTo is not
                // changed on this path.
                SetModeDELT(mDefinedIndex);

                int refMarkerNo = this.m_RelativeTo[mDefinedIndex].Value - 1;
                if ((eMarkerMode)this.m_MarkerMode[refMarkerNo].Value == eMarkerMode.Off)
                {
                    SetModeNORM(refMarkerNo);
                }

            }
            else
                if (mInstigatorName == typeof(MarkerYValueDepInfo).Name)
            {
                // A marker whose Y value was set directly becomes Normal, even if it was Delta.
                SetModeNORM(mDefinedIndex);
            }
            else
                    if (m_BandFunctionTypeDepInfo.HasChanged)
            {
                eBandFunctionType previousBandFunctionType = (eBandFunctionType)m_BandFunctionType[mDefinedIndex].PreviousValue;

                // A band function turned on for a marker that is Off switches the marker to
                // Normal. Changes between two active function types leave the mode alone.
                if ((previousBandFunctionType == eBandFunctionType.Off) && (markerMode == eMarkerMode.Off))
                {
                    SetModeNORM(mDefinedIndex);
                }

            }
            else
            {
                this.m_MarkerMode[mDefinedIndex].Value = this.m_MarkerMode[mDefinedIndex].Value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Each delta marker that refers to index + 1 is set to Normal, and its absolute X value is
        /// copied into WAV_MarkerXValue as it leaves Delta mode.
        /// </summary>
        private void CheckIfReferenced(int index)
        {
            for (int i = 0; i < MarkerCount; i++)
            {
                if (i != index)
                {
                    if ((eMarkerMode)this.m_MarkerMode[i].Value == eMarkerMode.Delta && this.m_RelativeTo[i].Value == (index + 1))
                    {
                        SetModeNORM(i);
                        m_MarkerXValue[i].Value = m_MarkerXValueAbs[i].Value;
                    }
                }
            }
        }


        /// <summary>
        /// The event is raised only when the mode differs from PreviousValue, and it carries the
        /// mode as it now stands along with the marker's trace.
        /// </summary>
        private void SetFirstChange(int index)
        {
            var traceMode = (eMarkerMode)m_MarkerMode[index].Value;
            MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;
            if (m_MarkerMode[index].Value != m_MarkerMode[index].PreviousValue)
            {
                if (MarkerModeChanged != null)
                {
                    this.MarkerModeChanged(this, new MarkerModeEventArgs(index, traceMode, traceN));
                }
            }
        }

        /// <summary>
        /// All three mode setters work the same way. m_HasChanged is raised only when the mode
        /// actually moves, and MarkerModeChanged fires when the new value differs from
        /// PreviousValue.
        /// </summary>
        private void SetModeNORM(int index)
        {

            if ((eMarkerMode)m_MarkerMode[index].Value != eMarkerMode.Normal)
            {
                m_HasChanged = true;
            }
            m_MarkerMode[index].Value = eMarkerMode.Normal;

            MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_MarkerMode[index].Value != m_MarkerMode[index].PreviousValue)
            {
                if (this.MarkerModeChanged != null)
                {
                    this.MarkerModeChanged(this, new MarkerModeEventArgs(index, eMarkerMode.Normal, traceN));
                }
            }
        }

        /// <summary>
        /// This is the Delta setter, used when the relative-to info changes.
        /// </summary>
        private void SetModeDELT(int index)
        {

            if ((eMarkerMode)m_MarkerMode[index].Value != eMarkerMode.Delta)
            {
                m_HasChanged = true;
            }

            m_MarkerMode[index].Value = eMarkerMode.Delta;

            MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_MarkerMode[index].Value != m_MarkerMode[index].PreviousValue)
            {
                if (this.MarkerModeChanged != null)
                {
                    this.MarkerModeChanged(this, new MarkerModeEventArgs(index, eMarkerMode.Delta, traceN));
                }
            }
        }

        /// <summary>
        /// This is the Off setter, used only on the state-off path in Adjust. Its caller releases
        /// the dependents afterwards.
        /// </summary>
        private void SetModeOFF(int index)
        {

            if ((eMarkerMode)m_MarkerMode[index].Value != eMarkerMode.Off)
            {
                m_HasChanged = true;
            }
            m_MarkerMode[index].Value = eMarkerMode.Off;

            MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_MarkerMode[index].Value != m_MarkerMode[index].PreviousValue)
            {
                if (this.MarkerModeChanged != null)
                {
                    this.MarkerModeChanged(this, new MarkerModeEventArgs(index, eMarkerMode.Off, traceN));
                }
            }
        }



        #endregion

        #region Private Parameters

        /// <summary>
        /// Every marker loop runs over 12 markers, so the arrays are read at indexes 0 to 11, and
        /// reference numbers 1 to 12 map onto them.
        /// </summary>
        private const int MarkerCount = 12;

        private MarkerStateDepInfo m_StateDepInfo;
        private MarkerRelativeToDepInfo m_RelativeToDepInfo;
        private MarkerFunctionTypeDepInfo m_BandFunctionTypeDepInfo;

        IEnumParameterArray m_MarkerMode;
        IBooleanParameterArray m_MarkerState;
        IIntParameter m_MarkerSelected;
        IEnumParameterArray m_MarkerTrace;
        IIntParameterArray m_RelativeTo;
        IBooleanParameterArray m_IsRelativeTo;

        IEnumParameterArray m_BandFunctionType;
        ITimeParameterArray m_MarkerXValueAbs;
        ITimeParameterArray m_MarkerXValue;

        #endregion

        /// <summary>
        /// The sender is this info, and the arguments carry the marker index, the mode and the
        /// marker's trace.
        /// </summary>
        public event EventHandler MarkerModeChanged;

        /// <summary>
        /// There are five superiors. The selection, trace, relative-to and function-type infos each
        /// have a branch in Adjust, and the state info is read through m_StateDepInfo.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MarkerStateDepInfo), typeof(MarkerSelectedDepInfo), typeof(MarkerTraceDepInfo), typeof(MarkerRelativeToDepInfo), typeof(MarkerFunctionTypeDepInfo) };
    }
}
