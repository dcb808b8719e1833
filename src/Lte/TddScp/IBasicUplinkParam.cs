/*
 * The uplink counterpart of IBasicDownlinkParam has the same three getter-only arrays but no TM
 * configuration.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IBasicUplinkParam : IUplinkParam, ILinkParam
    {
        IPhyChParam[] UplinkPhyChInternal { get; }
        IRbParam[] RbgsInternal { get; }
        ITrChParam[] TrChInternal { get; }
    }
}
