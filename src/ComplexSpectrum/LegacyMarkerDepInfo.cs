using System;
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{


    /// <summary>
    /// This class used to track which marker is selected.
    /// <remarks> This object will be created in the class <see cref="MarkerCoreMeas"/>.</remarks> 
    /// </summary>
    public class MarkerSelectedDepInfo : MarkerScalarBaseDepInfo
    {
        #region Public Events
        /// <summary>
        /// This event will be fire when the number of selected marker is changed.
        /// </summary>
        public event EventHandler MarkerSelectedChanged;
        #endregion

        #region Private Members
        /// <summary>
        /// Lists the mode dep info as superior, so mode changes are resolved before the selection.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(MarkerModeDepInfo) };
        private MarkerModeDepInfo _ModeDepInfo;

        private IIntParameter _MarkerSelected;
        private IBooleanParameterArray _MarkerState;
        private IEnumParameterArray _MarkerMode;
        private IEnumParameterArray _MarkerTrace;
        private IBooleanParameter _MarkerCoupleState;
        #endregion

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerSelectedDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        /// <param name="theDR">A <see cref="Common.DR.DependencyResolver"/> object is contained in this class only.</param>
        public MarkerSelectedDepInfo(IDataDictionary data, global::Common.DR.DependencyResolver theDR)
            : base(data.SafeGet<IIntParameter>("SPEC_SelectedMarker"), data, _superiors)
        {
            this._MarkerSelected = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            this._MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            this._MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            this._MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            this._MarkerCoupleState = data.SafeGet<IBooleanParameter>("SPEC_MarkerCoupleState");
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Acquire the <see cref="MarkerModeDepInfo"/> object from the parent <see cref="Common.DR.DependencyResolver"/> object.
        /// </summary>
        public void InitRelatedDepInfo()
        {
            // Must be called before Adjust, which reads the mode dep info without a null check.
            this._ModeDepInfo = (MarkerModeDepInfo)this._dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        /// <summary>
        /// The function that runs when the selected marker is first changed.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            this.SetFirstChange(this._MarkerSelected.Value);
        }

        /// <summary>
        /// The function that runs when a related marker setting is changed.
        /// </summary>
        public override void Adjust()
        {
            // The instigator is cast to the indexed base type. When it is a different kind,
            // GetIndex returns -1 and nothing is done.
            MarkerIndexBaseDepInfo markerIndexBase = this._dependencyResolver.Instigator as MarkerIndexBaseDepInfo;
            int index = this.GetIndex(markerIndexBase);
            if (index < 0)
            {
                return;
            }


            // When there is no instigator, GetIndex has already returned 0, so this check is what
            // stops the method in that case.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string depName = this._dependencyResolver.Instigator.Name;

            // After a mode change the changed marker becomes selected, unless the new mode is Off.
            // The stored selection is 1-based, which is why 1 is added.
            if (this._ModeDepInfo.HasChanged == true)
            {
                if ((eMarkerMode)this._MarkerMode[index].Value == eMarkerMode.Off)
                {
                    return;
                }
                else
                {
                    int selectedIndex = markerIndexBase.IndexThatChanged + 1;
                    SetMarkerSelected(selectedIndex);
                    return;
                }

            }
            //when state changes

            if (this._MarkerState[index].Value == false)
            {
                return;
            }

            //added for IQ54587
            if (depName == typeof(MarkerXValueAbsDepInfo).Name && this._MarkerCoupleState.Value == true)
            {
                return;
            }

            //added for IQ57460
            if (depName != typeof(MarkerYValueDepInfo).Name &&
                depName != typeof(MarkerRelativeToDepInfo).Name)
                this.SetMarkerSelected(index + 1);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// The index is clamped to the range 1..12 only to look up the trace, so values such as 0
        /// or 13 still give a valid array index. The event, however, reports the clamped index.
        /// </summary>
        private void SetFirstChange(int selectedIndex)
        {
            if (selectedIndex < 1)
            {
                selectedIndex = 1;
            }
            else if (selectedIndex > 12)
            {
                selectedIndex = 12;
            }
            MarkerTraceType traceType = (MarkerTraceType)this._MarkerTrace[selectedIndex - 1].Value;
            // The event is raised only when the stored selection actually differs from its
            // previous value.
            if ((this._MarkerSelected.Value != this._MarkerSelected.PreviousValue) && (this.MarkerSelectedChanged != null))
            {
                this.MarkerSelectedChanged.Invoke(this, new MarkerSelectedEventArgs(selectedIndex, traceType));
            }
        }

        /// <summary>
        /// This function is set the value of <see cref="_MarkerSelected"/> object.
        /// </summary>
        /// <param name="selectedIndex">The index of selected marker.</param>
        private void SetMarkerSelected(int selectedIndex)
        {
            // The stored value is written before clamping, so a value outside 1..12 is kept as it
            // is and only the lookup and the event use the clamped index.
            this._MarkerSelected.Value = selectedIndex;
            if (selectedIndex < 1)
            {
                selectedIndex = 1;
            }
            else if (selectedIndex > 12)
            {
                selectedIndex = 12;
            }
            MarkerTraceType traceType = (MarkerTraceType)this._MarkerTrace[selectedIndex - 1].Value;
            if ((this._MarkerSelected.Value != this._MarkerSelected.PreviousValue) && (this.MarkerSelectedChanged != null))
            {
                this.MarkerSelectedChanged.Invoke(this, new MarkerSelectedEventArgs(selectedIndex, traceType));
            }
        }

        /// <summary>
        /// When the changed marker's mode is Off, the selection moves to the first marker that is
        /// not off. If all 12 are off, it falls back to marker 1.
        /// </summary>
        private void MarkerSelectedTurnedOff(MarkerIndexBaseDepInfo depInfo)
        {
            if ((eMarkerMode)this._MarkerMode[depInfo.IndexThatChanged].Value == eMarkerMode.Off)
            {
                int index = 0;

                while ((eMarkerMode)this._MarkerMode[index].Value == eMarkerMode.Off)
                {
                    index++;
                    if (index > 11)
                    {
                        index = 12;
                        break;
                    }
                }
                if (index == 12)
                {
                    this._MarkerSelected.Value = 1;
                    return;
                }
                this._MarkerSelected.Value = index + 1;
            }
        }

        /// <summary>
        /// Returns 0 when there is no instigator, -1 when the instigator is not an indexed dep
        /// info, and otherwise the changed index.
        /// </summary>
        private int GetIndex(MarkerIndexBaseDepInfo depInfo)
        {
            global::Common.DR.DependencyInfo instigator = this._dependencyResolver.Instigator;
            int index = 0;
            if (instigator != null)
            {
                if (depInfo != null)
                {
                    index = depInfo.IndexThatChanged;
                }
                else
                {
                    index = -1;
                }
            }

            return index;
        }
        #endregion

    }

    /// <summary>
    /// This class used to calculate marker's state.
    /// <remarks> This object will be created in the class <see cref="MarkerCoreMeas"/>.</remarks> 
    /// </summary>
    public class MarkerStateDepInfo : MarkerIndexBaseDepInfo
    {

        #region Private Members
        private static Type[] _superiors = new Type[] { typeof(MarkerModeDepInfo) };
        private MarkerModeDepInfo _MarkerModeDepInfo;
        private IBooleanParameterArray _MarkerState;
        private IEnumParameterArray _MarkerMode;
        private IIntParameterArray _RelativeTo;
        private IIntParameter _MarkerSelected;

        /// <summary>
        /// Holds the last known on/off state of each of the 12 markers. ElementFirstChanged
        /// compares against it so that a write which leaves the state unchanged does not count as a
        /// change.
        /// </summary>
        private Hashtable _StateList;
        #endregion

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerStateDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        /// <param name="app"> An object which is the root interface to the complex spectrum application.
        /// This object used to report whether application is presetting or not.</param>
        /// <param name="theDR">A <see cref="Common.DR.DependencyResolver"/> object which is contained in this class only.</param> 
        public MarkerStateDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : base(data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState"), data, _superiors, app, theDR)
        {
            this._MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            this._MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            this._MarkerSelected = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            this._RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");

            this._StateList = new Hashtable();

            for (int i = 0; i < 12; i++)
            {
                this._StateList.Add(i, false);
            }
        }
        #endregion

        #region Public Members
        /// <summary>
        /// The overridden function in <see cref="Common.DR.DependencyInfo"/> class.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The element's current value is compared with the remembered state. When they match,
            // the change is suppressed; otherwise the remembered state is updated.
            bool preValue = this._MarkerState[indexThatChanged].Value;
            bool currentValue = (bool)this._StateList[indexThatChanged];
            base.ElementFirstChanged(indexThatChanged);
            if (preValue == currentValue)
            {
                this._HasChanged = false;
            }
            else
            {
                this._StateList[indexThatChanged] = preValue;
            }
        }

        /// <summary>
        /// Acquire the <see cref="MarkerModeDepInfo"/> object from the parent <see cref="Common.DR.DependencyResolver"/> object.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            this._MarkerModeDepInfo = (MarkerModeDepInfo)this._dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        /// <summary>
        /// The overridden function in <see cref="Common.DR.DependencyInfo"/> class.
        /// </summary>
        /// <param name="sender">Not used in this function.</param>
        /// <param name="e">Not used in this function.</param>
        protected override void app_Presetted(object sender, EventArgs e)
        {
            base.app_Presetted(this, EventArgs.Empty);

            // After a preset all remembered states return to off, to match the preset marker
            // states.
            for (int i = 0; i < 12; i++)
            {
                this._StateList[i] = false;
            }
        }

        /// <summary>
        /// The function that runs when the value of <see cref="MarkerModeDepInfo"/> object is changed.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Mode-driven state updates are skipped while a preset is running.
            if (this._IsPresettingFlag == true)
            {
                return;
            }

            int index = this._IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            eMarkerMode preMode = (eMarkerMode)this._MarkerMode[index].PreviousValue;
            eMarkerMode currentMode = (eMarkerMode)this._MarkerMode[index].Value;
            //when mode changes

            if (this._MarkerModeDepInfo.HasChanged == true)
            {
                if (currentMode == eMarkerMode.Off)
                {
                    this.SetStateOFF(index);
                }
                else if (currentMode == eMarkerMode.Delta)
                {
                    int relativeIndex = this._RelativeTo[index].Value - 1;
                    this.SetStateON(relativeIndex);
                    this.SetStateON(index);
                }
                else
                {
                    this.SetStateON(index);
                }
            }

        }
        #endregion


        #region Private Members

        private void SetStateON(int index)
        {
            // HasChanged is set only when the state really flips. The value is written in every
            // case so that the remembered state and the parameter stay in step.
            if (this._MarkerState[index].Value == false)
            {
                this._HasChanged = true;
            }

            this._StateList[index] = true;
            this._MarkerState[index].Value = true;
        }

        private void SetStateOFF(int index)
        {
            if (this._MarkerState[index].Value == true)
            {
                this._HasChanged = true;
            }

            this._StateList[index] = false;
            this._MarkerState[index].Value = false;
        }

        #endregion

    }

    /// <summary>
    /// This class used to calculate marker's trace type.
    /// <remarks> This object will be created in the class <see cref="MarkerCoreMeas"/>.</remarks> 
    /// </summary>
    public class MarkerTraceDepInfo : MarkerIndexBaseDepInfo
    {
        #region Public Events
        /// <summary>
        /// This event will be fire when the trace type of any marker is changed.
        /// </summary>
        public event EventHandler MarkerTraceChanged;
        #endregion

        #region Private Members
        private static Type[] _superiors = new Type[] { typeof(MarkerModeDepInfo) };
        private IEnumParameterArray _MarkerTrace;
        private IEnumParameterArray _MarkerMode;
        private IIntParameterArray _RelativeTo;
        #endregion

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerTraceDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        /// <param name="app"> An object which is the root interface to the complex spectrum application.
        /// This object used to report whether application is presetting or not.</param>
        /// <param name="theDR">A <see cref="Common.DR.DependencyResolver"/> object which is contained in this class only.</param> 
        public MarkerTraceDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : base(data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace"), data, _superiors, app, theDR)
        {
            this._MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            this._MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            this._RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
        }
        #endregion

        #region Public Members
        /// <summary>
        /// The overridden function in <see cref="Common.DR.DependencyInfo"/> class.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            this.SetFirstChange(indexThatChanged);
        }

        /// <summary>
        /// This function runs when any element in <see cref="MarkerTraceDepInfo"/> object is changed.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (this._IsPresettingFlag == true)
            {
                return;
            }

            int index = this._IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            //prevent from crashing.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string name = this._dependencyResolver.Instigator.Name;
            int relativeToIndex = this._RelativeTo[index].Value - 1;

            // A switch to Delta copies this marker's trace type onto its reference marker, so both
            // read the same trace. IQ maps to I, and unknown types fall back to Spectrum.
            if ((name == typeof(MarkerModeDepInfo).Name) && ((eMarkerMode)this._MarkerMode[index].Value == eMarkerMode.Delta))
            {
                switch ((MarkerTraceType)this._MarkerTrace[index].Value)
                {
                    case MarkerTraceType.SpectrumAvg:
                        this.SetToASP(relativeToIndex);
                        break;
                    case MarkerTraceType.I:
                    case MarkerTraceType.IQ:
                        this.SetToI(relativeToIndex);
                        break;
                    case MarkerTraceType.Q:
                        this.SetToQ(relativeToIndex);
                        break;
                    default:
                    case MarkerTraceType.Spectrum:
                        this.SetToSPEC(relativeToIndex);
                        break;
                }
            }
        }
        #endregion

        #region Private Members
   
        private void SetFirstChange(int index)
        {
            MarkerTraceType traceType = (MarkerTraceType)this._MarkerTrace[index].Value;

            // The event is raised only when the value really changed, which filters out writes
            // that repeat the same value.
            if ((this._MarkerTrace[index].Value != this._MarkerTrace[index].PreviousValue) && (this.MarkerTraceChanged != null))
            {
                this.MarkerTraceChanged.Invoke(this, new MarkerTraceEventArgs(index, traceType));
            }
        }

        private void SetToSPEC(int index)
        {
            if ((MarkerTraceType)this._MarkerTrace[index].Value != MarkerTraceType.Spectrum)
            {
                this._HasChanged = true;
            }
            this._MarkerTrace[index].Value = MarkerTraceType.Spectrum;

            if ((this._MarkerTrace[index].Value != this._MarkerTrace[index].PreviousValue) && (this.MarkerTraceChanged != null))
            {
                this.MarkerTraceChanged.Invoke(this, new MarkerTraceEventArgs(index, MarkerTraceType.Spectrum));
            }
        }

        private void SetToASP(int index)
        {
            if ((MarkerTraceType)this._MarkerTrace[index].Value != MarkerTraceType.SpectrumAvg)
            {
                this._HasChanged = true;
            }
            this._MarkerTrace[index].Value = MarkerTraceType.SpectrumAvg;

            if ((this._MarkerTrace[index].Value != this._MarkerTrace[index].PreviousValue) && (this.MarkerTraceChanged != null))
            {
                this.MarkerTraceChanged.Invoke(this, new MarkerTraceEventArgs(index, MarkerTraceType.SpectrumAvg));
            }
        }

        private void SetToI(int index)
        {
            if ((MarkerTraceType)this._MarkerTrace[index].Value != MarkerTraceType.I ||
                (MarkerTraceType)this._MarkerTrace[index].Value != MarkerTraceType.IQ)
            {
                this._HasChanged = true;
            }
            this._MarkerTrace[index].Value = MarkerTraceType.I;

            if ((this._MarkerTrace[index].Value != this._MarkerTrace[index].PreviousValue) && (this.MarkerTraceChanged != null))
            {
                this.MarkerTraceChanged.Invoke(this, new MarkerTraceEventArgs(index, MarkerTraceType.I));
            }
        }

        private void SetToQ(int index)
        {
            if ((MarkerTraceType)this._MarkerTrace[index].Value != MarkerTraceType.Q)
            {
                this._HasChanged = true;
            }
            this._MarkerTrace[index].Value = MarkerTraceType.Q;

            if ((this._MarkerTrace[index].Value != this._MarkerTrace[index].PreviousValue) && (this.MarkerTraceChanged != null))
            {
                this.MarkerTraceChanged.Invoke(this, new MarkerTraceEventArgs(index, MarkerTraceType.Q));
            }
        }

        #endregion

    }

    /// <summary>
    /// This class used to calculate center frequency which used in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerCenterFreqDepInfo : MarkerScalarBaseDepInfo
    {
        #region Private Members
        private static Type[] _superiors = new Type[] { };
        #endregion 

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerCenterFreqDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerCenterFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, MarkerCenterFreqDepInfo._superiors)
        {
        }
        #endregion 
    }

    /// <summary>
    /// This class used to track the spectrum trace length which used in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerSpectrumTraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        #region Private Members
        private static Type[] _superiors = new Type[] { };
        #endregion 

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerSpectrumTraceLengthDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerSpectrumTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SPEC_SpectrumTraceLength"), data, _superiors)
        {

        }
        #endregion 

        #region Public Methods

        /// <summary>
        /// This function is executed when _ParameterObject changes relative to this object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
        }
        #endregion
    }

    /// <summary>
    /// This class used to track the averaged spectrum trace length which used in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerAvgSpectrumTraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        #region Private Members
        private static Type[] _superiors = new Type[] { };
        #endregion 

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerAvgSpectrumTraceLengthDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerAvgSpectrumTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SPEC_AvgSpectrumTraceLength"), data, _superiors)
        {
        }
        #endregion 

        #region Public Methods

        /// <summary>
        /// This function is executed when _ParameterObject changes relative to this object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
        }
        #endregion
    }

    /// <summary>
    /// This class used to track the I trace length which used in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerITraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        #region Private Members
        private static Type[] _superiors = new Type[] { };
        #endregion 

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerITraceLengthDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerITraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SPEC_ITraceLength"), data, _superiors)
        {
        }
        #endregion 

        #region Public Methods

        /// <summary>
        /// This function is executed when _ParameterObject changes relative to this object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
        }
        #endregion
    }


    /// <summary>
    /// This class used to track the Q trace length which used in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerQTraceLengthDepInfo : MarkerScalarBaseDepInfo
    {
        #region Private Members
        private static Type[] _superiors = new Type[] { };
        #endregion 

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerQTraceLengthDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerQTraceLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SPEC_QTraceLength"), data, _superiors)
        {
        }
        #endregion 

        #region Public Methods

        /// <summary>
        /// This function is executed when _ParameterObject changes relative to this object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
        }
        #endregion
    }


    /// <summary>
    /// This class reports that the marker configuration has been resolved in <see cref="MarkerCoreMeas"/> class.
    /// </summary>
    public class MarkerConfigResolvedDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Public Events
        /// <summary>
        /// This event will be fire when the marker configuration has been resolved.
        /// </summary>
        public event EventHandler MarkerConfigResolvedEvent;
        #endregion

        #region Private Members
        /// <summary>
        /// This resolves after all marker settings, so its event fires once the whole marker
        /// configuration has settled.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(MarkerSelectedDepInfo),
                                                            typeof(MarkerStateDepInfo),
                                                            typeof(MarkerTraceDepInfo),
                                                            typeof(MarkerCenterFreqDepInfo),
                                                            typeof(MarkerSpectrumTraceLengthDepInfo),
                                                            typeof(MarkerAvgSpectrumTraceLengthDepInfo),
                                                            typeof(MarkerRelativeToDepInfo),
                                                            typeof(MarkerFunctionTypeDepInfo),
                                                            typeof(MarkerFunctionLeftDepInfo),
                                                            typeof(MarkerFunctionRightDepInfo),
                                                            typeof(MarkerModeDepInfo),
                                                            typeof(MarkerXValueAbsDepInfo),
                                                            typeof(MarkerXValueDepInfo),
                                                            typeof(MarkerXPositionAbsDepInfo),
                                                            typeof(MarkerXPositionDepInfo),
                                                            typeof(MarkerYValueDepInfo)};

        private IBooleanParameter _MarkerConfigResolved;
        #endregion

        #region Construct Functions
        /// <summary>
        /// Initialize a new instance of <see cref="MarkerConfigResolvedDepInfo"/> class.
        /// </summary>
        /// <param name="data">An object which contains some data used in this class.</param>
        public MarkerConfigResolvedDepInfo(IDataDictionary data)
            : base((IParameter)(data.SafeGet<IBooleanParameter>("SPEC_MarkerConfigResolved")), data, _superiors)
        {
            this._MarkerConfigResolved = data.SafeGet<IBooleanParameter>("SPEC_MarkerConfigResolved");
        }
        #endregion 

        #region Public Methods
        public override void FirstChange()
        {
            base.FirstChange();
            FireMarkerConfigResolvedEvent();
        }

        public override void Adjust()
        {
            base.Adjust();
            FireMarkerConfigResolvedEvent();
        }
        #endregion

        #region Private Methods
        private void FireMarkerConfigResolvedEvent()
        {
            if (_dependencyResolver.Instigator != null)
            {
                var instigatorName = _dependencyResolver.Instigator.Name;
                // Changes that come from results updates, Q trace updates or marker Y values do
                // not count as a configuration change, so the event is not raised for them.
                if (instigatorName == typeof(ResultsUpdatedDepInfo).Name ||
                    instigatorName == typeof(QTraceDepInfo).Name ||
                    instigatorName == typeof(MarkerYValueDepInfo).Name)
                {

                    return;
                }
            }

            if (MarkerConfigResolvedEvent != null)
            {
                MarkerConfigResolvedEvent.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion
    }

    public class MarkerCouplingDepInfo_SPEC : MarkerDepInfos.MarkerCouplingDepInfo
    {
        #region Private Members

        private IIntParameter m_SelectedMarker;
        private IEnumParameterArray m_MarkerTrace;

        #endregion

        #region Construct Functions
        public MarkerCouplingDepInfo_SPEC(IDoubleParameterArray markerAbsXArray,
                                  IBooleanParameterArray markerStateArray,
                                   IBooleanParameter isCoupling,
                                   IDataDictionary data)
            : base(markerAbsXArray, markerStateArray, isCoupling)
        {
            m_SelectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// This function runs when any element in <see cref="MarkerCouplingDepInfo"/> object is changed.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            // With no instigator there is no way to tell what caused the change, so coupling is
            // not started.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string name = this._dependencyResolver.Instigator.Name;
            // Only a change in a marker's X value or X position starts coupling. Changes from
            // other sources, such as mode or trace, leave the other markers where they are.
            if (name == typeof(MarkerXValueAbsDepInfo).Name ||
                name == typeof(MarkerXValueDepInfo).Name ||
                name == typeof(MarkerXPositionAbsDepInfo).Name ||
                name == typeof(MarkerXPositionDepInfo).Name)
            {
                base.ElementChanged(indexThatChanged);
            }
        }
        #endregion

        #region Private methods
        protected override void m_DependencyResolver_DoneResolvingEvent(object sender, EventArgs e)
        {
            if (this.m_isAdjusting == false)
            {
                // Only a coupled move that is already in progress steps on to the next marker;
                // other resolve passes are ignored.
                return;
            }

            // Each resolve pass moves at most one more marker. Writing its X value below starts
            // another resolve, and that resolve calls this handler again, so the markers are
            // stepped through one by one until the last index.
            if (this.m_currentIndex < this.m_markerAbsXArray.Size - 1)
            {
                this.m_currentIndex++;

                IEnumParameter changedTrace = m_MarkerTrace[m_changedIndex];
                IEnumParameter currentTrace = m_MarkerTrace[m_currentIndex];


                MarkerTraceType changedTraceType = (MarkerTraceType)changedTrace.Value;
                MarkerTraceType currentTraceType = (MarkerTraceType)currentTrace.Value;

                bool markerDomainSame = CheckIfMarkerDomainSame(changedTraceType, currentTraceType);

                // The marker that was moved, markers with no X value (NaN) and markers whose trace
                // is in a different domain are skipped. The call recurses at once to move on to
                // the next index, because no parameter write will start another resolve.
                if ((m_currentIndex == m_changedIndex) || double.IsNaN(this.m_markerAbsXArray[m_currentIndex].Value) || (!markerDomainSame))
                {
                    m_DependencyResolver_DoneResolvingEvent(this, EventArgs.Empty);
                    return;
                }

                // Adds the moved marker's offset to this marker. The write triggers the next
                // resolve pass, which returns to this handler.
                this.m_markerAbsXArray[m_currentIndex].Value += m_delta;
            }
            else
            {
                // Reaching the last index ends the coupled move, so later resolve passes do
                // nothing here.
                this.m_isAdjusting = false;
            }
        }

        private bool CheckIfMarkerDomainSame(MarkerTraceType markerTraceType, MarkerTraceType coupleMarkerTraceType)
        {
            bool isSame = false;

            if (MarkerCommon.IsTraceSpecOrSpecAvg(markerTraceType))
            {
                if (MarkerCommon.IsTraceSpecOrSpecAvg(coupleMarkerTraceType))
                {
                    isSame = true;
                }
            }
            else
            {
                if (!MarkerCommon.IsTraceSpecOrSpecAvg(coupleMarkerTraceType))
                {
                    isSame = true;
                }
            }

            return isSame;
        }
        #endregion
    }

    public class MarkerRelativeToDepInfo : MarkerIndexBaseDepInfo
    {
        public event EventHandler MarkerRelativeToChanged;

        #region Private Members
        private static Type[] _superiors = new Type[] { typeof(MarkerModeDepInfo) };
        private MarkerModeDepInfo _MarkerModeDepInfo;
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _IsRelativeTo;
        private IEnumParameterArray _MarkerMode;
        private IEnumParameterArray _MarkerTrace;
        #endregion


        #region Construct Functions
        public MarkerRelativeToDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : base(data.SafeGet<IIntParameterArray>("SPEC_RelativeTo"),
                    data,
                    _superiors,
                    app,
                    theDR)
        {
            this._RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            this._IsRelativeTo = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
            this._MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            this._MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Acquire the <see cref="MarkerModeDepInfo"/> object from the parent <see cref="Common.DR.DependencyResolver"/> object.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            this._MarkerModeDepInfo = (MarkerModeDepInfo)this._dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (this._IsPresettingFlag == true)
            {
                return;
            }

            // A marker cannot be relative to itself. The stored value is 1-based, so index 2
            // refers to itself with the value 3. The earlier value is put back and no notification
            // is raised.
            if (indexThatChanged + 1 == this._RelativeTo[indexThatChanged].Value)
            {
                this._RelativeTo[indexThatChanged].Value = this._RelativeTo[indexThatChanged].PreviousValue;
                return;
            }

            base.ElementFirstChanged(indexThatChanged);
            this.SetFirstChange(indexThatChanged);

            int index = indexThatChanged;
            bool isReset = false;
            //clean previous relative to marker
            int preRelativeToIndex = this._RelativeTo[index].PreviousValue - 1;
            //find relative to new marker
            for (int i = 0; i < 12; i++)
            {

                // Every Delta marker marks its reference as in use again. This also restores a
                // flag that the clearing step below might otherwise remove.
                if ((eMarkerMode)this._MarkerMode[i].Value == eMarkerMode.Delta)
                {
                    int currentRelativeToIndex = this._RelativeTo[i].Value - 1;
                    this._IsRelativeTo[currentRelativeToIndex].Value = true;

                    // If another Delta marker still uses the old reference, that reference keeps
                    // its in-use flag.
                    if (currentRelativeToIndex == preRelativeToIndex)
                    {
                        isReset = true;
                    }
                }
            }
            //if has not been found
            if (!isReset)
            {
                // The old reference is cleared only when no Delta marker points to it any more.
                this._IsRelativeTo[preRelativeToIndex].Value = false;
            }

        }

        /// <summary>
        /// The function that runs when the value of <see cref="MarkerModeDepInfo"/> object is changed.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (this._IsPresettingFlag == true)
            {
                return;
            }

            int index = this._IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            //prevent from crashing.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string name = this._dependencyResolver.Instigator.Name;

            //when mode changes
            if (this._MarkerModeDepInfo.HasChanged == true &&
                (eMarkerMode)this._MarkerMode[index].Value == eMarkerMode.Delta)
            {
                SetFirstChange(index);
            }
        }
        #endregion

        #region Private Methods
        private void SetFirstChange(int index)
        {
            MarkerTraceType traceType = (MarkerTraceType)this._MarkerTrace[index].Value;
            eMarkerMode markerMode = (eMarkerMode)this._MarkerMode[index].Value;
            // This value stays 1-based when it is passed on to the event arguments.
            int relativeToIndex = this._RelativeTo[index].Value;

            if (MarkerRelativeToChanged != null)
            {
                this.MarkerRelativeToChanged.Invoke(this, new MarkerRelativeToEventArgs
                    (index, relativeToIndex, markerMode, traceType));
            }
        }
        #endregion
    }
}
