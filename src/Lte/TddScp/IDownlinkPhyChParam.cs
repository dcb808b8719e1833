/*
 * Extends a physical channel with a PDCCH allocation and the same three PHICH settings that
 * IHiParam declares.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IDownlinkPhyChParam : IPhyChParam, IParam
    {
        int[] PdcchAllocation { get; set; }
        PhichAllocation PhichAllocation { get; set; }
        PhichDuration PhichDuration { get; set; }
        PhichMiDefinition PhichMiDefinition { get; set; }
    }
}
