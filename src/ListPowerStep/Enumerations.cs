/*
 * Enumerations for the list power step calculation type, which is tagged with SCPI tokens and
 * shared EnumGuiName keys, and for its data acquisition mode.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.GpsaTypes;


namespace BriroDor.Measurements.ListPowerStep
{
    public enum CalcType
    {
        [ScpiName("RMS")]
        [EnumGuiName("CommonRms")]
        Rms = 0,

        [ScpiName("MAXimum")]
        [EnumGuiName("CommonMaximum")]
        Maximum = 1,

        [ScpiName("MINimum")]
        [EnumGuiName("CommonMinimum")]
        Minimum = 2
    }
    public enum DataAcqMode
    {
        IqCapture = 0,
        SweptBucket = 1
    }
}
