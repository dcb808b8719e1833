/*
 * Keeps the selected trace number consistent with the selected window number, and resets the trace
 * when the MIMO type or radio standard changes. Trace and window use the same pairing in both
 * directions: 4 with 4, 3 with 2, 2 with 3, and anything else with 1, so applying it twice returns
 * the original value. FirstChange writes the window from the trace, while Adjust writes the trace
 * from the window, which lets MimoCurrentSelectedWindowDepInfo, doing the reverse, stay in
 * agreement.
 */
using System;
using BriroDor.Measurements.WlanEvm;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class MimoCurrentSelectedTraceDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Supporters that can start Adjust; the window dependency is listed so that a window
        /// change is translated back into a trace.
        /// </summary>
        private static Type[] sups = new[] { typeof (WlanMimoTypeDepInfo), typeof (WlanMimoRadioStdDepInfo), 
                                             typeof (MimoCurrentSelectedWindowDepInfo) };

        private IEnumParameter m_mimoType;
        private IEnumParameter m_radioStd;

        private IIntParameter m_selectedWindow;
        private IIntParameter m_selectedTrace;

        public MimoCurrentSelectedTraceDepInfo(IDataDictionary data) : base(
            (IParameter)data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace"), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoType = data.SafeGet<IEnumParameter>(NameStrings.MimoType);

            m_selectedWindow = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");
            m_selectedTrace = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
        }
        
        public override void FirstChange()
        {
            base.FirstChange();

            // Example: trace 3 selects window 2, and a trace of 1 or any value outside 2 to 4
            // selects window 1.
            if (m_selectedTrace.Value == 4)
            {
                m_selectedWindow.Value = 4;
            }

            else if (m_selectedTrace.Value == 3)
            {
                m_selectedWindow.Value = 2;
            }

            else if (m_selectedTrace.Value == 2)
            {
                m_selectedWindow.Value = 3;
            }

            else
                m_selectedWindow.Value = 1;
        }

        // Overridden to reset trace type within window when Mimo Type changes
        // If window has been changed, then reset the corresponding trace type so that communication is consistent 
        public override void Adjust()
        {
            base.Adjust();

            // A MIMO type or radio standard change puts the trace back to 1 whatever the window
            // is.
            if ((_dependencyResolver.Instigator is WlanMimoTypeDepInfo) || (_dependencyResolver.Instigator is WlanMimoRadioStdDepInfo))
            {
                m_selectedTrace.Value = 1;
            }

            else if (m_selectedWindow.Value == 4)
            {
                m_selectedTrace.Value = 4;
            }

            else if (m_selectedWindow.Value == 3)
            {
                m_selectedTrace.Value = 2;
            }

            else if (m_selectedWindow.Value == 2)
            {
                m_selectedTrace.Value = 3;
            }

            else
                m_selectedTrace.Value = 1;
        }
    }
}
