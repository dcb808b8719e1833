/*
 * Declares the FddScp parameter contracts: IParam pairs a double Power with a State flag, IRbParam
 * and ITrChParam build on it, and ILinkParam holds only the antenna choice.
 */
namespace BriroDor.Measurements.Lte.FddScp
{
    public interface IParam
    {
        double Power { get; set; }
        bool State { get; set; }
    }

    public interface ILinkParam
    {
        AntennaNumber Antenna { get; set; }
    }

    public interface IRbParam : IParam
    {
        string RbGroup { get; set; }
        ModulationType Modulation { get; set; }
        string RbFrame { get; set; }
        string RbSlotNumber { get; set; }
    }

    public interface ITrChParam : IParam
    {
        string PhyChannels { get; set; }
        string Name { get; set; }
    }
}
