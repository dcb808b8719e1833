/*
 * Transfers the WLAN EVM measurement's setup parameters from a shared data dictionary onto an EVM
 * measurement object. When FFT spectrum emission or occupied bandwidth results are enabled, it
 * also fills a companion FFT SEM object. SetMacParametersOnSetup is the main entry point. It first
 * chooses a level-setting path from the front-end gain mode: auto attenuation with an optional
 * best-EVM search, trigger setup from a previously detected peak, or power ranging plus front-end
 * gain ranging. Each path may also run radio-standard auto detection and auto leveling, writing
 * their results back into the dictionary. Under DataObject.SyncRoot it then pushes IF bandwidth,
 * acquisition, attenuation, demodulator and flatness settings onto the EVM object, and finally
 * derives the FFT SEM frequency plan and copies the EVM settings across.
 */
namespace BriroDor.Measurements.WlanEvm
{
    using System;
    using System.Collections;
    using BriroDor.Measurements.Misc;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.WLANMeasUtil;
    using BriroDor.MAC;
    using BriroDor.MAC.MiscEnums;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.PlatformDatabase;
    using BriroDor.SystemInternal;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using DataObject = Keysight.SA.Data.DataObject;
    using Keysight.SA.Hooks;
    using Keysight.SA.InstConfInterfaces;
    using BriroDor.InstInterfaces;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the measurement objects and optional measurement operations handed in at construction.
    /// Fields cache dictionary parameters between the setup steps. The protected virtual members
    /// (CalcFFTSemParms, SetupIFBwParameters, SetupExtraBebopParameters) let a subclass change the
    /// FFT SEM frequency plan, the IF path setup and extra demodulator settings without repeating
    /// the main sequence.
    /// </summary>
    public class SetupMac
    {
        /// <summary>
        /// The EVM measurement object every setup step writes into. CopyParametersFromEvmMac also
        /// reads it back as the source of the FFT SEM settings, so it must be fully configured
        /// before that copy runs.
        /// </summary>
        protected WlanEvmMac m_macMeas;
        /// <summary>
        /// Optional FFT SEM measurement object. Null means no FFT SEM or OBW work is done, and
        /// every step that touches it first checks for null.
        /// </summary>
        protected WlanFftSemMac m_fftSemMac = null;
        /// <summary>
        /// Parameter dictionary that supplies all user settings. The ranging, leveling and
        /// detection routines also write results back into it (calculated attenuations, trigger
        /// level, detected radio standard), and later steps read those results.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// Auto attenuation operation configured and run by AutoAttenMopOperate, once per 80+80
        /// segment.
        /// </summary>
        private AutoAttenuator m_autoAttenMop = null;
        /// <summary>
        /// Best-EVM search operation. It runs only from SetupAutoAttenAndTriggerParams when best
        /// EVM is enforced.
        /// </summary>
        private AutoBestEvm m_autoBestEvmMop = null;
        /// <summary>
        /// Radio-standard auto detection operation used on the attenuator path.
        /// RadioStdAutoDetectionPowerRangingOperate uses the power-ranging variant below instead.
        /// </summary>
        private RadioStdAutoDetection m_radioStdAutoDetectionMop = null;
        private RadioStdAutoDetectionPowerRanging m_radioStdAutoDetectionPowerRangingMop = null;
        /// <summary>
        /// Shared IQ acquisition engine. When it is present, SetAcqHandlerParameters mirrors the
        /// data source simulation type and location onto it so that it reads from the same source
        /// as the EVM object.
        /// </summary>
        private IMacSyncEngine m_CommonIqAcq = null;

        /// <summary>
        /// Platform capability table. This class reads "MaxIFBW" and "LOMapping" from it, and
        /// InfoBwUtils uses it in the constructor to find the maximum information bandwidth.
        /// </summary>
        protected Hashtable m_platformDB;
        /// <summary>
        /// Auto leveling operation. When it is null, AutoLevelingOperateForBeagle returns without
        /// doing anything.
        /// </summary>
        private AutoLeveling m_autoLeveling = null;

        /// <summary>
        /// Front-end gain ranging operation. AutoFeGain checks it for null and only asserts in
        /// debug before returning.
        /// </summary>
        protected AutoFeGain m_AutoFeGainMop = null;
        protected IRelativeAmplitudeParameter m_FeGain = null;
        protected IEnumParameter m_FeGainMode = null;
        /// <summary>
        /// Result chosen by AutoFeGain: whichever of the two segment results below had the higher
        /// peak power. The front-end gain, multiport adapter preamp state and trigger setup are
        /// taken from it.
        /// </summary>
        protected AutoFeGain.AutoRangeResults m_AutoRangeResults = default;
        /// <summary>
        /// Per-segment front-end gain ranging results. The second one is refreshed only for 80+80
        /// standards, so for other standards it keeps whatever an earlier call left in it.
        /// </summary>
        protected AutoFeGain.AutoRangeResults m_AutoRangeResults1;
        protected AutoFeGain.AutoRangeResults m_AutoRangeResults2;
        protected IBooleanParameter m_MPAdapterPreamp = null;


        // FFT SEM support

        protected double m_maxLicensedIFBW;
        /// <summary>
        /// FFT SEM planning inputs, loaded by SetMacParametersOnSetup and used by CalcFFTSemParms
        /// and CopyParametersFromEvmMac. The field above holds the platform "MaxIFBW", which bounds
        /// the span of one acquisition. These two hold the 80+80 segment carrier frequencies.
        /// </summary>
        protected double m_centerFreqSeg1;
        protected double m_centerFreqSeg2;
        /// <summary>
        /// True when FFT SEM results are enabled. Together with the FFT OBW flag, it decides
        /// whether the FFT SEM object is configured at all.
        /// </summary>
        protected bool m_fftSemEnabled;
        /// <summary>
        /// Total span covered for 80+80 and 160 MHz FFT SEM, split into several equal acquisitions
        /// by CalcFFTSemParms and used as the trace span.
        /// </summary>
        protected double m_fftSemSpanForTwo80M;
        protected double m_FftSemTrigDelay;
        /// <summary>
        /// When set, CalcFFTSemParms widens the non-80+80 FFT SEM span by 40 MHz.
        /// </summary>
        protected bool m_fftSemWideSpanNonT80;

        /// <summary>
        /// Power ranging operation used by DoPowerRanging. The results field below persists between
        /// calls and is overwritten only when DoPowerRanging's pre-adjust or enforce conditions
        /// hold.
        /// </summary>
        protected AutoPowerRanging m_AutoPowerRangingMop = null;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults = default;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults1;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults2;
        /// <summary>
        /// Cached dictionary parameters. m_centerFreq may be an InputFreqSetParameter, in which
        /// case callers read the RF1 frequency from it instead of its plain value.
        /// </summary>
        protected IRelativeAmplitudeParameter m_MixerLevelOffset = null;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio = null;
        protected IFrequencyParameter m_centerFreq = null;

        /// <summary>
        /// Gate for the whole auto-attenuation and auto-ranging setup. The setup methods set it
        /// false after radio-standard auto detection runs and true otherwise, so a later call with
        /// it still false skips their bodies.
        /// </summary>
        protected IBooleanParameter _radioStdAutoDetectionAvailable = null;
        /// <summary>
        /// When true, the radio standard is auto-detected. The information and IF bandwidths used
        /// by ranging are then the capped maximum rather than the resolution bandwidth, because the
        /// real standard is not yet known.
        /// </summary>
        protected IBooleanParameter _radioStdAuto = null;
        /// <summary>
        /// Maximum information bandwidth of the platform, read once at construction. Every use caps
        /// it at 160 MHz, so 40e6 stays 40e6 while 255e6 becomes 160e6.
        /// </summary>
        protected double _InfoBwMax;

        /// <summary>
        /// Stores the collaborators. Only the measurement object, acquisition engine, attenuator,
        /// dictionary and platform table are required in the signature; the rest default to null
        /// and leave their features off.
        /// </summary>
        public SetupMac(WlanEvmMac macMeas, IMacSyncEngine commonAcqHandler,
            AutoAttenuator autoAttenMop, AutoFeGain autoFeGainMop, IDataDictionary data, Hashtable platformDB,
            WlanFftSemMac fftSemMac = null, AutoLeveling autoLeveling = null, AutoPowerRanging autoPowerRangingMop = null,
            AutoBestEvm autoBestEvmMop = null, RadioStdAutoDetection radioStdAutoDetectionMop = null, RadioStdAutoDetectionPowerRanging radioStdAutoDetectionPowerRangingMop = null)
        {
            this.m_macMeas = macMeas;
            this.m_CommonIqAcq = commonAcqHandler;
            this.m_autoAttenMop = autoAttenMop;
            this.m_data = data;
            this.m_platformDB = platformDB;
            this.m_fftSemMac = fftSemMac;
            this.m_autoLeveling = autoLeveling;

            // The fields already start as null, so these checks only skip assigning a null. The
            // outcome is the same either way.
            if (autoFeGainMop != null)
            {
                this.m_AutoFeGainMop = autoFeGainMop;
            }

            if (autoPowerRangingMop != null)
            {
                this.m_AutoPowerRangingMop = autoPowerRangingMop;
            }

            if (autoBestEvmMop != null)
            {
                this.m_autoBestEvmMop = autoBestEvmMop;
            }

            if (radioStdAutoDetectionMop != null)
            {
                this.m_radioStdAutoDetectionMop = radioStdAutoDetectionMop;
            }

            if (radioStdAutoDetectionPowerRangingMop != null)
            {
                this.m_radioStdAutoDetectionPowerRangingMop = radioStdAutoDetectionPowerRangingMop;
            }

            // These parameter handles and the max information bandwidth are fetched once here and
            // reused for the object's lifetime. The dictionary must already contain both keys when
            // the object is built.
            _radioStdAutoDetectionAvailable = m_data.SafeGet<IBooleanParameter>(WlanNameStringModeSetup.RadioStdAutoDetectionAvailable);
            _radioStdAuto = m_data.SafeGet<IBooleanParameter>("WLANRadioStd Auto");
            // Maximum information bandwidth taken from the platform table. The two flags select
            // the variant InfoBwUtils computes.
            _InfoBwMax = InfoBwUtils.GetMaxInfoBW(this.m_platformDB, true, false);
        }

        /// <summary>
        /// Runs the whole setup sequence: load cached fields, choose the level-setting path by
        /// front-end gain mode, then configure the EVM object and, if FFT SEM or FFT OBW is on, the
        /// FFT SEM object. Any exception from these steps is caught and passed to a debug
        /// assertion, so a failure leaves the objects partly configured and the caller sees no
        /// exception.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            // Copies the dictionary's output settings onto the EVM object and gives it the
            // platform table before any per-measurement values are set.
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);
            m_macMeas.PlatformDatabase = m_platformDB;
            this.m_macMeas.RadioStdAuto = this._radioStdAuto.Value;
            // Marks the next analysis as a first run. SetBebopParameters sets this again after its
            // RU checks pass.
            this.m_macMeas.FirstRunBebop = true;
            this.m_fftSemEnabled = m_data.SafeGet<IBooleanParameter>(NameStrings.EnableFftSem).Value;
            this.m_fftSemWideSpanNonT80 = m_data.SafeGet<IBooleanParameter>(NameStrings.FftSemWideSpanNonT80).Value;
            // The FFT OBW flag also enables the FFT SEM object, because OBW results come from that
            // object too.
            bool enableFft = m_data.SafeGet<IBooleanParameter>(NameStrings.EnableFftObw).Value;

            if (this.m_fftSemMac != null && (this.m_fftSemEnabled || enableFft))
            {
                InputOutputUtility.SetOutputValues(m_data, m_fftSemMac);
                m_fftSemMac.PlatformDatabase = m_platformDB;
            }

            // Unboxing cast from the platform table. The stored value must be a boxed double,
            // otherwise the cast throws and the exception escapes this method, because it is
            // outside the try block.
            this.m_maxLicensedIFBW = (double)m_platformDB["MaxIFBW"];

            // Front-end gain parameter handles used by AutoFeGain and SetupAttenParameters. The
            // gain mode also selects the branch below.
            this.m_FeGain = this.m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            this.m_FeGainMode = this.m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            this.m_MPAdapterPreamp = this.m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            this.m_MixerLevelOffset = this.m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            this.m_PeakToMeanRatio = this.m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");

            // Snapshot values for the FFT SEM plan. They are read once here, so changes made later
            // in this call are not seen by CalcFFTSemParms.
            this.m_centerFreqSeg1 = (double)m_data.SafeGet<IFrequencyParameter>("CarrierFreqSegment1").Value;
            this.m_centerFreqSeg2 = (double)m_data.SafeGet<IFrequencyParameter>("CarrierFreqSegment2").Value;
            this.m_fftSemSpanForTwo80M = (double)m_data.SafeGet<IFrequencyParameter>(NameStrings.FftSemSpanForTwo80M).Value;
            this.m_FftSemTrigDelay = (double)m_data.SafeGet<ITimeParameter>(NameStrings.FftSemTrigDelay).Value;

            this.m_centerFreq = this.m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            // Center frequency goes onto the EVM object before any ranging runs. The auto routines
            // read it, and CalcFFTSemParms offsets the FFT SEM center from it.
            AssignOperationUtility.SetupCenterFrequency(m_macMeas, m_data["Center Frequency"] as IFrequencyParameter);

