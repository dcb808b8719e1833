/*
 * Configures the EVM markers on top of the shared marker factory. It passes the marker count,
 * parameter array types, the MER-versus-carrier trace and the data handler to the base. It then
 * replaces the base X settings so stepping asks the data handler for its step size. It adds an
 * integer subcarrier position for each marker and a set of immediate actions: all markers off,
 * peak searches, minimum and peak-to-peak. Each action is bound to a data handler method and a
 * SCPI path, so the handler performs every search. It also hides the base marker coupling
 * parameter.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    [DesignerCategory("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
    {
        // Fields.
        private IDataDictionary m_data;
        /// <summary>
        /// Integer subcarrier position per marker, kept alongside the double X values from the
        /// base.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;

        // Immediate Actions.
        private ImmediateAction m_markerMax;
        /// <summary>
        /// Marker actions; each is created, wired to a data handler method and registered with the
        /// measurement's SCPI extender in the constructor.
        /// </summary>
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;

        // Constructor.
        public MarkerParamsStateFactory(DTMBEvmMeasurement meas, int markerCount, MarkerDataHandler dataHandler, IDataDictionary data)
            : base("EVM",
                   markerCount,
                   typeof(ExtendedListParameterArray),
                   typeof(ExtendedDoubleParameterArray),
                   MarkerTrace.MERVsCarr,
                   dataHandler)
        {
            this.m_data = data;
            // The marker count is placed inside the brackets, so with 12 markers this becomes
            // ":CALCulate:EVM:MARKer<12>".
            string baseScpiCmd = ":CALCulate:EVM:MARKer<" + markerCount.ToString() + ">";

            // Override the X values from base.
            for (int i = 0; i < markerCount; i++)
            {
                // Relies on the base constructor having already created markerCount X entries.
                // Each one restarts at 0, and its step and knob sizes come from the data handler
                // at the moment of stepping.
                m_markerXArray[i].DefaultValue = 0;
                m_markerXArray[i].Value = 0;
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[i].Accuracy = AccuracyFactory.Fixed(8);
            }

            // All markers off
            m_markerAOff = new ImmediateAction();
            // Clearing all markers is delegated to the data handler, and the action is exposed
            // with an empty marker bracket.
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF");

            // Marker X subcarrier array
            m_markerXSubCarrierArray = new IntParameterArray();
            m_markerXSubCarrierArray.Key = "MarkerXSubCarrier";
            // Size is set before the loop so the indexer below has markerCount elements to
            // configure.
            m_markerXSubCarrierArray.Size = markerCount;
            m_markerXSubCarrierArray.DefaultValue = 0;
            m_markerXSubCarrierArray.SaveRecallType = SaveRecallType.FullOnly;

            for (int i = 0; i < markerCount; i++)
            {
                m_markerXSubCarrierArray[i].Key = i.ToString();
                m_markerXSubCarrierArray[i].DefaultValue = 0;
                // Bounds are the full int range, so only the int type itself limits the subcarrier
                // value.
                m_markerXSubCarrierArray[i].MaxValue = int.MaxValue;
                m_markerXSubCarrierArray[i].MinValue = int.MinValue;
                // Step keys move by 500 and the knob by 1, so from 1000 one step up gives 1500.
                m_markerXSubCarrierArray[i].StepProvider = new ConstantStepProvider(500);
                m_markerXSubCarrierArray[i].RpgProvider = new ConstantStepProvider(1);
            }
            SetScpiCommand(m_markerXSubCarrierArray, baseScpiCmd + ":X:SUBCarrier", false);

            this.m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // Marked as an array action, and its callback takes an int index, so the search runs
            // for one marker chosen by index.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, baseScpiCmd + ":MAXimum");

            this.m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            // The next-peak search is reached by the ":MAXimum:NEXT" suffix and calls
            // PeakSearchNext.
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, baseScpiCmd + ":MAXimum:NEXT");

            this.m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            // Left and right next-peak searches follow the same pattern with their own suffixes
            // and handler methods.
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, baseScpiCmd + ":MAXimum:LEFT");

            this.m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, baseScpiCmd + ":MAXimum:RIGHt");

            this.m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, baseScpiCmd + ":MINimum");

            this.m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, baseScpiCmd + ":PTPeak");
            // Marker coupling from the base stays defined but is hidden from the user for this
            // measurement.
            m_markerCoupling.CustomerVisible = false;
        }
        #region StepProvider
        [DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double> {
            // Fields.
            private MarkerDataHandler m_markerDataHandler;

            // Constructor.
            public MarkerXStepProvider(MarkerDataHandler markerDataHandler) {
                m_markerDataHandler = markerDataHandler;
            }
            #region INumericStepProvider Members

            /// <summary>
            /// The step size is read from the data handler on each call, so it follows the current
            /// data. For example, with value 10, step 2 and stepCount -3, the result is 4.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount) {
                return curVal+stepCount*m_markerDataHandler.GetMarkerXStep();
            }

            #endregion
        }
        #endregion
        #region RPGProvider
        [DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double> {
            // Fields.
            private MarkerDataHandler m_markerDataHandler;

            // Constructor.
            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler) {
                m_markerDataHandler = markerDataHandler;
            }

            #region INumericStepProvider Members

            /// <summary>
            /// Works like MarkerXStepProvider but uses the handler's knob step. For example, with
            /// value 5, knob step 0.5 and count 4, the result is 7.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgCount) {
                return curVal+rpgCount*m_markerDataHandler.GetMarkerXRpgStep();
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Each peak-search callback must accept the marker index as its single int argument and
        /// return nothing.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);
    }
}
