/*
 * Chooses offset or absolute carrier frequency. These members carry SCPI names only.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public enum NR5GCarrierFreqType
    {
        [ScpiName("OFFSet")]
        Offset = 0,

        [ScpiName("ABSolute")]
        Absolute = 1,
    };
}
