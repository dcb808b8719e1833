/*
 * Two IF gain levels, each tied to a SCPI keyword by ScpiName.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public enum IfGainState
    {
        [ScpiName("LOW")]
        Low,
        [ScpiName("HIGH")]
        High
    }
}
