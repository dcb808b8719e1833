/*
 * Sets up the EVM measurement's markers: a per-marker X position and sub-carrier value, plus
 * immediate actions for peak searches and all-off. Each action forwards to a method of the
 * MarkerDataHandler passed in. The handler holds the search logic, and this class only wires those
 * calls to SCPI paths. X-position stepping is also handed to the handler through two nested
 * provider classes, which ask it for the current step size on every step. The base class gets the
 * marker count, the parameter-array types and MERVsCarr as trace, and supplies m_markerXArray,
 * m_markerAOff and m_markerCoupling, which the constructor then adjusts.
 */
using System;
using System.Windows.Forms;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;
using Keysight.NativeMemory.Arrays;
using BriroDor.Measurements.ISDBTEvmMeasurement;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using System.IO.Ports;
using System.ComponentModel;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
    {
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
        {
        /// <summary>
        /// Holds one integer per marker, keyed by the marker index as a string.
        /// </summary>
        IIntParameterArray m_markerXSubCarrierArray;
        /// <summary>
        /// The base constructor runs first, so the base-supplied m_markerXArray entries exist when
        /// the loop below adjusts them.
        /// </summary>
        public MarkerParamsStateFactory(ISDBTEvmMeasurement meas, Int32 markerCount, MarkerDataHandler dataHandler)
            : base("EVM", markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.MERVsCarr, dataHandler)
            {
            // The marker count is embedded in the path: a count of 12 gives
            // ":CALCulate:EVM:MARKer<12>". Each per-marker command below appends its own suffix to
            // this prefix.
            String markerScpi = ":CALCulate:EVM:MARKer<" + markerCount.ToString() + ">";
            for (int i = 0; i < markerCount; i++)
                {
                m_markerXArray[i].DefaultValue = 0.0;
                m_markerXArray[i].Value = 0.0;
                // Step keys and knob use step sizes from the handler instead of fixed ones.
                // Fixed(8) accuracy keeps eight decimal places.
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[i].Accuracy = AccuracyFactory.Fixed(8);
                }
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            // Unlike the per-marker commands, the all-off path uses an empty "<>" rather than the
            // marker count.
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF");

            // X Sub Carrier
            m_markerXSubCarrierArray = new IntParameterArray();
            m_markerXSubCarrierArray.Key = "MarkerXSubCarrier";
            m_markerXSubCarrierArray.Size = markerCount;
            m_markerXSubCarrierArray.DefaultValue = 0;
            m_markerXSubCarrierArray.SaveRecallType = SaveRecallValueType.PerPreset;
            for (int i = 0; i < markerCount; i++)
                {
                m_markerXSubCarrierArray[i].Key = i.ToString();
                m_markerXSubCarrierArray[i].DefaultValue = 0;
                // The range spans the full Int32 range. Step keys move the value by 500 and the
                // knob by 1.
                m_markerXSubCarrierArray[i].MaxValue = Int32.MaxValue;
                m_markerXSubCarrierArray[i].MinValue = Int32.MinValue;
                m_markerXSubCarrierArray[i].StepProvider = new ConstantStepProvider(500);
                m_markerXSubCarrierArray[i].RpgProvider = new ConstantStepProvider(1);
                }
            SetScpiCommand(m_markerXSubCarrierArray, markerScpi + ":X:SUBCarrier", false);

            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // Each search action is flagged as an array action and gets a PeakSearchDelegate,
            // whose int argument passes the marker index to the handler.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, markerScpi + ":MAXimum");

            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, markerScpi + ":MAXimum:NEXT");

            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, markerScpi + ":MAXimum:LEFT");

            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, markerScpi + ":MAXimum:RIGHt");

            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, markerScpi + ":MINimum");

            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, markerScpi + ":PTPeak");

            // Hides the base class's marker-coupling setting from the user.
            m_markerCoupling.CustomerVisible = false;
            }

        #region  * MARKER SETUP *
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;
        #endregion

        /// <summary>
        /// Signature every peak-search callback must match: one int index and no result.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);

        [System.ComponentModel.DesignerCategoryAttribute("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
            {
            private MarkerDataHandler m_markerDataHandler;
            public MarkerXStepProvider(MarkerDataHandler markerDataHandler)
                {
                m_markerDataHandler = markerDataHandler;
                }

            public virtual double GetNextValue(double curVal, int stepCount)
                {
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
                }
            }


        [System.ComponentModel.DesignerCategoryAttribute("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
            {
            private MarkerDataHandler m_markerDataHandler;
            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler)
                {
                m_markerDataHandler = markerDataHandler;
                }

            public virtual double GetNextValue(double curVal, int rpgCount)
                {
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
                }
            }
        }
    }
