using System.Collections;
using System.ComponentModel;

using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using BriroDor.Measurements.Misc;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Gate source is re-derived when the link type or frame trigger holdoff state changes; the
    /// link type parameter is the one this rule owns.
    /// </summary>
    [MeasurementScpiDepInfoInfo("DemodLTEGateSource", new[] { "DemodLTELinkType", "FrameTriggerHoldoffState" })]
    public class TddlteLinkDirectionDepInfo : DataObjDepInfo
    {
        IEnumParameter _radioDevice;
        IEnumParameter _gateSource;
        IEnumParameter _trigSyncSource;

        ITimeParameter _frameTrigPeriod;

        IBooleanParameter _periodicTimerSyncHoldoffState;
        ITimeParameter _periodicTimerSyncHoldoff;
        #region Constructor
        public TddlteLinkDirectionDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("DemodLTELinkType"), data)
        {
            _gateSource = data["GateSource"] as IEnumParameter;
            _radioDevice = data["DemodLTELinkType"] as IEnumParameter;
            _trigSyncSource = data["Periodic Timer Sync Source"] as IEnumParameter;
            _frameTrigPeriod = data["Periodic Timer Period"] as ITimeParameter;
            _periodicTimerSyncHoldoffState = data["GateFrameSyncHoldoffState"] as IBooleanParameter;
            _periodicTimerSyncHoldoff = data["GateFrameSyncHoldoff"] as ITimeParameter;
        }
        #endregion

        #region Methods
        public override void Adjust()
        {
            base.Adjust();
            //only handle for   flex
            //only for E7900x/P9960x/U9260x in PXA/MXA mode, we don't support manual control of gate source except for TDD, but TDD don't use this class
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X_Signal_Analyzer)
            {
                // On signal analyzer family instruments every adjust reapplies the full
                // first-change setup, so the gate source is forced back even after a later user
                // edit.
                DoFirstChange();
            }

        }

        public override void FirstChange()
        {
            base.FirstChange();
            DoFirstChange();
        }

        private void DoFirstChange()
        {
            // Both capability flags default to false when the platform database lacks the key,
            // which sends uplink to RF Burst and downlink to Video.
            var platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            var protocolFrameAlignedAvail = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            // Periodic timer sync is treated as available only on the signal analyzer product
            // family.
            var bEnablePeriodicTimerSync = (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X_Signal_Analyzer);
            var externalTriggerAvailable = platformDatabase.SafeGet<bool>("External1 Trigger Available", false, true);

            if ((LteLinkType)_radioDevice.Value == LteLinkType.Uplink)
            {
                //2.2.We need to change Gate Source to “LTEPeriFrame” and set Trig Sync source both to “LTE TDD”.
                //2.3. When LTE TDD has been Gate Source and Trig Sync Source, 
                //we move “GateSource” before “TimerSyncGateSource”, and 
                //we should never switch “GateSource” between “LTE TDD” and other wideband sources.
                //In that case, if instrument HW is <= M6, 
                //when user change “GateSource” from LTE TDD to other wideband sources 
                //(such as RF Burst, video), we make “TimerSyncGateSource” also set to other wideband sources 
                //since those sources are supported in that HW.   

                //R mode also set Gate source to LTE Frame, But trigger sync source not be set to LTE_TDD

                if ((!externalTriggerAvailable) && protocolFrameAlignedAvail && bEnablePeriodicTimerSync)
                {
                    // The LTE frame gate is used only when there is no external trigger and the
                    // frame-aligned event exists; otherwise uplink falls back to RF Burst.
                    _gateSource.Value = TriggerSource.LteFrame;
                }
                else
                {
                    _gateSource.Value = TriggerSource.RfBurst_3;

                }

                // Uplink leaves the sync source, frame period and holdoff untouched, so they keep
                // whatever values they had.
                return; //no need to do more for uplink
            }
            //downlink mode

            //old behavior, default to "Video", keep as video for now, if find out has issue, we can default to external trigger 
            if (protocolFrameAlignedAvail && bEnablePeriodicTimerSync)
            {
                // Default and value are both set so a preset restores LTE frame too.
                _gateSource.DefaultValue = TriggerSource.LteFrame;//default to LteFrame;; keep setting in python studio base on Studio's option
                _gateSource.Value = TriggerSource.LteFrame;

            }
            else
            {
                //defulat to A mode, M mode doesn't support LteTdd as trig source, so
                //don't define default value, when restore as preference state, 
                //if previous selected LteTdd, it will give warning , but show preference values

                _gateSource.Value = TriggerSource.Video;//somehow _gateSource.DefaultValue = TriggerSource.Video, doesn't work
            }

            // Sync source, period and holdoff below are written for every downlink pass, whichever
            // gate source was chosen.
            _trigSyncSource.DefaultValue = PeriodTrigSyncSource.LteFrameTrig;
            _trigSyncSource.Value = PeriodTrigSyncSource.LteFrameTrig;
            //default period to 20ms
            _frameTrigPeriod.Value = 0.02;    //20ms per experience, not based on spec

            _periodicTimerSyncHoldoffState.Value = true;
            // The holdoff is enabled first and then given the gate sweep constant.
            _periodicTimerSyncHoldoff.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF_FOR_GATE_SWEEP;
           

        }
        #endregion

    }
}
