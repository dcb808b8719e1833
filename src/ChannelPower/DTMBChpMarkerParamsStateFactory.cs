/*
 * Configures the marker parameters of a channel power measurement and binds marker commands to the
 * data handler. The base class builds the marker arrays. The constructor then gives each marker X
 * parameter step and knob providers that read their increment from the data handler. It also
 * registers two SCPI immediate actions, all markers off and peak search, whose callbacks run on
 * that handler.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class DTMBChpMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        public const int TOTAL_MARKER_NUM = 12;

        private ImmediateAction m_markerMax;

        public DTMBChpMarkerParamsStateFactory(ChpMeasurement meas, int markerCount, DTMBChpMarkerDataHandler dataHandler, string scpiName, IDataDictionary dataDictionary)
            : base("CHPower", markerCount, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedFrequencyParameterArray), ChpMarkerTrace4.RFSpectrum, dataHandler, dataDictionary)
        {
            // For example, a scpiName of "CHPower" with a markerCount of 12 gives
            // ":CALCulate:CHPower:MARKer<12>", which is the prefix of the peak search command
            // below.
            string markerscpi = ":CALCulate:" + scpiName + ":MARKer<" + markerCount.ToString() + ">";

            // Every X parameter gets providers that share this data handler. The step size is read
            // from the handler on each step rather than fixed here.
            foreach (INumericParameter parameter in m_markerXArray)
            {
                parameter.RpgProvider = new MarkerXRpgProvider(dataHandler);
                parameter.StepProvider = new MarkerXStepProvider(dataHandler);
            }

            // The all-off action is created here although the field comes from the base class. Its
            // command uses empty marker brackets, so it is not tied to one marker.
            m_markerAOff = new ImmediateAction();

            m_markerAOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:" + scpiName + ":MARKer<>:AOFF");

            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // IsArray makes the action per marker, so the callback receives a marker index. That
            // matches the int parameter of PeakSearchDelegate and PeakSearchMax.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, markerscpi + ":MAXimum");
            // Marker coupling comes from the base class and is hidden from the user for this
            // measurement.
            m_markerCoupling.CustomerVisible = false;
        }

        /// <summary>
        /// Signature required to wrap PeakSearchMax, which takes the marker index.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);

        /// <summary>
        /// Supplies the marker X increment used for step keys.
        /// </summary>
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private DTMBChpMarkerDataHandler m_markerDataHandler;
            public MarkerXStepProvider(DTMBChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }
            #region INumericStepProvider<double> Members

            public virtual double GetNextValue(double curVal, int stepCount)
            {
                // The step is multiplied by the signed count. For example, 1e9 with a count of -2
                // and a step of 1e6 gives 998e6.
                return curVal + (stepCount * m_markerDataHandler.GetMarkerXStep());
            }

            #endregion
        }
        /// <summary>
        /// Same arithmetic as the step provider, but it uses the handler's knob (RPG) increment.
        /// </summary>
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private DTMBChpMarkerDataHandler m_markerDataHandler;
            public MarkerXRpgProvider(DTMBChpMarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }
            #region INumericStepProvider<double> Members

            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                return curVal + (rpgCount * m_markerDataHandler.GetMarkerXRpgStep());
            }

            #endregion
        }
    }
}