            try
            {
                // Front-end gain Off means the attenuator path: optional best-EVM search, auto
                // attenuation, trigger setup and radio-standard detection, all inside
                // SetupAutoAttenAndTriggerParams.
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    this.SetupAutoAttenAndTriggerParams();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual && !this._radioStdAuto.Value)
                {
                    // Manual gain with a known standard: no ranging runs, and both trigger setups
                    // use the peak level already stored in the dictionary.
                    double detectedPeakPowerLevelRFBurstRel = m_data.SafeGetValue<double>(NameStrings.DetectedPeakPowerLevelRFBurstRel);
                    TriggerUtils.SetMacParameters(m_macMeas, m_data, detectedPeakPowerLevelRFBurstRel);

                    if (m_fftSemMac != null)
                    {
                        ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                        string instrModel = sysApp.Model;
                        // Instrument models whose name starts with this prefix get a separate FFT
                        // SEM trigger setup routine. All others use the general one.
                        if (instrModel.StartsWith("E6630"))
                        {
                            TriggerUtils.SetMacParametersForWlanEvmFftSemBeagle1(m_fftSemMac, m_data, detectedPeakPowerLevelRFBurstRel);
                        }
                        else
                        {
                            TriggerUtils.SetMacParametersForWlanEvmFftSem(m_fftSemMac, m_data, detectedPeakPowerLevelRFBurstRel);
                        }
                    }
                }
                else
                {
                    //Since power ranging capability isn't just based on the HW but the combination of HW and Firmware, check this first
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        // Reached for Auto gain mode, and for Manual mode when the radio standard
                        // is auto-detected, because detection needs the ranging path. Power
                        // ranging and front-end gain ranging each run only when IoUtils reports
                        // the capability.
                        SetupAutoRangingAndTriggerParams();
                    }

