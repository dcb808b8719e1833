/*
 * Builds the marker parameters and search actions for a WLAN EVM measurement on top of the common
 * marker factory. The constructor adds per-marker subcarrier, symbol and time arrays. It binds
 * each search or all-off action to a method on the shared marker data handler, registers a SCPI
 * command for it, and publishes it in DataDictionary under a fixed key. The two provider classes
 * at the end compute step and knob increments by asking that same handler for the step size on
 * every call, so increments follow the handler's current state rather than a value fixed at
 * construction.
 */
using System.ComponentModel;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;

namespace BriroDor.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class WlanEVMMarkerStateFactory : CommonMarkerStateFactory
    {
        #region Delegates
        /// <summary>
        /// Signature the search callbacks are bound to, so each handler search method must take
        /// exactly one int.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);
        #endregion Delegates

        /// <summary>
        /// Per-marker X positions in subcarrier units, excluded from save and recall.
        /// </summary>
        private IDoubleParameterArray m_markerXSubCarrierArray;
        private IDoubleParameterArray m_markerXSymbolArray;
        /// <summary>
        /// Per-marker X positions as a time value, also excluded from save and recall.
        /// </summary>
        private ITimeParameterArray m_markerXPFEArray;

        private ImmediateAction m_markerMax, 
                                    m_markerNextLower, 
                                    m_markerNextLeft,
                                    m_markerNextRight,
                                    m_markerMin,
                                    m_markerPkToPk;

        public WlanEVMMarkerStateFactory(WlanEvmMeasurement meas, int markerCount, WlanEVMMarkerDataHandler dataHandler, MarkerTrace mt = MarkerTrace.Polar)
            : base(meas.ScpiName, markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), mt, dataHandler)
        {
            // The marker count goes between the angle brackets; for a ScpiName of "X" and 12
            // markers this yields ":CALCulate:X:MARKer<12>", whereas the AOFF command below uses
            // empty brackets.
            string scpiString = ":CALCulate:" + meas.ScpiName + ":MARKer<" + markerCount.ToString() + ">";

            // Replaces the providers on the base X array, which must already hold markerCount
            // entries, so its step and knob sizes come from the data handler.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
            }

            m_markerAOff = new ImmediateAction();
            // Unlike the search actions, all-off takes no index and is bound as a parameterless
            // System.Action.
            m_markerAOff.CallbackDelegate = new System.Action(dataHandler.MarkerAllOff);
            
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:" + meas.ScpiName + ":MARKer<>:AOFF");
            
            DataDictionary.Add("AllOffAction", m_markerAOff);

            // NaN is allowed so a marker can hold no subcarrier position, and the full double
            // range means no clamping. Steps are a constant 1, so 3.00 moves to 4.00 on one step,
            // shown with two decimals.
            m_markerXSubCarrierArray = new DoubleParameterArray() { Key = NameStrings.MarkerXSubCarrier as string, Size = markerCount, SaveRecallType = SaveRecallTypes.None };

            for (int i = 0; i < markerCount; i++)
            {
                m_markerXSubCarrierArray[i].FormatString = "{0:F2}";
                m_markerXSubCarrierArray[i].NanAllowed = true;
                m_markerXSubCarrierArray[i].Key = i.ToString();
                m_markerXSubCarrierArray[i].DefaultValue = 0.0;
                m_markerXSubCarrierArray[i].MaxValue = double.MaxValue;
                m_markerXSubCarrierArray[i].MinValue = double.MinValue;
                m_markerXSubCarrierArray[i].RpgProvider = new ConstantStepProvider(1);
                m_markerXSubCarrierArray[i].StepProvider = new ConstantStepProvider(1);
            }

            // Configured exactly like the subcarrier array: NaN allowed, unbounded, zero default
            // and a constant step of 1.
            m_markerXSymbolArray = new DoubleParameterArray() { Key = NameStrings.MarkerXSymbol as string, Size = markerCount, SaveRecallType = SaveRecallTypes.None };

            for (int i = 0; i < markerCount; i++)
            {
                m_markerXSymbolArray[i].FormatString = "{0:F2}";
                m_markerXSymbolArray[i].NanAllowed = true;
                m_markerXSymbolArray[i].Key = i.ToString();
                m_markerXSymbolArray[i].DefaultValue = 0.0;
                m_markerXSymbolArray[i].MaxValue = double.MaxValue;
                m_markerXSymbolArray[i].MinValue = double.MinValue;
                m_markerXSymbolArray[i].RpgProvider = new ConstantStepProvider(1);
                m_markerXSymbolArray[i].StepProvider = new ConstantStepProvider(1);
            }

            // Unlike the two arrays above, this one sets no format string and uses the
            // handler-driven providers instead of a constant step.
            m_markerXPFEArray = new TimeParameterArray(){ Key = NameStrings.MarkerXPFETime as string, Size = markerCount, SaveRecallType = SaveRecallTypes.None };

            for (int i = 0; i < markerCount; i++)
            {
                m_markerXPFEArray[i].Key = i.ToString();
                m_markerXPFEArray[i].NanAllowed = true;
                // Its default is -2.50e-7, not the zero default of the other two arrays.
                m_markerXPFEArray[i].DefaultValue = -2.50e-7;
                m_markerXPFEArray[i].MaxValue = double.MaxValue;
                m_markerXPFEArray[i].MinValue = double.MinValue;
                m_markerXPFEArray[i].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXPFEArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
            }

            // Each search action is marked as an array action, is visible to the user, and calls
            // one handler search method; only the callback and the SCPI suffix differ among the
            // six actions.
            m_markerMax = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, scpiString + ":MAXimum");

            m_markerNextLower = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, scpiString + ":MAXimum:NEXT");

            m_markerNextLeft = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, scpiString + ":MAXimum:LEFT");

            m_markerNextRight = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, scpiString + ":MAXimum:RIGHt");

            m_markerMin = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, scpiString + ":MINimum");

            m_markerPkToPk = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk) };
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, scpiString + ":PTPeak");

            // Turns on user visibility of the coupling parameter that the base factory provides.
            m_markerCoupling.CustomerVisible = true;

            // The search actions are published under fixed keys, alongside "AllOffAction" above.
            DataDictionary.Add("PeakSearchAction", m_markerMax);
            DataDictionary.Add("NextPeakAction", m_markerNextLower);
            DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);
            DataDictionary.Add("NextPeakRightAction", m_markerNextRight);
            DataDictionary.Add("MinSearchAction", m_markerMin);
            DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);
        }
    }

    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        WlanEVMMarkerDataHandler m_markerDataHandler;

        public MarkerXStepProvider(WlanEVMMarkerDataHandler markerDataHandler)
        { 
            m_markerDataHandler = markerDataHandler;
        }
        #region INumericStepProvider<double> Members
        /// <summary>
        /// Moves linearly by the handler's current step, e.g. curVal 10, stepCount -2 and a step of
        /// 0.5 give 9.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
        }
        #endregion
    }
    [DesignerCategory("")]
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        WlanEVMMarkerDataHandler m_markerDataHandler;

        public MarkerXRpgProvider(WlanEVMMarkerDataHandler markerDataHandler)
        {
            m_markerDataHandler = markerDataHandler;
        }
        #region INumericStepProvider<double> Members
        /// <summary>
        /// Same rule with the handler's knob step: curVal 10, rpgCount 3 and a knob step of 0.1
        /// give 10.3.
        /// </summary>
        public virtual double GetNextValue(double curVal, int rpgCount)
        {
            return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
        }
        #endregion
    }
}
