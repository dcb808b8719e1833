/*
 * Turns off automatic symbol timing adjustment whenever Utilities.Is11ag_OFDM reports the current
 * radio standard, and posts an error through the instrument's message service. FirstChange and
 * Adjust make the same check after the base step and differ only in the message text; the Adjust
 * text adds that the value is changed to Manual. The radio standard node is the only superior.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class SymbolTimeAdjustAutoDepInfo : DataObjDepInfo
    {
        public SymbolTimeAdjustAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.SymbolTimeAdjustAuto),
            data, m_superiors)
        {
            m_symbolTimeAdjustAuto = _data.SafeGet<IBooleanParameter>(NameStrings.SymbolTimeAdjustAuto);
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        private IEnumParameter m_radioStd;
        private IBooleanParameter m_symbolTimeAdjustAuto;

        #region IDataState Imp
        public override void FirstChange()
        {
            base.FirstChange();
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                // The flag is cleared and the error posted only when the flag was true, so a
                // repeated call with the flag already false posts nothing.
                if (m_symbolTimeAdjustAuto.Value == true)
                {
                    m_symbolTimeAdjustAuto.Value = false;
                    // The message service is looked up on each occurrence, and the error goes out
                    // as an illegal parameter value after the flag has been cleared.
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Auto Symbol Timing Adjust is not supported in current Radio Std");
                }
            }
        }
        public override void Adjust()
        {
            base.Adjust();
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                if (m_symbolTimeAdjustAuto.Value == true)
                {
                    m_symbolTimeAdjustAuto.Value = false;
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Auto Symbol Timing Adjust is not supported in current Radio Std. Its value is changed to Manual");
                }
            }
        }
        #endregion
        private static Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo) };

    }
    
}
