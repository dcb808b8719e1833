/*
 * Applies the preset that goes with a newly chosen radio bandwidth, but only in DigitalVideo mode
 * and only once both the bandwidth and current-view parameters exist. Each of the six known
 * bandwidths sets the same group of values. The integration bandwidth and the useful signal
 * bandwidth get the same per-bandwidth figure. The shoulder offset window is derived from that
 * figure. The live sweep, resolution bandwidth (RBW), video bandwidth (VBW), detector and trace
 * settings follow whichever view is current. A full set of named per-view values is then written
 * to the DataDictionary for the Spec, Shou and Mask views. Dependency resolution is deferred
 * around all of these writes and released once at the end, but only if this handler was the one
 * that started the deferral.
 */
using System;
using Keysight.SA.Data;
using System.Windows.Forms;
using Keysight.SA.InstConfInterfaces;
using BriroDor.GpsaEngine;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Keysight.SA.Hooks;
using Agilent.SAPhysics.Interfaces17;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces1;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.MacUtilities;
using BriroDor.Vsa.LTE.UI.ObjectModel;

namespace BriroDor.Measurements.ChannelPower
{
    public partial class DigitalVideoChpMeasurement : ChpMeasurement
    {
        //************************************************
        // OnValueChanged Radio BW Handler
        //************************************************
        public override void RadioStandard_ValueChanged(object sender, System.EventArgs e)
        {
            // The handler does nothing outside DigitalVideo mode, so a radio bandwidth change made
            // while another mode is active leaves every parameter below untouched.
            if ((MeasMode)m_measMode.Value != MeasMode.DigitalVideo)
                return;

            // Both parameters are read inside the switch: the bandwidth picks the case and the
            // current view picks the live settings. If either is still null, the handler returns
            // before any value is changed or any deferral is started.
            if (this.m_DVBTHRadioBW == null || this.m_DVBTHCurrentView == null)
                return;

            // This flag records whether this call, rather than an outer caller, turned deferral
            // on. Only the call that started the deferral ends it at the bottom, so a handler
            // running inside an outer deferred batch does not resolve that batch early.
            bool deferResolved = false;
            if (!this._dependencyResolver.IsDeferResolve)
            {
                // With resolution deferred, the dozens of writes below can go through without
                // dependents being recomputed after every single one. They are settled together by
                // the single Resolve at the end.
                this._dependencyResolver.DeferResolve();
                deferResolved = true;
            }

            // Each case holds its own literal constants rather than computing them from the
            // nominal bandwidth. The integration figures are 1.54, 4.75, 5.71, 6.66, 7.61 and 9.51
            // MHz for the 1.7, 5, 6, 7, 8 and 10 MHz settings. A new bandwidth needs its own
            // complete case. An unlisted value reaches the default case and changes nothing.
            switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)m_DVBTHRadioBW.Value)
            {
                // For 5 MHz the integration bandwidth is 4.75 MHz. The shoulder window is derived
                // from it as minimum = 4.75/2 = 2.375 MHz, start = 2.375 + 0.3 = 2.675 MHz and
                // stop = 2.675 + 0.4 = 3.075 MHz. Every other case follows the same half, +300 kHz
                // and +400 kHz pattern.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    // The live integration bandwidth and the useful signal bandwidth are both
                    // given the same figure. The per-view integration and RRC filter bandwidth
                    // entries further down in this case reuse it as well.
                    m_IntegBW.Value = 4.75e6;
                    this.m_DVBTHUsefulSignalBW.Value = 4.75e6;
                    // Detector auto is switched off before the detector type is written in either
                    // branch below. The chosen detector is therefore set with auto already
                    // disabled.
                    this.m_DetectorTypeAutoMan.Value = false;
                    // The minimum is lowered or raised before Value is written, and that order
                    // matters. Suppose the previous bandwidth was 10 MHz, which leaves the minimum
                    // at 4.755 MHz, and the user now picks 5 MHz. Writing the new start of 2.675
                    // MHz first would put it below the old minimum.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 2.375E6;
                    // The start offset sits 300 kHz above the new minimum: 2.375 MHz + 0.3 MHz =
                    // 2.675 MHz.
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 2.675E6;
                    // The stop offset is the start offset plus 400 kHz, giving a fixed 400 kHz
                    // wide shoulder window: 2.675 MHz + 0.4 MHz = 3.075 MHz.
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 3.075E6;
                    // Only the live settings depend on the current view. The per-view
                    // DataDictionary entries after this if/else are written the same way whichever
                    // view is showing.
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        // Shoulder attenuation settings: 4001 points, RBW and VBW both fixed at
                        // 3.9 kHz with their auto flags off, Negative detector and MaximumHold
                        // trace. These match the ForShouView entries stored below.
                        this.m_SweepPoints.Value = 4001;       
                        this.m_ResBW.Value = 3.9e3;          
                        this.m_ResBWAutoMan.Value = false;   
                        this.m_videoBw.Value = 3.9e3;        
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        // All other views get 2001 points, RBW fixed at 3.9 kHz and VBW set to 39
                        // kHz. The detector is RMS with the Detector trace type, matching the
                        // ForSpecView and ForMaskView entries below.
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;       
                        // Unlike the shoulder branch, VBW auto is left on here after 39 kHz is
                        // written. This matches VideoBWStateForSpecView and
                        // VideoBWStateForMaskView being stored as true below.
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // The per-view entries are looked up by name on each write. Each key has the
                    // form setting + "For" + view, where the view is SpecView, ShouView or
                    // MaskView. A key renamed here must be renamed wherever these entries are
                    // read.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    // In every view the stored integration bandwidth equals the live integration
                    // bandwidth set at the top of this case, here 4.75 MHz.
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 4.75E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 4.75E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 4.75E6;

                    // The stored RRC filter bandwidth for each view is the same 4.75 MHz as the
                    // integration bandwidth.
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 4.75E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 4.75E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 4.75E6;

                    // The RRC filter is stored as off for all three views. The bandwidth and alpha
                    // stored next to it are kept in case it is turned on.
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    // The roll-off is 0.22 for every view and is the same in every bandwidth case.
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    // Span does not depend on the radio bandwidth. Spec and Shou are 10 MHz and
                    // Mask is 24 MHz in all six cases.
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    // ResBWForShouView is already written above with the same 3.9 kHz, so all
                    // three views end up with an RBW of 3.9 kHz.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    // Each RBW state is false, which matches the live m_ResBWAutoMan being set to
                    // false in both branches above.
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    // Spec and Mask store a VBW of 39 kHz, while Shou keeps the 3.9 kHz written at
                    // the start of this group. This matches the two live branches.
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    // The VBW states follow the same split: true for Spec and Mask, matching auto
                    // on in the non-shoulder branch, and false for Shou, matching auto off in the
                    // shoulder branch.
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    // Sweep points are stored as 4001 for Shou and 2001 for the other two views.
                    // These are the same counts the two live branches use.
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    // Each detector state is false, which matches m_DetectorTypeAutoMan being set
                    // to false near the top of the case.
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    // Detectors are stored as RMS for Spec and Mask and as Negative for Shou,
                    // following the live branches.
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    // Trace types are stored as MaximumHold for Shou and as Detector for the other
                    // views, again following the live branches.
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    // Sweep time is returned to auto last in each case, after points, RBW and VBW
                    // have all been set.
                    this.m_SweepTimeAutoMan.Value = true;   
                    // Falling through to the end still reaches the Resolve step, which applies
                    // everything written in this case at once.
                    break;
                // For 6 MHz the integration bandwidth is 5.71 MHz. The shoulder minimum is 5.71/2
                // = 2.855 MHz, the start is 2.855 + 0.3 = 3.155 MHz and the stop is 3.155 + 0.4 =
                // 3.555 MHz. Everything else matches the 5 MHz case.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    m_IntegBW.Value = 5.71e6;
                    this.m_DVBTHUsefulSignalBW.Value = 5.71e6;
                    this.m_DetectorTypeAutoMan.Value = false;
                    // Here too the minimum is written before the start value. Coming from 8 MHz,
                    // for example, the old minimum of 3.805 MHz would sit above the new start of
                    // 3.155 MHz.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 2.855E6;
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 3.155E6;
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 3.555E6;
                    // The view-dependent live settings are the same two sets used in every
                    // bandwidth case. Only the integration figure and the shoulder offsets differ
                    // between cases.
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        this.m_SweepPoints.Value = 4001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 3.9e3;
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // Apart from the integration and RRC filter bandwidths of 5.71 MHz, the
                    // per-view entries below are identical to those in the 5 MHz case.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 5.71E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 5.71E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 5.71E6;

                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 5.71E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 5.71E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 5.71E6;

                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    this.m_SweepTimeAutoMan.Value = true;     
                    break;
                // For 7 MHz the integration bandwidth is 6.66 MHz. The shoulder minimum is 6.66/2
                // = 3.33 MHz, the start is 3.33 + 0.3 = 3.63 MHz and the stop is 3.63 + 0.4 = 4.03
                // MHz.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    m_IntegBW.Value = 6.66e6;
                    this.m_DVBTHUsefulSignalBW.Value = 6.66e6;
                    this.m_DetectorTypeAutoMan.Value = false;
                    // The new minimum goes in before the 3.63 MHz start so that the start is never
                    // checked against a minimum left over from another bandwidth.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 3.33E6;
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 3.63E6;
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 4.03E6;
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        this.m_SweepPoints.Value = 4001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 3.9e3;
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // The per-view entries repeat the 5 MHz set, with 6.66 MHz as the integration
                    // and RRC filter bandwidth.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 6.66E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 6.66E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 6.66E6;

                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 6.66E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 6.66E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 6.66E6;

                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    this.m_SweepTimeAutoMan.Value = true;     
                    break;
                // For 8 MHz the integration bandwidth is 7.61 MHz. The shoulder minimum is 7.61/2
                // = 3.805 MHz, the start is 3.805 + 0.3 = 4.105 MHz and the stop is 4.105 + 0.4 =
                // 4.505 MHz.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    m_IntegBW.Value = 7.61e6;
                    this.m_DVBTHUsefulSignalBW.Value = 7.61e6;
                    this.m_DetectorTypeAutoMan.Value = false;
                    // The minimum is set first. Coming from 1.7 MHz, the old stop of 1.47 MHz and
                    // the new start of 4.105 MHz both change, and the minimum must not lag behind
                    // them.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 3.805E6;
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 4.105E6;
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 4.505E6;
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        this.m_SweepPoints.Value = 4001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 3.9e3;
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // The per-view entries repeat the 5 MHz set, with 7.61 MHz as the integration
                    // and RRC filter bandwidth.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 7.61E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 7.61E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 7.61E6;

                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 7.61E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 7.61E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 7.61E6;

                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    this.m_SweepTimeAutoMan.Value = true;     
                    break;
                // For 1.7 MHz the integration bandwidth is 1.54 MHz. The shoulder minimum is
                // 1.54/2 = 0.77 MHz, the start is 0.77 + 0.3 = 1.07 MHz and the stop is 1.07 + 0.4
                // = 1.47 MHz. The span, RBW and VBW are the same as for the wider bandwidths.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                    m_IntegBW.Value = 1.54e6;
                    this.m_DVBTHUsefulSignalBW.Value = 1.54e6;
                    this.m_DetectorTypeAutoMan.Value = false;
                    // The minimum of 0.77 MHz is written here as the plain number 770000 rather
                    // than in E6 form. It is still set before the 1.07 MHz start, which would lie
                    // below any minimum left over from the other bandwidths.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 770000;
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 1.07E6;
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 1.47E6;
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        this.m_SweepPoints.Value = 4001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 3.9e3;
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // The per-view entries repeat the 5 MHz set, with 1.54 MHz as the integration
                    // and RRC filter bandwidth. The Spec and Shou spans stay at 10 MHz even for
                    // this narrow setting.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 1.54E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 1.54E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 1.54E6;

                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 1.54E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 1.54E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 1.54E6;

                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    this.m_SweepTimeAutoMan.Value = true;     
                    break;
                // For 10 MHz the integration bandwidth is 9.51 MHz. The shoulder minimum is 9.51/2
                // = 4.755 MHz, the start is 4.755 + 0.3 = 5.055 MHz and the stop is 5.055 + 0.4 =
                // 5.455 MHz.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    m_IntegBW.Value = 9.51e6;
                    this.m_DVBTHUsefulSignalBW.Value = 9.51e6;
                    this.m_DetectorTypeAutoMan.Value = false;
                    // This case raises the minimum to its highest value, 4.755 MHz. Any later
                    // switch to a narrower bandwidth therefore depends on that case lowering the
                    // minimum before writing its own start.
                    this.m_DVBTHShoulderOffsetStartFreq.MinValue = 4.755E6;
                    this.m_DVBTHShoulderOffsetStartFreq.Value = 5.055E6;
                    this.m_DVBTHShoulderOffsetStopFreq.Value = 5.455E6;
                    if ((enumViewSelectDVBTH)this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                    {
                        this.m_SweepPoints.Value = 4001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 3.9e3;
                        this.m_videoBwAutoMan.Value = false;
                        this.m_DetectorType.Value = Types.Detector.Negative;
                        this.m_TraceType.Value = Types.TraceType.MaximumHold;
                    }
                    else
                    {
                        this.m_SweepPoints.Value = 2001;
                        this.m_ResBW.Value = 3.9e3;
                        this.m_ResBWAutoMan.Value = false;
                        this.m_videoBw.Value = 39e3;
                        this.m_videoBwAutoMan.Value = true;
                        this.m_DetectorType.Value = Types.Detector.RMS;
                        this.m_TraceType.Value = Types.TraceType.Detector;
                    }

                    // The per-view entries repeat the 5 MHz set, with 9.51 MHz as the integration
                    // and RRC filter bandwidth. The Spec and Shou spans stay at 10 MHz here as
                    // well.
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.9e3; // These values are needed for Shoulder Atten View...
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.9e3;// ...since DTV does not use standard BW's like DAB, WLAN...
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = 9.51E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 9.51E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 9.51E6;

                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = 9.51E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 9.51E6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 9.51E6;

                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = false;

                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = 0.22;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.22;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = 10e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10e6;      // SPAN 10 MHz
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;

                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e3;     // RBW 3.9 KHz
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39e3;     // VBW 39 KHz
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39e3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;

                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;

                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;

                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = Types.Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = Types.Detector.Negative;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Types.Detector.RMS;

                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = Types.TraceType.Detector;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = Types.TraceType.MaximumHold;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = Types.TraceType.Detector;

                    this.m_SweepTimeAutoMan.Value = true;     
                    break;

                // A bandwidth value with no case leaves every parameter as it was. If this call
                // started the deferral, the deferral is still ended below.
                default:
                    break;
            }

            // Resolve is called only when this handler turned deferral on. If deferral was already
            // active on entry, the outer caller that started it is left to resolve the pending
            // changes.
            if (deferResolved)
            {
                this._dependencyResolver.Resolve();
            }
        }
    }
}
