/*
 * Builds the marker parameters and actions for an EVM modulation analysis measurement on top of an
 * inherited common marker factory. The constructor points the inherited per-marker X controls at
 * providers that ask the marker data handler for step sizes, adds integer subcarrier and symbol
 * position arrays, and registers marker actions whose callbacks all go to that same data handler.
 * Every SCPI path except all-off is built from one per-marker prefix. The two provider classes at
 * the end turn a step or knob count into a new X value.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public class ModAnalysisMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        private IIntParameterArray m_markerXSubCarrierArray;
        private IIntParameterArray m_markerXSymbolArray;

        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;

        /// <summary>
        /// The base receives the trace name, the marker count, the array types to use, the symbol
        /// trace and the data handler before any of the setup below runs.
        /// </summary>
        public ModAnalysisMarkerParamsStateFactory(WimaxOfdmaModAnalysisMeasurement meas, int markerCount, WimaxOfdmaModAnalysisMarkerDataHandler dataHandler)
            : base("EVM",
                   markerCount,
                   typeof(ExtendedListParameterArray),
                   typeof(ExtendedDoubleParameterArray),
                   MarkerTrace.Symbol,
                   dataHandler)
        {
            // Traced with markerCount 4, the prefix is ":CALCulate:EVM:MARKer<4>", so the
            // subcarrier command becomes ":CALCulate:EVM:MARKer<4>:X:SUBCarrier".
            string markerBaseScpi = ":CALCulate:EVM:MARKer<" + markerCount.ToString() + ">";
            // Replaces the X providers on entries 0 to markerCount-1 of the inherited array, so
            // the X step follows whatever the handler reports when a step is taken.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
            }

            // All-off uses its own fixed SCPI path rather than the per-marker prefix, and its
            // callback takes no marker index.
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF");


            // subcarrier
            m_markerXSubCarrierArray = new IntParameterArray();
            m_markerXSubCarrierArray.Key = "MarkerXSubCarrier";
            m_markerXSubCarrierArray.Size = markerCount;
            // The array default and each element default below are both set to the same value.
            m_markerXSubCarrierArray.DefaultValue = -420;
            m_markerXSubCarrierArray.SaveRecallType = WaveSaveRecall.RecallTrace;

            for (int i = 0; i < markerCount; i++)
            {
                // Each element is keyed by its index as a string, "0", "1" and so on.
                m_markerXSubCarrierArray[i].Key = i.ToString();
                m_markerXSubCarrierArray[i].DefaultValue = -420;
                // The range is the full int range, so these settings never clamp a value.
                m_markerXSubCarrierArray[i].MaxValue = int.MaxValue;
                m_markerXSubCarrierArray[i].MinValue = int.MinValue;
                // A step moves the subcarrier by 10, while one knob detent moves it by 1.
                m_markerXSubCarrierArray[i].StepProvider = new ConstantStepProvider(10d);
                m_markerXSubCarrierArray[i].RpgProvider = new ConstantStepProvider(1d);
            }

            SetScpiCommand(m_markerXSubCarrierArray, markerBaseScpi+":X:SUBCarrier", false);

            // Symbol
            m_markerXSymbolArray = new IntParameterArray();
            m_markerXSymbolArray.Key = "MarkerXSymbol";
            m_markerXSymbolArray.Size = markerCount;
            m_markerXSymbolArray.DefaultValue = 1;
            m_markerXSymbolArray.SaveRecallType = WaveSaveRecall.RecallTrace;

            for (int i = 0; i < markerCount; i++)
            {
                m_markerXSymbolArray[i].Key = i.ToString();
                // The symbol position defaults to 1 and moves by 1 for both step and knob.
                m_markerXSymbolArray[i].DefaultValue = 1;
                m_markerXSymbolArray[i].MaxValue = int.MaxValue;
                m_markerXSymbolArray[i].MinValue = int.MinValue;
                m_markerXSymbolArray[i].StepProvider = new ConstantStepProvider(1d);
                m_markerXSymbolArray[i].RpgProvider = new ConstantStepProvider(1d);
            }

            SetScpiCommand(m_markerXSymbolArray, markerBaseScpi+":X:SYMBol", false);

            // Max
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // IsArray makes this a per-marker action, and the delegate type passes the marker
            // index to the handler.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            // Same six-property setup as the search actions below, which differ only in callback
            // and SCPI suffix.
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);  
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, markerBaseScpi+":MAXimum");


            // NextLowest
            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            // Bound to the ":MAXimum:NEXT" suffix and handled by PeakSearchNext.
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, markerBaseScpi+":MAXimum:NEXT");


            // NextLeft
            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            // Next-left search, registered under ":MAXimum:LEFT".
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, markerBaseScpi+":MAXimum:LEFT");


            // NextRight
            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            // Next-right search, registered under ":MAXimum:RIGHt".
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, markerBaseScpi+":MAXimum:RIGHt");

            // Minimum
            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            // Minimum search, registered under ":MINimum".
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, markerBaseScpi+":MINimum");

            // PeakToPeak
            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            // Peak-to-peak search, registered under ":PTPeak".
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, markerBaseScpi+":PTPeak");

            // Hides the inherited coupling control from the customer for this measurement.
            m_markerCoupling.CustomerVisible = false;
        }

        //  Declared as private to keep things simple and clean cut.
        private delegate void PeakSearchDelegate(int index);
    }

    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// The handler is held, not copied, so every call reads the handler's current step.
        /// </summary>
        private WimaxOfdmaModAnalysisMarkerDataHandler m_markerDataHandler;

        public MarkerXStepProvider(WimaxOfdmaModAnalysisMarkerDataHandler markerDataHandler)
            : base()
        {
            m_markerDataHandler = markerDataHandler;
        }

        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // The step is fetched from the handler on each call. For example, curVal 100,
            // stepCount -2 and a step of 5 give 90, so a negative count moves left.
            return (curVal + (stepCount * m_markerDataHandler.GetMarkerXStep()));
        }
    }

    [DesignerCategory("")]
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Same handler reference as the step provider, but it is used for knob turns.
        /// </summary>
        private WimaxOfdmaModAnalysisMarkerDataHandler m_markerDataHandler;

        public MarkerXRpgProvider(WimaxOfdmaModAnalysisMarkerDataHandler markerDataHandler)
            : base()
        {
            m_markerDataHandler = markerDataHandler;
        }

        public virtual double GetNextValue(double curVal, int rpgCount)
        {
            // Uses the knob step rather than the key step. For example, curVal 10, rpgCount 3 and
            // a knob step of 0.5 give 11.5.
            return (curVal + (rpgCount * m_markerDataHandler.GetMarkerXRpgStep()));
        }
    }

}
