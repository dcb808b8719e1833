/*
 * Builds the GSM-mode dependency graph on a resolver supplied by the caller. First it fetches the
 * parameters that will be tracked as instigators. Next it adds the DepInfo objects for GSM values
 * that are computed or coupled. Then it wraps each tracked parameter in an InstigationDepInfo
 * tagged with a name string. Finally it runs the BmtFrequencies adjustment once with the resolver
 * disabled. Every object reads the same dictionary instance passed in here.
 */
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class GsmModeDepFactory
    {
        /// <summary>
        /// Add dependency objects to a dependency resolver object for Gsm measurement mode.
        /// </summary>
        /// <param name="dependencyResolver">DependencyResolver to add to.</param>
        /// <param name="dict">Parameters needed to create some dependency objects.</param>
        public static void AddDeps(DependencyResolver dependencyResolver, IDataDictionary dict)
        {
            // Parameters to which we want to attach an Instigation Handler.
            Keysight.SA.Data.IEnumParameter btsType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("BTSType");
            // Each parameter fetched here is looked up by its dictionary key; the later
            // InstigationDepInfo entries take these typed references rather than the keys.
            Keysight.SA.Data.IBooleanParameter freqHoppingOn = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("FreqHoppingOn");
            Keysight.SA.Data.IEnumParameter carrier = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("Carrier");
            Keysight.SA.Data.IBooleanParameter powerControlLevelAutoRange = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("PwrCtrlLvlStateAutorange");
            Keysight.SA.Data.IEnumParameter burstAlign = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("BurstAlign");
            Keysight.SA.Data.IEnumParameter carrierBpfState = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("CarrierBandpassFilter");
            Keysight.SA.Data.IBooleanParameter carrierBpfAuto = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("CarrierBandpassFilterAuto");
            Keysight.SA.Data.ITimeParameter delayTime = dict.SafeGet<Keysight.SA.Data.ITimeParameter>("RFSyncDelay");
            Keysight.SA.Data.IIntParameter timeSlot = dict.SafeGet<Keysight.SA.Data.IIntParameter>("TimeSlot");
            Keysight.SA.Data.IBooleanParameter timeSlotState = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("TimeSlotStateOn");
            Keysight.SA.Data.IIntParameter tsc = dict.SafeGet<Keysight.SA.Data.IIntParameter>("TSC");
            Keysight.SA.Data.IBooleanParameter tscAuto = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("TSCStateAutoDet");
            Keysight.SA.Data.IRelativeAmplitudeParameter burstSearchThreshold = dict.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("BurstSearchThreshold");
            Keysight.SA.Data.IIntParameter numberOfCarriers = dict.SafeGet<Keysight.SA.Data.IIntParameter>("NumOfCarriers");
            Keysight.SA.Data.IEnumParameter btsClass = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("BtsClass");
            Keysight.SA.Data.IDoubleParameter alphaOfAlphaQpsk = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("AlphaOfAlphaQpsk");
            Keysight.SA.Data.IDoubleParameter tanAqpskAlpha = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("TanAqpskAlpha");
            Keysight.SA.Data.IDoubleParameter aqpskScpir = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("AqpskScpir");
            Keysight.SA.Data.IEnumParameter aqpskAutoDet = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("AqpskAutoDet");
            // ModScheme and ModSchemeHsr also get GsmModSchemeDepInfo and GsmModSchemeHsrDepInfo
            // objects below, which clear the matching auto flag on a first change, so each of
            // these parameters is registered in the resolver twice.
            Keysight.SA.Data.IEnumParameter modScheme = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModScheme");
            Keysight.SA.Data.IEnumParameter modSchemeHsr = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModSchemeHsr");
            Keysight.SA.Data.IBooleanParameter modSchemeAuto = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModSchemeAuto");
            Keysight.SA.Data.IBooleanParameter modSchemeHsrAuto = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModSchemeHsrAuto");
            Keysight.SA.Data.IEnumParameter hsrPulseShapeFilterDelivered = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("HsrPulseShapeFilter");
            Keysight.SA.Data.IEnumParameter nsrPulseShapeFilterDelivered = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("NsrPulseShapeFilter");
            Keysight.SA.Data.IEnumParameter bmtMethodManual = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ManualMethod");
            // The same list also gets a GsmUDefFilterCoeffsNsrListDepInfo below, which resizes it
            // to MaxLength whenever it adjusts or first changes. For example, 5 values with a
            // MaxLength of 8 become those 5 values followed by 3 zeros; 10 values become the first
            // 8.
            Keysight.SA.Data.IListParameter udefFilterCoeffsNsrList = dict.SafeGet<Keysight.SA.Data.IListParameter>("UdefFilterCoeffsList");
            // There are ten tail-bit strings: four for normal 16QAM and 32QAM, and six for HSR
            // QPSK, 16QAM and 32QAM, each with a Bits1 and a Bits2 key.
            Keysight.SA.Data.IStringParameter normalData1 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Normal16qamTailBits1");
            Keysight.SA.Data.IStringParameter normalData2 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Normal16qamTailBits2");
            Keysight.SA.Data.IStringParameter normalData3 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Normal32qamTailBits1");
            Keysight.SA.Data.IStringParameter normalData4 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Normal32qamTailBits2");
            Keysight.SA.Data.IStringParameter hsrData1 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("HsrQpskTailBits1");
            Keysight.SA.Data.IStringParameter hsrData2 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("HsrQpskTailBits2");
            Keysight.SA.Data.IStringParameter hsrData3 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Hsr16qamTailBits1");
            Keysight.SA.Data.IStringParameter hsrData4 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Hsr16qamTailBits2");
            Keysight.SA.Data.IStringParameter hsrData5 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Hsr32qamTailBits1");
            Keysight.SA.Data.IStringParameter hsrData6 =
                dict.SafeGet<Keysight.SA.Data.IStringParameter>("Hsr32qamTailBits2");

            // Create the dependency objects
            dependencyResolver.Add(new GsmRadioBandDepInfo(dict));
            // Several objects here name others as superiors by type. ArfcnDepInfo names the center
            // frequency, radio device and BMT frequency objects. BmtFrequenciesDepInfo names radio
            // device and radio band. The carrier filter state object names the auto flag, interval
            // array, power-present array, carrier count and reference carrier objects. All of
            // these are added in this list.
            dependencyResolver.Add(new GsmRadioDeviceDepInfo(dict));
            dependencyResolver.Add(new GsmCenterFrequencyDepInfo(dict));
            dependencyResolver.Add(new GsmBurstTypeDepInfo(dict));
            dependencyResolver.Add(new GsmPowerControlLevelDepInfo(dict));
            dependencyResolver.Add(new GsmModSchemeDepInfo(dict));
            dependencyResolver.Add(new GsmModSchemeHsrDepInfo(dict));
            dependencyResolver.Add(new ArfcnDepInfo(dict));
            dependencyResolver.Add(new BmtFrequenciesDepInfo(dict));
            dependencyResolver.Add(new GsmNumOfCarriersDepInfo(dict));
            dependencyResolver.Add(new GsmRefCarrierDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierCouplingArrayDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierCouplingListDepInfo(dict));
            dependencyResolver.Add(new GsmSelectedCarrierDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierPwrPresentArrayDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierPwrPresentListDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierIntervalListDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierIntervalArrayDepInfo(dict));
            // This object reads CarrierBandpassFilterAuto through its own cached field. The
            // auto-flag object on the next line gives the same flag a node it can name as a
            // superior.
            dependencyResolver.Add(new GsmCarrierBandPassFilterStateDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierBandPassFilterStateAutoDepInfo(dict));
            dependencyResolver.Add(new GsmBtsClassStateDepInfo(dict));
            dependencyResolver.Add(new GsmBtsClassStateAutoDepInfo(dict));
            dependencyResolver.Add(new GsmMCBtsClassDepInfo(dict));
            dependencyResolver.Add(new GsmMCBtsClassAutoDetDepInfo(dict));
            dependencyResolver.Add(new GsmCarrierFreqAllocationDepInfo(dict));
            dependencyResolver.Add(new GsmCarrFreqAllocBreakPointDepInfo(dict));
            dependencyResolver.Add(new GsmCarrFreqAllocSeparationDepInfo(dict));
            dependencyResolver.Add(new AqpskAlphaScpirDepInfo(dict));
            dependencyResolver.Add(new TanAqpskAlphaDepInfo(dict));
            // GsmTscDepInfo clears TSCStateAutoDet the first time TSC changes while an instigator
            // is set; the next line gives that flag its own node.
            dependencyResolver.Add(new GsmTscDepInfo(dict));
            dependencyResolver.Add(new GsmTscStateDepInfo(dict));
            dependencyResolver.Add(new GsmUDefFilterCoeffsNsrListDepInfo(dict));

            // Each tag is a literal string rather than a typeof name, so renaming a class leaves
            // the tags as they are. Several tags differ from the class names added above for the
            // same parameter, such as ModSchemeDepInfo beside GsmModSchemeDepInfo.
            dependencyResolver.Add(new InstigationDepInfo(btsType, "GsmBtsTypeDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(freqHoppingOn, "GsmFreqHoppingStateDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(carrier, "GsmCarrierTypeDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(powerControlLevelAutoRange,
                                                          "GsmPowerControlLevelAutoDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(burstAlign, "GsmBurstAlignDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(delayTime, "GsmRfSyncDelayDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(burstSearchThreshold,
                                                          "GsmBurstSearchThresholdDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(timeSlot, "GsmTimeSlotDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(timeSlotState, "GsmTimeSlotStateDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrPulseShapeFilterDelivered,
                                                          "HsrPulseShapeFilterDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(nsrPulseShapeFilterDelivered,
                                                          "NsrPulseShapeFilterDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(udefFilterCoeffsNsrList,
                                                          "UDefFilterCoeffsNsrListDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(btsClass, "GsmBtsClassDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(alphaOfAlphaQpsk, "AlphaOfAlphaQpskDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(aqpskAutoDet, "AqpskAutoDetDepInfo"));
            // Both the scheme values and their auto flags are tagged, so a change on either side
            // is reported under its own name.
            dependencyResolver.Add(new InstigationDepInfo(modScheme, "ModSchemeDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(modSchemeAuto, "ModSchemeAutoDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(modSchemeHsr, "ModSchemeHsrDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(modSchemeHsrAuto, "ModSchemeHsrAutoDepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(bmtMethodManual, "ManualMethodDepInfo"));
            // The tags spell Qam with an upper-case Q while the dictionary keys spell qam in lower
            // case, so a search by one spelling misses the other.
            dependencyResolver.Add(new InstigationDepInfo(normalData1, "Normal16QamTailBits1DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(normalData2, "Normal16QamTailBits2DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(normalData3, "Normal32QamTailBits1DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(normalData4, "Normal32QamTailBits2DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData1, "HsrQpskTailBits1DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData2, "HsrQpskTailBits2DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData3, "Hsr16QamTailBits1DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData4, "Hsr16QamTailBits2DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData5, "Hsr32QamTailBits1DepInfo"));
            dependencyResolver.Add(new InstigationDepInfo(hsrData6, "Hsr32QamTailBits2DepInfo"));

            // This adjust of the Frequencies should happen before some other dependencies cause attenuation to 
            // be calculated.
            dependencyResolver.Disable();
            // GetDependencyInfo returns the BmtFrequenciesDepInfo added above, whose Adjust writes
            // the band parameters through GsmBandParamTable. Disable before the call and Enable
            // after it bracket this single call.
            dependencyResolver.GetDependencyInfo(typeof(BmtFrequenciesDepInfo)).Adjust();
            // Without this call, the resolver stays in the state Disable set.
            dependencyResolver.Enable();
        }
    }
}
