/*
 * Subclasses define how a carrier count and ACP SCPI result data become a numeric array.
 */
using BriroDor.Types;
using BriroDor.Measurements.Msr;
namespace BriroDor.Measurements.Acpr
{
    public abstract class AcpScpiResultCreator
    {
        public abstract double[] CreateScpi1Result(int numberOfCarriers, AcpScpiResultData data);
    }
}
