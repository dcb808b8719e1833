using System;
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
    /// Trigger source is re-derived when the link direction or frame trigger holdoff state changes.
    /// </summary>
    [MeasurementScpiDepInfoInfo(LteIQCommonMeas.TriggerSourceDataObjKey_IQ, new[] { "LTELinkDirectionToTrigger", "FrameTriggerHoldoffState" })]
    public class TddlteLinkDirectionDepInfo_IQ : DataObjDepInfo
    {
        IEnumParameter<TriggerSource> _triggerSource;
        IEnumParameter _radioDevice;
        IEnumParameter _trigSyncSource;

        ITimeParameter _frameTrigPeriod;

        IBooleanParameter _triggerHoldoffState;
        ITimeParameter _triggerHoldoff;
        IEnumParameter _triggerHoldoffType;

        #region Constructor
        public TddlteLinkDirectionDepInfo_IQ(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("DemodLTELinkType"), data)
        {
            // SafeGet is used here, while the other lookups use an as-cast and are null when the
            // key is missing or of another type.
            _triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
     
            _radioDevice = data["DemodLTELinkType"] as IEnumParameter;
            _trigSyncSource = data["Periodic Timer Sync Source"] as IEnumParameter;
            _frameTrigPeriod = data["Periodic Timer Period"] as ITimeParameter;
            _triggerHoldoffState = data["Trigger Holdoff State"] as IBooleanParameter;
            _triggerHoldoff = data["Trigger Holdoff"] as ITimeParameter;
            _triggerHoldoffType = data.SafeGet<IEnumParameter>("Trigger Holdoff Type"); 

        }
        #endregion

        #region Methods


        public override void FirstChange()
        {
            base.FirstChange();
            DoFirstChange();

        }

        public override void Adjust()
        {
            base.Adjust();
            //only handle for   flex
            //only for E7900x/P9960x/U9260x in PXA/MXA mode, we don't support manual control of gate source except for TDD, but TDD don't use this class
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X_Signal_Analyzer)
            {
                // As in the gate variant, each adjust on the signal analyzer family reapplies the
                // first-change setup and overrides user choices.
                DoFirstChange();
            }
        }


        private void DoFirstChange()
        {
            var platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            var protocolFrameAlignedAvail = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            var bEnablePeriodicTimerSync = (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X_Signal_Analyzer);
            var externalTriggerAvailable = platformDatabase.SafeGet<bool>("External1 Trigger Available", false, true);
                 
            if ((LteLinkType)_radioDevice.Value == LteLinkType.Uplink)
            {
                // Uplink always turns the trigger holdoff off, whichever trigger source is chosen.
                _triggerHoldoffState.Value = false;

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
                    // Value and default are both set, so a preset keeps the same uplink source.
                    TriggerUtils.SetAllTrigSrcValues(_triggerSource, TriggerSource.LteFrame, TriggerSource.LteFrame);
                    TriggerUtils.SetAllTrigSrcDefaultValues(_triggerSource, TriggerSource.LteFrame, TriggerSource.LteFrame);
                }
                else
                {
                    TriggerUtils.SetAllTrigSrcValues(_triggerSource, TriggerSource.RfBurst_3, TriggerSource.RfBurst_3);
                    TriggerUtils.SetAllTrigSrcDefaultValues(_triggerSource, TriggerSource.RfBurst_3, TriggerSource.RfBurst_3);
                }

                return; //no need to do more for uplink
            }
            //downlink mode

            //OK, PreSel don't support Gate Source, so, need to default to Video, 
           if (protocolFrameAlignedAvail && bEnablePeriodicTimerSync)
            {
                //old behavior, default to "Video", keep as video for now, if find out has issue, we can default to external trigger 

                //old behavior, default to "Video", keep as video for now, if find out has issue, we can default to extern 
                //old behavior, default to "Video", keep as video for now, if find out has issue, we can default to external trigger 
                TriggerUtils.SetAllTrigSrcValues(_triggerSource, TriggerSource.LteFrame, TriggerSource.LteFrame);
                //default to LteFrame;; keep setting in python studio base on Studio's option, default to LteFram
                TriggerUtils.SetAllTrigSrcDefaultValues(_triggerSource, TriggerSource.LteFrame, TriggerSource.LteFrame);
                // With the frame-aligned event available, downlink stops here, leaving holdoff,
                // sync source and period as they were.
                return;
            }
            
            //handle RfBurst option, beat frequency is too low, remove it when RfBurst is enabled , otherwise measurement failed 
            var bwType = _data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            // From here on the frame-aligned event is missing or periodic timer sync is off, so
            // the source depends on the standard selection.
            if ((LteBWType)bwType.Value == LteBWType.Applications_ALL) //lte+
            {
                // For LTE+ the default is Video while the value becomes RF Burst below, so a
                // preset and a first pass give different sources.
                TriggerUtils.SetAllTrigSrcDefaultValues(_triggerSource, TriggerSource.Video, TriggerSource.Video);

                // Only rewrite when different, to avoid a needless trigger source change.
                if (_triggerSource.Value != TriggerSource.RfBurstBelow) //for LTE+, we should use RFBurst below as default value, so need to convert if the value is not RfBurstBelow
                {
                    TriggerUtils.SetAllTrigSrcValues(_triggerSource, TriggerSource.RfBurstBelow, TriggerSource.RfBurstBelow);
                }
      
                // The sweep holdoff type goes with the RF Burst below holdoff constant.
                _triggerHoldoff.Value = StateFactoryLteModeSetup.RFBURST_BELOW_HOLDOFF;
                _triggerHoldoffState.Value = true;
                _triggerHoldoffType.Value = TriggerHoldoffType.Sweep;
             
            }
			//Sync trigger, default to online, and try to use RfBurst below  and then RfBurst for 3-way logic, 
            //try to make Sql Studio calling logic simple, not need to set Tirg Sync Sourece 
            else
            {
                TriggerUtils.SetAllTrigSrcValues(_triggerSource, TriggerSource.Video, TriggerSource.Video);
                TriggerUtils.SetAllTrigSrcDefaultValues(_triggerSource, TriggerSource.Video, TriggerSource.Video);

                // The non-LTE+ path uses a frame-type holdoff with the periodic timer constant,
                // unlike the sweep type used for LTE+.
                _triggerHoldoff.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;  //Q: should we apply Frame trigger Holdoff to periodic timer sync
                _triggerHoldoffState.Value = true;
                _triggerHoldoffType.Value = TriggerHoldoffType.Frame;
                
                _trigSyncSource.DefaultValue = PeriodTrigSyncSource.LteFrameTrig;
                _trigSyncSource.Value = PeriodTrigSyncSource.LteFrameTrig;
                // The frame trigger period constant is shared with the state factory instead of
                // the literal used in the gate variant.
                _frameTrigPeriod.Value = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;    //20ms per experience, not based on spec
            }


           


        }
        #endregion
    }
}
