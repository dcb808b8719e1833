/*
 * Registers the measurement's state factories on its shared data dictionary and sets the Y-axis
 * reference and scale from the envelope result range. CreateStateFactories adds parameter,
 * display, result, marker and phase-noise option factories to one manager; the marker factory is
 * given a handler that is also kept in a field. AutoScaleAdjust reads the envelope peak and writes
 * the YScalePerDiv and YRefValue entries.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using BriroDor.Graph;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using Keysight.SA.InstConfInterfaces;

    /// <summary>
    /// Defines a flexible capture measurement
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        private void CreateStateFactories()
        {
            StateFactoryManager sfm = new StateFactoryManager(this._dataDictionary, ScpiExtender);

            sfm.Add(new FlexCapParameterStateFactory(this._dataDictionary, ParentApplication, ScpiName), true);
            sfm.Add(new FlexCapDisplayStateFactory(this._dataDictionary), true);
            sfm.Add(new FlexCapResultStateFactory(this._dataDictionary), true);
            // The handler is built first because the marker factory takes it, and is stored in
            // m_markerDataHandler.
            m_markerDataHandler = new FlexCapRFEnvelopeMarkerDataHandler(12, this.DataDictionary, this);
            sfm.Add(new FlexCapRFEnvelopeMarkerStateFactory(m_markerDataHandler, DataDictionary), true);

            sfm.Add(new PhaseNoiseOptionStateFactory(DataDictionary, ScpiName, false), true);
        }

        public void AutoScaleAdjust()
        {
            if (m_RFEnvelopeResultManager.NumOfIQPairs == 0)
            {
                // can't scale if no IQ pairs are loaded
                return;
            }

            var maxAmpl = m_RFEnvelopeResultManager.MaxValue;
            var minAmpl = m_RFEnvelopeResultManager.MinValue;
            IAmplitudeParameter yRef = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            IRelativeAmplitudeParameter yScale = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");

            yScale.Value = 10.0;        // 10 dB as a starting point
            // round to the nearest multiple of the scale
            var calculatedMaxAmpl = maxAmpl + yScale.Value;
            // For example, a peak of 7 gives 17, then 17/10 + 0.5 = 2.2, which the int cast makes
            // 2, so the reference is 20.
            yRef.Value = (int)((calculatedMaxAmpl / yScale.Value) + 0.5) * yScale.Value;
        }
    }
}
