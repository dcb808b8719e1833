/*
 * Exposes a measurement's SAMManager through a read-only property.
 */
using BriroDor.Application;

namespace BriroDor.Measurements
{
    public interface ISAMMeasurement
    {
        SAMManager SAMManager { get; }
    }
}
