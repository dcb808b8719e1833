/*
 * Prepares, for one NB-IoT component carrier at a time, the IQ acquisition settings and the bebop
 * calculation engine for its composite EVM analysis. GetCompCarrierConfig fills the carrier's
 * cached bebop parameters through NBIoTBebopSetupHelper only while that carrier's cache flag is
 * false. It then stores the MAC's real sample rate in the cache and sets the flag. For downlink it
 * borrows the transmit antenna count from a referenced LTE carrier's parameter set. Both
 * output-table builders combine a common OFDM block with NB-IoT-specific entries.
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
    /// Unlike the LTE helper, it sets up no hardbop path, and its capture margin never depends on
    /// the sync type.
    /// </summary>
    internal class CarrierSetupHelperNBIoT : CarrierSetupHelperBase
    {
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.NBIoTCevmBebop;
        private NBIoTBebopSetupHelper _nbIoTBebopSetupHelper;
        #region "CarrierSetupHelperNBIoT - Constructor"

        public CarrierSetupHelperNBIoT(IDataDictionary data, MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.NBIoTCevmBebop)
        {
            // The helper is built with null settings. Its per-carrier properties are assigned
            // before each Execute call, and the shared instance keeps whatever the last carrier
            // set.
            _nbIoTBebopSetupHelper = new NBIoTBebopSetupHelper(null);
        }

        #endregion
        #region "CarrierSetupHelperNBIoT - Methods"
        public override void GetCompCarrierConfig(int ccID, out AcqConfigBase outAcqConfig, out CalcEngineBase outCalcEngine)
        {

            // IDs of 5 or more are outside the five parameter sets this code indexes by carrier.
            AssertUtil.DebugAssert("LteAdvCevm.MacSetupHelper", ccID < 5, "Illegal component carrier ID!");

            // create the base IQ acq config params
            double carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            IFrequencyParameterArray freqOffsetArray = _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            IEnumParameterArray SpectrumOrderArray = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray");

            LteAdvComponentCarrier selectedCC = _data.SafeGetValue<LteAdvComponentCarrier>("CevmSelectedComponentCarrier");

            bool isCapRawMainTime = ((int)selectedCC == ccID);

            DataDictionary LteAdvCCParamSet = _data.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[ccID]);

            int averageNumber = 1;
            IBooleanParameter isAverage = _data.SafeGet<IBooleanParameter>("Lte Adv Avg/Hold State");
            if (isAverage.Value)
            {
                averageNumber = _data.SafeGet<IIntParameter>("Lte Adv Avg/Hold Number").Value;
            }


            BebopParameterDataWrapper bebopWrapper = BebopParamCache[ccID];
            // Bebop parameters are built only on the first call for this carrier (flag false). The
            // flag is set after the real sample rate is stored further down.
            if (!CacheValidFlags[ccID])
            {
                if (bebopWrapper.ParameterData == null || bebopWrapper.Count == 0)
                {
                    bebopWrapper.CreateParameterData();
                }
               

                _nbIoTBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Downlink;
                _nbIoTBebopSetupHelper.IsInvertSpectrum = (SpectrumOrderType)SpectrumOrderArray[ccID].Value == SpectrumOrderType.Invert;
                // The operation mode is read per carrier from its own array entry.
                _nbIoTBebopSetupHelper.ModeOfOperations = (ModeOfOperationsType)_data.SafeGet<IEnumParameterArray>("ModeOfOperationsArray")[ccID].Value;

                // In downlink, the CRS port count is not taken from this carrier. Its
                // DemodNBIoT_ReferenceCC enum selects another carrier's parameter set, and that
                // set's LTE transmit antenna count is used.
                if (_nbIoTBebopSetupHelper.IsDownlink)
                {
                    LteAdvComponentCarrier refCC = (LteAdvComponentCarrier)LteAdvCCParamSet.SafeGet<IEnumParameter>("DemodNBIoT_ReferenceCC").Value;
                    DataDictionary refCCParamSet = _data.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[(int)refCC]);

                    _nbIoTBebopSetupHelper.NBIoTNumCrsPorts = (LteNumTxAntenna)(refCCParamSet.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value);
                }

                _nbIoTBebopSetupHelper.Execute(LteAdvCCParamSet, bebopWrapper);
            }

            // The margin is always the non-PRACH value. The capture then spans the NB-IoT capture
            // time plus one margin on each side.
            double captureMargin = MacSetupCommonHelper.GetCaptureMargin(false);
            double captureTime = MacSetupCommonHelper.NBIoTGetCaptureTime(LteAdvCCParamSet );

            IQAcqConfigWithAtten mycfg = new IQAcqConfigWithAtten();
            mycfg.CenterFrequency = carrierRefFreq + freqOffsetArray[ccID].Value;
            mycfg.AcquisitionTime = captureTime + captureMargin * 2;
            mycfg.IFBW = LteAdvCCParamSet.SafeGet<IFrequencyParameter>("InfoBw").Value;
            mycfg.RunNumber = averageNumber;

            double triggerDelay = _mac.TriggerDelay;
            // Any trigger other than immediate shifts the delay one margin earlier, whatever the
            // measurement method.
            if (_mac.TriggerSource != TriggerSource.Immediate)
            {
                    triggerDelay -= captureMargin;
            }

            mycfg.TriggerDelay = triggerDelay;
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            ILoMapping loMapping = (ILoMapping)platformDatabase["LOMapping"];
            mycfg.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(LteAdvCCParamSet.SafeGet<IIntParameter>("PhNoiseOpt").Value, AcquisitionTech.LTE, 0, double.NaN, PNOMappingTable.LTE_BANDWIDTH_MHZ));
            mycfg.VideoDecimation = 1;
            mycfg.VideoDecimationMode = AutoManual.MANUAL;


            mycfg.IFGain = 0.0;

            mycfg.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);


            // Only the actual sampling frequency is cached here. IF bandwidth is not written back
            // for NB-IoT.
            if (!CacheValidFlags[ccID])
            {
                RealAcqSetting realSetting = _mac.GetRealSetting(mycfg);
                bebopWrapper["fofdmSmpFreq"] = realSetting.ActualSamplingFrequency;
                CacheValidFlags[ccID] = true;
            }


            // The engine's table adds a CarrierErrorStatus entry, starting at ERROR_NONE, on top
            // of the shared entries.
            Hashtable outputData = CreateCommonFOfdmBebopOutputdata();
            AddNBIotBebopOutputData(outputData);
            outputData.Add("CarrierErrorStatus", ErrorStatusBits.ERROR_NONE);
            // The bop configuration and thread output key are both the NB-IoT bebop value, so the
            // engine reads the software bebop output for that configuration.
            BebopCalcEngineNBIoT calcEngine = new BebopCalcEngineNBIoT();
            calcEngine.ParameterData = bebopWrapper.ParameterData;
            calcEngine.CalcEngineOutputData = outputData;
            //Find BopThreadCreateKey (bop config) match EngineThreadOutputKey (properly bop config +  Engine configuration such as bHardpathOnly)  
            calcEngine.BopConfiguration = MsrBopConfiguration.NBIoTCevmBebop;
            calcEngine.ThreadOutputDataKey = MsrBopConfiguration.NBIoTCevmBebop;

            calcEngine.AverageNumber = averageNumber;
            calcEngine.RunNumber = averageNumber;

            calcEngine.TriggerSource = _mac.TriggerSource;
            calcEngine.CaptureMargin = captureMargin;
            calcEngine.MaxRbIndex = LteAdvCCParamSet.SafeGet<IIntParameter>("MaxRbIndex").Value;

            calcEngine.IsRawMainTimeActive = isCapRawMainTime;

            // Only calculate eq.Freq (Chan Est CCMask) for PCCC
            calcEngine.IsLteEqFreqPerSlotActive = (ccID == 0) ? true : false;

            

            //pass out desired MacConfig and calcEngine
            outAcqConfig = mycfg;
            outCalcEngine = calcEngine;
        }

        /// <summary>
        /// Builds the same common-plus-NB-IoT entries as the engine table, without
        /// CarrierErrorStatus.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable ht = CreateCommonFOfdmBebopOutputdata();
            AddNBIotBebopOutputData(ht);
            return ht;
        }

        #endregion
        #region "CarrierSetupHelperNBIoT - Internal Methods"
        /// <summary>
        /// Holds the OFDM result entries shared by NB-IoT tables; index entries start as int 0 and
        /// the others as double 0.0.
        /// </summary>
        private Hashtable CreateCommonFOfdmBebopOutputdata()
        {
            Hashtable outputData = new Hashtable();

            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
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
            outputData.Add("fofdmPreDemodStart", 0.0);
            return outputData;
        }
        /// <summary>
        /// Adds to the given table in place. Because Hashtable.Add throws on a repeated key, it
        /// must be called only once per table.
        /// </summary>
        private void AddNBIotBebopOutputData(Hashtable outputData)
        {
            outputData.Add("nbiotRSPower", 0.0);
            outputData.Add("nbiotDetNcellId", 0);
            outputData.Add("nbiotDetNCellIdGroup", 0);
            outputData.Add("nbiotDetNCellIdSector" , 0);
            outputData.Add("nbiotPowerInTimeDomain" , 0.0);

            outputData.Add("nbiotRSTP", 0.0);
            outputData.Add("nbiotOSTP", 0.0);
            outputData.Add("nbiotRSRP", 0.0);
            outputData.Add("nbiotRSRQ", 0.0);
            outputData.Add("nbiotRSSI", 0.0);
            outputData.Add("nbiotSingleToneRUIndex", 0);
            outputData.Add("nbiotanalysisStartSlotIdx", 0);
            outputData.Add("InBandEmissionPassFail", 1);
            outputData.Add("InBandEmissionMargin", 0.0);
            outputData.Add("InBandEmissionSlot", 0);
            outputData.Add("InBandEmissionRB", 0);

            outputData.Add("nbiotInbandEmissionsPwrPerToneLayer0V", null);
            outputData.Add("nbiotInbandEmissionsTestLimitPerToneLayer0V", null);
            outputData.Add("nbiotChanTypePerToneLayer0V", null);
            outputData.Add("nbiotAveInbandEmissionsPwrPerToneLayer0V", null);
            outputData.Add("nbiotAveInbandEmissionsTestLimitPerToneLayer0V", null);
            outputData.Add("nbiotActiveNumPerToneLayer0V", null);
        }
        #endregion
    }
}
