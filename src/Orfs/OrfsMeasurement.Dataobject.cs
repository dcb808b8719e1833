/*
 * Binds the ORFS measurement's settings, inputs, results, limits and marker state to typed fields,
 * fetching each entry from DataDictionary under a fixed string key. Entries arrive by four routes:
 * DDUtil.NullCheck with an explicit interface cast, SafeGet<T>, DicUtil.SafeBind with an as cast,
 * and the plain indexer with an as cast. An explicit cast throws InvalidCastException on a type
 * mismatch, while an as cast yields null instead. Apart from binding, the code writes only the
 * auto-ranging flag, derived from whether two optional entries exist, and the spectrum X reference
 * limits taken from m_platformDatabase. The fields are plain instance state, so this method must
 * run before any member reads them, and DataDictionary and m_platformDatabase must already be set.
 */
namespace BriroDor.Measurements.Orfs
{
    using System;
    using BriroDor.Application;
    using BriroDor.Dsp;
    using BriroDor.InternalSource;
    using BriroDor.MacUtilities;
    using BriroDor.Measurements.Common;
    using BriroDor.Physics;
    using BriroDor.Types;
    using BriroDor.Utils;
    using BriroDor.Vsa.Assets;
    using Keysight.Dca.Hooks;
    using Keysight.SA.Data;
    using Keysight.SA.Hooks;

