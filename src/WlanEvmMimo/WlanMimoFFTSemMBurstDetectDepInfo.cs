/*
 * Dependency objects for MIMO EVM and FFT SEM parameters: two multi-burst detection switches,
 * average state, average number and the multi-burst short filter switch. Each passes its parameter
 * together with the data dictionary to the base. Only the two detection classes add behaviour. On
 * first change they switch detection off and post ERR_SETTING_CONFL when it is on and the product
 * family is neither of the two families tested. The other three only register their parameter.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class WlanMimoFFTSemMBurstDetectDepInfo : global::Common.DR.DataObjDepInfo
    {
        public WlanMimoFFTSemMBurstDetectDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.MimoFFTSemMBurstDetect), data)
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Detection stays on only for the two product families tested here; on any other
            // family an enabled switch is turned off and the error is then posted.
            if (((Boolean)_externalObj.Value) && (LicenseUtil.InstrumentProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.B2000) 
                                                && (LicenseUtil.InstrumentProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.RTSA))
            {
                _externalObj.Value = false;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ErrCode.ERR_SETTING_CONFL, "MBurst detection FFT Sem is not supported by this instrument");
            }
        }
    }

    public class WlanMimoEvmMBurstDetectDepInfo : global::Common.DR.DataObjDepInfo
    {
        public WlanMimoEvmMBurstDetectDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.MimoEvmMBurstDetect), data)
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Same rule as the FFT SEM detection class, applied to the EVM detection switch with
            // its own message text.
            if (((Boolean)_externalObj.Value) && (LicenseUtil.InstrumentProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.B2000) 
                                                && (LicenseUtil.InstrumentProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.RTSA))
            {
                _externalObj.Value = false;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ErrCode.ERR_SETTING_CONFL, "MBurst detection Evm is not supported by this instrument");
            }
        }
    }

    /// <summary>
    /// Plain registration of the "Average State" parameter with no override, so all behaviour comes
    /// from the base class.
    /// </summary>
    public class WlanMimoEvmAverageStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        public WlanMimoEvmAverageStateDepInfo( IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("Average State"), data)
        {
        }
    }

    /// <summary>
    /// Registers the integer "Average Number" parameter the same way, with no added behaviour.
    /// </summary>
    public class WlanMimoEvmAverageNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        public WlanMimoEvmAverageNumberDepInfo( IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("Average Number"), data)
        {
        }
    }

    public class WlanMimoEvmMBurstFilterShortDepInfo : global::Common.DR.DataObjDepInfo
    {
        public WlanMimoEvmMBurstFilterShortDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.MimoEvmMBurstFilterShort), data)
        {
        }
    }
}
