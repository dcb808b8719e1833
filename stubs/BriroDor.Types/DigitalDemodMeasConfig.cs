// Stand-in for the host platform's data model: DigitalDemodMeasConfig (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DigitalDemodMeasConfig
    {
        Zigbee24_New,
        Zigbee24_ISMBand_Lgcy,
        Zigbee868_New,
        Zigbee915_New,
        Zigbee868_Lgcy,
        Zigbee915_Lgcy,
        BleBs1,
        ZigbeeAc1,
        BleBs2,
        BleBs3,
        ZigbeeAc2,
        ZigbeeAc3,
        ZWaveFnfl,
        ZWaveFnsl,
        ZWaveHr1,
        ZigBeeR1,
        ZigBeeR2,
        ZigBeeR3,
        IEEE802_15_4Profile1,
        ZigBeeProfile1,
        IEEE802_15_4Profile2,
        IEEE802_15_4Profile3,
        ZigBeeProfile2,
        ZigBeeProfile3,
        ZigbeeConfig1,
        ZigbeeConfig2,
        ZigbeeConfig3,
        ZWaveConfig1,
        ZWaveConfig2,
        ZWaveConfig3,
    }
}