    public partial class OrfsMeasurement
    {
        /// <summary>
        /// Runs top to bottom with one branch, the auto-ranging test, so the order of the groups
        /// matters in only two places: the spectrum X reference field must be bound before its
        /// limits are set, and the auto-ranging flag must be bound before it is written. Calling
        /// the method again rebinds every field to whatever the dictionary then holds and derives
        /// the flag again.
        /// </summary>
        private void InitializeDataObject()
        {
            // Radio Standard and Gen 3G setting
            this.m_radioBand = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "RadioBand");
            // The radio device entry is cast to the generic IEnumParameter<RadioDevice>, so the
            // dictionary object must implement that generic interface. An object that implements
            // only the non-generic IEnumParameter fails this cast with InvalidCastException, even
            // though the neighbouring enum casts succeed.
            this.m_radioDevice = (IEnumParameter<RadioDevice>)DDUtil.NullCheck(this.DataDictionary, "Radio Device");
            this.m_btsType = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "BTSType");
            // Frequency hopping is a boolean entry, and the carrier selection, carrier count and
            // reference carrier are separate enum and int entries. This method binds the count and
            // the reference carrier independently and sets no relation between their values.
            this.m_freqHoppingOn = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "FreqHoppingOn");
            this.m_carrier = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Carrier");
            this.m_numOfCarriers = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "NumOfCarriers");
            this.m_refCarrier = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "RefCarrier");
            this.m_btsClass = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "BtsClass");
            // The three carrier frequency allocation entries use SafeGet<T> instead of the cast
            // route their neighbours use. Fields bound this way are treated as possibly absent, as
            // the null test on two SafeGet fields further down shows, so any reader of these
            // fields has to allow for null.
            this.m_carrFreqAllocation = this.DataDictionary.SafeGet<IEnumParameter>("CarrierFreqAllocation");
            this.m_carrFreqAllocBreakPoint = this.DataDictionary.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            this.m_carrFreqAllocSeparation = this.DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqAllocSeparation");
            // The power control level and its autorange flag form a value and auto-state pair.
            // Both go through the cast route, so a dictionary entry of the wrong type raises
            // InvalidCastException during initialization rather than later, when the field is
            // used.
            this.m_pwrCtrlLvl = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "PwrCtrlLvl");
            this.m_pwrCtrlLvlStateAutorange = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "PwrCtrlLvlStateAutorange");
            this.m_burstAlign = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "BurstAlign");
            this.m_carrierBandpassFilter = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "CarrierBandpassFilter");

            // Burst Sync Inputs
            this.m_rfSyncDelay = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "RFSyncDelay");
            // Dictionary keys mix spaced and unspaced spellings, such as "Burst Sync" beside
            // "BurstSearchThreshold" and "RFSyncDelay". Each key must be copied character for
            // character when entries are added or renamed, because a mismatch changes which entry,
            // if any, the field binds to.
            this.m_burstSearchThreshold = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "BurstSearchThreshold");
            this.m_burstSyncType = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Burst Sync");

            // LTE TDD specific
            this.m_carrierPwrPresentArray = this.DataDictionary.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");

            // 3G: HSR/NSR PulseShape Filter
            this.m_hsrPulseShapeFilter = this.DataDictionary.SafeGet<IEnumParameter>("HsrPulseShapeFilter");
            // The HSR and NSR pulse shape filters are separate optional enum entries. One may be
            // bound while the other is null, so each must be checked on its own before use.
            this.m_nsrPulseShapeFilter = this.DataDictionary.SafeGet<IEnumParameter>("NsrPulseShapeFilter");

            // 3G: User-defined Modulation Filter
            this.m_udefCoeffsNsrList = this.DataDictionary.SafeGet<IListParameter>("UdefFilterCoeffsList");

            // T0 Detect Method
            this.m_t0Detect = this.DataDictionary.SafeGet<IEnumParameter>("T0Detect");

            // InterModulationMeas 3G specific
            this.m_interModFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InterModFreqArray");
            // The intermodulation frequency arrays come as three entries: a general one and one
            // each for third and fifth order products. All three are fetched with SafeGet<T> and
            // are treated as possibly absent.
            this.m_interMod3rdOrderFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray");
            this.m_interMod5thOrderFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InterMod5thOrderFreqArray");
            this.m_modScheme = this.DataDictionary.SafeGet<IEnumParameter>("ModScheme");
            // Each modulation scheme setting has its own Auto boolean, with one pair for the base
            // scheme and one for the HSR scheme. The manual method and AQPSK auto-detect entries
            // take the same SafeGet route, so each of these six fields has to be null-checked like
            // the other SafeGet fields.
            this.m_modSchemeAuto = this.DataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");
            this.m_modSchemeHsr = this.DataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");
            this.m_modSchemeHsrAuto = this.DataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
            this.m_manualMethod = this.DataDictionary.SafeGet<IEnumParameter>("ManualMethod");
            this.m_aqpskAutoDet = this.DataDictionary.SafeGet<IEnumParameter>("AqpskAutoDet");

            // NoiseFloor Compensation State
            this.m_noiseFloorExtension = this.DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");

            // Front-end settings
            this.m_arfcn = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "ARFCN");
            // Center frequency, span and ARFCN are bound as independent entries. This method only
            // binds them and sets no relation among their values.
            this.m_centerFreq = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Center Frequency");
            this.m_span = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Span");
            this.m_timeSlot = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "TimeSlot");
            // The time slot number and its StateOn flag form a value and enable pair. The slot
            // number is bound unconditionally, whether or not the flag is on.
            this.m_timeSlotStateOn = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "TimeSlotStateOn");
            this.m_burstType = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "BurstType");
            this.m_tsc = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "TSC");
            // The detected TSC is a result entry separate from the TSC setting and its auto-detect
            // flag. A detected value and a set value are therefore held in two fields and can
            // differ.
            this.m_detectedTsc = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "DetectedTSC");
            this.m_tscStateAutoDet = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "TSCStateAutoDet");

            // BmtFrequencies
            this.m_bmtFrequencyArray = this.DataDictionary.SafeGet<IDoubleParameterArray>("BmtFrequency");

            // CarrierIntervalArray
            this.m_carrierIntervalArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");

            // Swept Start Frequency
            this.m_sweptStartFrequency = this.DataDictionary.SafeGet<IFrequencyParameter>("SweptStartFrequency");

            // ATTENUATION
            this.m_elecAtten = DicUtil.SafeBind(this.DataDictionary, "Electrical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            // The attenuation block binds through DicUtil.SafeBind with a Type argument and then
            // an as cast. An entry whose object does not implement the named interface leaves the
            // field null rather than throwing. The two AutoCalc values are plain doubles kept
            // beside the relative-amplitude attenuation settings.
            this.m_autoCalcElecAtten = DicUtil.SafeBind(this.DataDictionary, "AutoCalcElecAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;
            this.m_elecAttenOn = DicUtil.SafeBind(this.DataDictionary, "Electrical Atten State", typeof(IBooleanParameter)) as IBooleanParameter;
            this.m_mechAtten = DicUtil.SafeBind(this.DataDictionary, "Mechanical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            this.m_autoCalcMechAtten = DicUtil.SafeBind(this.DataDictionary, "AutoCalcMechAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;
            // Mechanical attenuation is spread over a value, an auto flag and a separately held
            // auto-calculated double. Electrical attenuation uses a value, an on-state and its own
            // auto-calculated double. The step size that follows is held both as a relative
            // amplitude and as an enum.
            this.m_mechAttenAuto = DicUtil.SafeBind(this.DataDictionary, "Mechanical Atten Auto", typeof(IBooleanParameter)) as IBooleanParameter;
            this.m_mechAttenStep = DicUtil.SafeBind(this.DataDictionary, "Mechanical Atten Step Size", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            this.m_mechAttenStepEnum = DicUtil.SafeBind(this.DataDictionary, "MechanicalAttenStepEnum", typeof(IEnumParameter)) as IEnumParameter;
            // Total attenuation and pre-adjust attenuation are entries of their own. This method
            // does not compute the total from the electrical and mechanical parts; it only exposes
            // what the dictionary holds.
            this.m_totalAtten = DicUtil.SafeBind(this.DataDictionary, "TotalAtten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            this.m_preAdjustAtten = DicUtil.SafeBind(this.DataDictionary, "Pre-Adjust Atten", typeof(IEnumParameter)) as IEnumParameter;
            this.m_rfInputRange = DicUtil.SafeBind(this.DataDictionary, "RF Input Range", typeof(IBooleanParameter)) as IBooleanParameter;
            // The electrical attenuation availability flag goes through the same SafeBind and as
            // route as the other attenuation entries, so it too ends up null on a type mismatch.
            this.m_elecAttenAvailable = DicUtil.SafeBind(this.DataDictionary, "ElecAttenuationAvailable", typeof(IBooleanParameter)) as IBooleanParameter;

            // This key begins with an underscore, as does "_IsAutoAttenEnabled" below. The leading
            // character is part of the key and has to be kept wherever the key is written.
            this.m_enforceAutoAtten = DicUtil.SafeBind(this.DataDictionary, "_EnforceAutoAtten", typeof(IBooleanParameter)) as IBooleanParameter;
            this.m_elecAttBypass = DicUtil.SafeBind(this.DataDictionary, "Electrical Atten Bypass", typeof(IBooleanParameter)) as IBooleanParameter;
            // Front-end gain is split into a relative-amplitude value and an enum mode, and both
            // are bound through SafeBind.
            this.m_FeGain = DicUtil.SafeBind(this.DataDictionary, "FrontEnd Gain", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            this.m_FeGainMode = DicUtil.SafeBind(this.DataDictionary, "FrontEnd Gain Mode", typeof(IEnumParameter)) as IEnumParameter;
            // The multiport adapter preamp switches back to SafeGet<T>, so a missing or mismatched
            // entry is handled however SafeGet handles it, rather than by an as cast.
            this.m_MPAdapterPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            // These three optional entries feed the auto-ranging decision just below. The first
            // two are tested only for presence; their values are not read here.
            this.m_peakToMeanRatio = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            this.m_optAttenMinClip = this.DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            this.m_isAutoRangingEnabled = this.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // Auto-ranging is marked enabled only when both the peak-to-mean ratio and the
            // optimize-range entries were found. For example, a dictionary holding the
            // peak-to-mean ratio but no "Optimize Mechanical Atten Range" entry leaves the second
            // field null, the condition holds, and the flag is set to false. The flag is written
            // on every call, so it follows the dictionary each time the method runs.
            if ((this.m_peakToMeanRatio == null) || (this.m_optAttenMinClip == null))
            {
                this.m_isAutoRangingEnabled.Value = false;
            }
            else
            {
                // When both entries exist the flag is set to true, overwriting whatever value the
                // entry held before this call.
                this.m_isAutoRangingEnabled.Value = true;
            }

            // The peak power holder is a double entry bound with SafeGet<T>, so code that writes
            // to it must allow for null.
            this.m_peakPowerHolder = this.DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // These four input entries use the dictionary indexer with an as cast. An object of
            // another type yields null instead of an exception. A missing key behaves however the
            // indexer behaves, which is not the same route as SafeGet or NullCheck.
            this.m_refOscSrc = this.DataDictionary["Reference Oscillator"] as IEnumParameter;
            this.m_refFreq = this.DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            this.m_rfSignalInput = this.DataDictionary["RF Signal Input"] as IEnumParameter;
            this.m_inputCoupling = this.DataDictionary["Input Coupling"] as IEnumParameter;

            // Result Traces
            this.m_traceArray = this.DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");

            // IF Gain
            this.m_ifGainAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGainAuto");
            // IF gain is held as two booleans, an auto flag and the gain state, rather than as a
            // numeric gain value.
            this.m_ifGainState = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGain");

            // Results Display
            this.m_viewSelection = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "ViewSelection");
            // The results view is chosen through two separate entries, an enum and an int, bound
            // independently of each other.
            this.m_viewNumSelection = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "ViewNumSelection");

            // Graph Horizontal Axis
            this.m_xRefValueRfEnv = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "XRefValueRfEnv");
            // Each axis setting comes as an RfEnv and a Spectrum pair. On the X axis the RF
            // envelope entries are time-typed and the spectrum entries are frequency-typed, so a
            // pair's two fields are not interchangeable.
            this.m_xRefValueSpectrum = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "XRefValueSpectrum");
            // The spectrum X reference range is pulled in by 5 at each end from the platform
            // limits held in m_platformDatabase. With a FreqMax of 1000 and a FreqMin of 0, the
            // allowed range becomes 5 to 995. These limits are assigned on every call and replace
            // whatever range the parameter had.
            this.m_xRefValueSpectrum.MaxValue = (double)this.m_platformDatabase["FreqMax"] - 5;
            // The minimum is written after the maximum, and each is a plain assignment from its
            // own database entry. Neither limit is checked here against the other or against the
            // parameter's current value.
            this.m_xRefValueSpectrum.MinValue = (double)this.m_platformDatabase["FreqMin"] + 5;
            // Scale per division follows the same split, with time per division for the RF
            // envelope and frequency per division for the spectrum. The reference position entries
            // that follow are enums for both views.
            this.m_xScalePerDivRfEnv = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "XScalePerDivRfEnv");
            this.m_xScalePerDivSpectrum = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "XScalePerDivSpectrum");
            this.m_xRefPosRfEnv = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "XRefPosRfEnv");
            this.m_xRefPosSpectrum = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "XRefPosSpectrum");
            // X and Y auto-scale for the two views make four independent booleans, two in this
            // block and two in the vertical block below.
            this.m_xAutoScaleRfEnv = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "XAutoScaleRfEnv");
            this.m_xAutoScaleSpectrum = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "XAutoScaleSpectrum");

            // Graph Vertical Axis
            this.m_yRefValueRfEnv = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "YRefValueRfEnv");
            // Three of the spectrum vertical-axis keys drop the Spectrum suffix that the field
            // names and the X-axis keys carry, while the vertical auto-scale key keeps it. Trace
            // these entries by key, not by field name.
            this.m_yRefValueSpectrum = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "YRefValue");
            this.m_yScalePerDivRfEnv = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "YScalePerDivRfEnv");
            this.m_yScalePerDivSpectrum = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "YScalePerDiv");
            this.m_yRefPosRfEnv = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "YRefPosRfEnv");
            this.m_yRefPosSpectrum = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "YRefPosition");
            this.m_yAutoScaleRfEnv = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "YAutoScaleRfEnv");
            this.m_yAutoScaleSpectrum = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "YAutoScaleSpectrum");

            // measurement settings
            // swept-loss measurement parameters
            this.m_dtdSweptPoints = this.DataDictionary.SafeGet<IIntParameter>("DtdSweptPoints");
            // The swept-loss settings are all optional SafeGet<T> entries: the swept point count,
            // the VBW averaging type with its auto flag, and the LogBts and LogMs averaging method
            // enums.
            this.m_vbwAvgType = this.DataDictionary.SafeGet<IEnumParameter>("VbwAvgType");
            this.m_vbwAvgTypeAuto = this.DataDictionary.SafeGet<IBooleanParameter>("VbwAvgTypeAuto");
            this.m_modAvgMethodTypeLogBts = this.DataDictionary.SafeGet<IEnumParameter>("ModAvgMethodTypeLogBts");
            this.m_modAvgMethodTypeLogMs = this.DataDictionary.SafeGet<IEnumParameter>("ModAvgMethodTypeLogMs");

            // Video Trigger and Gate settings
            this.m_gateDelay = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsGateDelay");
            // Gate delay and length are time-typed, while source, control and polarity are enums.
            // All five use the cast route, so a wrong entry type stops initialization with
            // InvalidCastException.
            this.m_gateLength = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsGateLength");
            this.m_gateSource = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsGateSource");
            this.m_gateControl = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsGateControl");
            this.m_gatePolarity = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsGatePolarity");
            // The two UI time entries are separate from the gate settings bound above. This method
            // does not derive the gate delay or length from them.
            this.m_gateDelayReferenceUI = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "GateDelayReferenceUI");
            this.m_gateMinFastUI = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "GateMinFastUI");

            // BW/averaging
            this.m_resBw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Resolution Band Width");
            // RBW and VBW each pair a frequency value with an auto flag, and the VBW to RBW ratio
            // is a further double with its own auto flag. This method binds all six and sets none
            // of their values.
            this.m_resBwAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "ResBwAuto");
            this.m_videoBw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Video Bandwidth");
            this.m_videoBwAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "VideoBwAuto");
            this.m_vbwRbwRatio = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "VbwRbwRatio");
            this.m_vbwRbwRatioAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "VbwRbwRatioAuto");
            // The internal preamp state and band go through the cast route, whereas the multiport
            // adapter preamp above is an optional SafeGet entry.
            this.m_internalPreamp = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Internal Preamp");
            this.m_internalPreampBand = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Internal Preamp Band");
            // ORFS averaging uses three separate entries: a count, an on-state and a percentage.
            // The percentage is a double rather than an int.
            this.m_orfsAverageBursts = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsAverageNumber");
            this.m_orfsAverageState = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsAverageState");
            this.m_orfsAveragePercentage = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "OrfsAveragePercentage");

            // Measurement
            this.m_measType = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "MeasType");
            // Measurement type, method and modulation method are enums. The offset choice is held
            // twice, as an enum selecting a multi-offset list and as a single offset frequency,
            // and both fields are bound whatever mode is active.
            this.m_measMethod = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "MeasMethod");
            this.m_modMethod = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "ModulationMethod");
            this.m_multiOffsetFreqList = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetFreqList");
            this.m_singleOffsetFreq = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "SingleOffsetFreq");
            // Wideband noise, fast average and fast peak detect are three independent booleans,
            // each bound through the cast route.
            this.m_widebandNoise = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "WidebandNoise");
            this.m_fastAverage = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "FastAverage");
            this.m_fastPeakDet = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "FastPeakDet");

            // Trigger
            this.m_triggerSource = (IEnumParameter<TriggerSource>)DDUtil.NullCheck(this.DataDictionary, "TriggerSource");
            // The trigger source above is cast to the generic IEnumParameter<TriggerSource>. The
            // periodic timer sync source, by contrast, is a plain optional enum fetched with
            // SafeGet<T>.
            this.m_periodicTimerSyncSource = this.DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");

            // Modulation and Transient RBW
            this.m_modCarrierRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "ModCarrierRbw");
            // The modulation carrier RBW uses the cast route, but its auto flag is optional. Code
            // that reads the auto flag must handle null even when the RBW itself is bound. The
            // second far offset RBW is likewise optional, while the close and far offset RBWs use
            // the cast route.
            this.m_modCarrierRbwAuto = this.DataDictionary.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            this.m_modCloseOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "ModCloseOffsetRbw");
            this.m_modFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "ModFarOffsetRbw");
            this.m_modFar2OffsetRbw = this.DataDictionary.SafeGet<IFrequencyParameter>("ModFar2OffsetRbw");

            // The transient RBWs cover carrier, close offset and far offset. There is no second
            // far offset entry, unlike the modulation set.
            this.m_transCarrierRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "TransCarrierRbw");
            this.m_transCloseOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "TransCloseOffsetRbw");
            this.m_transFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "TransFarOffsetRbw");
            // The multicarrier band extension is a frequency entry bound through the cast route
            // together with the transient RBWs.
            this.m_txBandExtensionForMC = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "BandExtensionForMC");

            // The phase noise option is an optional int, while the center frequency offset and
            // virtual span beside it use the cast route.
            this.m_phaseNoiseOption = this.DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            this.m_centerFrequencyOffset = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "CenterFrequencyOffset");
            this.m_virtualSpan = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "VirtualSpan");

            // Custom Offset Settings
            this.m_customModOffsetFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("CustomModOffsetFreq");
            // The single custom offset settings come as a modulation set and a transient set of
            // four entries each: offset frequency, RBW, relative limit and absolute limit, all
            // optional. The absolute limits are typed as relative amplitude, the same as the
            // relative ones.
            this.m_customModResBw = this.DataDictionary.SafeGet<IFrequencyParameter>("CustomModResBw");
            this.m_customModRelLimit = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CustomModRelLimit");
            this.m_customModAbsLimit = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CustomModAbsLimit");
            this.m_customTransOffsetFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("CustomTransOffsetFreq");
            this.m_customTransResBw = this.DataDictionary.SafeGet<IFrequencyParameter>("CustomTransResBw");
            this.m_customTransRelLimit = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CustomTransRelLimit");
            this.m_customTransAbsLimit = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CustomTransAbsLimit");

            // Limited Custom Offset
            this.m_customModFreqList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModFreqList");
            // The limited custom offset settings are parallel list entries, six for modulation and
            // six for transient: frequency, on-state, RBW, relative limit, absolute limit and
            // apply flag. Each list is bound as a separate entry.
            this.m_customModStateList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModStateList");
            this.m_customModResBwList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModResBwList");
            this.m_customModRelLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModRelLimList");
            this.m_customModAbsLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModAbsLimList");
            this.m_customModApplyLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomModApplyList");
            this.m_customTransFreqList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransFreqList");
            this.m_customTransStateList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransStateList");
            this.m_customTransResBwList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransResBwList");
            this.m_customTransRelLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransRelLimList");
            this.m_customTransAbsLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransAbsLimList");
            this.m_customTransApplyLimList = (IListParameter)DDUtil.NullCheck(this.DataDictionary, "CustomTransApplyList");

            // Advanced Measuremet Parameters
            this.m_refPowerAverage = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "RefPowerAveraqge");
            // Reference power averaging is a count plus a state flag. The modulation and transient
            // averaging methods are separate enums, so the two measurement parts can average
            // differently.
            this.m_refPowerAverageState = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "RefPowerAverageState");
            this.m_modAverageMethod = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "ModAverageMethod");
            this.m_transAverageMethod = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "TransAverageMethod");
            this.m_minFreqUsingDtd = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "MinFreqUsingDtd");

            // Transient capturing more burst to see slow changes
            this.m_transCaptureTime = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "TransCaptureTime");

            // Reference power for modulation and for transient is held as parallel value and auto
            // pairs, and the transient side has an extra type enum. These entries, the limit
            // exception flags and the intermod product order are all optional.
            this.m_pwrRefCarrierType = this.DataDictionary.SafeGet<IEnumParameter>("PowRefCarrierType");
            this.m_modRefPower = this.DataDictionary.SafeGet<IAmplitudeParameter>("ModRefPower");
            this.m_modRefPowerAuto = this.DataDictionary.SafeGet<IBooleanParameter>("ModRefPowerAuto");
            this.m_transRefPower = this.DataDictionary.SafeGet<IAmplitudeParameter>("TransRefPower");
            this.m_transRefPowerAuto = this.DataDictionary.SafeGet<IBooleanParameter>("TransRefPowerAuto");
            this.m_transRefPowerType = this.DataDictionary.SafeGet<IEnumParameter>("TransRefPowerType");
            this.m_multiCarrierLimitException = this.DataDictionary.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            this.m_testLimitExceptionType = this.DataDictionary.SafeGet<IEnumParameter>("TestLimitExceptionType");
            this.m_multiCarrierLimitExceptionCutOff = this.DataDictionary.SafeGet<IBooleanParameter>("MultiCarrierLimitExceptionCutOff");
            // These two list entries are optional and distinct from the twelve custom offset lists
            // bound above through the cast route.
            this.m_limitedCustomOffsetList = this.DataDictionary.SafeGet<IListParameter>("LimitedCustomOffsetList");
            this.m_customExceptionBandList = this.DataDictionary.SafeGet<IListParameter>("CustomExceptionBandList");
            this.m_orderOfIntermodProducts = this.DataDictionary.SafeGet<IIntParameter>("OrderOfIntermodProducts");

            // NonContiguous Band
            this.m_nonContiguousRegion = this.DataDictionary.SafeGet<IEnumParameter>("NonContiguousRegion");

            // Results
            this.m_transmitPowerResult = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "TransmitPowerResult");
            // Transmit power and the power used for the power control level are separate amplitude
            // results. Pass/fail status is held as a boolean array for modulation and another for
            // transient, plus one overall boolean.
            this.m_txPowerForPcl = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "TxPowerForPcl");
            this.m_passFailStatusMod = (IBooleanParameterArray)DDUtil.NullCheck(this.DataDictionary, "PassFailStatusMode");
            this.m_passFailStatusTrans = (IBooleanParameterArray)DDUtil.NullCheck(this.DataDictionary, "PassFailStatusTrans");
            this.m_passFailTotal = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "PassFailTotal");

            // Multiple Offset Trace Results
            this.m_multiOffsetModLowerRelResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModLowerRelResults");
            // Multi-offset modulation results are split into a lower side and an upper side, each
            // with relative, absolute and delta arrays, plus relative and absolute limit arrays.
            // Relative and delta arrays are typed as relative amplitude, and absolute ones as
            // amplitude.
            this.m_multiOffsetModLowerAbsResults = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModLowerAbsResults");
            this.m_multiOffsetModLowerDeltaResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModLowerDeltaResults");
            this.m_multiOffsetModUpperRelResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModUpperRelResults");
            this.m_multiOffsetModUpperAbsResults = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModUpperAbsResults");
            this.m_multiOffsetModUpperDeltaResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModUpperDeltaResults");
            this.m_multiOffsetModRelLimits = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModRelLimits");
            this.m_multiOffsetModAbsLimits = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetModAbsLimits");

            // expanded results for ACLR
            this.m_multiOffsetModLowerRelLimits = this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerRelLimits");
            // The expanded per-side limits and the applied-limit flag arrays are optional, while
            // the core result and limit arrays above use the cast route. Code that fills or reads
            // the expanded arrays must allow for null.
            this.m_multiOffsetModLowerAbsLimits = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("MultiOffsetModLowerAbsLimits");
            this.m_multiOffsetModLowerIsAbsAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetModLowerIsAbsAppliedResults");
            this.m_multiOffsetModLowerIsRelAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetModLowerIsRelAppliedResults");
            this.m_multiOffsetModUpperIsAbsAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetModUpperIsAbsAppliedResults");
            this.m_multiOffsetModUpperIsRelAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetModUpperIsRelAppliedResults");

            // Transient Measurement Result
            this.m_multiOffsetTransLowerRelResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransLowerRelResults");
            // Transient results mirror the modulation block: six per-side arrays and two limit
            // arrays, all through the cast route.
            this.m_multiOffsetTransLowerAbsResults = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransLowerAbsResults");
            this.m_multiOffsetTransLowerDeltaResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransLowerDeltaResults");
            this.m_multiOffsetTransUpperRelResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransUpperRelResults");
            this.m_multiOffsetTransUpperAbsResults = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransUpperAbsResults");
            this.m_multiOffsetTransUpperDeltaResults = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransUpperDeltaResults");
            this.m_multiOffsetTransRelLimits = (IRelativeAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransRelLimits");
            this.m_multiOffsetTransAbsLimits = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "MultiOffsetTransAbsLimits");
            // The four transient applied-limit flag arrays are optional like their modulation
            // counterparts. Unlike modulation, transient has no per-side limit arrays.
            this.m_multiOffsetTransLowerIsAbsAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetTransLowerIsAbsAppliedResults");
            this.m_multiOffsetTransLowerIsRelAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetTransLowerIsRelAppliedResults");
            this.m_multiOffsetTransUpperIsAbsAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetTransUpperIsAbsAppliedResults");
            this.m_multiOffsetTransUpperIsRelAppliedResults = this.DataDictionary.SafeGet<IBooleanParameterArray>("MultiOffsetTransUpperIsRelAppliedResults");

            // Single Offset Trace Results
            this.m_singleOffsetResults = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "SingleOffsetResults");
            // Single offset results are a plain double array rather than a typed amplitude array.
            // Sweep time is a time entry, and the modulation section is a time array.
            this.m_actualSweepTime = (ITimeParameter)DDUtil.NullCheck(this.DataDictionary, "ActualSweepTime");
            this.m_modulationSection = (ITimeParameterArray)DDUtil.NullCheck(this.DataDictionary, "ModulationSection");
            this.m_singleOffsetReferencePower = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "SingleOffsetReferencePower");
            // The single offset exception state is an optional boolean plus an optional int mode,
            // so either can be null independently of the results.
            this.m_singleOffsetIsException = this.DataDictionary.SafeGet<IBooleanParameter>("SingleOffsetIsException");
            this.m_singleOffsetExceptionMode = this.DataDictionary.SafeGet<IIntParameter>("SingleOffsetExceptionMode");
            this.m_sweptReferencePower = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "SweptReferencePower");
            // Swept reference power is held as a scalar, an array, and optional For100kRbw and
            // For300kRbw arrays. The scalar and the main array use the cast route, while the two
            // RBW-specific arrays may be null.
            this.m_sweptReferencePowerArray = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "SweptReferencePowerArray");
            this.m_sweptReferencePowerFor100kRbwArray = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("SweptReferencePowerFor100kRbwArray");
            this.m_sweptReferencePowerFor300kRbwArray = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("SweptReferencePowerFor300kRbwArray");
            this.m_sweptPeakPower = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "SweptPeakPower");
            // Worst-case frequency, offset frequency, power, and power relative to limit and to
            // reference use the cast route. The carrier RBW and carrier power for the worst point
            // are optional.
            this.m_worstFrequency = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "WorstFrequency");
            this.m_worstOffsetFrequency = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "WorstOffsetFrequency");
            this.m_worstPower = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "WorstPower");
            this.m_worstPowerRelativeToLimit = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "WorstPowerRelativeToLimit");
            this.m_worstPowerRelativeToReference = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "WorstPowerRelativeToReference");
            this.m_carrRbwForWorst = this.DataDictionary.SafeGet<IFrequencyParameter>("CarrRbwForWorst");
            this.m_carrPwrForWorst = this.DataDictionary.SafeGet<IAmplitudeParameter>("CarrPwrForWorst");

            // glaobal parameter
            this.m_numOfLowerExceptionPoints = this.DataDictionary.SafeGet<IIntParameter>("NumOfLowerExceptionPoints");
            // Exception points are described for each side by a count and three int arrays: start
            // point, stop point and mode. The count and the arrays are separate entries, and this
            // method does not tie the array lengths to the count.
            this.m_exceptionLowerStartPoint = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionLowerStartPoint");
            this.m_exceptionLowerStopPoint = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionLowerStopPoint");
            this.m_exceptionLowerPointModeList = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionLowerPointModeList");
            this.m_numOfUpperExceptionPoints = this.DataDictionary.SafeGet<IIntParameter>("NumOfUpperExceptionPoints");
            this.m_exceptionUpperStartPoint = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionUpperStartPoint");
            this.m_exceptionUpperStopPoint = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionUpperStopPoint");
            this.m_exceptionUpperPointModeList = this.DataDictionary.SafeGet<IIntParameterArray>("ExceptionUpperPointModeList");
            this.m_numOfExceptionPointsForAdaptive = this.DataDictionary.SafeGet<IIntParameter>("NumOfExceptionPointsForAdaptive");
            this.m_numOfNonExceptionPointsForAdaptive = this.DataDictionary.SafeGet<IIntParameter>("NumOfIm3RdOrderPointsForAdaptive");
            // The delta-before and delta-after lists are relative-amplitude arrays, and the
            // adaptive limit test results are a boolean array. All three are optional.
            this.m_deltaBeforeArray = this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("DeltaBeforeList");
            this.m_deltaAfterArray = this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("DeltaAfterList");
            this.m_limitTestResultsForAdaptive = this.DataDictionary.SafeGet<IBooleanParameterArray>("LimitTestResultsForAdaptive");

            // band parameter
            this.m_bandAbsCenterFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("BandAbsCenterFreq");
            // Band data are parallel optional arrays: absolute center frequency, offset center
            // frequency, exception type as int, and an inner flag.
            this.m_bandOfstCenterFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("BandOfstCenterFreq");
            this.m_bandExceptionTypeArray = this.DataDictionary.SafeGet<IIntParameterArray>("BandExceptionType");
            this.m_isInnerArray = this.DataDictionary.SafeGet<IBooleanParameterArray>("IsInnerArray");

            // carrier parameter
            this.m_refCarrCenterFreqArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("RefCarrCenterFreq");
            this.m_carrPowerArray = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("CarrPowerArray");
            // Among the carrier entries, only the modulation reference power array, the transient
            // reference power array and the modulation reference maximum use the cast route. The
            // rest are optional, including the transient maximum and the 100k and 300k RBW
            // variants.
            this.m_modCarrRefPowerArray = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "ModCarrRefPowerArray");
            this.m_modCarrRefPowerFor100kRbwArray = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor100kRbwArray");
            this.m_modCarrRefPowerFor300kRbwArray = this.DataDictionary.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor300kRbwArray");
            this.m_transCarrRefPowerArray = (IAmplitudeParameterArray)DDUtil.NullCheck(this.DataDictionary, "TransCarrRefPowerArray");
            this.m_modCarrRefPowerMax = (IAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ModCarrRefPowerMax");
            this.m_transCarrRefPowerMax = this.DataDictionary.SafeGet<IAmplitudeParameter>("TransCarrRefPowerMax");
            // The modulation and transient actual reference carriers each have an index, a
            // validity flag and a frequency. Each index is paired with a validity flag of its own,
            // and all six entries are optional.
            this.m_actualRefCarrier = this.DataDictionary.SafeGet<IIntParameter>("ActualRefCarrier");
            this.m_actualTransRefCarrier = this.DataDictionary.SafeGet<IIntParameter>("ActualTransRefCarrier");
            this.m_isActualRefCarrierValid = this.DataDictionary.SafeGet<IBooleanParameter>("IsActualRefCarrierValid");
            this.m_isActualTransRefCarrierValid = this.DataDictionary.SafeGet<IBooleanParameter>("IsActualTransRefCarrierValid");
            this.m_actualRefCarrFrequency = this.DataDictionary.SafeGet<IFrequencyParameter>("ActualRefCarrFrequency");
            this.m_actualTransRefCarrFrequency = this.DataDictionary.SafeGet<IFrequencyParameter>("ActualTransRefCarrFrequency");
            // The carrier RBWs used for the single offset result are optional frequency entries,
            // one for modulation and one for transient.
            this.m_modCarrRbwForSingleOffset = this.DataDictionary.SafeGet<IFrequencyParameter>("ModCarrRbwForSingleOffset");
            this.m_transCarrRbwForSingleOffset = this.DataDictionary.SafeGet<IFrequencyParameter>("TransCarrRbwForSingleOffset");

            // marker
            this.m_markerAbsXArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerAbsX");
            // Marker state is held as parallel per-marker arrays: absolute X, Y value, X value, X
            // position, on-state, type, trace and reference. The X position entry is a double
            // array, like the X values.
            this.m_markerYArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerYValue");
            this.m_markerXArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerXValue");
            this.m_markerXIndexArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerXPosition");
            this.m_markerStateArray = (IBooleanParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerState");
            this.m_markerTypeArray = (IEnumParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerTypeEnum");
            this.m_markerTraceArray = (IEnumParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerTraceEnum");
            this.m_markerRefArray = (IIntParameterArray)DDUtil.NullCheck(this.DataDictionary, "ReferenceTo");
            // Marker coupling is a single boolean and the selected marker a single int, unlike the
            // per-marker arrays around them.
            this.m_markerCoupling = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "CoupleMarkers");
            this.m_selectedMarker = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "SelectedMarker");
            // The combined time-or-frequency X values use their own ITimeFreqParameterArray entry.
            // It is bound last, and nothing after it in this method depends on it.
            this.m_markerXArrayTimeFreq = (ITimeFreqParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerXTimeFreq");
        }
    }
}
