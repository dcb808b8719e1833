/*
 * Decides whether gating can be turned on, and records why when it cannot. Checks run in a fixed
 * order: wide bandwidth first, then the selected marker's count state, then a mismatch between the
 * sweep type and the gate method. The first two checks return early. Each disabled case sets the
 * parameter's error message and the reason string.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Agilent.Physics;

namespace BriroDor.GPSA.Deps
{
    public class GateStateDepInfo : DataObjDepInfo
    {
        #region Creators and Destructors
        public GateStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateState"), dict, _superiors)
        {
            _gateState = (IBooleanParameter)_externalObj;
            _sweepType = (SweepTypeUIEnumParam)dict["SweepTypeUI"];
            _sweepAuto = dict.SafeGet<IBooleanParameter>("SweepTypeMode");
            _markerCount = dict.SafeGet<IBooleanParameterArray>("MarkerCountState");
            _selectMarker = dict.SafeGet<IIntParameter>("SelectedMarker");
            _gateMethod = dict.SafeGet<IEnumParameter>("GateMethod");
            _disableString = dict.SafeGet<IStringParameter>("GateStateDisableReason");
            _wideBandwidth = dict.SafeGet<IBooleanParameter>("WideBandwidth");
        }
        #endregion

        #region IDependencyInfo Members

        public override void Adjust()
        {
            // The selected marker number is one-based, so 1 becomes array index 0.
            int selectedMarkerIndex = (int)_selectMarker.Value - 1;
            // The count state of the selected marker decides the second check.
            bool selectedMarkerDelta = (bool)_markerCount[selectedMarkerIndex].Value;

            // The wide bandwidth parameter may be absent, so it is null-checked before use.
            if (_wideBandwidth != null && _wideBandwidth.Value)
            {
                _gateState.Enabled = false;
                _gateState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Trace_Size_Disable_msg_SweepMode);
                // Both the error message and the reason string get the localized text here.
                _disableString.Value = _gateState.DisabledErrorMessage;
                return;
            }
            else if (selectedMarkerDelta)
            {
                _gateState.Enabled = false;

                // The English text goes to the error message, and the localized text goes to the
                // reason string.
                _gateState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Marker_NotDelta);
                _disableString.Value = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Marker_NotDelta);

                return;
            }

            SweepTypeUI sweepType = _sweepType.Value;
            GateMethod method = (GateMethod)_gateMethod.Value;
            bool disableGate = false;

            // Both flags below are true only when SweepTypeMode is false. While it is true, the
            // sweep type never disables the gate.
            bool usingSweepAutoMode = !_sweepAuto.Value;
            bool userDemandedFftSa = (sweepType == SweepTypeUI.FFT) && usingSweepAutoMode;
            bool userDemandedSweptSa = (sweepType != SweepTypeUI.FFT) && usingSweepAutoMode;

            // An FFT sweep type needs the FFT gate method.
            if (userDemandedFftSa && method != GateMethod.FFT)
            {
                disableGate = true;
            }
            else if (userDemandedSweptSa && method == GateMethod.FFT)
            {
                disableGate = true;
            }

            if (disableGate)
            {
                _gateState.Enabled = false;

                _gateState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.GateState_Disable_msg_Normal);

                _disableString.Value = ApplicationResourceHelper.GetMessage(
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.GateState_Disable_msg_Normal);
            }
            else
            {
                // This is the only path that re-enables the gate after an earlier early return
                // disabled it.
                _gateState.Enabled = true;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Lists every dependency whose parameter this Adjust reads, so their values are settled
        /// first.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(SigTrackStateDepInfo),
            typeof(MarkerCountDepInfo),
            typeof(GateMethodDepInfo),
            typeof(SweepTypeUIDepInfo),
            typeof(SweepTypeModeDepInfo),
            typeof(WideBandwidthDepInfo),
        };

        private IBooleanParameter _gateState;
        private SweepTypeUIEnumParam _sweepType;
        private IBooleanParameter _sweepAuto;
        private IBooleanParameterArray _markerCount;
        private IIntParameter _selectMarker;
        private IEnumParameter _gateMethod;
        private IStringParameter _disableString;
        private IBooleanParameter _wideBandwidth;
        #endregion  
    }
}
