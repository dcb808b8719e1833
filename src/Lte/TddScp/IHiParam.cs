/*
 * Adds PHICH duration, allocation and Mi definition to State and Power; IDownlinkPhyChParam
 * declares the same three.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IHiParam : IParam
    {
        PhichDuration PhichDuration { get; set; }
        PhichAllocation PhichAllocation { get; set; }
        PhichMiDefinition PhichMiDefinition { get; set; }
    }
}
