/*
 * Restricts the trigger source to the values MIMO modulation analysis accepts, checking it on
 * first change and on every adjust. When SyncPXIeSupported is true, the allowed sources are Ext1,
 * Ext2, IF and Periodic; otherwise only Ext1 is allowed. A rejected source produces an
 * ERR_SETTING_CONFL message naming it, and the source is then forced to Ext1.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;


namespace BriroDor.Measurements.WlanEvmMimo
{
    public class MimoEVMTriggerSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter _triggerSource;
        IMessageService _messageService;

        public MimoEVMTriggerSourceDepInfo(IDataDictionary data)
            : base((IParameter) data.SafeGet<IEnumParameter>("TriggerSource"), data)
        {
            // The message service is fetched once here and reused for every rejection.
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
            
        }

        public override void Adjust()
        {
            base.Adjust();
            DoSetExt1();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            DoSetExt1();
        }

        private void DoSetExt1()
        {
            if (Utils.IoUtils.SyncPXIeSupported)
            {
                if (((TriggerSource)_triggerSource.Value != TriggerSource.Ext1) &&
                    ((TriggerSource)_triggerSource.Value != TriggerSource.Ext2) &&
                    ((TriggerSource)_triggerSource.Value != TriggerSource.IF) &&
                    ((TriggerSource)_triggerSource.Value != TriggerSource.Periodic))
                {
                            // The message is built before the value is overwritten, so it names
                            // the rejected source rather than Ext1.
                            _messageService.PostErrorMsg(ErrCode.ERR_SETTING_CONFL, EnumUtils.GetGuiName((TriggerSource)_triggerSource.Value) + " is not supported in MIMO Modulation Analysis.");
                            _triggerSource.Value = TriggerSource.Ext1;
                }
            }
            else if ((TriggerSource)_triggerSource.Value != TriggerSource.Ext1)
            {
                _messageService.PostErrorMsg(ErrCode.ERR_SETTING_CONFL, EnumUtils.GetGuiName((TriggerSource)_triggerSource.Value) + " is not supported in MIMO Modulation Analysis.");
                _triggerSource.Value = TriggerSource.Ext1;
            }
        }

    }
}
