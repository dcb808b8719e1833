/*
 * Builds the default parameter set for a channel-power state factory, entirely in the constructor.
 * Three shoulder offset frequencies, a page-type enum and a scroll-clicked flag are stored with
 * QuickSave. Three parallel groups of thirteen settings, one per view (Spec, Shou and Mask), are
 * stored with InstrumentState; they cover span, detector, trace type, sweep points, bandwidths,
 * integration bandwidth and RRC filter settings. Each parameter is built the same way: create it,
 * give it a Key and its display details, set DefaultValue, then copy that default into Value.
 */
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// An empty DesignerCategory is the usual System.ComponentModel way to keep Visual Studio from
    /// opening the class in a designer view when the file is double-clicked.
    /// </summary>
    [DesignerCategory("")]
    public class DVBChpCommonStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The shoulder offset frequencies share limits of 100 Hz to 1E9 Hz. Their defaults put
        /// start at 3.3 MHz, stop at 3.5 MHz and the single offset at 4.2 MHz. Start lying below
        /// stop comes from these chosen defaults, not from any check in this file.
        /// </summary>
        IFrequencyParameter m_ShoulderOffsetStartFreq;
        IFrequencyParameter m_ShoulderOffsetStopFreq;
        IFrequencyParameter m_ShoulderOffsetFreq;
        /// <summary>
        /// Paging state is kept next to the shoulder offsets: an enumPagingType value starting at
        /// Idle and a flag starting false. Both use QuickSave, like the offsets, rather than the
        /// InstrumentState of the per-view settings.
        /// </summary>
        IEnumParameter m_Scroll;
        IBooleanParameter m_ScrollClicked;

        /// <summary>
        /// Spec view settings. Each field has a twin in the Shou and Mask groups below, with the
        /// view name as the key suffix, so a new setting must be added to all three groups to keep
        /// them parallel.
        /// </summary>
        IFrequencyParameter m_SpanForSpecView;
        IEnumParameter m_DetectorTypeForSpecView;
        IBooleanParameter m_DetectorStateForSpecView;
        IEnumParameter m_TraceTypeForSpecView;
        IIntParameter m_SweepPointsForSpecView;
        IFrequencyParameter m_ResBWForSpecView;
        IBooleanParameter m_ResBWStateForSpecView;
        IFrequencyParameter m_VideoBWForSpecView;
        IBooleanParameter m_VideoBWStateForSpecView;
        IFrequencyParameter m_IntegBWForSpecView;
        IBooleanParameter m_RRCFilterOnOffForSpecView;
        IFrequencyParameter m_RRCFilterBWForSpecView;
        IDoubleParameter m_RRCFilterAlphaForSpecView;

        /// <summary>
        /// Shou view settings: the same thirteen kinds as the Spec group, but with their own keys
        /// and defaults.
        /// </summary>
        IFrequencyParameter m_SpanForShouView;
        IEnumParameter m_DetectorTypeForShouView;
        IBooleanParameter m_DetectorStateForShouView;
        IEnumParameter m_TraceTypeForShouView;
        IIntParameter m_SweepPointsForShouView;
        IFrequencyParameter m_ResBWForShouView;
        IBooleanParameter m_ResBWStateForShouView;
        IFrequencyParameter m_VideoBWForShouView;
        IBooleanParameter m_VideoBWStateForShouView;
        IFrequencyParameter m_IntegBWForShouView;
        IBooleanParameter m_RRCFilterOnOffForShouView;
        IFrequencyParameter m_RRCFilterBWForShouView;
        IDoubleParameter m_RRCFilterAlphaForShouView;

        /// <summary>
        /// Mask view settings. Their defaults match the Spec group except for span and integration
        /// bandwidth.
        /// </summary>
        IFrequencyParameter m_SpanForMaskView;
        IEnumParameter m_DetectorTypeForMaskView;
        IBooleanParameter m_DetectorStateForMaskView;
        IEnumParameter m_TraceTypeForMaskView;
        IIntParameter m_SweepPointsForMaskView;
        IFrequencyParameter m_ResBWForMaskView;
        IBooleanParameter m_ResBWStateForMaskView;
        IFrequencyParameter m_VideoBWForMaskView;
        IBooleanParameter m_VideoBWStateForMaskView;
        IFrequencyParameter m_IntegBWForMaskView;
        IBooleanParameter m_RRCFilterOnOffForMaskView;
        IFrequencyParameter m_RRCFilterBWForMaskView;
        IDoubleParameter m_RRCFilterAlphaForMaskView;

        /// <summary>
        /// The string passed to the base constructor is a literal, so renaming the class leaves the
        /// name given to StateFactoryBase unchanged.
        /// </summary>
        public DVBChpCommonStateFactory()
            : base("DVBChpCommonStateFactory")
        {
            // Each shoulder parameter sets its limits before DefaultValue and Value. The 3.3E6
            // default is therefore assigned after MinValue 100 and MaxValue 1E9 are in place, and
            // it lies inside them.
            m_ShoulderOffsetStartFreq = new FrequencyParameter();
            m_ShoulderOffsetStartFreq.Key = "ShoulderOffsetStartFrequency";
            m_ShoulderOffsetStartFreq.DisplayName = "Offset Start Freq";
            m_ShoulderOffsetStartFreq.FormatString = "{0:A4}Hz";
            // The initial display text shows three decimals to go with the A4 format string. The
            // single offset frequency below uses A5 with four decimals, so it displays one more
            // digit.
            m_ShoulderOffsetStartFreq.FormattedValue = "0.000 Hz";
            m_ShoulderOffsetStartFreq.MaxValue = 1E9;
            m_ShoulderOffsetStartFreq.MinValue = 100;
            m_ShoulderOffsetStartFreq.DefaultValue = 3.3E6;
            // Value is copied from DefaultValue only after DefaultValue is set. Swapping these two
            // lines would start Value from whatever default the new object held before the
            // assignment.
            m_ShoulderOffsetStartFreq.Value = m_ShoulderOffsetStartFreq.DefaultValue;
            // The step and RPG providers are separate DigitStepProvider objects built with 2 and
            // 3. All three shoulder parameters use this same pair.
            m_ShoulderOffsetStartFreq.StepProvider = new Measurements.DigitStepProvider( 2 );
            m_ShoulderOffsetStartFreq.RpgProvider = new Measurements.DigitStepProvider( 3 );
            // The shoulder frequencies and the RRC filter bandwidths use Fixed(0). The RRC alpha
            // parameters use Fixed(2), matching the two decimals of their 0.22 default.
            m_ShoulderOffsetStartFreq.Accuracy = AccuracyFactory.Fixed( 0 );
            // QuickSave here, unlike the InstrumentState used by every per-view setting, puts
            // these offsets in a different save/recall category from the view groups.
            m_ShoulderOffsetStartFreq.SaveRecallType = SaveRecallType.QuickSave;

            m_ShoulderOffsetStopFreq = new FrequencyParameter();
            m_ShoulderOffsetStopFreq.Key = "ShoulderOffsetStopFrequency";
            m_ShoulderOffsetStopFreq.DisplayName = "Offset Stop Freq";
            m_ShoulderOffsetStopFreq.FormatString = "{0:A4}Hz";
            m_ShoulderOffsetStopFreq.FormattedValue = "0.000 Hz";
            m_ShoulderOffsetStopFreq.MaxValue = 1E9;
            m_ShoulderOffsetStopFreq.MinValue = 100;
            // The stop default of 3.5E6 is 0.2 MHz above the start default of 3.3E6. The limits
            // repeat those of the start parameter, so a change to one range should be mirrored in
            // the other.
            m_ShoulderOffsetStopFreq.DefaultValue = 3.5E6;
            m_ShoulderOffsetStopFreq.Value = m_ShoulderOffsetStopFreq.DefaultValue;
            m_ShoulderOffsetStopFreq.StepProvider = new Measurements.DigitStepProvider( 2 );
            m_ShoulderOffsetStopFreq.RpgProvider = new Measurements.DigitStepProvider( 3 );
            m_ShoulderOffsetStopFreq.Accuracy = AccuracyFactory.Fixed( 0 );
            m_ShoulderOffsetStopFreq.SaveRecallType = SaveRecallType.QuickSave;

            // The single offset frequency has the same 100 Hz to 1E9 Hz range. Its 4.2E6 default
            // lies above both the start and stop defaults.
            m_ShoulderOffsetFreq = new FrequencyParameter();
            m_ShoulderOffsetFreq.Key = "ShoulderOffsetFrequency";
            m_ShoulderOffsetFreq.DisplayName = "Offset Freq";
            m_ShoulderOffsetFreq.FormatString = "{0:A5}Hz";
            m_ShoulderOffsetFreq.FormattedValue = "0.0000 Hz";
            m_ShoulderOffsetFreq.MaxValue = 1E9;
            m_ShoulderOffsetFreq.MinValue = 100;
            m_ShoulderOffsetFreq.DefaultValue = 4.2E6;
            m_ShoulderOffsetFreq.Value = m_ShoulderOffsetFreq.DefaultValue;
            m_ShoulderOffsetFreq.StepProvider = new Measurements.DigitStepProvider( 2 );
            m_ShoulderOffsetFreq.RpgProvider = new Measurements.DigitStepProvider( 3 );
            m_ShoulderOffsetFreq.Accuracy = AccuracyFactory.Fixed( 0 );
            m_ShoulderOffsetFreq.SaveRecallType = SaveRecallType.QuickSave;

            // The page-type enum uses the two-argument EnumParameter constructor, unlike the
            // per-view enums, which use the parameterless one. Its key is PageType, not Scroll, so
            // save/recall and lookups go by that string.
            m_Scroll = new EnumParameter<enumPagingType>(true, null);
            m_Scroll.Key = "PageType";
            m_Scroll.DefaultValue = enumPagingType.Idle;
            m_Scroll.Value = m_Scroll.DefaultValue;
            m_Scroll.SaveRecallType = SaveRecallType.QuickSave;

            // The scroll-clicked flag has no display name, format or limits; only its key, a false
            // default and QuickSave are set.
            m_ScrollClicked = new BooleanParameter();
            m_ScrollClicked.Key = "ScrollClicked";
            m_ScrollClicked.DefaultValue = false;
            m_ScrollClicked.Value = m_ScrollClicked.DefaultValue;
            m_ScrollClicked.SaveRecallType = SaveRecallType.QuickSave;

            // The Spec view span defaults to 1E7 Hz, the same as the Shou view, while the Mask
            // view uses 2.4E7 Hz. DisabledErrorMessage is set to an empty string on every per-view
            // parameter except the RRC bandwidth and alpha ones.
            m_SpanForSpecView = new FrequencyParameter();
            m_SpanForSpecView.DefaultValue = 1E7;
            m_SpanForSpecView.DisabledErrorMessage = "";
            m_SpanForSpecView.Key = "SpanForSpecView";
            m_SpanForSpecView.Value = m_SpanForSpecView.DefaultValue;
            m_SpanForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            m_DetectorTypeForSpecView = new EnumParameter<Detector>();
            m_DetectorTypeForSpecView.DefaultValue = Detector.Average;
            m_DetectorTypeForSpecView.DisabledErrorMessage = "";
            // The key drops the word Type found in the field name, so it reads
            // DetectorForSpecView, not DetectorTypeForSpecView. Code that looks the parameter up
            // must use the key string exactly as written here; the Shou and Mask detector keys
            // follow the same pattern.
            m_DetectorTypeForSpecView.Key = "DetectorForSpecView";
            m_DetectorTypeForSpecView.Value = m_DetectorTypeForSpecView.DefaultValue;
            m_DetectorTypeForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            m_DetectorStateForSpecView = new BooleanParameter();
            m_DetectorStateForSpecView.DefaultValue = false;
            m_DetectorStateForSpecView.DisabledErrorMessage = "";
            m_DetectorStateForSpecView.Key = "DetectorStateForSpecView";
            m_DetectorStateForSpecView.Value = m_DetectorStateForSpecView.DefaultValue;
            m_DetectorStateForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // The Spec trace type is Average, as in the Mask view. MaxHold is used only in the
            // Shou view.
            m_TraceTypeForSpecView = new EnumParameter<TraceType>();
            m_TraceTypeForSpecView.DefaultValue = TraceType.Average;
            m_TraceTypeForSpecView.DisabledErrorMessage = "";
            m_TraceTypeForSpecView.Key = "TraceTypeForSpecView";
            m_TraceTypeForSpecView.Value = m_TraceTypeForSpecView.DefaultValue;
            m_TraceTypeForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // The Spec view uses 2001 sweep points. The Shou view doubles this to 4001 at the same
            // 1E7 span, and the Mask view keeps 2001 over its wider 2.4E7 span.
            m_SweepPointsForSpecView = new IntParameter();
            m_SweepPointsForSpecView.DefaultValue = 2001;
            m_SweepPointsForSpecView.DisabledErrorMessage = "";
            m_SweepPointsForSpecView.Key = "SweepPointsForSpecView";
            m_SweepPointsForSpecView.Value = m_SweepPointsForSpecView.DefaultValue;
            m_SweepPointsForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // A resolution bandwidth of 3900 Hz is paired with the 39000 Hz video bandwidth below,
            // a ratio of 10. The Shou view instead sets both to 43000 Hz.
            m_ResBWForSpecView = new FrequencyParameter();
            m_ResBWForSpecView.DefaultValue = 3900;
            m_ResBWForSpecView.DisabledErrorMessage = "";
            m_ResBWForSpecView.Key = "ResBWForSpecView";
            m_ResBWForSpecView.Value = m_ResBWForSpecView.DefaultValue;
            m_ResBWForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            m_ResBWStateForSpecView = new BooleanParameter();
            m_ResBWStateForSpecView.DefaultValue = false;
            m_ResBWStateForSpecView.DisabledErrorMessage = "";
            m_ResBWStateForSpecView.Key = "ResBWStateForSpecView";
            m_ResBWStateForSpecView.Value = m_ResBWStateForSpecView.DefaultValue;
            m_ResBWStateForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            m_VideoBWForSpecView = new FrequencyParameter();
            m_VideoBWForSpecView.DefaultValue = 39000;
            m_VideoBWForSpecView.DisabledErrorMessage = "";
            m_VideoBWForSpecView.Key = "VideoBWForSpecView";
            m_VideoBWForSpecView.Value = m_VideoBWForSpecView.DefaultValue;
            m_VideoBWForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // The video-bandwidth state defaults to true in the Spec and Mask views but false in
            // the Shou view. Every resolution-bandwidth state defaults to false.
            m_VideoBWStateForSpecView = new BooleanParameter();
            m_VideoBWStateForSpecView.DefaultValue = true;
            m_VideoBWStateForSpecView.DisabledErrorMessage = "";
            m_VideoBWStateForSpecView.Key = "VideoBWStateForSpecView";
            m_VideoBWStateForSpecView.Value = m_VideoBWStateForSpecView.DefaultValue;
            m_VideoBWStateForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // The 8E6 Hz integration bandwidth is shared with the Shou view. The Mask view uses
            // 7.61E6 Hz, which equals the RRC filter bandwidth default.
            m_IntegBWForSpecView = new FrequencyParameter();
            m_IntegBWForSpecView.DefaultValue = 8E6;
            m_IntegBWForSpecView.DisabledErrorMessage = "";
            m_IntegBWForSpecView.Key = "IntegBWForSpecView";
            m_IntegBWForSpecView.Value = m_IntegBWForSpecView.DefaultValue;
            m_IntegBWForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            m_RRCFilterOnOffForSpecView = new BooleanParameter();
            m_RRCFilterOnOffForSpecView.DefaultValue = false;
            m_RRCFilterOnOffForSpecView.DisabledErrorMessage = "";
            m_RRCFilterOnOffForSpecView.Key = "RRCFilterOnOffForSpecView";
            m_RRCFilterOnOffForSpecView.Value = m_RRCFilterOnOffForSpecView.DefaultValue;
            m_RRCFilterOnOffForSpecView.SaveRecallType = SaveRecallType.InstrumentState;

            // The RRC parameters set Key and SaveRecallType first and DefaultValue afterwards, a
            // different order from the parameters above. Value still follows DefaultValue, and
            // that is the order the starting value depends on.
            m_RRCFilterBWForSpecView = new FrequencyParameter();
            m_RRCFilterBWForSpecView.Key = "RRCFilterBWForSpecView";
            m_RRCFilterBWForSpecView.SaveRecallType = SaveRecallType.InstrumentState;
            // The 7.61E6 Hz bandwidth and 0.22 alpha are the same in all three views. The filter
            // starts switched off everywhere, because each RRCFilterOnOff default is false.
            m_RRCFilterBWForSpecView.DefaultValue = 7.61E6;
            m_RRCFilterBWForSpecView.Value = m_RRCFilterBWForSpecView.DefaultValue;
            m_RRCFilterBWForSpecView.Accuracy = AccuracyFactory.Fixed(0);

            m_RRCFilterAlphaForSpecView = new DoubleParameter();
            m_RRCFilterAlphaForSpecView.Key = "RRCFilterAlphaForSpecView";
            m_RRCFilterAlphaForSpecView.SaveRecallType = SaveRecallType.InstrumentState;
            m_RRCFilterAlphaForSpecView.DefaultValue = 0.22;
            m_RRCFilterAlphaForSpecView.Value = m_RRCFilterAlphaForSpecView.DefaultValue;
            m_RRCFilterAlphaForSpecView.Accuracy = AccuracyFactory.Fixed(2);

            #region Shoulder View Default Setting
            // Keys in this group end in ShouView. The defaults differ from the Spec view in
            // detector, trace type, sweep points, video and resolution bandwidths and the
            // video-bandwidth state, while span, integration bandwidth and RRC settings match it.
            m_SpanForShouView = new FrequencyParameter();
            m_SpanForShouView.DefaultValue = 1E7;
            m_SpanForShouView.DisabledErrorMessage = "";
            m_SpanForShouView.Key = "SpanForShouView";
            m_SpanForShouView.Value = m_SpanForShouView.DefaultValue;
            m_SpanForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            // Here a Peak detector pairs with the MaxHold trace below, whereas the Spec and Mask
            // views pair an Average detector with an Average trace.
            m_DetectorTypeForShouView = new EnumParameter<Detector>();
            m_DetectorTypeForShouView.DefaultValue = Detector.Peak;
            m_DetectorTypeForShouView.DisabledErrorMessage = "";
            m_DetectorTypeForShouView.Key = "DetectorForShouView";
            m_DetectorTypeForShouView.Value = m_DetectorTypeForShouView.DefaultValue;
            m_DetectorTypeForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_DetectorStateForShouView = new BooleanParameter();
            m_DetectorStateForShouView.DefaultValue = false;
            m_DetectorStateForShouView.DisabledErrorMessage = "";
            m_DetectorStateForShouView.Key = "DetectorStateForShouView";
            m_DetectorStateForShouView.Value = m_DetectorStateForShouView.DefaultValue;
            m_DetectorStateForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_TraceTypeForShouView = new EnumParameter<TraceType>();
            m_TraceTypeForShouView.DefaultValue = TraceType.MaxHold;
            m_TraceTypeForShouView.DisabledErrorMessage = "";
            m_TraceTypeForShouView.Key = "TraceTypeForShouView";
            m_TraceTypeForShouView.Value = m_TraceTypeForShouView.DefaultValue;
            m_TraceTypeForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            // The Shou view uses 4001 points over a 1E7 Hz span, twice the Spec view's count over
            // the same span.
            m_SweepPointsForShouView = new IntParameter();
            m_SweepPointsForShouView.DefaultValue = 4001;
            m_SweepPointsForShouView.DisabledErrorMessage = "";
            m_SweepPointsForShouView.Key = "SweepPointsForShouView";
            m_SweepPointsForShouView.Value = m_SweepPointsForShouView.DefaultValue;
            m_SweepPointsForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            // Resolution and video bandwidth both default to 43000 Hz in this view, and both of
            // their state flags default to false.
            m_ResBWForShouView = new FrequencyParameter();
            m_ResBWForShouView.DefaultValue = 43000;
            m_ResBWForShouView.DisabledErrorMessage = "";
            m_ResBWForShouView.Key = "ResBWForShouView";
            m_ResBWForShouView.Value = m_ResBWForShouView.DefaultValue;
            m_ResBWForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_ResBWStateForShouView = new BooleanParameter();
            m_ResBWStateForShouView.DefaultValue = false;
            m_ResBWStateForShouView.DisabledErrorMessage = "";
            m_ResBWStateForShouView.Key = "ResBWStateForShouView";
            m_ResBWStateForShouView.Value = m_ResBWStateForShouView.DefaultValue;
            m_ResBWStateForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_VideoBWForShouView = new FrequencyParameter();
            m_VideoBWForShouView.DefaultValue = 43000;
            m_VideoBWForShouView.DisabledErrorMessage = "";
            m_VideoBWForShouView.Key = "VideoBWForShouView";
            m_VideoBWForShouView.Value = m_VideoBWForShouView.DefaultValue;
            m_VideoBWForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_VideoBWStateForShouView = new BooleanParameter();
            m_VideoBWStateForShouView.DefaultValue = false;
            m_VideoBWStateForShouView.DisabledErrorMessage = "";
            m_VideoBWStateForShouView.Key = "VideoBWStateForShouView";
            m_VideoBWStateForShouView.Value = m_VideoBWStateForShouView.DefaultValue;
            m_VideoBWStateForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_IntegBWForShouView = new FrequencyParameter();
            m_IntegBWForShouView.DefaultValue = 8E6;
            m_IntegBWForShouView.DisabledErrorMessage = "";
            m_IntegBWForShouView.Key = "IntegBWForShouView";
            m_IntegBWForShouView.Value = m_IntegBWForShouView.DefaultValue;
            m_IntegBWForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            // The RRC defaults are the same as in the Spec view, but the keys end in ShouView, so
            // the two views are stored under distinct keys.
            m_RRCFilterOnOffForShouView = new BooleanParameter();
            m_RRCFilterOnOffForShouView.DefaultValue = false;
            m_RRCFilterOnOffForShouView.DisabledErrorMessage = "";
            m_RRCFilterOnOffForShouView.Key = "RRCFilterOnOffForShouView";
            m_RRCFilterOnOffForShouView.Value = m_RRCFilterOnOffForShouView.DefaultValue;
            m_RRCFilterOnOffForShouView.SaveRecallType = SaveRecallType.InstrumentState;

            m_RRCFilterBWForShouView = new FrequencyParameter();
            m_RRCFilterBWForShouView.Key = "RRCFilterBWForShouView";
            m_RRCFilterBWForShouView.SaveRecallType = SaveRecallType.InstrumentState;
            m_RRCFilterBWForShouView.DefaultValue = 7.61E6;
            m_RRCFilterBWForShouView.Value = m_RRCFilterBWForShouView.DefaultValue;
            m_RRCFilterBWForShouView.Accuracy = AccuracyFactory.Fixed(0);

            m_RRCFilterAlphaForShouView = new DoubleParameter();
            m_RRCFilterAlphaForShouView.Key = "RRCFilterAlphaForShouView";
            m_RRCFilterAlphaForShouView.SaveRecallType = SaveRecallType.InstrumentState;
            m_RRCFilterAlphaForShouView.DefaultValue = 0.22;
            m_RRCFilterAlphaForShouView.Value = m_RRCFilterAlphaForShouView.DefaultValue;
            m_RRCFilterAlphaForShouView.Accuracy = AccuracyFactory.Fixed(2);
            #endregion

            #region Spectrum Mask View Default Setting
            // The Mask view span of 2.4E7 Hz is 2.4 times the 1E7 Hz span of the other two views,
            // with the same 2001 points as the Spec view.
            m_SpanForMaskView = new FrequencyParameter();
            m_SpanForMaskView.DefaultValue = 2.4E7;
            m_SpanForMaskView.DisabledErrorMessage = "";
            m_SpanForMaskView.Key = "SpanForMaskView";
            m_SpanForMaskView.Value = m_SpanForMaskView.DefaultValue;
            m_SpanForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            // From here on, the Mask defaults repeat the Spec view's detector, trace type, sweep
            // points and bandwidth settings. Only the span above and the integration bandwidth
            // below differ.
            m_DetectorTypeForMaskView = new EnumParameter<Detector>();
            m_DetectorTypeForMaskView.DefaultValue = Detector.Average;
            m_DetectorTypeForMaskView.DisabledErrorMessage = "";
            m_DetectorTypeForMaskView.Key = "DetectorForMaskView";
            m_DetectorTypeForMaskView.Value = m_DetectorTypeForMaskView.DefaultValue;
            m_DetectorTypeForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_DetectorStateForMaskView = new BooleanParameter();
            m_DetectorStateForMaskView.DefaultValue = false;
            m_DetectorStateForMaskView.DisabledErrorMessage = "";
            m_DetectorStateForMaskView.Key = "DetectorStateForMaskView";
            m_DetectorStateForMaskView.Value = m_DetectorStateForMaskView.DefaultValue;
            m_DetectorStateForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_TraceTypeForMaskView = new EnumParameter<TraceType>();
            m_TraceTypeForMaskView.DefaultValue = TraceType.Average;
            m_TraceTypeForMaskView.DisabledErrorMessage = "";
            m_TraceTypeForMaskView.Key = "TraceTypeForMaskView";
            m_TraceTypeForMaskView.Value = m_TraceTypeForMaskView.DefaultValue;
            m_TraceTypeForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_SweepPointsForMaskView = new IntParameter();
            m_SweepPointsForMaskView.DefaultValue = 2001;
            m_SweepPointsForMaskView.DisabledErrorMessage = "";
            m_SweepPointsForMaskView.Key = "SweepPointsForMaskView";
            m_SweepPointsForMaskView.Value = m_SweepPointsForMaskView.DefaultValue;
            m_SweepPointsForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_ResBWForMaskView = new FrequencyParameter();
            m_ResBWForMaskView.DefaultValue = 3900;
            m_ResBWForMaskView.DisabledErrorMessage = "";
            m_ResBWForMaskView.Key = "ResBWForMaskView";
            m_ResBWForMaskView.Value = m_ResBWForMaskView.DefaultValue;
            m_ResBWForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_ResBWStateForMaskView = new BooleanParameter();
            m_ResBWStateForMaskView.DefaultValue = false;
            m_ResBWStateForMaskView.DisabledErrorMessage = "";
            m_ResBWStateForMaskView.Key = "ResBWStateForMaskView";
            m_ResBWStateForMaskView.Value = m_ResBWStateForMaskView.DefaultValue;
            m_ResBWStateForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            // The Mask view uses a 39000 Hz video bandwidth with its state true, the same pair as
            // the Spec view, keeping the 10 to 1 ratio to the 3900 Hz resolution bandwidth.
            m_VideoBWForMaskView = new FrequencyParameter();
            m_VideoBWForMaskView.DefaultValue = 39000;
            m_VideoBWForMaskView.DisabledErrorMessage = "";
            m_VideoBWForMaskView.Key = "VideoBWForMaskView";
            m_VideoBWForMaskView.Value = m_VideoBWForMaskView.DefaultValue;
            m_VideoBWForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_VideoBWStateForMaskView = new BooleanParameter();
            m_VideoBWStateForMaskView.DefaultValue = true;
            m_VideoBWStateForMaskView.DisabledErrorMessage = "";
            m_VideoBWStateForMaskView.Key = "VideoBWStateForMaskView";
            m_VideoBWStateForMaskView.Value = m_VideoBWStateForMaskView.DefaultValue;
            m_VideoBWStateForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            // This is 7.61E6 Hz, the value every view gives its RRC filter bandwidth, rather than
            // the 8E6 Hz integration bandwidth of the Spec and Shou views.
            m_IntegBWForMaskView = new FrequencyParameter();
            m_IntegBWForMaskView.DefaultValue = 7.61E6;
            m_IntegBWForMaskView.DisabledErrorMessage = "";
            m_IntegBWForMaskView.Key = "IntegBWForMaskView";
            m_IntegBWForMaskView.Value = m_IntegBWForMaskView.DefaultValue;
            m_IntegBWForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            m_RRCFilterOnOffForMaskView = new BooleanParameter();
            m_RRCFilterOnOffForMaskView.DefaultValue = false;
            m_RRCFilterOnOffForMaskView.DisabledErrorMessage = "";
            m_RRCFilterOnOffForMaskView.Key = "RRCFilterOnOffForMaskView";
            m_RRCFilterOnOffForMaskView.Value = m_RRCFilterOnOffForMaskView.DefaultValue;
            m_RRCFilterOnOffForMaskView.SaveRecallType = SaveRecallType.InstrumentState;

            // This is the last RRC group. After it, the constructor has assigned every field
            // declared above, so each one is non-null once construction finishes.
            m_RRCFilterBWForMaskView = new FrequencyParameter();
            m_RRCFilterBWForMaskView.Key = "RRCFilterBWForMaskView";
            m_RRCFilterBWForMaskView.SaveRecallType = SaveRecallType.InstrumentState;
            m_RRCFilterBWForMaskView.DefaultValue = 7.61E6;
            m_RRCFilterBWForMaskView.Value = m_RRCFilterBWForMaskView.DefaultValue;
            m_RRCFilterBWForMaskView.Accuracy = AccuracyFactory.Fixed(0);

            m_RRCFilterAlphaForMaskView = new DoubleParameter();
            m_RRCFilterAlphaForMaskView.Key = "RRCFilterAlphaForMaskView";
            m_RRCFilterAlphaForMaskView.SaveRecallType = SaveRecallType.InstrumentState;
            m_RRCFilterAlphaForMaskView.DefaultValue = 0.22;
            m_RRCFilterAlphaForMaskView.Value = m_RRCFilterAlphaForMaskView.DefaultValue;
            m_RRCFilterAlphaForMaskView.Accuracy = AccuracyFactory.Fixed(2);
            #endregion
        }
    }
}
