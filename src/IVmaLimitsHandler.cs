/*
 * Indexes VmaLimit items and fills two caller-supplied arrays per limit index.
 */
namespace BriroDor.Measurements
{
    public interface IVmaLimitsHandler
    {
        int CLimit();

        void BuildExtrema(int limitIndex, double[] dest1, double[] dest2);
        VmaLimit this[int i] { get; }

    }
}
