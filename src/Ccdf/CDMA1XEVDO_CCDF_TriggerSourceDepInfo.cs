/*
 * Sets the CCDF trigger source from the radio device each time the dependency adjusts. A BTS
 * device is triggered from External 1, and every other device triggers on RF burst.
 */
using System;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.Ccdf
{
    public class CDMA1XEVDO_CCDF_TriggerSourceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The radio device is the only superior, so the trigger source follows changes to it.
        /// </summary>
        private static Type[] _superiors = new Type[]      
        { 
            typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo) 
        };
        private IEnumParameter<TriggerSource> _triggerSource;
        private IEnumParameter<RadioDevice> _radioDevice;

        public CDMA1XEVDO_CCDF_TriggerSourceDepInfo(IDataDictionary data)
         : base(data.SafeGet<IEnumParameter>("TriggerSource"), data, _superiors)
        {
            _triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override void Adjust()
        {
            // The base class adjusts first, and then the trigger source is overwritten, so any
            // value set earlier is replaced on every adjust.
            base.Adjust();
            AdjustTriggerSource();
        }

        private void AdjustTriggerSource()
        {
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                // BTS triggers externally, while other devices use RF burst, as the else branch
                // shows.
                _triggerSource.Value = TriggerSource.External1;
            }
            else
            {
                _triggerSource.Value = TriggerSource.RfBurst;
            }
        }
    }
}
