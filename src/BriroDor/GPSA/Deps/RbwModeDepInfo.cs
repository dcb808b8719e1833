using Common.DR;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps the RBW mode consistent with zero span, the EMC standard, wideband RBW and preset. Its
    /// superiors are zero span and preset events.
    /// </summary>
    public class RbwModeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _rbwMode;
        private IBooleanParameter _zeroSpanState;
        private IBooleanParameter _rbwZSpanModeSaved;
        private IBooleanParameter _rbwModeSavedWbw;
        private IBooleanParameter _mamActive;
        private IBooleanParameter _zoneSpanViewOn;

        private IEnumParameter _emcStd;

        private static System.Type[] _sups = new System.Type[]
        {
            typeof(ZeroSpanDepInfo),
            typeof(PresetEventDepInfo)
        };
        public RbwModeDepInfo(IDataDictionary info) :
            base(info["RbwMode"], info, _sups)
        {
            _rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
            _zeroSpanState = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _rbwZSpanModeSaved = _data.SafeGet<IBooleanParameter>("Rbw ZspanMode");
            _emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            _mamActive = _data.SafeGet<IBooleanParameter>("MAMActive");
            _zoneSpanViewOn = _data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _rbwModeSavedWbw = _data.SafeGetIfExists<IBooleanParameter>("RbwModeSavedWbw");
        }

        /// <summary>
        /// While zero span is on and no EMC standard is set, a user change of RBW mode is rolled
        /// back and a settings-conflict error is posted.
        /// </summary>
        public override void FirstChange()
        {
            if (_zeroSpanState.Value == true)  //ZeroSpan is on
            {
                if (_emcStd.Value.Equals(EmcStandard.None))  //EMC standard is off
                {
                    _rbwMode.Value = (bool)_rbwMode.PreviousValue; //revert to the previous value
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, BriroDor.Application.ApplicationResourceHelper.GetMessage(CommonResources.RBW_EMC_MODE_ERROR));
                }
            }
        }

        public override void Adjust()
        {
            // A null instigator means no superior fired, so nothing is coupled.
            DependencyInfo ins = _dependencyResolver.Instigator;

            if (ins == null)
                return;

            // Preset forces RBW mode on and skips every other rule below.
            if (ins is PresetEventDepInfo)
            {
                _rbwMode.Value = true;
                return;
            }

            // This swaps the live mode with the wideband copy, so toggling wideband twice restores
            // the original mode.
            if (WideBandwidthDepInfo.HasWideBandwidthChanged(base.Instigator, _data))
            {
                // The firmware already remembers the base rbw mode when going from narrow
                // to wide band resolution; a copy is kept here as well.

                bool original = _rbwModeSavedWbw.Value;
                _rbwModeSavedWbw.Value = _rbwMode.Value;
                _rbwMode.Value = original;
            }

            // With MAM active, none of the zero-span or EMC coupling below is applied.
            if (_mamActive.Value)	//if MAM is on, it checks all
                return;

            // Zone span view also counts as zero span, but it is left untouched.
            if (_zoneSpanViewOn.Value) //if Zone span is on, this means zero span in ZS mode
            {
                return;
            }
            // The saved value is written first, so the user mode can be restored when zero span is
            // left.
            if (_zeroSpanState.Value == true)  //ZeroSpan is on
            {
                //Writes the saved value to the physical layer
                _rbwZSpanModeSaved.Value = _rbwMode.Value;
                if (_emcStd.Value.Equals(EmcStandard.None) == false)  //EMC standard is on
                {
                    _rbwMode.Value = true; // RBW mode is ALWAYS TRUE
                }
                else
                {
                    _rbwMode.Value = false;
                }
            }
            else
            {
                // Leaving zero span with an EMC standard set keeps the current mode and does not
                // restore the saved one.
                if (_emcStd.Value.Equals(EmcStandard.None)) //EMC Standard is off
                {
                    //Take from the saved value and put it physical layer
                    _rbwMode.Value = _rbwZSpanModeSaved.Value;
                }
            }
        }
    }   /* RbwModeDepInfo */ 
} //namespace BriroDor.GPSA.Deps