                    if (IoUtils.AutoFeGainAvailable())
                    {
                        this.AutoFeGain();
                    }
                }


                // The configuration steps run in this order under one lock. SetBebopParameters
                // sets RadioStd, which CopyParametersFromEvmMac and CalcFFTSemParms read. The FFT
                // SEM copy runs last because it takes IF gain, attenuation, LO mode and data
                // source from the EVM object as set by the earlier steps.
                lock (DataObject.SyncRoot)
                {
                    SetupIFBwParameters();
                    SetAcqHandlerParameters();
                    SetupAttenParameters();
                    SetBebopParameters();
                    SetFlatnessParameters();

                    if (this.m_fftSemMac != null && (this.m_fftSemEnabled || enableFft))
                    {
                        this.CopyParametersFromEvmMac();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in ranging or configuration ends here. Only a debug assertion
                // reports it, and the steps after the failing one do not run.
                AssertUtil.DebugAssert("WlanEvm.SetMacParametersOnSetup()", false, "", "", e);
            }
        }


        /// <summary>
        /// Plans the FFT SEM acquisitions: how many, where the first one is centered, and how wide
        /// each one is. Non-80+80 standards split 3 channel spans evenly. 80+80 and 160 MHz
        /// standards either use a fixed 6-acquisition plan for wide carrier spacing or split
        /// m_fftSemSpanForTwo80M into 5, 7 or 11 parts. Unsupported cases post SCPI error -221 and
        /// fall back to one acquisition at the EVM center frequency.
        /// </summary>
        protected virtual void CalcFFTSemParms()
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();

            int acquisitionNumber = 1;

            // IsTwo80 separates the 80+80 and 160 MHz standards, which span two channel segments,
            // from all single-channel standards.
            if (!WlanEvmMac.IsTwo80(m_macMeas.RadioStd))
            {
                //narrow channel (could be any radio standard).
                double chnlSpan = Utilities.GetChannelSpan(m_macMeas.RadioStd);
                // The SEM covers the channel plus one channel width on each side. For example, a
                // 20 MHz channel span gives totalSpan 60 MHz, or 100 MHz with the wide-span option
                // adding 40 MHz.
                double totalSpan = 3 * chnlSpan;
                //we need beacons for wideband spans that do not normally use them.
                if (m_fftSemWideSpanNonT80)
                {
                    totalSpan += 40e6; //40MHz on the left open channel side, anywhere is ok there
                }

                // One acquisition must hold at least a whole channel. Otherwise FFT SEM is refused
                // in the else branch below.
                if (m_maxLicensedIFBW >= chnlSpan)
                {
                    double onceSpan = Math.Min(totalSpan, m_maxLicensedIFBW);
                    // Number of acquisitions needed at the largest usable span. For example,
                    // totalSpan 60 MHz with max IFBW 40 MHz gives onceSpan 40 MHz and
                    // Math.Ceiling(1.5) = 2.
                    acquisitionNumber = (int)Math.Ceiling(totalSpan / onceSpan);

                    // Only counts 1 to 4 are planned below. A count of 5 or more sets
                    // AcquisitionNumber but leaves center frequency, IFBW and channel span at
                    // their previous values.
                    m_fftSemMac.AcquisitionNumber = acquisitionNumber;
                    if (acquisitionNumber == 1)
                    {
                        m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency;
                        m_fftSemMac.IFBW = totalSpan; //needed for mop operate
                        m_fftSemMac.ChannelSpan = m_fftSemMac.IFBW;
                    }
                    else if (acquisitionNumber == 2)
                    {
                        // Each multi-acquisition case centers the first acquisition in the lowest
                        // of N equal slices: center - totalSpan/2 + totalSpan/(2N). For N = 2 that
                        // is center - totalSpan/4. With totalSpan 60 MHz that is 15 MHz below
                        // center, with each slice 30 MHz wide.
                        m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency - totalSpan / 4;
                        m_fftSemMac.IFBW = totalSpan / acquisitionNumber; //needed for mop operate
                        m_fftSemMac.ChannelSpan = m_fftSemMac.IFBW;
                    }
                    else if (acquisitionNumber == 3)
                    {
                        // The same rule for N = 3 gives -totalSpan/2 + totalSpan/6 = -totalSpan/3.
                        // For example, a 90 MHz span puts the first 30 MHz slice 30 MHz below
                        // center.
                        m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency - totalSpan / 3;
                        m_fftSemMac.IFBW = totalSpan / acquisitionNumber; //needed for mop operate
                        m_fftSemMac.ChannelSpan = m_fftSemMac.IFBW;
                    }
                    else if (acquisitionNumber == 4)
                    {
                        // For N = 4, -totalSpan/2 + totalSpan/8 = -3·totalSpan/8. For example, a
                        // 160 MHz span gives a first slice 60 MHz below center, with each slice 40
                        // MHz wide.
                        m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency - (totalSpan * 3 / 8);
                        m_fftSemMac.IFBW = totalSpan / acquisitionNumber; //needed for mop operate
                        m_fftSemMac.ChannelSpan = m_fftSemMac.IFBW;
                    }
                    else
                    {
                        //not supported

                    }
                }
                else //Not Supported 
                {
                    //not supported
                    ms.PostErrorMsg((ScpiStatusNumber)(-221), "FFT SEM is not supported when IFBW < channel BW");
                    // Fallback so the FFT SEM object still has a consistent single-acquisition
                    // configuration after the error is posted.
                    m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency;
                    m_fftSemMac.IFBW = m_maxLicensedIFBW; //needed for mop operate
                    m_fftSemMac.ChannelSpan = m_maxLicensedIFBW;
                    m_fftSemMac.AcquisitionNumber = 1;
                }
            }
            else //channel is 11ac 80+80 or 160
            {
                // 80+80 and 160 MHz FFT SEM need at least 160 MHz of IF bandwidth per acquisition.
                // Below that, the same single-acquisition fallback is used and the method returns.
                if (this.m_maxLicensedIFBW < 160e6)
                {
                    ms.PostErrorMsg((ScpiStatusNumber)(-221), "FFT SEM is not supported when IFBW < 160 MHz in 802.11ac 80+80");
                    m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency;
                    m_fftSemMac.IFBW = m_maxLicensedIFBW; //needed for mop operate
                    m_fftSemMac.ChannelSpan = m_maxLicensedIFBW;
                    m_fftSemMac.AcquisitionNumber = 1;
                    return;
                }

                // Orders the two segment frequencies so that segment 1 is always the lower one,
                // whatever order the user entered them in. Carrier spacing is therefore never
                // negative.
                double centerFreqSegment1 = Math.Min(this.m_centerFreqSeg1, this.m_centerFreqSeg2);
                double centerFreqSegment2 = Math.Max(this.m_centerFreqSeg1, this.m_centerFreqSeg2);
                double carrierSpacing = centerFreqSegment2 - centerFreqSegment1;

                // For the product families compared here, spacings over 565 MHz are rejected with
                // the usual fallback. Other families skip both spacing checks.
                if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MXA || LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXA)
                {
                    if (carrierSpacing > 565e6)
                    {
                        ms.PostErrorMsg((ScpiStatusNumber)(-221), "FFT SEM is not supported when carrier spacing > 565 MHz in 802.11ac 80+80");
                        m_fftSemMac.CenterFrequency = m_macMeas.CenterFrequency;
                        m_fftSemMac.IFBW = m_maxLicensedIFBW; //needed for mop operate
                        m_fftSemMac.ChannelSpan = m_maxLicensedIFBW;
                        m_fftSemMac.AcquisitionNumber = 1;
                        return;
                    }
                }

                if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MXA || LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXA)
                {
                    // Wide spacing on these families uses a fixed plan: 6 acquisitions of 160 MHz,
                    // the first centered 60 MHz below the lower segment. Both ordered segment
                    // centers are handed over, so the FFT SEM object gets both segment centers.
                    if (carrierSpacing >= 420e6)
                    {

                        m_fftSemMac.AcquisitionNumber = 6;
                        m_fftSemMac.CenterFrequency = centerFreqSegment1 - 60e6;
                        m_fftSemMac.IFBW = 160e6; //needed for mop operate
                        m_fftSemMac.ChannelSpan = 160e6;
                        m_fftSemMac.CenterFreqSeg1 = centerFreqSegment1;
                        m_fftSemMac.CenterFreqSeg2 = centerFreqSegment2;


                        return;
                    }
                }

                //Calculate other configuration
                double onceSpan = Math.Min(this.m_fftSemSpanForTwo80M, m_maxLicensedIFBW);
                // Starting count from the configured 80+80 span. For example, span 600 MHz with
                // max IFBW 160 MHz gives onceSpan 160 MHz and Math.Ceiling(3.75) = 4.
                acquisitionNumber = (int)Math.Ceiling(this.m_fftSemSpanForTwo80M / onceSpan);

                // The count is rounded up to 5, 7 or 11. Counts of 1 or 2 also land in the second
                // branch and become 7, and counts above 11 are left as computed. The example count
                // 4 becomes 5.
                if (acquisitionNumber >= 3 && acquisitionNumber <= 5)
                {
                    acquisitionNumber = 5;
                }
                else if (acquisitionNumber <= 7)
                {
                    acquisitionNumber = 7;
                }
                else if (acquisitionNumber <= 11)
                {
                    acquisitionNumber = 11;
                }

                // Equal slices of the configured span. In the example, 600 MHz / 5 = 120 MHz per
                // acquisition.
                double onceIfBw = this.m_fftSemSpanForTwo80M / acquisitionNumber;
                m_fftSemMac.AcquisitionNumber = acquisitionNumber;
                // Centers the first slice at the bottom of a span centered between the two
                // segments: midpoint - span/2 + slice/2. With a 600 MHz span and 120 MHz slices,
                // the first center is 240 MHz below the segment midpoint. This uses the unordered
                // segment fields; the sum is the same either way.
                m_fftSemMac.CenterFrequency = (this.m_centerFreqSeg1 + this.m_centerFreqSeg2 - this.m_fftSemSpanForTwo80M + onceIfBw) / 2;
                m_fftSemMac.IFBW = onceIfBw; //needed for mop operate
                m_fftSemMac.ChannelSpan = onceIfBw;

            }
        }


        /// <summary>
        /// Configures the FFT SEM object after the EVM object is complete. It plans the
        /// acquisitions first, then copies IF, trigger, attenuation, preselector, data source and
        /// LO settings from the EVM object and adds OBW and power-range settings. It must run after
        /// SetBebopParameters, because it reads the EVM object's RadioStd.
        /// </summary>
        protected void CopyParametersFromEvmMac()
        {

            // Runs first so the center frequency, IF bandwidth, channel span and acquisition count
            // are in place before the copied settings.
            CalcFFTSemParms();
            m_fftSemMac.IFGain = m_macMeas.IFGain;
            m_fftSemMac.IFTypeAuto = m_macMeas.IFTypeAuto;
            //counld be different
            m_fftSemMac.TriggerDelay = this.m_FftSemTrigDelay;
            m_fftSemMac.TriggerDelayState = true;
            m_fftSemMac.RadioStandard = m_macMeas.RadioStd;
            m_fftSemMac.ArbitrarySampleRate = m_macMeas.ArbitrarySampleRate;
            // The FFT SEM object always uses a Gaussian channel filter with these fixed bandwidth
            // and alpha values, whatever the EVM object's filter is.
            m_fftSemMac.ChannelFilterShape = MAC.PhysicsEnums.ChannelFilterShapeEnum.Gauss;
            m_fftSemMac.ChannelFilterBandwidth = 0.8;
            m_fftSemMac.ChannelFilterAlpha = 0.2;

            //from initial model 
            m_fftSemMac.ElecAttenuation = m_macMeas.ElecAttenuation;
            m_fftSemMac.ElecAttBypass = m_macMeas.ElecAttBypass;
            m_fftSemMac.MechAttenuation = m_macMeas.MechAttenuation;
            m_fftSemMac.MechanicalAttenuationBypass = m_macMeas.MechanicalAttenuationBypass;
            m_fftSemMac.PreAmpMode = m_macMeas.PreAmpMode;
            m_fftSemMac.ExternalAtten = m_macMeas.ExternalAtten;

            m_fftSemMac.PreFilterEnable = m_macMeas.PreFilterEnable;
            m_fftSemMac.PreSelectorOffset = m_macMeas.PreSelectorOffset;
            m_fftSemMac.UsePreSelector = m_macMeas.UsePreSelector;
            m_fftSemMac.LowBandSwitchBypass = m_macMeas.LowBandSwitchBypass;

            m_fftSemMac.DataSourceLocation = m_macMeas.DataSourceLocation;
            m_fftSemMac.DataSourceLocationType = m_macMeas.DataSourceLocationType;
            m_fftSemMac.DataSourceSimulationType = m_macMeas.DataSourceSimulationType;

            m_fftSemMac.LOMode = m_macMeas.LOMode;

            // OBW settings come straight from the dictionary. The OBW span is looked up per
            // standard by GetObwSpan.
            double occBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.OccBwPctPower);
            bool obwEnable = DDUtil.ExtractBoolVal(m_data, NameStrings.EnableFftObw);
            m_fftSemMac.ObwEnable = obwEnable;
            m_fftSemMac.OccBwPctPwr = occBw;
            m_fftSemMac.ObwSpan = GetObwSpan();

            // The trace span matches the planned total span, except that the 40 MHz wide-span
            // extension is not included for non-80+80 standards. 80+80 and 160 MHz use the
            // configured 80+80 span.
            if (!WlanEvmMac.IsTwo80(m_macMeas.RadioStd))
            {
                double chnlSpan = Utilities.GetChannelSpan(m_macMeas.RadioStd);
                m_fftSemMac.TraceSpan = 3 * chnlSpan;
            }
            else
            {
                m_fftSemMac.TraceSpan = this.m_fftSemSpanForTwo80M;
            }


            //if power ranging is available, assgin the value to FFT module
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // Passes a one-acquisition RangeOnce power range to the FFT SEM object through its
                // variable table. It is built from the dictionary's range, peak-to-mean ratio and
                // mixer level offset at the EVM center frequency.
                RFInputPowerRange rfInputPowerRange = new RFInputPowerRange();
                rfInputPowerRange.NumAcquistions = 1;
               
                rfInputPowerRange.CenterFrequency[0] = this.m_macMeas.CenterFrequency;
                rfInputPowerRange.PeakPower[0] = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                rfInputPowerRange.PeakToAveragePowerRatio[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard").Value;
                rfInputPowerRange.MixerLevelOffset[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset").Value;
                rfInputPowerRange.RangingMode[0] = BriroDor.MAC.PowerRangingMode.RangeOnce;
                this.m_fftSemMac.Variables["RFInputPowerRange"].Value = rfInputPowerRange;


            }

        }


        /// <summary>
        /// Returns the OBW span in Hz for the dictionary's radio standard, not the EVM object's
        /// RadioStd. Any standard not listed falls to the 25 MHz default after the switch.
        /// </summary>
        private double GetObwSpan()
        {
            switch ((WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, "WLANRadioStd"))
            {
                case WLANRadioStandard.a:
                case WLANRadioStandard.ERP:
                case WLANRadioStandard.n20:
                case WLANRadioStandard.ac20:
                case WLANRadioStandard.ac80_80:
                case WLANRadioStandard.ax20:
                case WLANRadioStandard.ax80_80:
                    return 25000000;
                case WLANRadioStandard.g:
                    return 30000000;
                case WLANRadioStandard.n40:
                case WLANRadioStandard.ac40:
                case WLANRadioStandard.ax40:
                    return 50000000;
                case WLANRadioStandard.ac80:
                case WLANRadioStandard.ax80:
                    return 100000000;
                case WLANRadioStandard.ac160:
                case WLANRadioStandard.ax160:
                    return 200000000;
                case WLANRadioStandard.ac080:
                    return 1250000;
                case WLANRadioStandard.b:
                    return 2500000;
                case WLANRadioStandard.ax20_26:
                    return 5000000;
                case WLANRadioStandard.ax20_52:
                    return 10000000;
                case WLANRadioStandard.ERPPBCC:
                    return 20000000;
                case WLANRadioStandard.j:
                    return 10000000;
                case WLANRadioStandard.p:
                    return 5000000;
                case WLANRadioStandard.iee80211be320:
                    return 7500000;
                case WLANRadioStandard.iee80211be2x320:
                    return 8750000;
                case WLANRadioStandard.iee80211be322x:
                    return 10000000;

            }
            // Default for any standard value without a case above, the same as the a/n20/ac20
            // group.
            return 25000000;
        }

        /// <summary>
        /// Attenuator path for front-end gain Off. It does nothing unless radio-standard auto
        /// detection is marked available. The steps run in order: optional best-EVM search, then
        /// auto attenuation or a plain trigger setup, then radio-standard detection if enabled.
        /// </summary>
        private void SetupAutoAttenAndTriggerParams()
        {
            IBooleanParameter electAttenAvailData = m_data.SafeGet<IBooleanParameter>(NameStrings.ElecAttenuationAvailable);
            IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceAutoAtten);
            IBooleanParameter electricalAttenState = m_data.SafeGet<IBooleanParameter>(NameStrings.ElectricalAttenState);
            IBooleanParameter internalPreamp = m_data.SafeGet<IBooleanParameter>(NameStrings.InternalPreamp);
            IEnumParameter preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceBestEvm = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceBestEvm);

            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string instrModel = sysApp.Model;

            // Whole body is gated by this flag, which the end of this method sets false after
            // detection and true otherwise.
            if (_radioStdAutoDetectionAvailable.Value)
            {
                // The best-EVM search runs only when enforced and the instrument model does not
                // start with the excluded prefix.
                if (enforceBestEvm.Value && !instrModel.StartsWith("M90XA"))
                {

                    AutoBestEvm.BestEvmResults bestEvmRes;

                    // The search varies both mechanical and electrical attenuation only when
                    // electrical attenuation is available and switched on.
                    if (electAttenAvailData.Value && electricalAttenState.Value)
                    {
                        bestEvmRes = this.BestEvmMopOperate(AttenCombinationType.MechAndElecAttenCombined);

                    }
                    else //Only mechanical atten is alvaliable 
                    {
                        bestEvmRes = this.BestEvmMopOperate(AttenCombinationType.MechanicalAttenOnly);
                    }
                    // Writes the search results to the dictionary, then clears the enforce flag so
                    // the search runs once per request.
                    SetAuotBestEvmResults(bestEvmRes);
                    enforceBestEvm.Value = false;

                    //Let Auto BestEvm enforce auto attenuator,and reset the preAdjust Atten value to Current.
                    preAdjustAtten.Value = PreAdjustAttenMethod.Current;
                }

                // Setting preAdjustAtten to Current before this call feeds the best-EVM result
                // into the decision, so AutoAttenRequired sees the updated pre-adjust method.
                bool manualAttenuationRequired = AttenParamFactory.AutoAttenRequired(this.m_platformDB, electAttenAvailData.Value,
                                                electricalAttenState.Value, enforceAutoAtten.Value,
                                                (PreAdjustAttenMethod)preAdjustAtten.Value, internalPreamp.Value, true);

                // Auto attenuation runs when AttenParamFactory says so. Otherwise the trigger is
                // set from the stored detected peak with no new measurement.
                if (manualAttenuationRequired)
                {
                    AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(electAttenAvailData.Value,
                        electricalAttenState.Value, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value);

                    DoAutoAttenuation(attCombType);
                    // Cleared after the attenuation run so that the enforce request is used once.
                    enforceAutoAtten.Value = false;
                }
                else
                {
                    double detectedPeakPowerLevelRFBurstRel = m_data.SafeGetValue<double>(NameStrings.DetectedPeakPowerLevelRFBurstRel);
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, detectedPeakPowerLevelRFBurstRel);

                    // The FFT OBW flag is re-read here because this method does not receive the
                    // local flag from SetMacParametersOnSetup.
                    bool enableFft = m_data.SafeGet<IBooleanParameter>(NameStrings.EnableFftObw).Value;
                    if ((this.m_fftSemMac != null) && (this.m_fftSemEnabled || enableFft))
                        TriggerUtils.SetMacParametersForWlanEvmFftSem(m_fftSemMac, m_data, detectedPeakPowerLevelRFBurstRel);
                }

                // Detection and the flag reset below happen after attenuation, so detection runs
                // with the attenuation just chosen.
                if (this._radioStdAuto.Value)
                {
                    RadioStdAutoDetectionBase.RadioStdAutoDetectionResults autoDetectionResult = this.RadioStdAutoDetectionOperate();
                    IEnumParameter wlanRadioStd = m_data.SafeGet<IEnumParameter>(NameStrings.WlanRadioStd);
                    // Results with a sync error below 0.4, or a failed go/pass flag, are rejected.
                    // An error is posted and the radio standard parameter is left unchanged.
                    if (autoDetectionResult.FofdmSyncError < 0.4 || autoDetectionResult.BebopGoPassFail == false) // Mark Invalid
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg((ScpiStatusNumber)(-221), "Auto detected radio std is NOT correct");
                    }
                    else
                    {
                        // An accepted detection rewrites the dictionary's radio standard from the
                        // detected mode, 11ax flag, FFT length and subcarrier spacing.
                        // SetBebopParameters later reads that standard.
                        wlanRadioStd.Value = WLANMeasUtilities.ConvertRadioStd(autoDetectionResult.StdMode, autoDetectionResult.Is11axMode, autoDetectionResult.FFTLength, autoDetectionResult.SubcarrierSpacing);
                    }
                    // After detection the gate is closed, so a later call with the flag still
                    // false skips this method's body.
                    this._radioStdAutoDetectionAvailable.Value = false;
                }
                else
                {
                    this._radioStdAutoDetectionAvailable.Value = true;
                }
            }
        }

        /// <summary>
        /// Runs radio-standard auto detection at the current center frequency. Settings are written
        /// under the data lock, and Operate runs after the lock is released so the data lock is not
        /// held during the measurement itself.
        /// </summary>
        private RadioStdAutoDetectionBase.RadioStdAutoDetectionResults RadioStdAutoDetectionOperate()
        {
            RadioStdAutoDetectionBase.RadioStdAutoDetectionResults res;
            lock (DataObject.SyncRoot)
            {
                // A center frequency parameter of type InputFreqSetParameter is read through its
                // RF1 entry; any other parameter type is read through its plain value. The same
                // pattern appears in every routine that reads m_centerFreq.
                InputFreqSetParameter inFreqPara = this.m_centerFreq as InputFreqSetParameter;
                if (inFreqPara == null)
                {
                    this.m_radioStdAutoDetectionMop.CentFreq = this.m_centerFreq.Value;
                }
                else
                {
                    this.m_radioStdAutoDetectionMop.CentFreq = ((inFreqPara).GetFreqParm((SignalInput)SignalInput.RF1)).Value;
                }
          
                // The standard is not yet known, so detection uses the platform's maximum
                // information bandwidth capped at 160 MHz.
                this.m_radioStdAutoDetectionMop.IfBw = this._InfoBwMax <= 160e+6 ? this._InfoBwMax : 160e+6;
            }
            res = this.m_radioStdAutoDetectionMop.Operate();
            return res;
        }


        /// <summary>
        /// Same as RadioStdAutoDetectionOperate but drives the power-ranging variant of the
        /// detection operation. SetupAutoRangingAndTriggerParams uses it.
        /// </summary>
        private RadioStdAutoDetectionBase.RadioStdAutoDetectionResults RadioStdAutoDetectionPowerRangingOperate()
        {
            RadioStdAutoDetectionBase.RadioStdAutoDetectionResults res;
            lock (DataObject.SyncRoot)
            {
                InputFreqSetParameter inFreqPara = this.m_centerFreq as InputFreqSetParameter;
                if (inFreqPara == null)
                {
                    this.m_radioStdAutoDetectionPowerRangingMop.CentFreq = this.m_centerFreq.Value;
                }
                else
                {
                    this.m_radioStdAutoDetectionPowerRangingMop.CentFreq = ((inFreqPara).GetFreqParm((SignalInput)SignalInput.RF1)).Value;
                }
                  this.m_radioStdAutoDetectionPowerRangingMop.IfBw = this._InfoBwMax <= 160e+6 ? this._InfoBwMax : 160e+6;
            }
            res = this.m_radioStdAutoDetectionPowerRangingMop.Operate();
            return res;
        }

        /// <summary>
        /// Runs auto attenuation once, or twice for 80+80 standards (once per segment). It stores
        /// the larger attenuations, sets the triggers from the larger peak and, if requested, runs
        /// auto leveling.
        /// </summary>
        private void DoAutoAttenuation(AttenCombinationType attCombType)
        {
            double centerFreq;
            double elecAttenSeg1 = 0;
            double elecAttenSeg2 = 0;
            double mechAttenSeg1 = 0;
            double mechAttenSeg2 = 0;
            // Segment 2 starts at zero attenuation and -999 dBm peak. For single-segment standards
            // the Math.Max calls below therefore reduce to the segment 1 values, provided those
            // are above these floors.
            double peakPowerSeg1 = -999;
            double peakPowerSeg2 = -999;

            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            // For 80+80 standards, segment 1 is ranged at its own carrier frequency instead of the
            // overall center frequency.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                centerFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg1);
            }
            else
            {
                InputFreqSetParameter inFreqPara = this.m_centerFreq as InputFreqSetParameter;
                if (inFreqPara == null)
                {
                    centerFreq = this.m_centerFreq.Value;
                }
                else
                {
                    centerFreq = ((inFreqPara).GetFreqParm((SignalInput)SignalInput.RF1)).Value;
                }
            }

            // The attenuator operation is run outside the data lock; AutoAttenMopOperate takes the
            // lock only while it reads settings.
            AutoAttenuator.AttenAndMaxPowerValueResult attenAndMaxPowResult = this.AutoAttenMopOperate(attCombType, centerFreq);
            elecAttenSeg1 = attenAndMaxPowResult.EAttenValue;
            mechAttenSeg1 = attenAndMaxPowResult.MAttenValue;
            peakPowerSeg1 = attenAndMaxPowResult.PeakPower;

            // The second segment is ranged separately so that the final attenuation covers the
            // louder of the two carriers.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                double centerFreqSeg2 = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg2);
                AutoAttenuator.AttenAndMaxPowerValueResult attenAndMaxPowResultSeg2 = this.AutoAttenMopOperate(attCombType, centerFreqSeg2);
                elecAttenSeg2 = attenAndMaxPowResultSeg2.EAttenValue;
                mechAttenSeg2 = attenAndMaxPowResultSeg2.MAttenValue;
                peakPowerSeg2 = attenAndMaxPowResultSeg2.PeakPower;
            }

            lock (DataObject.SyncRoot)
            {
                IEnumParameter preAdjAtten = m_data.SafeGet<IEnumParameter>(NameStrings.PreAdjustAtten);
                IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceAutoAtten);
                // Calculated attenuations are stored only when a pre-adjust method other than
                // Current is selected or auto attenuation is enforced. Otherwise the dictionary
                // keeps its existing values.
                if (!preAdjAtten.Value.Equals(PreAdjustAttenMethod.Current) || enforceAutoAtten.Value)
                {
                    // The larger attenuation over both segments is kept. For example, segment
                    // attenuations of 10 and 14 dB store 14 dB.
                    m_data.SafeGet<IDoubleParameter>(NameStrings.AutoCalcElecAttenValue).Value = Math.Max(elecAttenSeg1, elecAttenSeg2);

                    m_data.SafeGet<IDoubleParameter>(NameStrings.AutoCalcMechAttenValue).Value = Math.Max(mechAttenSeg1, mechAttenSeg2);
                }
            }
            // Trigger levels come from the louder segment's measured peak. For example, peaks of
            // -12 and -8 dBm give -8 dBm.
            TriggerUtils.SetMacParameters(m_macMeas, m_data, Math.Max(peakPowerSeg1, peakPowerSeg2));

            // Unlike SetupAutoAttenAndTriggerParams, this FFT SEM trigger setup is not conditioned
            // on the FFT SEM or OBW flags, only on the object being present.
            if (this.m_fftSemMac != null)
            {
                TriggerUtils.SetMacParametersForWlanEvmFftSem(m_fftSemMac, m_data, Math.Max(peakPowerSeg1, peakPowerSeg2));
            }

            IBooleanParameter needDoLevel = m_data.SafeGet<IBooleanParameter>(NameStrings.IsAutoLevelingRequired);

            // Leveling is skipped while the radio standard is auto-detected, and the request stays
            // set in that case. When leveling runs, the request is cleared so it runs once.
            if (needDoLevel.Value && !this._radioStdAuto.Value)
            {
                AutoLevelingOperateForBeagle();
                needDoLevel.Value = false;

            }


        }




        /// <summary>
        /// Copies a best-EVM search result into the dictionary. SetupIFBwParameters and
        /// SetupAttenParameters later read these values.
        /// </summary>
        private void SetAuotBestEvmResults(AutoBestEvm.BestEvmResults bestEvmResults)
        {
            // Switching the IF gain level to Other makes SetupIFBwParameters and
            // AutoAttenMopOperate use the IF gain value stored below instead of the fixed High or
            // Low settings.
            m_data.SafeGet<IEnumParameter>(NameStrings.IfGainLevel).Value = IfGainState.Other;

            // When the search picks the preamp, electrical attenuation is switched off. The
            // electrical value is still stored below.
            if (bestEvmResults.PreampState)
            {
                m_data.SafeGet<IBooleanParameter>(NameStrings.ElectricalAttenState).Value = false;
            }

            m_data.SafeGet<IDoubleParameter>(NameStrings.AutoCalcElecAttenValue).Value = bestEvmResults.EAttenValue;
            m_data.SafeGet<IDoubleParameter>(NameStrings.AutoCalcMechAttenValue).Value = bestEvmResults.MAttenValue;
            m_data.SafeGet<IBooleanParameter>(NameStrings.InternalPreamp).Value = bestEvmResults.PreampState;
            m_data.SafeGet<IEnumParameter>(NameStrings.InternalPreampBand).Value = bestEvmResults.PreampBand;
            m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue).Value = bestEvmResults.IFGainValue;
        }


        /// <summary>
        /// Configures and runs the best-EVM search for the given attenuator combination. Frequency,
        /// bandwidth, external gain and trigger settings are read under the data lock; the fixed
        /// acquisition settings and Operate follow outside it.
        /// </summary>
        private AutoBestEvm.BestEvmResults BestEvmMopOperate(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                InputFreqSetParameter inFreqPara = this.m_centerFreq as InputFreqSetParameter;
                if (inFreqPara == null)
                {
                    this.m_autoBestEvmMop.CentFreq = this.m_centerFreq.Value;
                }
                else
                {
                    this.m_autoBestEvmMop.CentFreq = ((inFreqPara).GetFreqParm((SignalInput)SignalInput.RF1)).Value;
                }
             
                
                // Search starts from the current mechanical attenuation setting.
                this.m_autoBestEvmMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, NameStrings.MechAttenAttr);

                // Uses the capped maximum bandwidth while the standard is being auto-detected,
                // otherwise the resolution bandwidth.
                if (this._radioStdAuto.Value)
                {
                    this.m_autoBestEvmMop.InfoBw = this._InfoBwMax <= 160e+6 ? this._InfoBwMax : 160e+6;
                }
                else
                {
                    this.m_autoBestEvmMop.InfoBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                }

                this.m_autoBestEvmMop.AmplitudeAdjustment =
                    InputOutputUtility.GetExtGainValue(m_data, false);

                this.m_autoBestEvmMop.TriggerSource = (TriggerSource)DDUtil.ExtractEnumVal(m_data, NameStrings.TriggerSourceAttr);
            }
            this.m_autoBestEvmMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_autoBestEvmMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            // The IF bandwidth always equals the information bandwidth chosen above, so the
            // bandwidth rule above sets both.
            this.m_autoBestEvmMop.IfBw = this.m_autoBestEvmMop.InfoBw;
            this.m_autoBestEvmMop.IfTypeAuto = IFAutomationType.MIN_NOISE; // 11b PBCC-101 FIR has to use FIR path
            double maxSearchLength = m_data.SafeGet<ITimeParameter>(NameStrings.SearchLength).MaxValue;

            // The search acquires for the full search length currently set. AutoAttenMopOperate
            // instead limits its acquisition to 40 ms.
            this.m_autoBestEvmMop.IqAcqTime = m_data.SafeGet<ITimeParameter>(NameStrings.SearchLength).Value;
            this.m_autoBestEvmMop.AttenCombination = attCombType;
            this.m_autoBestEvmMop.IsDitherOn = false;
            this.m_autoBestEvmMop.IsPartialCalc = false;

            this.m_autoBestEvmMop.PeakToMeanMode = PeakToMeanType.Measured;
            AutoBestEvm.BestEvmResults res = this.m_autoBestEvmMop.Operate();
            return res;
        }





        /// <summary>
        /// Configures the auto attenuator for one center frequency and runs it. DoAutoAttenuation
        /// calls it once, or once per segment for 80+80 standards. Settings read from the
        /// dictionary are set under the data lock; the fixed acquisition settings and Operate come
        /// after it.
        /// </summary>
        private AutoAttenuator.AttenAndMaxPowerValueResult AutoAttenMopOperate(AttenCombinationType attCombType, double centerFreq)
        {
            lock (DataObject.SyncRoot)
            {
                this.m_autoAttenMop.CentFreq = centerFreq;

                this.m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, NameStrings.MechAttenAttr);

                if (this._radioStdAuto.Value)
                {
                    this.m_autoAttenMop.InfoBw = this._InfoBwMax <= 160e+6 ? this._InfoBwMax : 160e+6;
                }
                else
                {
                    this.m_autoAttenMop.InfoBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                }

                // Also writes the IF path selection scheme onto the EVM object. SetBebopParameters
                // sets the same value again later.
                this.m_macMeas.IFPathSelectionScheme =
                  (IFPathSelectionScheme)DDUtil.ExtractEnumVal(m_data, NameStrings.IfPathSelectionScheme);

                this.m_autoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal(m_data, "Peak To Mean Ratio For Standard");

                this.m_autoAttenMop.AmplitudeAdjustment =
                    InputOutputUtility.GetExtGainValue(m_data, false);

                // High IF gain sets the high-gain flag with no offset. Low clears it. Any other
                // level (Other, as set by the best-EVM results) passes the stored IF gain value as
                // an offset instead.
                IfGainState ifGainType = (IfGainState)m_data.SafeGet<IEnumParameter>(NameStrings.IfGainLevel).Value;
                if (ifGainType == IfGainState.High)
                {
                    this.m_autoAttenMop.IfGainHigh = true;
                    this.m_autoAttenMop.IfGainOffset = 0;
                }
                else if (ifGainType == IfGainState.Low)
                {
                    this.m_autoAttenMop.IfGainHigh = false;
                    this.m_autoAttenMop.IfGainOffset = 0;
                }
                else
                {
                    this.m_autoAttenMop.IfGainHigh = false;
                    this.m_autoAttenMop.IfGainOffset = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue).Value;
                }
            }

            this.m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            // The IF bandwidth follows the information bandwidth chosen above.
            this.m_autoAttenMop.IfBw = this.m_autoAttenMop.InfoBw;
            this.m_autoAttenMop.IfTypeAuto = IFAutomationType.MIN_NOISE; // 11b PBCC-101 FIR has to use FIR path

            double maxSearchLength = m_data.SafeGet<ITimeParameter>(NameStrings.SearchLength).MaxValue;
            // Acquisition time is the search length's maximum, but never more than 40 ms. For
            // example, a 100 ms maximum gives 40 ms and a 20 ms maximum gives 20 ms.
            this.m_autoAttenMop.IqAcqTime = Math.Min(maxSearchLength, 40e-3);
            this.m_autoAttenMop.RangeType = AttenRangeType.ADCClip; // CAUTION! Do not use ADCLevelRange for BEBOP. It always clips broadband signal
            this.m_autoAttenMop.AttenCombination = attCombType;
            this.m_autoAttenMop.IsDitherOn = false;
            this.m_autoAttenMop.IsPartialCalc = false;

            this.m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            AutoAttenuator.AttenAndMaxPowerValueResult res = this.m_autoAttenMop.Operate();
            return res;
        }


        /// <summary>
        /// Runs auto leveling on the current center frequency and stores the estimated trigger
        /// level, packet length, peak level and burst time in the dictionary. It returns early when
        /// there is no leveling operation or the standard is 80+80. It may show a results dialog,
        /// depending on a one-shot dictionary flag.
        /// </summary>
        public void AutoLevelingOperateForBeagle()
        {

            if (this.m_autoLeveling == null)
            {
                return;
            }
            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            // 80+80 standards are never leveled here. Both callers still clear their leveling
            // request afterwards.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                return;
            }


            AutoLevelingResult autoLevelingResult;
            // All leveling inputs are set under the data lock. The Operate call below runs after
            // the lock is released.
            lock (DataObject.SyncRoot)
            {
                this.m_autoLeveling.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CentorFrequency);
                this.m_autoLeveling.IfBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                this.m_autoLeveling.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, false);
                this.m_autoLeveling.HoldOffPointNumber = DDUtil.ExtractIntVal(m_data, NameStrings.HoldOffPointForAutoLevel);
                this.m_autoLeveling.RadioStandard = wlanRadioStd;

                // When power ranging is available, leveling gets a one-acquisition RangeOnce range
                // built from the same dictionary values the FFT SEM object receives in
                // CopyParametersFromEvmMac.
                if (IoUtils.RFInputPowerRangingAvailable)
                {

                    RFInputPowerRange rfInputPowerRange = new RFInputPowerRange();
                    rfInputPowerRange.NumAcquistions = 1;
                    
                    rfInputPowerRange.CenterFrequency[0] = DDUtil.ExtractDoubleVal(m_data, NameStrings.CentorFrequency);
                    rfInputPowerRange.PeakPower[0] = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                    rfInputPowerRange.PeakToAveragePowerRatio[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard").Value;
                    rfInputPowerRange.MixerLevelOffset[0] = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset").Value;
                    rfInputPowerRange.RangingMode[0] = BriroDor.MAC.PowerRangingMode.RangeOnce;
                    this.m_autoLeveling.RFInputPowerRange = rfInputPowerRange;

                }

                // Sets the guard interval length as a fraction of the symbol. The guard interval
                // parameter name is the base name plus the standard's SCPI name. A standard in
                // neither case group keeps whatever GiLength the leveling object already had.
                switch (wlanRadioStd)
                {
                    case WLANRadioStandard.a:
                    case WLANRadioStandard.ERP:
                    case WLANRadioStandard.j:
                    case WLANRadioStandard.p:
                        {
                            string scpiNameWlanRadioStd = EnumUtils.GetScpiName(wlanRadioStd);
                            WLANGuardInterval guardIntervalType = (WLANGuardInterval)(m_data.SafeGet<IEnumParameter>(NameStrings.GuardIntervalAttr + scpiNameWlanRadioStd) as IEnumParameter).Value;
                            // For this group, 1/4, 1/8 and 1/16 map to fixed fractions, and every
                            // other choice reads a user-entered length from the Other guard
                            // interval parameter.
                            switch (guardIntervalType)
                            {
                                case WLANGuardInterval._1_4:
                                    this.m_autoLeveling.GiLength = 1.0 / 4;
                                    break;
                                case WLANGuardInterval._1_8:
                                    this.m_autoLeveling.GiLength = 1.0 / 8;
                                    break;
                                case WLANGuardInterval._1_16:
                                    this.m_autoLeveling.GiLength = 1.0 / 16;
                                    break;

                                default:
                                    this.m_autoLeveling.GiLength = DDUtil.ExtractDoubleVal(m_data, NameStrings.OtherGuardIntervalAttr + scpiNameWlanRadioStd);
                                    break;
                            }
                        }

                        break;
                    case WLANRadioStandard.n20:
                    case WLANRadioStandard.n40:
                    case WLANRadioStandard.ac20:
                    case WLANRadioStandard.ac40:
                    case WLANRadioStandard.ac80:
                    case WLANRadioStandard.ac80_80:
                    case WLANRadioStandard.ac160:
                    case WLANRadioStandard.ac080:
                    case WLANRadioStandard.b:
                    case WLANRadioStandard.ax20_26:
                    case WLANRadioStandard.ax20_52:
                    case WLANRadioStandard.ERPPBCC:
                    case WLANRadioStandard.iee80211be320:
                    case WLANRadioStandard.iee80211be2x320:
                    case WLANRadioStandard.iee80211be322x:
                    case WLANRadioStandard.ax20:
                    case WLANRadioStandard.ax40:
                    case WLANRadioStandard.ax80:
                    case WLANRadioStandard.ax80_80:
                    case WLANRadioStandard.ax160:
                        {
                            string scpiNameWlanRadioStd = EnumUtils.GetScpiName(wlanRadioStd);
                            WLANGuardInterval guardIntervalType = (WLANGuardInterval)(m_data.SafeGet<IEnumParameter>(NameStrings.GuardIntervalAttr + scpiNameWlanRadioStd) as IEnumParameter).Value;
                            // For this group, only 1/8 and 1/16 are fixed and the HE
                            // subcarrier-spacing choice reads the user-entered length. Everything
                            // else, including 1/4, becomes 1/4.
                            switch (guardIntervalType)
                            {
                                case WLANGuardInterval._1_8:
                                    this.m_autoLeveling.GiLength = 1.0 / 8;
                                    break;
                                case WLANGuardInterval._1_16:
                                    this.m_autoLeveling.GiLength = 1.0 / 16;
                                    break;

                                case WLANGuardInterval.HE20MHzSubcarrierSpacing:
                                    this.m_autoLeveling.GiLength = DDUtil.ExtractDoubleVal(m_data, NameStrings.OtherGuardIntervalAttr + scpiNameWlanRadioStd);
                                    break;
                                default:
                                    this.m_autoLeveling.GiLength = 1.0 / 4;
                                    break;

                            }
                        }

                        break;


                }


            }

            // The IF type is forced to minimum noise for leveling, as in the other ranging
            // routines.
            this.m_autoLeveling.IfTypeAuto = IFAutomationType.MIN_NOISE;
            autoLevelingResult = this.m_autoLeveling.Operate();


            // Results are written back after the lock has been released, so these dictionary
            // writes are not under DataObject.SyncRoot.
            m_data.SafeGet<IDoubleParameter>(NameStrings.EstimateTriggerLevel).Value = autoLevelingResult.EstimatedTriggerLevel;
            m_data.SafeGet<IIntParameter>(NameStrings.SymbolOrChipNumberForAutoLevel).Value = autoLevelingResult.EstimatedPacketLength;
            m_data.SafeGet<IDoubleParameter>(NameStrings.PeakLevelForAutoLevel).Value = autoLevelingResult.PeakPowerLevel;
            m_data.SafeGet<IDoubleParameter>(NameStrings.EstimateBurstLength).Value = autoLevelingResult.EstimatedPacketTime;

            IBooleanParameter isPopUpValue = m_data.SafeGet<IBooleanParameter>(NameStrings.IsDialogBoxPopUpDuringLeveling);
            // The dialog shows peak and trigger level in dBm and packet time converted from
            // seconds to microseconds. For example, 0.000245 s shows as 245.00 us. The call blocks
            // until OK is pressed.
            if ( isPopUpValue.Value )
            {
                            System.Windows.Forms.MessageBox.Show("Peak Power: " + autoLevelingResult.PeakPowerLevel.ToString("F2") + " dBm" +
                                             "\n\nTrigger Level: " + autoLevelingResult.EstimatedTriggerLevel.ToString("F2") + " dBm" +
                                             "\n\nMax Packet Length: " + (autoLevelingResult.EstimatedPacketTime * 1e6).ToString("F2") + " us" +
                                             "\n\nMax Symbol/Chip Used: " + autoLevelingResult.EstimatedPacketLength + "\n\n",
                                             "Auto Leveling Results",
                                             System.Windows.Forms.MessageBoxButtons.OK,
                                             System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else
            {
                // When the pop-up was suppressed for this run, the flag is turned back on so that
                // only one run is ever suppressed.
                isPopUpValue.Value = true; //Turn PopUp back on for next time.
            }
            
        



        }


        /// <summary>
        /// Ranges the front-end gain on one or both 80+80 segments. It keeps the result of the
        /// louder segment, stores the chosen front-end gain and adapter preamp state, and sets the
        /// EVM triggers from that segment's peak.
        /// </summary>
        protected void AutoFeGain()
        {
            // Without the operation this only asserts in debug and returns, leaving the front-end
            // gain and triggers as they were.
            if (this.m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", this.m_AutoFeGainMop != null);
                return;
            }

            // Only the fixed settings and dictionary reads are under the lock. The center
            // frequency and Operate calls below run outside it.
            lock (DataObject.SyncRoot)
            {
                this.m_AutoFeGainMop.IfGainHigh = false;
                this.m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, false);
                this.m_AutoFeGainMop.IfBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                this.m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
                // A fixed 5 ms IQ acquisition per ranging run.
                this.m_AutoFeGainMop.IqAcqTime = 5e-3;
                this.m_AutoFeGainMop.IfTypeAuto = IFAutomationType.MIN_NOISE; // 11b PBCC-101 FIR has to use FIR path
            }

            // Segment 2 starts at -999 dBm, so for single-segment standards segment 1 is chosen
            // below, unless its own peak is lower still.
            double peakPowerSeg1 = -999;
            double peakPowerSeg2 = -999;

            // 80+80 standards range at segment 1's carrier frequency first; all other standards
            // use the center frequency.
            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                this.m_AutoFeGainMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg1);
            }
            else
            {
                this.m_AutoFeGainMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CentorFrequency);
            }
            // Result is kept in a field, so after a single-segment run the field for segment 2
            // still holds any value from an earlier 80+80 run.
            this.m_AutoRangeResults1 = this.m_AutoFeGainMop.Operate();
            peakPowerSeg1 = this.m_AutoRangeResults1.PeakPower;

            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                this.m_AutoFeGainMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg2);
                this.m_AutoRangeResults2 = this.m_AutoFeGainMop.Operate();
                peakPowerSeg2 = this.m_AutoRangeResults2.PeakPower;
            }


            // Picks the louder segment, and ties go to segment 1. For example, peaks of -5 and -3
            // dBm choose segment 2. A single segment at -20 dBm against the -999 dBm default
            // chooses segment 1.
            this.m_AutoRangeResults = (peakPowerSeg1 - peakPowerSeg2) >= 0 ? this.m_AutoRangeResults1 : this.m_AutoRangeResults2;

            bool rangeSuccess = this.m_AutoRangeResults.RangeSuccess;

            // Stored in the parameter handle so that SetupAttenParameters copies it onto the EVM
            // object later in the same setup.
            this.m_FeGain.Value = this.m_AutoRangeResults.FeGain;

            this.m_MPAdapterPreamp.Value = this.m_AutoRangeResults.MpaPreAmpState;

            //Setup_mac trigger for MAC below
            TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, this.m_AutoRangeResults.PeakPower);
        }

        /// <summary>
        /// Sets IF gain, IF bandwidth, sample rate mode, ADC dither and baseband IQ ranges on the
        /// EVM object. It is protected virtual so that a subclass can change it.
        /// </summary>
        protected virtual void SetupIFBwParameters()
        {
            IfGainState ifGainState = (IfGainState)m_data.SafeGet<IEnumParameter>(NameStrings.IfGainLevel).Value;
            // Other uses the stored IF gain value (as set by the best-EVM results), High is a
            // fixed 10 and anything else, including Low, is 0.
            if (ifGainState == IfGainState.Other)
            {
                this.m_macMeas.IFGain = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue).Value;
            }
            else if (ifGainState == IfGainState.High)
            {
                this.m_macMeas.IFGain = 10.0;
            }
            else
            {
                this.m_macMeas.IFGain = 0.0;
            }

            // When the platform table reports a 40 MHz or wideband IF path, arbitrary sample rate
            // and a Gaussian channel filter are enabled. Both branches take the IF bandwidth from
            // the resolution bandwidth and use minimum-noise IF type.
            if ((Is40MHzPathOrWBPathAvailable(m_data)))
            {
                m_macMeas.IFTypeAuto = IFAutomationType.MIN_NOISE;
                this.m_macMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                this.m_macMeas.ArbitrarySampleRate = true;
                this.m_macMeas.ChannelFilterShape = MAC.PhysicsEnums.ChannelFilterShapeEnum.Gauss;
            }
            else
            {
                this.m_macMeas.ArbitrarySampleRate = false;
                this.m_macMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                this.m_macMeas.IFTypeAuto = IFAutomationType.MIN_NOISE;
            }

            // The dither flag is turned into the EVM object's enable/disable enum.
            IBooleanParameter addDitherState = m_data.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState);
            if (addDitherState.Value)
            {
                this.m_macMeas.ADCDither = AdcDither.Enable;
            }
            else
            {
                this.m_macMeas.ADCDither = AdcDither.Disable;
            }

            IEnumParameter bbiqI = m_data.SafeGet<IEnumParameter>(NameStrings.BbiqIRange);
            IEnumParameter bbiqQ = m_data.SafeGet<IEnumParameter>(NameStrings.BbiqQRange);

           
            m_macMeas.BbiqIRange = (BbiqGainRange)bbiqI.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)bbiqQ.Value;
            
        }



        /// <summary>
        /// Power-ranging path, used for Auto gain mode or Manual mode with auto-detected standard
        /// when RF input power ranging exists. It ranges when required or when the product-family
        /// best-EVM rule applies, otherwise it sets triggers from the stored peak. Radio-standard
        /// detection and the gate flag then follow, as in SetupAutoAttenAndTriggerParams.
        /// </summary>
        private void SetupAutoRangingAndTriggerParams()
        {

            IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceAutoAtten);
            IEnumParameter preAdjustAtten = m_data.SafeGet<IEnumParameter>(NameStrings.PreAdjustAtten);

            if (_radioStdAutoDetectionAvailable.Value)
            {
                // Whether ranging is required is decided from the platform, the enforce flag and
                // the pre-adjust method.
                bool doAutoPowerRanging = AttenParamFactory.AutoPowerRangingRequired(this.m_platformDB,
                    enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, true);

                IBooleanParameter enforceBestEvm = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceBestEvm);
                ProductFamilyEnum currentType = InstrumentServiceProvider.GetService<IxSAConfiguration>().CurrentFamilyConfig.ProductFamily;

                // One product family also ranges when best EVM is enforced. The enforce flags are
                // cleared only after DoPowerRanging, because DoPowerRanging re-checks the same
                // flags to decide whether to keep the new result.
                if (doAutoPowerRanging || (currentType == ProductFamilyEnum.M938x && enforceBestEvm.Value))
                {
                    //Do auto power ranging.
                    this.DoPowerRanging();

                    //Let the auto power ranging enforce auto ranging, and reset the preAdjust Atten value to Current.
                    enforceAutoAtten.Value = false;
                    // The best-EVM request is cleared only for the product family that used it to
                    // trigger ranging.
                    if (currentType == ProductFamilyEnum.M938x)
                    {
                        enforceBestEvm.Value = false;
                    }


                    // Triggers use the stored power ranging result. If DoPowerRanging did not
                    // update it, the value from an earlier call is used.
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, this.m_AutoPowerRangingResults.PeakPower);
                }
                else
                {
                    // Without ranging, both triggers are set from the stored detected peak, with
                    // the model-prefix choice of FFT SEM trigger routine used in
                    // SetMacParametersOnSetup.
                    ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                    string instrModel = sysApp.Model;
                    double detectedPeakPowerLevelRFBurstRel = m_data.SafeGetValue<double>(NameStrings.DetectedPeakPowerLevelRFBurstRel);
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, detectedPeakPowerLevelRFBurstRel);
                    if (this.m_fftSemMac != null)
                    {
                        if (instrModel.StartsWith("E6630"))
                        {
                            TriggerUtils.SetMacParametersForWlanEvmFftSemBeagle1(m_fftSemMac, m_data, detectedPeakPowerLevelRFBurstRel);
                        }
                        else
                        {
                            TriggerUtils.SetMacParametersForWlanEvmFftSem(m_fftSemMac, m_data, detectedPeakPowerLevelRFBurstRel);
                        }
                    }
                        

                }

                // Same detection, validation and gate handling as the attenuator path, but using
                // the power-ranging detection operation.
                if (this._radioStdAuto.Value)
                {
                    RadioStdAutoDetectionBase.RadioStdAutoDetectionResults autoDetectionResult = this.RadioStdAutoDetectionPowerRangingOperate();
                    IEnumParameter wlanRadioStd = m_data.SafeGet<IEnumParameter>(NameStrings.WlanRadioStd);
                    // Results with a sync error below 0.4 or a failed go/pass flag leave the radio
                    // standard unchanged and post error -221.
                    if (autoDetectionResult.FofdmSyncError < 0.4 || autoDetectionResult.BebopGoPassFail == false) // Mark Invalid
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg((ScpiStatusNumber)(-221), "Auto detected radio std is NOT correct");
                    }
                    else
                    {
                        wlanRadioStd.Value = WLANMeasUtilities.ConvertRadioStd(autoDetectionResult.StdMode, autoDetectionResult.Is11axMode, autoDetectionResult.FFTLength, autoDetectionResult.SubcarrierSpacing);
                    }
                    this._radioStdAutoDetectionAvailable.Value = false;
                }
                else
                {
                    this._radioStdAutoDetectionAvailable.Value = true;
                }
            }

        }

        /// <summary>
        /// Runs power ranging once, or once per segment for 80+80 standards. The louder result is
        /// kept only under the pre-adjust, enforce or best-EVM condition. The stored result's peak
        /// is published as the calculated RF input range, then FFT SEM triggers and leveling
        /// follow.
        /// </summary>
        private void DoPowerRanging()
        {
            // Missing operation only asserts in debug and returns. The caller still sets triggers
            // from the previously stored result.
            if (this.m_AutoPowerRangingMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", this.m_AutoPowerRangingMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                // Resolution bandwidth is the ranging bandwidth unless the standard is being
                // auto-detected, in which case the capped maximum is used. For example, a 250 MHz
                // maximum gives 160 MHz.
                double resBw = DDUtil.ExtractDoubleVal(m_data, NameStrings.ResolutionBandwidth);
                if (this._radioStdAuto.Value)
                {
                    resBw = this._InfoBwMax <= 160e+6? this._InfoBwMax : 160e+6;
                }

                this.m_AutoPowerRangingMop.GeneralSetup(MeasMode.WLAN, DDUtil.ExtractDoubleVal(m_data, "Center Frequency"), 
                    false, resBw);
                this.m_AutoPowerRangingMop.AcquisitionTime = 5e-3;
                this.m_AutoPowerRangingMop.IfTypeAuto = IFAutomationType.MIN_NOISE;
                // Starting peak power for ranging comes from the dictionary's range setting.
                this.m_AutoPowerRangingMop.PeakPower = DDUtil.ExtractDoubleVal(m_data, NameStrings.RangeInDbm);
            }

            double peakPowerSeg1 = -999;
            double peakPowerSeg2 = -999;

            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            // GeneralSetup set the overall center frequency, and for 80+80 standards it is
            // replaced by segment 1 before the first run.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                this.m_AutoPowerRangingMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg1);
            }

            AutoPowerRanging.AutoRangeResults rangingResultsSeg1 = this.m_AutoPowerRangingMop.Operate();
            peakPowerSeg1 = rangingResultsSeg1.PeakPower;

            // The second segment's result is kept in the field. For single-segment standards that
            // field keeps any earlier value, and the -999 dBm default peak makes segment 1 win
            // below.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                this.m_AutoPowerRangingMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg2);
                this.m_AutoPowerRangingResults2 = this.m_AutoPowerRangingMop.Operate();
                peakPowerSeg2 = this.m_AutoPowerRangingResults2.PeakPower;
            }

            lock (DataObject.SyncRoot)
            {
                IEnumParameter preAdjAtten = m_data.SafeGet<IEnumParameter>(NameStrings.PreAdjustAtten);
                IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceAutoAtten);
                IBooleanParameter enforceBestEvm = m_data.SafeGet<IBooleanParameter>(NameStrings.EnforceBestEvm);
                ProductFamilyEnum currentType = InstrumentServiceProvider.GetService<IxSAConfiguration>().CurrentFamilyConfig.ProductFamily;


                // The new result replaces the stored one only under this condition. It is checked
                // before the caller clears the enforce flags.
                if (!preAdjAtten.Value.Equals(PreAdjustAttenMethod.Current)
                    || enforceAutoAtten.Value
                    || (currentType == ProductFamilyEnum.M938x && enforceBestEvm.Value))
                {

                    // The louder segment wins, and ties go to segment 1. For example, -15 and -9
                    // dBm keep segment 2's result.
                    this.m_AutoPowerRangingResults = (peakPowerSeg1 - peakPowerSeg2) >= 0 ? rangingResultsSeg1 : this.m_AutoPowerRangingResults2;
                }
            }




            // Published even when the condition above did not hold, in which case it is the peak
            // of the earlier stored result.
            IDoubleParameter autoCalcRFInputPowerRange = m_data.SafeGet<IDoubleParameter>(NameStrings.AutoCalcRFInputPowerRange);
            autoCalcRFInputPowerRange.Value = this.m_AutoPowerRangingResults.PeakPower;



            // FFT SEM triggers use the larger of the peaks just measured, not the stored result.
            if (this.m_fftSemMac != null)
            {
                TriggerUtils.SetMacParametersForWlanEvmFftSem(m_fftSemMac, m_data, Math.Max(peakPowerSeg1, peakPowerSeg2));
            }

            IBooleanParameter needDoLevel = m_data.SafeGet<IBooleanParameter>(NameStrings.IsAutoLevelingRequired);

            // Unlike DoAutoAttenuation, leveling here is not skipped when the standard is
            // auto-detected; AutoLevelingOperateForBeagle still skips 80+80 standards.
            if (needDoLevel.Value)
            {
                AutoLevelingOperateForBeagle();
                needDoLevel.Value = false;

            }


        }



        /// <summary>
        /// Sets acquisition-level settings on the EVM object: segment frequencies, image avoidance
        /// for wide 80+80 spacing, acquisition time, preselector and microwave path state, LO mode
        /// and data source. The data source is mirrored onto the shared IQ engine when one exists.
        /// </summary>
        private void SetAcqHandlerParameters()
        {
            // Pre-filter is always disabled for EVM acquisition.
            this.m_macMeas.PreFilterEnable = MAC.PhysicsEnums.PreFilterEnable.Disable;
            this.m_macMeas.FreqencySegment1 = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg1);
            this.m_macMeas.FreqencySegment2 = DDUtil.ExtractDoubleVal(m_data, NameStrings.CarrierFreqSeg2);

            this.m_macMeas.SegmentNum = (WlanEvmMac.SegmentType)DDUtil.ExtractEnumVal(m_data, NameStrings.SegmentNumber);

            // Spacing is taken as an absolute value, so the entry order of the two segments does
            // not matter. For example, segments at 5.2 GHz and 5.8 GHz give 600 MHz.
            double carrierSpacing = Math.Abs(this.m_macMeas.FreqencySegment2 - this.m_macMeas.FreqencySegment1);
            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            ILoMapping LOMapping;
            bool avoidImage = false;
            // Image avoidance applies only to 80+80 standards on the product families compared
            // here. In every other case it stays false.
            if (wlanRadioStd == WLANRadioStandard.ac80_80 || wlanRadioStd == WLANRadioStandard.ax80_80)
            {
                if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MXA || LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXA)
                {
                    // Above 565 MHz an error is posted but image avoidance is still set and setup
                    // continues. Between 510 and 565 MHz image avoidance is set without a message.
                    // For example, 600 MHz gives both the error and avoidance, and 530 MHz gives
                    // avoidance only.
                    if (carrierSpacing > 565e6)
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg((ScpiStatusNumber)(-221), "EVM is not supported when carrier pacing > 565 MHz in 802.11ac 80+80");
                        avoidImage = true;
                    }
                    else if (carrierSpacing > 510e6)
                    {
                        avoidImage = true;
                    }
                }
            }

            this.m_macMeas.OFDM11acTwo80AvoidImage = avoidImage;

            // Acquisition time is the search length.
            this.m_macMeas.AcquisitionTime = DDUtil.ExtractDoubleVal(m_data, NameStrings.SearchLength);
            this.m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(m_data, NameStrings.PreselectorAdjustAttr);

            // Will be overrided by IML's configuration.
            this.m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            // Microwave path states are derived from the dictionary by MicrowavePathStateUtility,
            // together with the preselector line above.
            this.m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
            this.m_macMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(m_data);

            // The LO mapping comes from the platform table, and a missing entry only asserts in
            // debug. The mapping uses the phase noise option with fast persistent acquisition and
            // the first mapping table.
            LOMapping = this.m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", LOMapping != null);
            IIntParameter phaseNoiseOpt = m_data.SafeGet<IIntParameter>(NameStrings.PhaseNoiseOpt);

            this.m_macMeas.LOMode = LOMapping.Mapping(phaseNoiseOpt.Value, AcquisitionTech.FastAcqPerst, 0.0, Double.NaN, PNOMappingTable.Table1).ToMacEnum();

            //Testing code IML diag project can not work without these few lines.

            SimulationType simType = (SimulationType)DDUtil.ExtractEnumVal(m_data, NameStringDiagAcq.PhysicsSourceSimulationType);
            // Data source simulation type, location and location type go to both the EVM object
            // and, below, the shared acquisition engine so that both read from the same source.
            string location = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            LocationType locationType = (LocationType)DDUtil.ExtractEnumVal(m_data, NameStringDiagAcq.PhysicsSourceLocationType);

            this.m_macMeas.DataSourceSimulationType = simType;
            this.m_macMeas.DataSourceLocation = location;
            this.m_macMeas.DataSourceLocationType = locationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables[NameStrings.DataSourceSimulationType].Value = simType;
                m_CommonIqAcq.Variables[NameStrings.DataSourceLocation].Value = location;
                m_CommonIqAcq.Variables[NameStrings.DataSourceLocationType].Value = locationType;
            }
        }

        /// <summary>
        /// Copies attenuation, front-end gain, preamp mode and external gain onto the EVM object.
        /// The values come from the dictionary, as possibly updated by the ranging and best-EVM
        /// steps earlier in the same setup.
        /// </summary>
        private void SetupAttenParameters()
        {
            this.m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(m_data, NameStrings.ElecAttenValue);
            this.m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(m_data, NameStrings.BypassElecAtten);
            this.m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(m_data, NameStrings.MechAttenAttr);
            // Front-end gain comes from the parameter handle that AutoFeGain may have just
            // written.
            this.m_macMeas.FeGain = this.m_FeGain.Value;
            this.m_macMeas.FeGainMode = (ManualAutoOff)this.m_FeGainMode.Value;

            // Preamp off means Bypass. When it is on, the stored band selects HighBand, and any
            // other band value selects LowBand.
            if (m_data.SafeGet<IBooleanParameter>(NameStrings.InternalPreamp).Value)
            {
                if ((PreampBand)m_data.SafeGet<IEnumParameter>(NameStrings.InternalPreampBand).Value == PreampBand.HighBand)
                {
                    this.m_macMeas.PreAmpMode = PreAmpMode.HighBand;
                }
                else
                {
                    this.m_macMeas.PreAmpMode = PreAmpMode.LowBand;
                }
            }
            else
            {
                this.m_macMeas.PreAmpMode = PreAmpMode.Bypass;
            }
            // External attenuation is the negated external gain. For example, 10 dB of external
            // gain becomes -10 dB of attenuation.
            this.m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, false);
        }


        /// <summary>
        /// Flatness on/off and the upper and lower limits for segments A and B go straight from the
        /// dictionary to the EVM object.
        /// </summary>
        private void SetFlatnessParameters()
        {
            this.m_macMeas.EnableFlatness = m_data.SafeGet<IBooleanParameter>(NameStrings.EnableFlatness).Value;
            this.m_macMeas.UpperLimitSegmentA = m_data.SafeGet<IDoubleParameter>(NameStrings.UpperLimitSegmentA).Value;
            this.m_macMeas.UpperLimitSegmentB = m_data.SafeGet<IDoubleParameter>(NameStrings.UpperLimitSegmentB).Value;
            this.m_macMeas.LowerLimitSegmentA = m_data.SafeGet<IDoubleParameter>(NameStrings.LowerLimitSegmentA).Value;
            this.m_macMeas.LowerLimitSegmentB = m_data.SafeGet<IDoubleParameter>(NameStrings.LowerLimitSegmentB).Value;
        }



        /// <summary>
        /// Sets the demodulator settings on the EVM object. OFDM settings apply to every standard
        /// except g, which gets DSSS settings. Shared multicarrier filter and diagnostic settings
        /// follow. Nothing here is changed when the RU list checks fail, because the method returns
        /// first.
        /// </summary>
        private void SetBebopParameters()
        {
            // Both RU checks run first. CheckRuAllocationListParaLength also rewrites the per-user
            // modulation list from MCS, and may fill the per-RU user and stream lists, before the
            // lists are read below.
            if (!this.CheckRuAllocationListParaLength() || !this.CheckTotalRuSize())
            {
                return;
            }

            this.m_macMeas.AverageState = m_data.SafeGet<IBooleanParameter>(NameStrings.AverageStateAttr).Value;
            // The radio standard is set here from the dictionary, which may have just been
            // rewritten by radio-standard auto detection. The FFT SEM copy later reads this value.
            this.m_macMeas.RadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            this.m_macMeas.EvmNoiseCorrection = DDUtil.ExtractBoolVal(m_data, NameStrings.EvmNoiseCorrection);
            this.m_macMeas.IgnoreInvalidBurst = DDUtil.ExtractBoolVal(m_data, NameStrings.IgnoreInvalidBurst);

            // covers the case where you change from one standard to another and keep capture param same.
            this.m_macMeas.FirstRunBebop = true;
            //need this or EVM does not get reset sometime between the standard switch
            this.m_macMeas.SumBurstNumber = 0;

            // Standard g takes the DSSS branch; every other standard, including b, takes the OFDM
            // branch.
            if (this.m_macMeas.RadioStd != WLANRadioStandard.g)
            {
                this.m_macMeas.OFDMResultLengthAuto = DDUtil.ExtractBoolVal(m_data, NameStrings.ResultLengthInAuto);
                this.m_macMeas.OFDMMaximumResultLength = DDUtil.ExtractIntVal(m_data, NameStrings.MaxResultLength);
                this.m_macMeas.OFDMResLenIn = DDUtil.ExtractIntVal(m_data, NameStrings.ResultLengthIn);
                this.m_macMeas.OFDMMeasInterval = DDUtil.ExtractIntVal(m_data, NameStrings.MeasInterval);
                this.m_macMeas.OFDMMeasOffset = DDUtil.ExtractIntVal(m_data, NameStrings.MeasOffset);
                this.m_macMeas.OFDMFFTLength = DDUtil.ExtractIntVal(m_data, NameStrings.FFTLength);
                // For 11ax standards, the option to take settings from HT-SIG is always off.
                if (!this.m_macMeas.RadioStd.Is11ax())
                {
                    this.m_macMeas.OFDMFromHTSIG = DDUtil.ExtractBoolVal(m_data, NameStrings.FromHtSig);
                }
                else
                {
                    this.m_macMeas.OFDMFromHTSIG = false;
                }
                this.m_macMeas.OfdmEnableDecode = DDUtil.ExtractBoolVal(m_data, NameStrings.OfdmEnableDecode);
                this.m_macMeas.OFDMGuardIntervalLength = DDUtil.ExtractDoubleVal(m_data, NameStrings.GuardIntervalDouble);
                this.m_macMeas.OFDMGuardIntervalSel = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.GuardIntervalSel);

                ModFormatType modFormatType = (ModFormatType)DDUtil.ExtractEnumVal(m_data, NameStrings.ModFormat);
                // Modulation format maps to an auto flag, a format index (0 BPSK up to 5 QAM1024)
                // and a selector: 0 for auto, 1 for a manual format. Any other format falls to the
                // last branch, with auto on and selector 2.
                if (modFormatType == ModFormatType.AUTO)
                {
                    this.m_macMeas.OFDMDataModAuto = true;
                    this.m_macMeas.OFDMDataModFmtIn = 0;
                    this.m_macMeas.OFDMDataModFmtSel = 0;
                }
                else if (modFormatType == ModFormatType.BPSK)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 0;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else if (modFormatType == ModFormatType.QPSK)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 1;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else if (modFormatType == ModFormatType.QAM16)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 2;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else if (modFormatType == ModFormatType.QAM64)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 3;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else if (modFormatType == ModFormatType.QAM256)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 4;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else if (modFormatType == ModFormatType.QAM1024)
                {
                    this.m_macMeas.OFDMDataModAuto = false;
                    this.m_macMeas.OFDMDataModFmtIn = 5;
                    this.m_macMeas.OFDMDataModFmtSel = 1;
                }
                else
                {
                    this.m_macMeas.OFDMDataModAuto = true;
                    this.m_macMeas.OFDMDataModFmtIn = 0;
                    this.m_macMeas.OFDMDataModFmtSel = 2;
                }
                this.m_macMeas.OFDMEqTraining = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.EqTraining);
                this.m_macMeas.OFDMSymTimeAdjSel = (DDUtil.ExtractBoolVal(m_data, NameStrings.SymbolTimeAdjustAuto)) ? 0 : 1;
                this.m_macMeas.OFDMSymTimeAdj = DDUtil.ExtractDoubleVal(m_data, NameStrings.SymbolTimeAdjust);
                this.m_macMeas.OFDMSyncType = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.SyncTrainingSeq);
                this.m_macMeas.OFDMIQNormalize = DDUtil.ExtractBoolVal(m_data, NameStrings.IQNormalize);
                this.m_macMeas.OFDMIQCompensation = DDUtil.ExtractBoolVal(m_data, NameStrings.IQCompensation);
                this.m_macMeas.OFDMIQGainImbalanceCompensation = DDUtil.ExtractBoolVal(m_data, NameStrings.IqGainImbalanceCompensation);
                this.m_macMeas.OFDMIQQuadratureErrorCompensation = DDUtil.ExtractBoolVal(m_data, NameStrings.IqQuadratureCompensation);
                this.m_macMeas.OFDMIQTimingSkewCompensation = DDUtil.ExtractBoolVal(m_data, NameStrings.IqTimeSkewCompensation);

                SpectrumType spectrumType = (SpectrumType)DDUtil.ExtractEnumVal(m_data, NameStrings.MirrorFreq);
                // Spectrum inversion is on only when the mirror setting is INVERT.
                this.m_macMeas.OFDMMirrorFreq = spectrumType == (SpectrumType.INVERT) ? true : false;

                ((IEnumParameter)(m_data.SafeGet<IEnumParameter>(NameStrings.InternalSubCarrierSel))).Value
                    = DDUtil.ExtractEnumVal(m_data, NameStrings.SubCarrierSel);

                // The line above first copies the user subcarrier selection into the internal
                // selection parameter; the same value then goes onto the EVM object.
                this.m_macMeas.OFDMSubcarrierSel = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.SubCarrierSel);
                this.m_macMeas.OFDMSubcarrierIndex = DDUtil.ExtractIntVal(m_data, NameStrings.SubCarrierNum);
                this.m_macMeas.OFDMSubcarrierSpacing = DDUtil.ExtractDoubleVal(m_data, NameStrings.SubCarrierSpacing);
                this.m_macMeas.OFDMHESubcarrierSpacing = DDUtil.ExtractDoubleVal(m_data, NameStrings.HESubCarrierSpacing);
                this.m_macMeas.OFDMTrkAmp = DDUtil.ExtractBoolVal(m_data, NameStrings.TrkAmplitude);
                this.m_macMeas.OFDMTrkPhase = DDUtil.ExtractBoolVal(m_data, NameStrings.TrkPhase);
                this.m_macMeas.OFDMTrkTiming = DDUtil.ExtractBoolVal(m_data, NameStrings.TrkTiming);
                this.m_macMeas.OFDMTrkMode = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.TrkMode);
                this.m_macMeas.OFDMCarrIQEstimation = DDUtil.ExtractBoolVal(m_data, NameStrings.CarrIQEstimation);
                this.m_macMeas.SmoothEqFilt = DDUtil.ExtractBoolVal(m_data, NameStrings.SmoothEqFilterState);
                this.m_macMeas.SmoothEqFiltLen = DDUtil.ExtractIntVal(m_data, NameStrings.SmoothEqFiltLen);
                this.m_macMeas.fofdmEqUseLLtf = DDUtil.ExtractBoolVal(m_data, NameStrings.fofdmEqUseLLtf);
                this.m_macMeas.SymClkErrComp = DDUtil.ExtractBoolVal(m_data, NameStrings.SymClkErrCompState);
                this.m_macMeas.OFDM11acMIMOUsageType = (int)DDUtil.ExtractEnumVal(m_data, "ofdm11acMIMOUsageType");
                this.m_macMeas.OFDM11acTxChans = DDUtil.ExtractIntVal(m_data, NameStrings.Ofdm11acTxChans);
                this.m_macMeas.OFDM11acUserSel = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.Ofdm11acUserSel);
                this.m_macMeas.OFDM11acFreqSync = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.Ofdm11acFreqSync);

                this.m_macMeas.OFDM11axLTFSize = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.HeLtfSize);
                if (this.m_macMeas.OFDM11axLTFSize == 3) // 4xLTF, short GI
                {
                    this.m_macMeas.OFDM11axLTFSizeModeSel = 2;
                }
                else if (this.m_macMeas.OFDM11axLTFSize == 4) // 1xLTF, normal GI
                {
                    this.m_macMeas.OFDM11axLTFSizeModeSel = 0;
                }
                else // 2xLTF, normal or long GI
                {
                    this.m_macMeas.OFDM11axLTFSizeModeSel = 1;
                }
                this.m_macMeas.OFDM11axUpper80M = DDUtil.ExtractBoolVal(m_data, NameStrings.Upper80MHz);
                this.m_macMeas.OFDM11axRuAllocation = DDUtil.ExtractBoolVal(m_data, NameStrings.RuAllocationAuto);
                this.m_macMeas.OFDM11axSIGBSymbols = DDUtil.ExtractIntVal(m_data, NameStrings.SigBSymbols);
                int carrierSpaceSizeCount = 0;
                // Number of RUs in the allocation, taken from the RU size list. An empty list uses
                // the single-RU defaults below.
                carrierSpaceSizeCount = ((IListParameter)m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuSize)).Value.Length;

                if (carrierSpaceSizeCount < 1)
                {
                    //Setting for legacy mode. Because ofdm11acUserSel is 0 the config is not used; it is set anyway to avoid
                    //an unimportant warning.
                    this.m_macMeas.OFDM11axRuSizeV = new float[] { 26 };//Default to-little
                    this.m_macMeas.OFDM11axRuStateV = new bool[] { true };
                    this.m_macMeas.OFDM11axnumOfUsersPerRuV = new float[] { 1 };
                    this.m_macMeas.OFDM11axNumOfTxChainsPerRuV = new float[] { 1 };
                    this.m_macMeas.OFDM11axNumOfStsPerUserV = new float[] { 1 };
                    this.m_macMeas.OFDM11axModulationFormatPerUserV = new float[] { 0 };
                    this.m_macMeas.OFDM11axMcsPerUserV = new float[] { 0 };
                }
                else
                {

                    // Per-RU arrays have one entry per RU. Per-user arrays are sized by the total
                    // number of users over all RUs. For example, RU sizes [26, 52] with users [1,
                    // 2] give per-RU arrays of length 2 and per-user arrays of length 3.
                    bool[] ruStateSizeHd;
                    float[] ruSizeVHd, ruUserNumberHd, ruTxchainNumberHd;
                    ruStateSizeHd = new bool[carrierSpaceSizeCount];
                    ruSizeVHd = new float[carrierSpaceSizeCount];

                    ruUserNumberHd = new float[carrierSpaceSizeCount];
                    ruTxchainNumberHd = new float[carrierSpaceSizeCount];
                    int userNumAbsolute = 0;
                    int ruUserNumber = 0;
                    // Reads size, state, user count and Tx chain count for each RU, and adds up
                    // the user counts. The lists were checked for equal length by
                    // CheckRuAllocationListParaLength.
                    for (int count1 = 0; count1 < carrierSpaceSizeCount; count1++)
                    {
                        ruSizeVHd[count1] = (int)((IListParameter)m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuSize)).Value[count1];
                        ruStateSizeHd[count1] = (bool)((IListParameter)m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuState)).Value[count1];
                        ruUserNumber = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorUsers).Value[count1];
                        ruUserNumberHd[count1] = ruUserNumber;
                        ruTxchainNumberHd[count1] = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorTx).Value[count1];
                        userNumAbsolute = userNumAbsolute + ruUserNumber;
                    }


                    float[] ruStsNumber, ruModfmt, ruMcs;
                    int totalUserNumberHd = 0;
                    totalUserNumberHd = userNumAbsolute;
                    ruStsNumber = new float[totalUserNumberHd];
                    ruModfmt = new float[totalUserNumberHd];
                    ruMcs = new float[totalUserNumberHd];

                    // Reads streams, modulation format and MCS for each user. The sum of users
                    // equals the per-user list lengths when the length check passed.
                    for (int count2 = 0; count2 < totalUserNumberHd; count2++)
                    {
                        ruStsNumber[count2] = (int)(m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorSts).Value[count2]);
                        ruModfmt[count2] = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorModulation).Value[count2];
                        ruMcs[count2] = (int)((IListParameter)m_data.SafeGet<IListParameter>(NameStrings.Ofdm11acVectorMCS)).Value[count2];
                    }




                    // Arrays are created new on every setup, so the EVM object never shares them
                    // with the dictionary lists.
                    this.m_macMeas.OFDM11axRuSizeV = ruSizeVHd;
                    this.m_macMeas.OFDM11axRuStateV = ruStateSizeHd;
                    this.m_macMeas.OFDM11axnumOfUsersPerRuV = ruUserNumberHd;
                    this.m_macMeas.OFDM11axNumOfTxChainsPerRuV = ruTxchainNumberHd;
                    this.m_macMeas.OFDM11axNumOfStsPerUserV = ruStsNumber;
                    this.m_macMeas.OFDM11axModulationFormatPerUserV = ruModfmt;
                    this.m_macMeas.OFDM11axMcsPerUserV = ruMcs;
                }
            }
            else
            {
                // DSSS settings for standard g, taken from the dictionary the same way as the OFDM
                // settings.
                this.m_macMeas.DSSSChipRate = DDUtil.ExtractDoubleVal(m_data, NameStrings.ChipRate);
                this.m_macMeas.DSSSClockAdjust = DDUtil.ExtractDoubleVal(m_data, NameStrings.ClockAdjust);
                this.m_macMeas.DSSSEqFilt = DDUtil.ExtractBoolVal(m_data, NameStrings.EqFilterState);
                this.m_macMeas.DSSSEqFiltAlpha = DDUtil.ExtractDoubleVal(m_data, NameStrings.EqFilterAlpha);
                this.m_macMeas.DSSSEqFiltLen = DDUtil.ExtractIntVal(m_data, NameStrings.EqFiltLen);
                this.m_macMeas.DSSSMeasInterval = DDUtil.ExtractIntVal(m_data, NameStrings.MeasInterval);
                this.m_macMeas.DSSSMeasOffset = DDUtil.ExtractIntVal(m_data, NameStrings.MeasOffset);
                this.m_macMeas.DSSSIQNormalize = DDUtil.ExtractBoolVal(m_data, NameStrings.IQNormalize);
                SpectrumType spectrumType = (SpectrumType)DDUtil.ExtractEnumVal(m_data, NameStrings.MirrorFreq);
                this.m_macMeas.DSSSMirrorFreq = spectrumType == (SpectrumType.INVERT) ? true : false;
                this.m_macMeas.DSSSResLenIn = DDUtil.ExtractIntVal(m_data, NameStrings.ResultLengthIn);
                this.m_macMeas.DSSSResLenMax = DDUtil.ExtractIntVal(m_data, NameStrings.MaxResultLength);
                bool dsssResultLengthInAuto = DDUtil.ExtractBoolVal(m_data, NameStrings.ResultLengthInAuto);
                if (dsssResultLengthInAuto)
                {
                    this.m_macMeas.DSSSResultLengthAuto = true;
                }
                else
                {
                    this.m_macMeas.DSSSResultLengthAuto = false;
                }

                this.m_macMeas.DSSSTrkPhase = DDUtil.ExtractBoolVal(m_data, NameStrings.TrackPhase);
                this.m_macMeas.DSSSDescramble = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.Descramble);
                this.m_macMeas.DSSSMeasFilter = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.MeasFilterType);
                this.m_macMeas.DSSSRefFilter = (int)DDUtil.ExtractEnumVal(m_data, NameStrings.RefFilterType);


                // DSSS modulation maps to a format index, with auto off except for AUTO and any
                // unlisted format, which get auto on and index 0. The indices are not in enum
                // order: CCK11 is 3 and CCK5_5 is 2.
                ModFormatType modFormatType = (ModFormatType)DDUtil.ExtractEnumVal(m_data, NameStrings.ModFormat);
                if (modFormatType == ModFormatType.AUTO)
                {
                    this.m_macMeas.DSSSDataModAuto = true;
                    this.m_macMeas.DSSSDataModFmtIn = 0;
                }
                else if (modFormatType == ModFormatType.BAKER1)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 0;
                }
                else if (modFormatType == ModFormatType.BAKER2)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 1;
                }
                else if (modFormatType == ModFormatType.CCK11)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 3;
                }
                else if (modFormatType == ModFormatType.CCK5_5)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 2;
                }
                else if (modFormatType == ModFormatType.PBCC5_5)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 4;
                }
                else if (modFormatType == ModFormatType.PBCC11)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 5;
                }
                else if (modFormatType == ModFormatType.PBCC22)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 6;
                }
                else if (modFormatType == ModFormatType.PBCC33)
                {
                    this.m_macMeas.DSSSDataModAuto = false;
                    this.m_macMeas.DSSSDataModFmtIn = 7;
                }
                else
                {
                    this.m_macMeas.DSSSDataModAuto = true;
                    this.m_macMeas.DSSSDataModFmtIn = 0;
                }

            }

            // set multicarrier filter
            IBooleanParameter mcFilterSetup = m_data.SafeGet<IBooleanParameter>(NameStrings.UseMultiCarrierFilter);
            // The multicarrier filter is used only when the parameter is both enabled and set
            // true. A disabled parameter turns the filter off whatever its value.
            this.m_macMeas.UseMcFilter = ((IScpiFactoryObject)mcFilterSetup).Enabled && mcFilterSetup.Value;
            this.m_macMeas.McFilterPassBW = DDUtil.ExtractDoubleVal(m_data, NameStrings.McFilterPassBW);
            this.m_macMeas.McFilterTransBW = DDUtil.ExtractDoubleVal(m_data, NameStrings.McFilterTrasBW);

            // Diagnostic data
            this.m_macMeas.DiagLogBebopParameters = DDUtil.ExtractBoolVal(m_data, NameStrings.DiagLogBebopParameters);
            this.m_macMeas.DiagBebopLogOn = DDUtil.ExtractBoolVal(m_data, NameStrings.DiagBebopLogOn);
            this.m_macMeas.DiagBebopLogOverwrite = DDUtil.ExtractBoolVal(m_data, NameStrings.DiagBebopLogOverwrite);
            // Sets the IF path selection scheme again. AutoAttenMopOperate may already have set it
            // on the attenuator path.
            this.m_macMeas.IFPathSelectionScheme =
               (IFPathSelectionScheme)DDUtil.ExtractEnumVal(m_data, NameStrings.IfPathSelectionScheme);
            // Last, so that a subclass override can add or replace settings after the ones set
            // above.
            SetupExtraBebopParameters();
        }
        /// <summary>
        /// Checks that the RU and per-user lists have consistent lengths, with side effects. It
        /// first rebuilds the per-user modulation list from the MCS list. When RUs are being
        /// configured one at a time, it either holds the update back (not the last RU change) or
        /// fills the user and stream lists with ones. Each length error is posted as SCPI error
        /// -221 and returns false.
        /// </summary>
        private bool CheckRuAllocationListParaLength()
        {
            IListParameter ruSizeList = m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuSize);
            IListParameter ruStateList = m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuState);
            SAListParameter<int> numberOfUserPerRu = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorUsers);
            SAListParameter<int> numOfStreamPerRu = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorTx);
            SAListParameter<int> numOfStreamPerUser = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorSts);
            SAListParameter<int> modFormatPerUser = m_data.SafeGet<SAListParameter<int>>(NameStrings.Ofdm11acVectorModulation);
            IListParameter mcsPerUser = m_data.SafeGet<IListParameter>(NameStrings.Ofdm11acVectorMCS);
            IBooleanParameter isPartialConfigRu = m_data.SafeGet<IBooleanParameter>(NameStrings.IsPartialConfigRu);
            IBooleanParameter isLastTimeUpdatingRu = m_data.SafeGet<IBooleanParameter>(NameStrings.IsLastTimeUpdatingRu);
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();

            int ruSizeLength = ruSizeList.Value.Length;
            int ruStateLength = ruStateList.Value.Length;
            int mcsPerUserLength = mcsPerUser.Value.Length;

            int userNumPerRuLength = numberOfUserPerRu.Value.Length;
            int streamNumPerRuLength = numOfStreamPerRu.Value.Length;
            int streamNumPerUserLength = numOfStreamPerUser.Value.Length;

            // Total users over all RUs. The per-user lists are compared against this sum.
            int sumUserNum = 0;
            for (int i = 0; i < userNumPerRuLength; i++)
            {
                sumUserNum += numberOfUserPerRu.Value[i];
            }

            int[] modFmtValue = new int[mcsPerUserLength];
            for (int i = 0; i < modFmtValue.Length; i++)
            {
                // Each MCS is turned into a modulation format through the McsVsModFormat table. A
                // value of 5 from the table is stored as 6.
                modFmtValue[i] = (int)Utilities.McsVsModFormat[(int)mcsPerUser.Value[i]];
                if (modFmtValue[i] == 5)
                {
                    modFmtValue[i]++;
                }
            }

            // The per-user modulation list is overwritten from MCS on every check, so any
            // separately entered modulation values are replaced.
            modFormatPerUser.Value = new SAListValue<int>(modFmtValue);
            int modFormatPerUserLength = modFormatPerUser.Value.Length;

            //Means RU allocation is normal
            if (ruStateLength == ruSizeLength && ruSizeLength == streamNumPerRuLength && streamNumPerRuLength == userNumPerRuLength
                && mcsPerUserLength == streamNumPerUserLength && streamNumPerUserLength == modFormatPerUserLength
                && sumUserNum == mcsPerUserLength)
            {
                // Returned when all per-RU lists share one length, all per-user lists share one
                // length and that length equals the total user count. For example, 2 RUs with
                // users [1, 2] and 3 MCS entries pass.
                return true;
            }

            //For configuring RU one by one. Only when 'isLastTimeUpdatingRu' is true can go ahead to check below condition.
            //Otherwise show out showing length mismatch message because of partial configuring.
            if (!isLastTimeUpdatingRu.Value)
            {
                // Mid-way through a one-by-one RU update, an informational log entry is written
                // and the EVM settings are left as they are, with no error posted.
                BriroDor.SystemInternal.MessageLogger.Instance.Publish("The mac parameters can't be updated" +
                  " since it's not the last time change RU info (RU size list, RU state list, MCS list).", EventLogEntryType.Information);
                return false;
            }

            bool checkReulst = true;

            //For configuring RU one by one. The user id, stream num are all 1(not available to user). So if the length match let
            //configuration go. Otherwise show out messge.
            if (isPartialConfigRu.Value)
            {
                // In partial RU configuration, RU size, state and MCS lists must have equal
                // length. The user, Tx chain and per-user stream lists are then rebuilt with one
                // entry of 1 per RU. For example, 3 RUs give three lists of [1, 1, 1].
                if (ruSizeLength == ruStateLength && ruStateLength == mcsPerUserLength)
                {
                    int[] userNumPerRu = new int[ruSizeLength];
                    int[] streamNumPerRu = new int[ruSizeLength];
                    int[] streamNumPerUser = new int[ruSizeLength];
                    for (int i = 0; i < ruSizeLength; i++)
                    {
                        userNumPerRu[i] = 1;
                        streamNumPerRu[i] = 1;
                        streamNumPerUser[i] = 1;
                    }

                    numOfStreamPerRu.Value = new SAListValue<int>(streamNumPerRu);
                    numOfStreamPerUser.Value = new SAListValue<int>(streamNumPerUser);
                    numberOfUserPerRu.Value = new SAListValue<int>(userNumPerRu);
                }
                else
                {
                    ms.PostErrorMsg((ScpiStatusNumber)(-221), "The length of RU Size, RU State, MCS are not equal.");
                    checkReulst = false;
                }

                return checkReulst;
            }

            // Full configuration first requires the four per-RU lists to match. The per-user MCS
            // and stream lists must then match each other and also the total user count.
            if (ruSizeLength == ruStateLength && ruStateLength == userNumPerRuLength && userNumPerRuLength == streamNumPerRuLength)
            {
                if (mcsPerUserLength == streamNumPerUserLength)
                {
                    if (sumUserNum != mcsPerUserLength)
                    {
                        ms.PostErrorMsg((ScpiStatusNumber)(-221), "The length of MCS/Stream are not equal to total user number.");
                        checkReulst = false;
                    }
                }
                else
                {
                    ms.PostErrorMsg((ScpiStatusNumber)(-221), "The length of MCS, Stream are not equal.");
                    checkReulst = false;
                }
            }
            else
            {
                ms.PostErrorMsg((ScpiStatusNumber)(-221), "The length of RU Size, RU State, Tx Chain, User are not equal.");
                checkReulst = false;
            }

            return checkReulst;


        }

        /// <summary>
        /// For 11ax standards, rejects an RU allocation whose total size exceeds the maximum for
        /// the standard, posting error -221. Non-11ax standards always pass.
        /// </summary>
        private bool CheckTotalRuSize()
        {
            WLANRadioStandard wlanRadioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(m_data, NameStrings.WlanRadioStd);
            int maxSizePerSegment = Utilities.GetMaxRuSize(wlanRadioStd);

            if (wlanRadioStd.Is11ax())
            {
                IListParameter ruSizeList = m_data.SafeGet<IListParameter>(NameStrings.IqVectorRuSize);
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                // Utilities.GetTotalRuSize adds up the configured RU sizes, and the result is
                // compared with GetMaxRuSize for the same standard.
                int totalRuSize = Utilities.GetTotalRuSize(ruSizeList.Value.ToArray());
                if (totalRuSize > maxSizePerSegment)
                {
                    ms.PostErrorMsg((ScpiStatusNumber)(-221),
                        string.Format("Total RU size {0} exceed the max value {1}", totalRuSize, maxSizePerSegment));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Hook called at the end of SetBebopParameters; the base version only sets burst search on
        /// or off.
        /// </summary>
        protected virtual void SetupExtraBebopParameters()
        {
            this.m_macMeas.BurstSearchOnOff = DDUtil.ExtractBoolVal(m_data, NameStrings.BurstSearch);
        }


        /// <summary>
        /// Reads the 40 MHz IF path capability from the platform table stored in the dictionary,
        /// which is a different source from m_platformDB. A missing key yields null, and the
        /// unboxing cast then throws.
        /// </summary>
        protected bool Is40MPathAvailable(IDataDictionary data)
        {
            Hashtable testStationCapabilities = data.SafeGet<Hashtable>(NameStrings.PlatformDatabase);
            return (((bool)testStationCapabilities["DIFB40MAvailable"]));
        }

        /// <summary>
        /// Same lookup for the wideband IF path capability, with the same requirement that the key
        /// be present.
        /// </summary>
        protected bool IsWBPathAvailable(IDataDictionary data)
        {
            Hashtable testStationCapabilities = data.SafeGet<Hashtable>(NameStrings.PlatformDatabase);
            return (((bool)testStationCapabilities["WBDIFAvailable"]));
        }
        /// <summary>
        /// The 40 MHz check runs first; the wideband lookup happens only when that path is absent,
        /// so its key is not read in that case.
        /// </summary>
        protected bool Is40MHzPathOrWBPathAvailable(IDataDictionary data)
        {
            return (this.Is40MPathAvailable(data) || this.IsWBPathAvailable(data));
        }
    }
}
