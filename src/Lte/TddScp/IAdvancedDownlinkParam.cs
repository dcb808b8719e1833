/*
 * Adds an FRC configuration to the downlink settings, along with getter-only child parameters for
 * CFI, DCI, BCH, HI and each DL-SCH.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IAdvancedDownlinkParam : IDownlinkParam, ILinkParam
    {
        FRCConfigurationType FRCConfiguration { get; set; }
        IParam CfiInternal { get; }
        IDci DciInternal { get; }
        IParam BchInternal { get; }
        IHiParam HiInternal { get; }
        IParam[] DlSchInternal { get; }
    }
}
