/*
 * Sets up the marker state of a channel power measurement. The base constructor receives the
 * "CHPower" prefix, the marker count, the amplitude and frequency array types, the RF spectrum
 * trace and the data handler. The constructor then gives each marker X frequency parameter step
 * and knob providers that read their increment from the data handler. It also registers two SCPI
 * immediate actions, all-markers-off and peak search to maximum, and both of them call into that
 * same handler.
 */
using System;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements.ChannelPower
{
    public class CMMBChpMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        public const int TOTAL_MARKER_NUM = 12;
        ImmediateAction m_markerMax;

        public CMMBChpMarkerParamsStateFactory(ChpMeasurement meas, 
                    int markerCount, CMMBChpMarkerDataHandler dataHandler, string scpiName, IDataDictionary dataDictionary)
            : base("CHPower",
                   markerCount, 
                   typeof(ExtendedAmplitudeParameterArray),
                   typeof(ExtendedFrequencyParameterArray),
                   ChpMarkerTrace3.RFSpectrum,
                   dataHandler, dataDictionary)
        {
            // The marker count goes inside the angle brackets, so scpiName "CHPower" with
            // markerCount 12 gives ":CALCulate:CHPower:MARKer<12>", which the MAXimum command
            // below is built on.
            System.String markerNum = ":CALCulate:" + scpiName + ":MARKer<" + markerCount.ToString() + ">";
            // m_markerXArray comes from the base class. The providers ask the handler for the
            // increment on every call, so the step follows the handler's current state and is not
            // fixed at construction.
            foreach (IFrequencyParameter freqParameter in m_markerXArray)
            {
                freqParameter.RpgProvider = new MarkerXRpgProvider(dataHandler);
                freqParameter.StepProvider = new MarkerXStepProvider(dataHandler);
            }

            // m_markerAOff is an inherited field. Its SCPI path uses empty brackets "MARKer<>",
            // unlike the counted path used for MAXimum.
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(
                m_markerAOff,
                ":CALCulate:" + scpiName + ":MARKer<>:AOFF");

            //New Action
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = string.Empty;
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            // PeakSearchDelegate takes an int index, which matches the signature of
            // dataHandler.PeakSearchMax. The delegate type is declared at the end of this class.
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);                            
            meas.ScpiExtender.SetImmediateActionCommand(
                m_markerMax,
                markerNum + ":MAXimum");

            // Marker coupling, built by the base factory, is hidden from the user for this
            // measurement.
            m_markerCoupling.CustomerVisible = false;
        }

        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private CMMBChpMarkerDataHandler m_markerDataHandler;

            public MarkerXStepProvider(CMMBChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// The result is linear in stepCount, so negative counts move the value down. For
            /// example, curVal 1e9, stepCount -2 and a handler step of 1e6 give 998e6.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
            }
        }

        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private CMMBChpMarkerDataHandler m_markerDataHandler;

            public MarkerXRpgProvider(CMMBChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Same arithmetic as the step provider, but it uses the handler's knob increment. For
            /// example, curVal 5e8, rpgCount 3 and an increment of 1e4 give 500030000.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
            }
        }

        #region delegate method

        private delegate void PeakSearchDelegate(int index);      
    
        #endregion
    }

    
}
