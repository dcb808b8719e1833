// Stand-in for the host platform's data model: DigitalDemodRadioStandard (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DigitalDemodRadioStandard
    {
        Fsk2,
        IEEE15_4_1A,
        IEEE15_4_1B,
        IEEE80215Dot4,
        Oqpsk,
        ZWave,
        ZigBee,
        ZigBee_OQPSK_BandF_New,
        ZigBee_OQPSK_Band_Legacy,
        Zigbee,
    }
}
