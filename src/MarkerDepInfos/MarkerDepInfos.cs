/*
 * Keeps a set of parallel marker parameter arrays (type, state, trace, relative-to reference,
 * absolute X and displayed X) consistent when one of them changes, each class handing its own
 * array or parameter to the dependency-resolver base class. A type change runs through
 * MarkerTypeArrayDepInfo, which starts newly enabled markers at the center frequency, forces a
 * reference marker on for delta markers, and turns dependent delta markers back into normal ones
 * when their reference goes off. The two touch handlers move the reference marker onto a delta
 * marker that is touched while its type stays DELTA1. Relative-to values are 1-based, so every
 * lookup subtracts one. Displayed X is absolute X for normal markers and the offset from the
 * reference's absolute X for delta markers, and Y and X-index recalculation is handed to other
 * dependency infos fetched from the resolver after a marker moves.
 */
using System;
using Common.DR;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    ///<summary>
    /// This class adjusts marker type and X values when the marker type or state changes.
    ///</summary>
    public class MarkerTypeArrayDepInfo : ParameterArrayDepInfo
    {
        protected IEnumParameterArray _markerTypeArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameter _centerFrequency;
        protected IBooleanParameter _isMarkerCoupling;
        /// <summary>
        /// Set by ElementFirstChanged and cleared by the next ElementChanged, so a change seen by
        /// both handlers runs MarkerTypeChanged only once.
        /// </summary>
        protected bool _isFirstChanged;

        /// <summary>
        /// The base receives the type array and MarkerStateArrayDepInfo's type; Adjust reads the
        /// state array at the index reported by the resolver's instigator.
        /// </summary>
        public MarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null, typeof(MarkerStateArrayDepInfo))
        {
            _markerTypeArray = markerTypeArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;
        }

        /// <summary>
        /// Runs the type-change logic at once and raises the flag so that a following
        /// ElementChanged for the same change does not repeat it.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            _isFirstChanged = true;
            MarkerTypeChanged(indexThatChanged);
        }

        public override void ElementChanged(int indexThatChanged)
        {
            // Runs only when ElementFirstChanged did not already handle this change; the flag is
            // cleared either way so the next change is handled again.
            if (!_isFirstChanged)
            {
                MarkerTypeChanged(indexThatChanged);
            }
            _isFirstChanged = false;
        }

        /// <summary>
        /// The marker at the instigator's changed index gets MARKER1 when its state is on and OFF
        /// when it is off, so switching a state on always yields a normal marker, never a delta. A
        /// non-array instigator leaves the types untouched.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo dep = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (dep != null)
            {
                if (_markerStateArray[dep.ChangedIndex].Value)
                {
                    _markerTypeArray[dep.ChangedIndex].Value = MarkerType.MARKER1;
                }
                else
                {
                    _markerTypeArray[dep.ChangedIndex].Value = MarkerType.OFF;
                }
            }
        }

        ///<summary>
        /// Marker Type Changed
        ///</summary>
        protected virtual void MarkerTypeChanged(int indexThatChanged)
        {
            //save Marker Coupling status
            bool markerCoupling = _isMarkerCoupling.Value;
            // Coupling is held false for every write below and set back to its saved value at the
            // end of the method.
            _isMarkerCoupling.Value = false;

            //Adjust REF
            InitMarkerXValue(indexThatChanged);

            // Each type takes one branch; any value other than MARKER1, DELTA1 or OFF reaches the
            // exception at the end.
            if (_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.MARKER1))
            {
                _markerXArray[indexThatChanged].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(indexThatChanged);
            }
            else if (_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.DELTA1))
            {
                // Relative-to values are 1-based: a value of 3 names the marker at index 2.
                int refMarkerIndex = _relativeToArray[indexThatChanged].Value - 1;

                // NaN means no reference X has been picked yet; only the deferred path below fills
                // it before the fallback.
                double absX = double.NaN;

                if (_markerTypeArray[refMarkerIndex].Value.Equals(MarkerType.OFF))
                {
                    // While resolution is deferred, the reference's type and state are left alone;
                    // only its displayed X moves, and this marker's own absolute X serves as the
                    // reference point, so the delta reads zero.
                    if (_dependencyResolver.IsDeferResolve) 
                    {
                        _markerXArray[refMarkerIndex].Value = _markerAbsXArray[indexThatChanged].Value;
                        absX = _markerAbsXArray[indexThatChanged].Value;
                    }
                    else
                    {
                        //Force Ref to Marker 1
                        _markerTypeArray[refMarkerIndex].Value = MarkerType.MARKER1;
                        _markerStateArray[refMarkerIndex].Value = true;

                        //(1)Adjsut trace info. (2)Move to new point(s).
                        _markerXArray[refMarkerIndex].Value = _markerAbsXArray[indexThatChanged].Value;
                        // The forced reference is placed at this marker's absolute X, then its Y
                        // and X index are recomputed from that new position.
                        _markerAbsXArray[refMarkerIndex].Value = _markerAbsXArray[indexThatChanged].Value;
                        ((MarkerYDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerYDepInfo))).AdjustMarkerY(refMarkerIndex);
                        ((MarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXIndexArrayDepInfo))).CalcMarkerXIndex(refMarkerIndex);
                    }
                }
                
                //Adjust presented marker X depends on coupling.
                if (double.IsNaN(absX))
                {
                    // With an already active reference this is its absolute X; after the forced
                    // case it equals this marker's absolute X, so the delta is zero.
                    absX = _markerAbsXArray[refMarkerIndex].Value;
                }
                // Example: a delta marker at 1.5e9 relative to an active reference at 1.2e9 shows
                // 0.3e9; against a reference that was just forced on it shows 0.
                _markerXArray[indexThatChanged].Value = _markerAbsXArray[indexThatChanged].Value - absX;
                _markerXArray[indexThatChanged].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(indexThatChanged);
            }
            else if (_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.OFF))
            {
                // Every DELTA1 marker whose relative-to value names this marker (index + 1) loses
                // its reference and is shown again as a normal marker at its absolute X.
                for (int i = 0; i < _markerTypeArray.Size; i++)
                {
                    if (_markerTypeArray[i].Value.Equals(MarkerType.DELTA1) && _relativeToArray[i].Value == indexThatChanged + 1)
                    {
                        // Deferred: only displayed X and name change, the type and state stay as
                        // they are; otherwise the marker is forced to a normal, on marker and its
                        // Y is recomputed.
                        if (_dependencyResolver.IsDeferResolve)
                        {
                            _markerXArray[i].Value = _markerAbsXArray[i].Value;
                            _markerXArray[i].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(i);
                        }
                        else
                        {
                            //force Marker when Ref goes OFF
                            _markerTypeArray[i].Value = MarkerType.MARKER1;
                            _markerStateArray[i].Value = true;
                            _markerXArray[i].Value = _markerAbsXArray[i].Value;
                            _markerXArray[i].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(i);
                            ((MarkerYDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerYDepInfo))).AdjustMarkerY(i);
                        }
                    }
                }
            }
            else
            {
                // Coupling is not restored on this path, because the method leaves before the
                // final line.
                throw new System.Exception("MarkerTypeArrayDepInfo: Unsupported Marker Type is specified");
            }

            //recover Marker Coupling status
            _isMarkerCoupling.Value = markerCoupling;
        }

        /// <summary>
        /// Runs before the type branches, so a marker switched on from OFF starts at the center
        /// frequency; when the previous type was anything else the absolute X is kept. For a delta
        /// marker the offset is then computed from this starting X.
        /// </summary>
        protected virtual void InitMarkerXValue(int index)
        {
            //Trace Change from Blank to Mkr.
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.OFF))
            {
                _markerAbsXArray[index].Value = _centerFrequency.Value;
            }
        }
    }

    /// <summary>
    /// This class handles touch type dependency for MarkerType.
    /// </summary>
    public class ApdMarkerTypeArrayDataTouchedDepInfo : ParameterArrayDepInfo
    {
        protected IEnumParameterArray _markerTypeArray;
        /// <summary>
        /// Only one of the two trace arrays is set, depending on which constructor ran;
        /// MoveRefMarker copies the trace through whichever is non-null.
        /// </summary>
        private IIntParameterArray _markerTraceIntArray;
        private IEnumParameterArray _markerTraceEnumArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameter _centerFrequency;
        protected IBooleanParameter _isMarkerCoupling;

        /// <summary>
        /// Connects to the data-touched event only after every field is assigned.
        /// </summary>
        public ApdMarkerTypeArrayDataTouchedDepInfo(IEnumParameterArray markerTypeArray, IIntParameterArray markerTraceArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null)
        {
            _markerTypeArray = markerTypeArray;
            _markerTraceIntArray = markerTraceArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;
            base.ConnectDataTouchedEvent();        
        }

        /// <summary>
        /// Same as the other constructor, but for an enum-valued trace array.
        /// </summary>
        public ApdMarkerTypeArrayDataTouchedDepInfo(IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null)
        {
            _markerTypeArray = markerTypeArray;
            _markerTraceEnumArray = markerTraceArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;
            base.ConnectDataTouchedEvent();        
        }

        /// <summary>
        /// Acts only when the type is DELTA1 both before and after, that is, when a delta marker is
        /// touched without its type changing; an actual type change does nothing here.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            AssertUtil.DebugAssert("MarkerTypeArrayDataTouchedDepInfo", (indexThatChanged > -1), (String.Empty));

            MarkerType currentValue = (MarkerType)(Enum)_markerTypeArray[indexThatChanged].Value;
            MarkerType previousValue = (MarkerType)(Enum)_markerTypeArray[indexThatChanged].PreviousValue;
            if (currentValue == MarkerType.DELTA1 && previousValue == currentValue)
            {
                // The delta marker's reference is moved to where the delta marker now is.
                MoveRefMarker(indexThatChanged);
            }
        }

        /// <summary>
        /// Forces the reference on if it is OFF, gives it the delta's trace and absolute X,
        /// recomputes its Y and X index, then sets the delta's displayed X to the difference, which
        /// is zero right after the move.
        /// </summary>
        private void MoveRefMarker(int theIndex)
        {
            // 1-based reference number: a relative-to value of 2 gives index 1.
            int theRef = _relativeToArray[theIndex].Value - 1;

            //Force Ref Marker to active
            if (_markerTypeArray[theRef].Value.Equals(MarkerType.OFF))
            {
                _markerTypeArray[theRef].Value = MarkerType.MARKER1;
                _markerStateArray[theRef].Value = true;
            }

            if (_markerTraceIntArray != null)
            {
                _markerTraceIntArray[theRef].Value = _markerTraceIntArray[theIndex].Value;
            }
            if (_markerTraceEnumArray != null)
            {
                _markerTraceEnumArray[theRef].Value = _markerTraceEnumArray[theIndex].Value;
            }
            // Both displayed and absolute X of the reference are set, since a normal marker shows
            // its absolute X.
            _markerXArray[theRef].Value = _markerAbsXArray[theIndex].Value;
            _markerAbsXArray[theRef].Value = _markerAbsXArray[theIndex].Value;

            // Trace was changed.  Need to recalc Y and marker array index.
            ((ApdMarkerYDepInfo)_dependencyResolver.GetDependencyInfo(typeof(ApdMarkerYDepInfo))).AdjustMarkerY(theRef);
            ((MarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXIndexArrayDepInfo))).CalcMarkerXIndex(theRef);

            //set Relative to Marker
            _markerXArray[theIndex].Value = _markerAbsXArray[theIndex].Value - _markerAbsXArray[theRef].Value;
            // The name is built here directly; index 0 gives "Marker 1 Δ".
            _markerXArray[theIndex].DisplayName = "Marker " +  (theIndex + 1).ToString() + " Δ";
        }
    }

    /// <summary>
    /// This class handles touch type dependency for MarkerType.
    /// </summary>
    public class MarkerTypeArrayDataTouchedDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Same logic as ApdMarkerTypeArrayDataTouchedDepInfo; the only difference is that Y is
        /// recalculated through MarkerYDepInfo instead of ApdMarkerYDepInfo.
        /// </summary>
        protected IEnumParameterArray _markerTypeArray;
        private IIntParameterArray _markerTraceIntArray;
        private IEnumParameterArray _markerTraceEnumArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IIntParameterArray _relativeToArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IDoubleParameter _centerFrequency;
        protected IBooleanParameter _isMarkerCoupling;

        public MarkerTypeArrayDataTouchedDepInfo(IEnumParameterArray markerTypeArray, IIntParameterArray markerTraceArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null)
        {
            _markerTypeArray = markerTypeArray;
            _markerTraceIntArray = markerTraceArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;
            base.ConnectDataTouchedEvent();        
        }

        public MarkerTypeArrayDataTouchedDepInfo(IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency)
            : base(markerTypeArray, null)
        {
            _markerTypeArray = markerTypeArray;
            _markerTraceEnumArray = markerTraceArray;
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _relativeToArray = relativeToArray;
            _markerStateArray = markerStateArray;
            _isMarkerCoupling = isMarkerCoupling;
            _centerFrequency = centerFrequency;
            base.ConnectDataTouchedEvent();        
        }

        /// <summary>
        /// Only a touch that leaves a DELTA1 marker as DELTA1 moves its reference.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            AssertUtil.DebugAssert("MarkerTypeArrayDataTouchedDepInfo", (indexThatChanged > -1), (String.Empty));

            MarkerType currentValue = (MarkerType)(Enum)_markerTypeArray[indexThatChanged].Value;
            MarkerType previousValue = (MarkerType)(Enum)_markerTypeArray[indexThatChanged].PreviousValue;
            if (currentValue == MarkerType.DELTA1 && previousValue == currentValue)
            {
                MoveRefMarker(indexThatChanged);
            }
        }

        /// <summary>
        /// Forces the reference on, copies trace and absolute X to it, recomputes its Y and X
        /// index, and leaves the delta's displayed X at zero.
        /// </summary>
        private void MoveRefMarker(int theIndex)
        {
            int theRef = _relativeToArray[theIndex].Value - 1;

            //Force Ref Marker to active
            if (_markerTypeArray[theRef].Value.Equals(MarkerType.OFF))
            {
                _markerTypeArray[theRef].Value = MarkerType.MARKER1;
                _markerStateArray[theRef].Value = true;
            }

            if (_markerTraceIntArray != null)
            {
                _markerTraceIntArray[theRef].Value = _markerTraceIntArray[theIndex].Value;
            }
            if (_markerTraceEnumArray != null)
            {
                _markerTraceEnumArray[theRef].Value = _markerTraceEnumArray[theIndex].Value;
            }
            _markerXArray[theRef].Value = _markerAbsXArray[theIndex].Value;
            _markerAbsXArray[theRef].Value = _markerAbsXArray[theIndex].Value;

            // Trace was changed.  Need to recalc Y and marker array index.
            ((MarkerYDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerYDepInfo))).AdjustMarkerY(theRef);
            ((MarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXIndexArrayDepInfo))).CalcMarkerXIndex(theRef);

            //set Relative to Marker
            _markerXArray[theIndex].Value = _markerAbsXArray[theIndex].Value - _markerAbsXArray[theRef].Value;
            // Index 2 gives "Marker 3 Δ".
            _markerXArray[theIndex].DisplayName = "Marker " +  (theIndex + 1).ToString() + " Δ";
        }
    }

    /// <summary>
    /// Registers the marker-function-on array with the resolver and adds no adjustment of its own.
    /// </summary>
    public class IsMarkerFctnOnArrayDepInfo : ParameterArrayDepInfo
    {
        public IsMarkerFctnOnArrayDepInfo(IBooleanParameterArray isMarkerFctnOnArray)
            : base(isMarkerFctnOnArray, null)
        {
        }
    }

    /// <summary>
    /// Registers the integer marker-trace array with the resolver and adds no adjustment of its
    /// own.
    /// </summary>
    public class MarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        public MarkerTraceArrayDepInfo(IIntParameterArray markerTraceArray)
            : base(markerTraceArray, null)
        {
        }
    }

    /// <summary>
    /// Checks a new relative-to value: self-reference is refused, and a reference that is not on is
    /// switched on.
    /// </summary>
    public class RelativeToArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// With the one-argument constructor the state, type and X arrays stay null, so
        /// ElementFirstChanged only runs the self-reference check.
        /// </summary>
        private IIntParameterArray _markerRefArray;
        private IBooleanParameterArray _markerStateArray;
        private IEnumParameterArray _markerTypeArray;
        private IDoubleParameterArray _markerXArray;
        private IDoubleParameterArray _markerAbsXArray;

        public RelativeToArrayDepInfo(IIntParameterArray relativeToArray)
            : base(relativeToArray, null)
        {
            _markerRefArray = relativeToArray;
        }

        public RelativeToArrayDepInfo(IIntParameterArray relativeToArray, IBooleanParameterArray stateArray, IEnumParameterArray typeArray, IDoubleParameterArray xArray, IDoubleParameterArray absXArray)
            : base(relativeToArray, null)
        {
            _markerRefArray = relativeToArray;
            _markerStateArray = stateArray;
            _markerTypeArray = typeArray;
            _markerXArray = xArray;
            _markerAbsXArray = absXArray;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // A marker may not be relative to itself: at index 2 a value of 3 is refused, a
            // settings-conflict warning is posted when a message service is available, and the
            // previous value is put back.
            if (indexThatChanged + 1 == _markerRefArray[indexThatChanged].Value)
            {
                IMessageService serv = InstrumentServiceProvider.GetService<IMessageService>();
                if (serv != null)
                {
                    serv.PostWarningMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ONLY_DBL_CLICK), BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ONLY_DBL_CLICK);
                }

                //Force Ref to previous value.
                int prevRef = _markerRefArray[indexThatChanged].PreviousValue;
                _markerRefArray[indexThatChanged].Value = prevRef;
            }
            else if (_markerStateArray != null && !_markerStateArray[_markerRefArray[indexThatChanged].Value - 1].Value)
            {
                //Force a Ref Marker if Ref is not active.
                int RefIndex = _markerRefArray[indexThatChanged].Value - 1;
                // Example: marker at index 0 set relative to 4 while marker 4 is off turns index 3
                // on as a normal marker at index 0's absolute X, then its Y and X index are
                // recomputed.
                _markerTypeArray[RefIndex].Value = MarkerType.MARKER1;
                _markerStateArray[RefIndex].Value = true;
                _markerXArray[RefIndex].Value = _markerAbsXArray[indexThatChanged].Value;
                _markerAbsXArray[RefIndex].Value = _markerAbsXArray[indexThatChanged].Value;
                ((MarkerYDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerYDepInfo))).AdjustMarkerY(RefIndex);
                ((MarkerXIndexArrayDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXIndexArrayDepInfo))).CalcMarkerXIndex(RefIndex);
            }
        }
    }

    /// <summary>
    /// Keeps a single flag true while at least one marker state is on; the base receives
    /// MarkerStateArrayDepInfo's type.
    /// </summary>
    public class IsAnyMarkerOnDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _isAnyMarkerOn;
        private IBooleanParameterArray _markerStateArray;

        public IsAnyMarkerOnDepInfo(IBooleanParameter isAnyMarkerOn, IBooleanParameterArray markerStateArray)
            : base(isAnyMarkerOn, typeof(MarkerStateArrayDepInfo))
        {
            _isAnyMarkerOn = isAnyMarkerOn;
            _markerStateArray = markerStateArray;
        }

        public override void Adjust()
        {
            // Stops at the first state that is on; an empty or all-off array leaves the flag
            // false.
            foreach (IBooleanParameter param in _markerStateArray)
            {
                if (param.Value)
                {
                    _isAnyMarkerOn.Value = true;
                    return;
                }
            }
            _isAnyMarkerOn.Value = false;
        }
    }

    ///<summary>
    /// Calculate Relative X Value
    ///</summary>
    public class MarkerRelXArrayDepInfo : ParameterArrayDepInfo
    {
        protected IDoubleParameterArray _markerXArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;
        
        /// <summary>
        /// Three dependency types go to the base, matching the absolute-X, type and relative-to
        /// arrays that Adjust reads besides the displayed X array.
        /// </summary>
        public MarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray, IDoubleParameterArray markerAbsXArray, IEnumParameterArray markerTypeArray, IIntParameterArray markerRefArray)
            : base(markerXArray, null, typeof(MarkerAbsXArrayDepInfo), typeof(MarkerTypeArrayDepInfo), typeof(RelativeToArrayDepInfo))
        {
            _markerXArray = markerXArray;
            _markerAbsXArray = markerAbsXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
        }

        /// <summary>
        /// Recomputes displayed X only for the index that changed in the instigating array; a
        /// non-array instigator leaves every value as it is.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo dep = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (dep == null)
            {
                return;
            }
            int indexThatChanged = dep.ChangedIndex;
            
            // Delta markers show the offset from their reference, e.g. 2.0e9 against a reference
            // at 1.9e9 gives 0.1e9; every other type shows its absolute X.
            if (_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.DELTA1))
            {
                // 1-based reference number, as in the other classes.
                int refIndex = _markerRefArray[indexThatChanged].Value - 1;
                _markerXArray[indexThatChanged].Value = _markerAbsXArray[indexThatChanged].Value - _markerAbsXArray[refIndex].Value;
            }
            else
            {
                _markerXArray[indexThatChanged].Value = _markerAbsXArray[indexThatChanged].Value;
            }
        }
    }
}
