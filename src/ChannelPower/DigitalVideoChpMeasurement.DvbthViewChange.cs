/*
 * Swaps the swept-analysis settings when the DVB-T/H view selection changes, so each view keeps
 * its own span, detector, trace, sweep points, bandwidths and RRC filter settings. The handler
 * first stores the live parameter values in DataDictionary entries for the view being left. It
 * then loads the live parameters from the entries for the view being entered. Dependency
 * resolution is deferred across both steps and run once afterwards. For the spectrum mask view,
 * the span is then raised to at least 24e6.
 */
#region Using Directives

using System;
using BriroDor;
using BriroDor.Hooks;
using BriroDor.Instrument;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using Keysight.SA;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.UI;

#endregion Using Directives

namespace BriroDor.Measurements.ChannelPower
{
    public partial class DigitalVideoChpMeasurement : ChpMeasurement
    {
        /// <summary>
        /// Runs on a change of m_DVBTHCurrentView and relies on the selector exposing both
        /// PreviousValue (the view being left) and Value (the view being entered) at that moment.
        /// </summary>
        private void DVBTHCurrentView_ValueChanged(Object sender, System.EventArgs e)
        {
            // The view selector is ignored unless the measurement is in digital video mode, so
            // changing it in another mode neither saves nor restores any per-view settings.
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalVideo)
                return;

            // The selector only exists for this standard; if it was never created there is nothing
            // to switch, and no deferral has been started yet.
            if (m_DVBTHCurrentView == null)
                return;

            // deferState is true only when no deferral is already active, so this handler ends
            // only a deferral it started itself. If a caller is already deferring, that caller
            // stays responsible for resolving.
            bool deferState = !_dependencyResolver.IsDeferResolve;
            // With resolution deferred, the many single-parameter writes below are not resolved
            // against each other one by one; they are resolved together once the whole set is in
            // place.
            if (deferState)
                _dependencyResolver.DeferResolve();

            // The save step is keyed on PreviousValue, so the values that were live in the old
            // view go into that view's slots before they are overwritten.
            switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.PreviousValue)
            {
                case enumViewSelectDVBTH.RFSpectrum:
                // Any selector value not listed falls through to the RF spectrum slots, so an
                // unexpected view shares storage with the spectrum view rather than being skipped.
                default:
                    // spectrum view
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = this.Span.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = this.m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = this.m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = m_RRCFilterAlpha.Value;
                    break;
                // Same thirteen settings as the spectrum case, written to the ShouView entries.
                case enumViewSelectDVBTH.ShoulderAtten:
                    // Shoulder ATT view
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = this.Span.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = this.m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = this.m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = m_RRCFilterAlpha.Value;
                    break;
                // Same thirteen settings again, written to the MaskView entries; whatever span is
                // live here, including a clamped 24e6, is what the mask view gets back next time.
                case enumViewSelectDVBTH.SpectrumMask:
                    // Mask View
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = this.Span.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = this.m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = this.m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = m_RRCFilterAlpha.Value;
                    break;
            }
            // The restore step is keyed on Value, the newly selected view; as above, any unlisted
            // value loads the spectrum view's slots.
            switch ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value)
            {
                // If a view's slots were never written, the restore reads whatever DataDictionary
                // already holds for those names.
                case enumViewSelectDVBTH.RFSpectrum:
                default:
                    // spectrum view
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value;
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value;
                    // In every restore case, Span is written after the bandwidth settings, whereas
                    // the save step reads it first; with resolution deferred, only the final
                    // combination is resolved.
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value;
                    break;
                // Restores the shoulder attenuation slots in the same order as the other two
                // views.
                case enumViewSelectDVBTH.ShoulderAtten:
                    // Shoulder ATT view
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value;
                    // Like the other two views, shoulder attenuation restores the integration
                    // bandwidth saved under IntegBWForShouView.
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value;
                    // Span comes after IntegBW here too, keeping the restore order the same for
                    // all three views.
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value;
                    break;
                // The mask slots are restored like the others; the 24e6 lower span bound is
                // applied only after resolution, not in this block.
                case enumViewSelectDVBTH.SpectrumMask:
                    // Mask View
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value;
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value;
                    // A span below 24e6 can be restored here, for example from a value saved
                    // before the clamp existed or set while in another path; it is corrected after
                    // resolution.
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value;
                    break;
            }
            // Resolution runs only if this handler started the deferral, so the restored values
            // are resolved as one set here.
            if (deferState)
                this._dependencyResolver.Resolve();

            // The minimum span check runs after resolution, so it sees the span as it stands once
            // dependent settings have been applied, not just the raw restored value. Example: a
            // restored mask span of 10e6 fails the test and is raised; 30e6 passes and is left
            // unchanged.
            if ((enumViewSelectDVBTH)m_DVBTHCurrentView.Value == enumViewSelectDVBTH.SpectrumMask && this.Span.Value < 24e6)
            {
                // This write is not copied to SpanForMaskView now; the clamped value is stored
                // there only when the user next leaves the mask view and the save step runs.
                this.Span.Value = 24e6;
            }
        }
    }
}
