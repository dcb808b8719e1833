/*
 * Keeps each spectrum marker's mode (Off, Normal or Delta) consistent with its state, trace, delta
 * reference and band function inside the dependency resolver. The constructor looks up the
 * per-marker parameter arrays by key. InitRelatedDepInfo then fetches the sibling dependency infos
 * whose HasChanged flags Adjust reads, so it must run before Adjust reaches those branches.
 * ElementFirstChanged handles a direct edit of one marker's mode, while Adjust handles changes
 * made to other parameters. Most mode writes go through SetModeNORM, SetModeDELT or SetModeOFF,
 * which set _HasChanged on a real change and raise MarkerModeChanged.
 */
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using System.Windows.Forms;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class MarkerModeDepInfo : MarkerIndexBaseDepInfo
    {
        private MarkerStateDepInfo _StateDepInfo;
        private MarkerRelativeToDepInfo _RelativeToDepInfo;
        private MarkerFunctionTypeDepInfo _BandFunctionTypeDepInfo;
        /// <summary>
        /// Raised with the marker index, its new mode and its trace whenever a mode differs from
        /// its previous value and a handler is attached.
        /// </summary>
        public event EventHandler MarkerModeChanged;

        private IEnumParameterArray _MarkerMode;
        private IBooleanParameterArray _MarkerState;
        private IIntParameter _MarkerSelected;
        private IEnumParameterArray _MarkerTrace;
        /// <summary>
        /// Holds 1-based marker numbers: a value of 3 refers to array index 2, hence the -1 and +1
        /// conversions throughout.
        /// </summary>
        private IIntParameterArray _RelativeTo;
        /// <summary>
        /// Set on a marker while at least one Delta marker uses it as its reference.
        /// </summary>
        private IBooleanParameterArray _IsRelativeTo;
        private IEnumParameterArray _BandFunctionType;
        private IBooleanParameterArray _ContinuousPeakArray;
        private ITimeFreqParameterArray _MarkerXValueAbs;
        private ITimeFreqParameterArray _MarkerXValue;

        /// <summary>
        /// Passed to the base constructor as the dependency infos this one is adjusted from;
        /// MarkerYValueDepInfo is not listed but is still matched by name in Adjust.
        /// </summary>
        private static Type[] _superiors = new Type[]
		{
			typeof(MarkerStateDepInfo),
            typeof(MarkerSelectedDepInfo),
            typeof(MarkerTraceDepInfo),
            typeof(MarkerRelativeToDepInfo),
            typeof(MarkerFunctionTypeDepInfo)
        };

        public MarkerModeDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode"), data,  _superiors, app, theDR)
		{
            // This is the same array handed to the base constructor as the parameter this info
            // owns.
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            _MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            _MarkerSelected = data.SafeGet <IIntParameter>("SPEC_SelectedMarker");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _IsRelativeTo = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
            _BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
            _ContinuousPeakArray = data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
            _MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _MarkerXValue = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue");
        }
		
        /// <summary>
        /// Raises the change event, then repairs the references around the edited marker.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            SetFirstChange(indexThatChanged);

            if (_MarkerMode[indexThatChanged].Value == eMarkerMode.Delta)
            {
                // For example, RelativeTo 1 gives index 0, so marker 1 becomes the reference.
                int index = _RelativeTo[indexThatChanged].Value - 1;

                // A Delta marker needs a visible reference, so an Off reference is switched on as
                // Normal and the change is flagged.
                if (_MarkerMode[index].Value == eMarkerMode.Off)
                {
                    _HasChanged = true;
                    _MarkerMode[index].Value = eMarkerMode.Normal;
                }
                _IsRelativeTo[index].Value = true;
            }
            else
            {
                if (_MarkerMode[indexThatChanged].Value == eMarkerMode.Off)
                {
                    // Delta markers that refer to this one are released to Normal before this
                    // marker itself is turned off.
                    CheckIfReferenced(indexThatChanged);

                    SetModeOFF(indexThatChanged);
                }

                // The marker's stored RelativeTo is still read after it leaves Delta, so the
                // marker it referred to can lose its flag: marker 3 going Normal with RelativeTo 1
                // clears the flag on index 0 when no other Delta marker refers to marker 1.
                int index = _RelativeTo[indexThatChanged].Value - 1;
                bool otherMarkerisRelativeToThisOne = false;
                // Scans indexes 0 through 11, so every array must hold at least twelve elements.
                for (int i = 0; i < 12; i++)
                {
                    if (_MarkerMode[i].Value == eMarkerMode.Delta && _RelativeTo[i].Value == index + 1)
                    {
                        otherMarkerisRelativeToThisOne = true;
                    }
                }
                if (!otherMarkerisRelativeToThisOne)
                {
                    _IsRelativeTo[index].Value = false;
                }
            }
        }

        /// <summary>
        /// Must run before Adjust, which dereferences these three fields in its HasChanged
        /// branches.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            _StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            _RelativeToDepInfo = (MarkerRelativeToDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerRelativeToDepInfo));
            _BandFunctionTypeDepInfo = (MarkerFunctionTypeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionTypeDepInfo));
        }

        /// <summary>
        /// Reacts to a change made to another parameter, choosing one branch by the instigator's
        /// type name or the sibling infos' HasChanged flags. Because the branches form a chain, a
        /// state change takes priority over a relative-to change, which takes priority over a Y
        /// value or function type change.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // No mode repair is done while a preset is running.
            if (_IsPresettingFlag)
            {
                return;
            }

            // A negative index means no single marker is being adjusted.
            int index = _IndexInAdjust;
            if (index < 0)
            {
                return;
            }
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigator = _dependencyResolver.Instigator.Name;
            eMarkerMode oldValue = _MarkerMode[index].PreviousValue;
            eMarkerMode newValue = _MarkerMode[index].Value;

            // Selecting a marker never alters its mode.
            if (instigator == typeof(MarkerSelectedDepInfo).Name)
            {
                return;
            }

            else if (instigator == typeof(MarkerTraceDepInfo).Name)
            {
                // Moving a Delta marker to another trace turns it into a Normal marker.
                if (newValue == eMarkerMode.Delta)
                {
                    SetModeNORM(index);
                }

                if (_IsRelativeTo[index].Value)
                {
                    bool otherDELTAMarkerIsRelativetoThisOne = false;
                    for (int i = 0; i < 12; i++)
                    {
                        if (i == index)
                        {
                            continue;
                        }
                        if (_MarkerMode[i].Value == eMarkerMode.Delta && _RelativeTo[i].Value == index + 1)
                        {
                            // A Delta marker left on a different trace from its reference is
                            // turned Normal; one on the same trace keeps the reference flag alive.
                            if (_MarkerTrace[i].Value != _MarkerTrace[index].Value)
                            {
                                SetModeNORM(i);
                            }
                            else
                            {
                                otherDELTAMarkerIsRelativetoThisOne = true;
                            }
                        }
                    }
                    // When no delta marker on the same trace still refers to this one, the
                    // reference flag is cleared.
                    if (!otherDELTAMarkerIsRelativetoThisOne)
                    {
                        _IsRelativeTo[index].Value = false;
                    }
                }
            }
            else if (_StateDepInfo.HasChanged)
            {
                // Turning a marker on gives it Normal mode only if it was Off; an existing Normal
                // or Delta mode is kept.
                if (_MarkerState[index].Value) //On
                {
                    if (newValue == eMarkerMode.Off)
                    {
                        SetModeNORM(index);
                    }
                }
                else //Off
                {
                    if (newValue != eMarkerMode.Off)
                    {
                        // Here the marker goes Off first and its dependent Delta markers are
                        // released afterwards, unlike in ElementFirstChanged.
                        SetModeOFF(index);
                        CheckIfReferenced(index);
                    }
                }
            }
            else if (_RelativeToDepInfo.HasChanged)
            {
                // Picking a reference makes this marker Delta, and an Off reference is switched on
                // as Normal, as in ElementFirstChanged.
                SetModeDELT(index);

                int otherMarker = _RelativeTo[index].Value - 1;

                if (_MarkerMode[otherMarker].Value == eMarkerMode.Off)
                {
                    SetModeNORM(otherMarker);
                }
            }
            else if (instigator == typeof(MarkerYValueDepInfo).Name)
            {
                // Setting a Y value makes the marker Normal whatever its previous mode.
                SetModeNORM(index);
            }
            else if (_BandFunctionTypeDepInfo.HasChanged)
            {
                // Only when a band function is first turned on does an Off marker become Normal.
                if (_BandFunctionType[index].PreviousValue == eBandFunctionType.Off)
                {
                    if (newValue == eMarkerMode.Off)
                    {
                        SetModeNORM(index);
                    }
                }
            }
            else
            {
                _MarkerMode[index].Value = _MarkerMode[index].Value;
            }
        }

        /// <summary>
        /// Turns every other Delta marker that refers to this one (RelativeTo equal to index + 1)
        /// into a Normal marker. For index 2, a Delta marker 5 with RelativeTo 3 becomes Normal.
        /// </summary>
        private void CheckIfReferenced(int index)
        {
            for (int i = 0; i < 12; i++)
            {
                if (i == index)
                {
                    continue;
                }
                if (_MarkerMode[i].Value == eMarkerMode.Delta && _RelativeTo[i].Value == index + 1)
                {
                    SetModeNORM(i);
                    // The released marker takes its absolute X position as its new X value.
                    _MarkerXValue[i].Value = _MarkerXValueAbs[i].Value;
                }
            }
        }

        /// <summary>
        /// Only raises the event; it writes nothing.
        /// </summary>
        private void SetFirstChange(int index)
        {
            eMarkerMode newOne = _MarkerMode[index].Value;
            MarkerTraceType newTrace = _MarkerTrace[index].Value;

            if (_MarkerMode[index].Value != _MarkerMode[index].PreviousValue &&
                MarkerModeChanged != null)
            {
                MarkerModeChanged.Invoke(this, new MarkerModeEventArgs(index, newOne, newTrace));
            }
        }

        /// <summary>
        /// _HasChanged compares with the value before this call, but the event compares with
        /// PreviousValue, so the event can fire even when the mode was already Normal.
        /// </summary>
        private void SetModeNORM(int index)
        {
            if(_MarkerMode[index].Value != eMarkerMode.Normal)
            {
                _HasChanged = true;
            }
            _MarkerMode[index].Value = eMarkerMode.Normal;
            MarkerTraceType newTrace = _MarkerTrace[index].Value;

            if (_MarkerMode[index].Value != _MarkerMode[index].PreviousValue &&
                MarkerModeChanged != null)
            {
                MarkerModeChanged.Invoke(this, new MarkerModeEventArgs(index, eMarkerMode.Normal, newTrace));
            }
        }

        private void SetModeDELT(int index)
        {
            if (_MarkerMode[index].Value != eMarkerMode.Delta)
            {
                _HasChanged = true;
            }
            _MarkerMode[index].Value = eMarkerMode.Delta;
            MarkerTraceType newTrace = _MarkerTrace[index].Value;

            if (_MarkerMode[index].Value != _MarkerMode[index].PreviousValue &&
                MarkerModeChanged != null)
            {
                MarkerModeChanged.Invoke(this, new MarkerModeEventArgs(index, eMarkerMode.Delta, newTrace));
            }
        }

        private void SetModeOFF(int index)
        {
            // Continuous peak is cleared before the marker is turned off.
            if (_ContinuousPeakArray[index].Value)
            {
                _ContinuousPeakArray[index].Value = false;
            }
            if (_MarkerMode[index].Value != eMarkerMode.Off)
            {
                _HasChanged = true;
            }
            
            _MarkerMode[index].Value = eMarkerMode.Off;
            MarkerTraceType newTrace = _MarkerTrace[index].Value;

            if (_MarkerMode[index].Value != _MarkerMode[index].PreviousValue &&
                MarkerModeChanged != null)
            {
                MarkerModeChanged.Invoke(this, new MarkerModeEventArgs(index, eMarkerMode.Off, newTrace));
            }
        }
    }
}
