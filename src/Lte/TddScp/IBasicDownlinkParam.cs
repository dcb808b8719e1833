/*
 * Adds a TM configuration and getter-only arrays of physical-channel, RB-group and
 * transport-channel parameters to the downlink settings; array elements stay replaceable.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IBasicDownlinkParam : IDownlinkParam, ILinkParam
    {
        TMConfigurationType TMConfiguration { get; set; }
        IPhyChParam[] DownlinkPhyChInternal { get; }
        IRbParam[] RbgsInternal { get; }
        ITrChParam[] TrChInternal { get; }
    }
}
