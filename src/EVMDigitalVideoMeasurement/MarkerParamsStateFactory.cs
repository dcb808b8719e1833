/*
 * Builds the EVM marker state on top of the common marker factory. It holds per-marker X values
 * whose step sizes are read live from a MarkerDataHandler, and per-marker integer arrays for
 * subcarrier, date-time and data-count positions. It also creates immediate actions for all-off
 * and peak searches. Each action calls a handler method and is bound by the measurement's
 * ScpiExtender to a :CALCulate:EVM:MARKer command. The one handler passed in is shared by every
 * provider and action, and the marker count fixes every array size and loop bound.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Step-key provider whose increment is asked from the handler on every call, so it follows
        /// the handler's current state instead of a fixed value.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private MarkerDataHandler m_markerDataHandler;

            public MarkerXStepProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Moves by stepCount whole steps. For example, curVal 10, stepCount -2 and a step of
            /// 0.5 give 9.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
            }
        }

        /// <summary>
        /// Knob counterpart of MarkerXStepProvider, using the handler's knob step instead.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private MarkerDataHandler m_markerDataHandler;

            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Adds rpgCount knob steps. For example, curVal 3, rpgCount 4 and a step of 0.25 give
            /// 4.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
            }
        }
        /// <summary>
        /// The base is given the "EVM" name, the marker count, the array types to use and MERVsCarr
        /// as the marker trace.
        /// </summary>
        public MarkerParamsStateFactory(EVMDigitalVideoMeasurement meas, int markerCount, MarkerDataHandler dataHandler)
            :base("EVM", markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.MERVsCarr, dataHandler)
        {
            // Shared prefix for the per-marker commands registered below.
            string rangePrefix = ":CALCulate:EVM:MARKer<" + markerCount.ToString() + ">";
            
            // Resets every marker X created by the base to 0 and gives it the handler-driven step
            // and knob providers.
            for (int mkr = 0; mkr < markerCount; mkr++)
            {
                m_markerXArray[mkr].DefaultValue = 0;
                m_markerXArray[mkr].Value = 0;
                m_markerXArray[mkr].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[mkr].RpgProvider = new MarkerXRpgProvider(dataHandler);
                // X values keep eight fixed digits of accuracy.
                m_markerXArray[mkr].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(8);
            }

            // The all-off action calls MarkerAllOff and is reachable through its own SCPI command.
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF"); 

            // Per-marker subcarrier positions. They are saved with the state and sized to the
            // marker count.
            m_markerXSubCarrierArray = new IntParameterArray();
            m_markerXSubCarrierArray.Key = "MarkerXSubCarrier";
            m_markerXSubCarrierArray.Size = markerCount;
            m_markerXSubCarrierArray.DefaultValue = 0;
            m_markerXSubCarrierArray.SaveRecallType = BriroDor.InstInterfaces.MeasResultsRecallTypes.State;
            for (int mkr = 0; mkr < markerCount; mkr++)
            {
                // Each element is keyed by its index: "0", "1" and so on.
                m_markerXSubCarrierArray[mkr].Key = mkr.ToString();
                m_markerXSubCarrierArray[mkr].DefaultValue = 0;
                // Any int is accepted, so no range check limits the subcarrier value.
                m_markerXSubCarrierArray[mkr].MaxValue = int.MaxValue;
                m_markerXSubCarrierArray[mkr].MinValue = int.MinValue;
                // Step keys move 500 subcarriers and the knob moves 1.
                m_markerXSubCarrierArray[mkr].StepProvider = new ConstantStepProvider(500);
                m_markerXSubCarrierArray[mkr].RpgProvider = new ConstantStepProvider(1);
            }
            SetScpiCommand(m_markerXSubCarrierArray, rangePrefix + ":X:SUBCarrier", false);

            // Per-marker date-time positions. Unlike the subcarrier array, these cannot go below
            // 0, and no step providers are set.
            m_markerXDateTimeArray = new IntParameterArray();
            m_markerXDateTimeArray.Key = "MarkerXDateTime";
            m_markerXDateTimeArray.Size = markerCount;
            m_markerXDateTimeArray.DefaultValue = 0;
            m_markerXDateTimeArray.SaveRecallType = BriroDor.InstInterfaces.MeasResultsRecallTypes.State;
            for (int mkr = 0; mkr < markerCount; mkr++)
            {
                m_markerXDateTimeArray[mkr].Key = mkr.ToString();
                m_markerXDateTimeArray[mkr].DefaultValue = 0;
                m_markerXDateTimeArray[mkr].MaxValue = int.MaxValue;
                m_markerXDateTimeArray[mkr].MinValue = 0;
            }
            SetScpiCommand(m_markerXDateTimeArray, rangePrefix + ":X:DATetime", false);

            // Per-marker data-count positions. Their steps come from the same handler-driven
            // providers as the marker X values.
            m_markerXDateCountArray = new IntParameterArray();
            m_markerXDateCountArray.Key = "MarkerXDataCount";
            m_markerXDateCountArray.Size = markerCount;
            m_markerXDateCountArray.DefaultValue = 0;
            m_markerXDateCountArray.SaveRecallType = BriroDor.InstInterfaces.MeasResultsRecallTypes.State;
            for (int mkr = 0; mkr < markerCount; mkr++)
            {
                m_markerXDateCountArray[mkr].Key = mkr.ToString();
                m_markerXDateCountArray[mkr].DefaultValue = 0;
                m_markerXDateCountArray[mkr].MaxValue = int.MaxValue;
                m_markerXDateCountArray[mkr].MinValue = int.MinValue;
                m_markerXDateCountArray[mkr].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXDateCountArray[mkr].RpgProvider = new MarkerXRpgProvider(dataHandler);
            }
           
            // Each peak-search action below is marked as an array action and set visible. It calls
            // a handler method through PeakSearchDelegate, which receives an int index.
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = ""; //ignore red text
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            // PeakSearchMax runs when the :MAXimum command or its UI action fires.
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, rangePrefix + ":MAXimum");

            // The next-peak, next-left and next-right searches follow the same pattern, each with
            // its own handler method and command suffix.
            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = ""; //ignore red text
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, rangePrefix + ":MAXimum:NEXT");
            
            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = ""; //ignore red text
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, rangePrefix + ":MAXimum:LEFT");

            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = ""; //ignore red text
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, rangePrefix + ":MAXimum:RIGHt");

            // Minimum search, bound to :MINimum.
            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = ""; //ignore red text
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, rangePrefix + ":MINimum");

            // Peak-to-peak search, bound to :PTPeak.
            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = ""; //ignore red text
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, rangePrefix + ":PTPeak");

            // Hides the marker-coupling setting, which comes from the base factory, from the user.
            this.m_markerCoupling.CustomerVisible = false;

        }

        /// <summary>
        /// Signature shared by all peak-search callbacks; each takes an int index.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);

        /// <summary>
        /// Parameter arrays built in the constructor, one element per marker.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;
        private IIntParameterArray m_markerXDateTimeArray;
        private IIntParameterArray m_markerXDateCountArray;

        /// <summary>
        /// Immediate actions built in the constructor; each is bound to one SCPI command.
        /// </summary>
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;
    }
}
