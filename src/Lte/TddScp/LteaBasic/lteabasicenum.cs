/*
 * Declares antenna-port choices for CRS, CSI-RS and DM-RS, each with an Auto/Manual configuration
 * switch and a port selector.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte.TddScp.LteaBasic
{
    #region Enumeration modal


    public enum NumberOfCRSAntennaPort
    {
        OnePort = 0,

        TwoPorts = 1,

        FourPorts = 2
    }

    public enum CRSAntennaConfiguration
    {
        Auto = 0,

        Manual = 1
    }

    public enum CRSAntennaPort
    {
        Port0 = 0,

        Port1 = 1,

        Port2 = 2,

        Port3 = 3
    }

    /// <summary>
    /// Unlike NumberOfCRSAntennaPort, each value equals its port count (1, 2, 4, 8), so a cast to
    /// int gives the count directly, and no member is 0.
    /// </summary>
    public enum NumberOfCSIRSAntennaPort
    {
        OnePort = 1,

        TwoPorts = 2,

        FourPorts = 4,

        EightPorts = 8
    }

    public enum CSIRSAntennaConfiguration
    {
        Auto = 0,

        Manual = 1
    }

    /// <summary>
    /// Values are zero-based positions, not port numbers: Port15 is 0, so port number = value + 15,
    /// e.g. Port20 = 5.
    /// </summary>
    public enum CSIRSAntennaPort
    {
        Port15 = 0,

        Port16 = 1,

        Port17 = 2,

        Port18 = 3,

        Port19 = 4,

        Port20 = 5,

        Port21 = 6,

        Port22 = 7
    }

    public enum DMRSAntennaConfiguration
    {
        Auto = 0,

        Manual = 1
    }

    /// <summary>
    /// Values are list positions: Port5 is 0 and Port7 is 1, with no member for port 6, so no fixed
    /// offset turns a value into a port number.
    /// </summary>
    public enum DMRSAntennaPort
    {
        Port5 = 0,

        Port7 = 1,

        Port8 = 2,

        Port9 = 3,

        Port10 = 4,

        Port11 = 5,

        Port12 = 6,

        Port13 = 7,

        Port14 = 8
    }
    #endregion
}
