/*
 * Sets up the EVM marker state. The base class receives the marker count, the list and double
 * array types, the MER-versus-carrier trace and the data handler. The constructor then tunes each
 * marker's X parameter, adds a per-marker subcarrier parameter and registers all-off and
 * peak-search actions under SCPI paths. The step and knob sizes for marker X are not fixed: the
 * two nested provider classes ask the MarkerDataHandler for them on every change. Every action
 * calls back into that same handler, so one handler instance is shared by the providers and all
 * actions.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
    {
        IIntParameterArray m_markerXSubCarrierArray;
        ImmediateAction m_markerMax;
        ImmediateAction m_markerNextLower;
        ImmediateAction m_markerNextLeft;
        ImmediateAction m_markerNextRight;
        ImmediateAction m_markerMin;
        ImmediateAction m_markerPkToPk;

        public MarkerParamsStateFactory(CMMBEvmMeasurement meas, int markerCount, MarkerDataHandler dataHandler)
            : base("EVM", markerCount, typeof(ExtendedListParameterArray),
                   typeof(ExtendedDoubleParameterArray), MarkerTrace.MERVsCarr, dataHandler)
        {

            // The prefix embeds the marker count: markerCount 12 gives
            // ":CALCulate:EVM:MARKer<12>", and suffixes such as ":MAXimum" are appended to it. The
            // AOFF command below uses a literal "<>" instead.
            var scpi = ":CALCulate:EVM:MARKer<" + markerCount + ">";

            // m_markerXArray comes from the base class. Each of its first markerCount entries
            // starts at 0.0, gets eight-place fixed accuracy and takes its step sizes from
            // dataHandler.
            for (int index = 0; index < markerCount; index++)
            {
                m_markerXArray[index].DefaultValue = 0.0;
                m_markerXArray[index].Value = 0.0;
                m_markerXArray[index].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[index].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[index].Accuracy = AccuracyFactory.Fixed(8);
            }

            // All-off is a single action wired straight to dataHandler.MarkerAllOff through a
            // parameterless Action. The search actions below, by contrast, take a marker index.
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new System.Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF");

            // Subcarrier positions are whole numbers allowed over the full int range, so these
            // limits never clamp a value. Steps are 500 for the StepProvider and 1 for the
            // RpgProvider.
            m_markerXSubCarrierArray = new IntParameterArray();
            m_markerXSubCarrierArray.Key = "MarkerXSubCarrier";
            m_markerXSubCarrierArray.Size = markerCount;
            m_markerXSubCarrierArray.DefaultValue = 0;
            m_markerXSubCarrierArray.SaveRecallType = reSaveRecallType.Original;

            for (int index = 0; index < markerCount; index++)
            {
                m_markerXSubCarrierArray[index].Key = index.ToString();
                m_markerXSubCarrierArray[index].DefaultValue = 0;
                m_markerXSubCarrierArray[index].MaxValue = int.MaxValue;
                m_markerXSubCarrierArray[index].MinValue = int.MinValue;
                m_markerXSubCarrierArray[index].StepProvider = new ConstantStepProvider(500);
                m_markerXSubCarrierArray[index].RpgProvider = new ConstantStepProvider(1);
            }
            this.SetScpiCommand(m_markerXSubCarrierArray, scpi + ":X:SUBCarrier", false);


            // Each search action is flagged IsArray and wraps its handler method in
            // PeakSearchDelegate, so the callback receives an int index. The five actions that
            // follow repeat this setup with a different handler method and SCPI suffix.
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, scpi + ":MAXimum");

            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, scpi + ":MAXimum:NEXT");

            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, scpi + ":MAXimum:LEFT");

            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, scpi + ":MAXimum:RIGHt");

            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, scpi + ":MINimum");

            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, scpi + ":PTPeak");

            // Marker coupling, inherited from the base class, is made not customer-visible for
            // this measurement.
            m_markerCoupling.CustomerVisible = false;
        }

        [DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            MarkerDataHandler m_markerDataHandler;
            public MarkerXStepProvider(MarkerDataHandler markerDataHandler)
            {
                this.m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Moves stepCount steps from curVal using the step the handler reports at call time.
            /// For example, curVal 10.0, stepCount -2 and a step of 0.5 give 9.0. A step of zero
            /// leaves the value unchanged.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                return curVal + stepCount * this.m_markerDataHandler.GetMarkerXStep();
            }
        }

        [DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            MarkerDataHandler m_markerDataHandler;
            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler)
            {
                this.m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Same arithmetic as MarkerXStepProvider but with GetMarkerXRpgStep. For example,
            /// curVal 3.0, rpgCount 4 and a step of 0.25 give 4.0.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                return curVal + rpgCount * this.m_markerDataHandler.GetMarkerXRpgStep();
            }
        }

        /// <summary>
        /// The signature every peak-search callback above must match: it returns nothing and takes
        /// one int argument named index.
        /// </summary>
        delegate void PeakSearchDelegate(int index);
    }
}
