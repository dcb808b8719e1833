/*
 * Builds, for one LTE-Advanced component carrier at a time, the IQ acquisition settings and the
 * calculation engine that will analyse that capture. GetCompCarrierConfig reads the carrier's own
 * parameter set from the shared data dictionary. It fills that carrier's cached bebop parameters
 * once through LteBebopSetupHelper and the MAC's real acquisition setting, then copies them into a
 * new engine. When hardware acceleration is present and the measurement method is FAST, it
 * switches the engine to the hardbop configuration and prepares a per-carrier hardbop control
 * wrapper. CreateBebopOutputData supplies the table of engine outputs with their starting values.
 */
using System.Collections;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.MAC.Msr;

using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCevm
{
    /// <summary>
    /// Works per carrier ID. The base class supplies the parameter cache and validity flags indexed
    /// by that ID, and this class adds one lazily built hardbop wrapper per ID.
    /// </summary>
    class CarrierSetupHelperLte : CarrierSetupHelperBase
    {
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.LTECevmBebop;
        private const MsrBopConfiguration BEBOP_CONFIG_HARDBOP = MsrBopConfiguration.LTEFddHBopSummary;

        /// <summary>
        /// One helper is shared by every carrier, so its link, spectrum and frame-alignment
        /// properties must be reassigned right before each Execute call or the previous carrier's
        /// values would be used.
        /// </summary>
        private LteBebopSetupHelper m_lteBebopSetupHelper;
        /// <summary>
        /// Five slots, matching the carrier IDs 0 to 4 that the assertion accepts; entries stay
        /// null until GetHardbopControlHandlerWrapper first needs them.
        /// </summary>
        private HardbopControlLteHandlerWrapper[] m_HardbopControlHandlerWrapper;
        private bool m_IsTDD;

        public CarrierSetupHelperLte(IDataDictionary data, MsrCevmMac mac, bool isTdd)
            : base(data, mac, MsrBopConfiguration.LTECevmBebop)
        {
            m_IsTDD = isTdd;

            // These settings are fixed for the object's lifetime: TDD comes from the caller, DCI
            // detection and PUSCH decoding are off, and LTE-Advanced mode is on.
            LteBebopSetupHelperSettings settings = new LteBebopSetupHelperSettings();
            settings.IsTdd = isTdd;
            settings.IsDciDetectEnabled = false;
            settings.IsPuschDecodeEnabled = false;
            settings.IsLteAdv = true;

            m_lteBebopSetupHelper = new LteBebopSetupHelper(settings);

            m_HardbopControlHandlerWrapper = new HardbopControlLteHandlerWrapper[5];
        }


        public override void GetCompCarrierConfig(int ccID, out AcqConfigBase outAcqConfig, out BriroDor.MAC.Msr.CalcEngineBase outCalcEngine)
        {

            // The ID indexes five-element arrays, so IDs of 5 or more are flagged here before any
            // lookup.
            AssertUtil.DebugAssert("LteAdvCevm.MacSetupHelper", ccID < 5, "Illegal component carrier ID!");

            // create the base IQ acq config params
            double carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            IFrequencyParameterArray freqOffsetArray = _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            IEnumParameterArray SpectrumOrderArray = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray");

            LteAdvComponentCarrier selectedCC = _data.SafeGetValue<LteAdvComponentCarrier>("CevmSelectedComponentCarrier");

            // Only the carrier whose ID equals the integer value of the selected-carrier enum gets
            // raw main-time capture; every other carrier gets false.
            bool isCapRawMainTime = ((int)selectedCC == ccID);

            DataDictionary LteAdvCCParamSet = _data.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[ccID]);

            // Without Avg/Hold the count stays 1. With it on, the user's number drives both the
            // acquisition RunNumber and the engine's averaging.
            int averageNumber = 1;
            IBooleanParameter isAverage = _data.SafeGet<IBooleanParameter>("Lte Adv Avg/Hold State");
            if (isAverage.Value)
            {
                averageNumber = _data.SafeGet<IIntParameter>("Lte Adv Avg/Hold Number").Value;
            }


            BebopParameterDataWrapper bebopWrapper = BebopParamCache[ccID];
            // The bebop parameters are rebuilt only while this carrier's flag is false. The flag
            // is set in the second cached block below, so both blocks run on the same call and
            // later calls reuse the stored values.
            if (!CacheValidFlags[ccID])
            {
                // Parameter data is created only when it is missing or empty, so existing data is
                // refilled in place by Execute.
                if (bebopWrapper.ParameterData == null || bebopWrapper.Count == 0)
                {
                    bebopWrapper.CreateParameterData();
                }

                m_lteBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Downlink;
                m_lteBebopSetupHelper.IsInvertSpectrum = (SpectrumOrderType)SpectrumOrderArray[ccID].Value == SpectrumOrderType.Invert;
                m_lteBebopSetupHelper.IsProtFrameAlignSelected = _mac.TriggerSource == TriggerSource.OFDMSync;

                m_lteBebopSetupHelper.Execute(LteAdvCCParamSet, bebopWrapper);
            }

            // The margin depends on whether the cached sync type is PRACH. On a cached call this
            // reads the value stored by an earlier setup rather than the current settings.
            double captureMargin = MacSetupCommonHelper.GetCaptureMargin((int)bebopWrapper["lteSyncType"] == (int)LteSyncType.PRACH);
            double captureTime = MacSetupCommonHelper.LteGetCaptureTime(LteAdvCCParamSet, m_IsTDD);

            IQAcqConfigWithAtten mycfg = new IQAcqConfigWithAtten();
            mycfg.CenterFrequency = carrierRefFreq + freqOffsetArray[ccID].Value;
            // The margin is added on both sides of the capture. For example, a 10 ms capture time
            // with a 1 ms margin gives 12 ms.
            mycfg.AcquisitionTime = captureTime + captureMargin * 2;
            mycfg.IFBW = LteAdvCCParamSet.SafeGet<IFrequencyParameter>("InfoBw").Value;
            mycfg.RunNumber = averageNumber;

            MeasMethodType measMethod = (MeasMethodType)_data.SafeGet<IEnumParameter>("MeasMethod").Value;

            double triggerDelay = _mac.TriggerDelay;
            // With an external trigger, the delay moves earlier by one margin so the nominal
            // window sits centred in the longer capture, e.g. 5 ms becomes 4 ms. The FAST method
            // and immediate triggering keep the MAC delay unchanged.
            if (_mac.TriggerSource != TriggerSource.Immediate && measMethod != MeasMethodType.FAST)
            {
                triggerDelay -= captureMargin;
            }

            mycfg.TriggerDelay = triggerDelay;
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            ILoMapping loMapping = (ILoMapping)platformDatabase["LOMapping"];
            // The LO mode comes from the platform database's LO mapping, keyed by this carrier's
            // phase-noise option under the LTE bandwidth table.
            mycfg.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(LteAdvCCParamSet.SafeGet<IIntParameter>("PhNoiseOpt").Value, AcquisitionTech.LTE, 0, double.NaN, PNOMappingTable.LTE_BANDWIDTH_MHZ));
            mycfg.VideoDecimation = 1;
            mycfg.VideoDecimationMode = AutoManual.MANUAL;


            mycfg.IFGain = 0.0;

            mycfg.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);


            // The MAC reports the sample rate and IF bandwidth it will really use for this config.
            // Storing them in the cached parameters ties the engine to the hardware's actual
            // values, not the requested ones.
            if (!CacheValidFlags[ccID])
            {
                RealAcqSetting realSetting = _mac.GetRealSetting(mycfg);
                bebopWrapper["fofdmSmpFreq"] = realSetting.ActualSamplingFrequency;
                bebopWrapper["ActualIFBW"] = realSetting.ActualIFBW;
                CacheValidFlags[ccID] = true;
            }

            // Each engine gets its own fresh table of result entries. Integer-valued results start
            // as int 0 and the rest as double 0.0, so readers must unbox the matching type.
            Hashtable outputData = new Hashtable();
            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
            outputData.Add("fofdmIOffset", 0.0);
            outputData.Add("fofdmQOffset", 0.0);
            outputData.Add("fofdmSyncCorr", 0.0);
            outputData.Add("fofdmCPE", 0.0);
            outputData.Add("fofdmSymClkErr", 0.0);
            outputData.Add("fofdmIQGainImb", 0.0);
            outputData.Add("fofdmIQQuadErr", 0.0);
            outputData.Add("fofdmIQTimingSkew", 0.0);
            outputData.Add("fofdmEVM", 0.0);
            outputData.Add("fofdmEVMPk", 0.0);
            outputData.Add("fofdmEVMPkIdx", 0);
            outputData.Add("fofdmEVMSubcarPkIdx", 0);
            outputData.Add("fofdmDataEVM", 0.0);
            outputData.Add("fofdmPilotEVM", 0.0);
            outputData.Add("lte3gppPxschQpskEVM", 0.0);
            outputData.Add("lte3gppPxschQam16EVM", 0.0);
            outputData.Add("lte3gppPxschQam64EVM", 0.0);
            outputData.Add("lte3gppPxschQam256EVM", 0.0);
            outputData.Add("lteDetCpLengthMode", 0);
            outputData.Add("lteReportedEvmSymTimeAdj", 0);
            outputData.Add("lteDetCellIdGroup", 0);
            outputData.Add("lteDetCellId", 0);
            outputData.Add("lteRSTP", 0.0);
            outputData.Add("lteOSTP", 0.0);
            outputData.Add("lteRSRP", 0.0);
            outputData.Add("lteRSRQ", 0.0);
            outputData.Add("lteRSSI", 0.0);
            outputData.Add("fofdmPreDemodStart", 0.0);
            outputData.Add("ltePilotPRS", 0.0);
            outputData.Add("lteSyncType", 0.0);
            outputData.Add("ltePowerInTimeDomain", 0.0);
            outputData.Add("CarrierErrorStatus", ErrorStatusBits.ERROR_NONE);

            BebopCalcEngineLteFdd calcEngine;
            // The diagnostic hardbop-only flag swaps in DiagHardbopCalcEngine, a subtype of the
            // LTE FDD engine, while every later assignment stays the same.
            bool bDiagHardPathOnly = _data.SafeGet<IBooleanParameter>("DiagHardbopOnly").Value;
            if (!bDiagHardPathOnly)
            {
                calcEngine = new BebopCalcEngineLteFdd();
            }
            else
            {
                calcEngine = new DiagHardbopCalcEngine();
            }
            calcEngine.ParameterData = bebopWrapper.ParameterData;
            calcEngine.CalcEngineOutputData = outputData;
            //Find BopThreadCreateKey (bop config) match EngineThreadOutputKey (properly bop config +  Engine configuration such as bHardpathOnly)  
            calcEngine.BopConfiguration = MsrBopConfiguration.LTECevmBebop;
            calcEngine.ThreadOutputDataKey = MsrBopConfiguration.LTECevmBebop;

            calcEngine.AverageNumber = averageNumber;
            calcEngine.RunNumber = averageNumber;

            calcEngine.TriggerSource = _mac.TriggerSource;
            calcEngine.CaptureMargin = captureMargin;
            calcEngine.MaxRbIndex = LteAdvCCParamSet.SafeGet<IIntParameter>("MaxRbIndex").Value;

            calcEngine.IsRawMainTimeActive = isCapRawMainTime;

            // Only calculate eq.Freq (Chan Est CCMask) for PCCC
            calcEngine.IsLteEqFreqPerSlotActive = (ccID == 0) ? true : false;

            // The hardbop path needs both platform hardware acceleration and the FAST method.
            // Without acceleration, EnableHardbop is left untouched on both objects.
            if (PlatformUtils.IsHwAccelerationAvailable(platformDatabase))
            {
                bool bDiagDisableSync = _data.SafeGet<IBooleanParameter>("DiagLimitedModeNoSync").Value;
                bool bUseHardbop = (measMethod == MeasMethodType.FAST);

                mycfg.EnableHardbop = bUseHardbop;
                calcEngine.EnableHardbop = bUseHardbop;

                if (bUseHardbop)
                {
                    // The engine's configuration and thread output key are both switched, so the
                    // engine looks for the hardbop summary output instead of the software bebop
                    // output.
                    calcEngine.BopConfiguration = MsrBopConfiguration.LTEFddHBopSummary;
                    calcEngine.ThreadOutputDataKey = MsrBopConfiguration.LTEFddHBopSummary;

                    mycfg.EnableHardbop = true;
                    mycfg.DiagHardbopOutputSelect = _data.SafeGet<IIntParameter>("DiagHardbopRegOutputSelect").Value;

                    // The wrapper for this carrier is reused across calls and is set up with both
                    // the acquisition config and the engine, so it must run after their fields are
                    // filled.
                    HardbopControlLteHandlerWrapper hrdbopCtrlWrapper = GetHardbopControlHandlerWrapper(ccID);
                    hrdbopCtrlWrapper.Setup(mycfg, calcEngine, bDiagDisableSync, bDiagHardPathOnly);
                }
            }

            //pass out desired MacConfig and calcEngine
            outAcqConfig = mycfg;
            outCalcEngine = calcEngine;
        }


        /// <summary>
        /// Builds the wrapper for a carrier on first request from the instrument's IBebopServer
        /// service, then returns the same instance on later requests for that ID.
        /// </summary>
        private HardbopControlLteHandlerWrapper GetHardbopControlHandlerWrapper(int ccId)
        {
            if (m_HardbopControlHandlerWrapper[ccId] == null)
            {
                IBebopServer bebopService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IBebopServer>();

                m_HardbopControlHandlerWrapper[ccId] = new HardbopControlLteHandlerWrapper(bebopService);
            }

            return m_HardbopControlHandlerWrapper[ccId];
        }


        /// <summary>
        /// Returns a new table on each call, with scalar results at zero and vector results as null
        /// placeholders.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable outputData = new Hashtable();

            // initialize all fofdm outputs 
            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
            outputData.Add("fofdmIOffset", 0.0);
            outputData.Add("fofdmQOffset", 0.0);
            outputData.Add("fofdmSyncCorr", 0.0);
            outputData.Add("fofdmCPE", 0.0);
            outputData.Add("fofdmSymClkErr", 0.0);
            outputData.Add("fofdmIQGainImb", 0.0);
            outputData.Add("fofdmIQQuadErr", 0.0);
            outputData.Add("fofdmIQTimingSkew", 0.0);
            outputData.Add("fofdmEVM", 0.0);
            outputData.Add("fofdmEVMPk", 0.0);
            outputData.Add("fofdmEVMPkIdx", 0);
            outputData.Add("fofdmEVMSubcarPkIdx", 0);
            outputData.Add("fofdmDataEVM", 0.0);
            outputData.Add("fofdmPilotEVM", 0.0);
            outputData.Add("lte3gppPxschQpskEVM", 0.0);
            outputData.Add("lte3gppPxschQam16EVM", 0.0);
            outputData.Add("lte3gppPxschQam64EVM", 0.0);
            outputData.Add("lte3gppPxschQam256EVM", 0.0);
            outputData.Add("lteDetCpLengthMode", 0);
            outputData.Add("lteReportedEvmSymTimeAdj", 0);
            outputData.Add("lteDetCellIdGroup", 0);
            outputData.Add("lteDetCellId", 0);
            outputData.Add("lteRSTP", 0.0);
            outputData.Add("lteOSTP", 0.0);
            outputData.Add("lteRSRP", 0.0);
            outputData.Add("lteRSRQ", 0.0);
            outputData.Add("lteRSSI", 0.0);
            outputData.Add("ltePowerInTimeDomain", 0.0);
            outputData.Add("fofdmPreDemodStart", 0.0);

            outputData.Add("fofdmMeasIntOut", 0);
            outputData.Add("lteAnalysisStartSlotIdx", 0);
            outputData.Add("lteDetCellIdSector", 0);

            outputData.Add("lteDetResLenInSlots", 0);

            // Vector outputs such as equalizer, in-band emission and flatness arrays start as null
            // keys, so the key exists before the engine fills it.
            outputData.Add("lteEqFreqPerSlotV2D", null);

            outputData.Add("lteInbandEmissionsPwrPerRBLayer0V", null);
            outputData.Add("lteInbandEmissionsTestLimitPerRBLayer0V", null);
            outputData.Add("lteChanTypePerRBLayer0V", null);

            outputData.Add("lteSpectrumFlatnessTestLimitV", null);
            outputData.Add("fofdmEqFreqV", null);
            outputData.Add("lteAveragedSpectrumRippleV", null);

            outputData.Add("lteAveInbandEmissionsTestLimitPerRBLayer0V", null);
            outputData.Add("lteAveInbandEmissionsPwrPerRBLayer0V", null);

            outputData.Add("lteActiveNumPerRBLayer0V", null);
            return outputData;
        }

    }
}
