/*
 * Keeps the selected window number consistent with the selected trace number, using the pairing 4
 * with 4, 3 with 2, 2 with 3 and anything else with 1. Its only supporter is the trace dependency,
 * so Adjust derives the window from the trace, while FirstChange goes the other way and derives
 * the trace from the window.
 */
using System;
using BriroDor.Measurements.WlanEvm;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class MimoCurrentSelectedWindowDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] sups = new[] { typeof (MimoCurrentSelectedTraceDepInfo) };

        private IIntParameter m_selectedTrace;
        private IIntParameter m_selectedWindow;

        public MimoCurrentSelectedWindowDepInfo(IDataDictionary data) : base(
            (IParameter)data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow"), sups)
        {
            m_selectedTrace = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
            m_selectedWindow = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Example: window 2 gives trace 3, and window 1 or any value outside 2 to 4 gives
            // trace 1.
            if (m_selectedWindow.Value == 4)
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

        // Overridden to reset the window type when trace within window is changed so as to keep communication consistent 
        public override void Adjust()
        {
            base.Adjust();

            // This is the same pairing as in FirstChange, applied in the other direction; since it
            // swaps only 2 and 3, a trace set from a window maps back to that same window.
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
    }
}
