/*
 * Gives FddScp power, state and antenna settings an FRC configuration whose enum comes from
 * TddScp.
 */
using BriroDor.Measurements.Lte.TddScp;
namespace BriroDor.Measurements.Lte.FddScp
{
    public interface IAdvancedDownlinkParam : IParam, ILinkParam
    {
        FRCConfigurationType FRCConfiguration { get; set; }

    }
}
