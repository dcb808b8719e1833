/*
 * Adds a PDCCH allocation array to the TddScp State and Power pair.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IDci : IParam
    {
        int[] PdcchAllocation { get; set; }
    }
}
