/*
 * Builds the CHPower marker parameters for a digital video channel power measurement on top of the
 * common marker factory. It routes marker X knob and step changes to the data handler, which
 * supplies the step sizes. It also registers the SCPI actions for turning all markers off and for
 * a per-marker peak search, both of which call into the same handler.
 */
using System;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using Agilent.Physics;

namespace BriroDor.Measurements.ChannelPower
{
    public class DigitalVideoChpMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        public const int TOTAL_MARKER_NUM = 12;
        private ImmediateAction m_markerMax;

        public DigitalVideoChpMarkerParamsStateFactory(ChpMeasurement meas, int markerCount, DigitalVideoChpMarkerDataHandler dataHandler, string scpiName,
                                                      InstInterfaces.IDataDictionary dataDictionary)
            : base("CHPower", markerCount, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedFrequencyParameterArray), ChpMarkerTrace4.RFSpectrum, dataHandler, dataDictionary)
        {
            // Example: a scpiName of "CHPower" with a markerCount of 12 gives
            // ":CALCulate:CHPower:MARKer<12>", to which ":MAXimum" is appended below.
            String scpiNamePrefix = ":CALCulate:" + scpiName + ":MARKer<" + markerCount.ToString() + ">";

            //set the RPG step for the Marker X
            foreach (IFrequencyParameter markerFreq in m_markerXArray)
            {
                // Each marker X parameter gets its own provider instances, all sharing one data
                // handler.
                markerFreq.RpgProvider = new MarkerXRpgProvider(dataHandler);
                markerFreq.StepProvider = new MarkerXStepProvider(dataHandler);
            }

            //<markerNum> :AOFF
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            // Unlike MAXimum, this command is built with an empty "MARKer<>" rather than the
            // marker count.
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:" + scpiName + ":MARKer<>:AOFF");

            //;MARKer<> :MAXimum
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            // The delegate takes an int index because the action is flagged as an array, one entry
            // per marker.
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);

            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, scpiNamePrefix + ":MAXimum");
            // Marker coupling exists in the base factory but is hidden from the user here.
            m_markerCoupling.CustomerVisible = false;
        }
        public class MarkerXRpgProvider : INumericStepProvider<Double>
        {
            DigitalVideoChpMarkerDataHandler m_markerDataHandler;

            public MarkerXRpgProvider(DigitalVideoChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            #region INumericStepProvider<Double> Members

            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                // The step is read from the handler on every call. Example: curVal 1e9, rpgCount
                // -3 and a step of 1e5 give 999.7e6.
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
            }

            #endregion
        }

        public class MarkerXStepProvider : INumericStepProvider<Double>
        {
            DigitalVideoChpMarkerDataHandler m_markerDataHandler;

            public MarkerXStepProvider(DigitalVideoChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            #region INumericStepProvider<Double> Members

            public virtual double GetNextValue(double curVal, int stepCount)
            {
                // Same arithmetic as the knob provider, but using the handler's step-key size.
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
            }

            #endregion
        }
        private delegate void PeakSearchDelegate(int index);
    }
}
