/*
 * Declares the TddScp parameter contracts: IParam gives channel objects a State flag and a decimal
 * Power, where the FddScp IParam uses a double, so moving values between them needs an explicit
 * cast.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IParam
    {
        bool State { get; set; }
        decimal Power { get; set; }
    }

    /// <summary>
    /// Antenna and NumOfAntenna use differently numbered enums: AntennaNumber.Antenna4 is 4, while
    /// NumberOfAntenna.AT4 is 3 and AT8 is 4, so casting one to the other changes the meaning.
    /// </summary>
    public interface ILinkParam
    {
        AntennaNumber Antenna { get; set; }
        NumberOfAntenna NumOfAntenna { get; set; }
        bool State { get; set; }
    }

    public interface IPhyChParam : IParam
    {
        string Name { get; set; }
        bool MapToHigherLayer { get; set; }
        string RbGroups { get; set; }
    }

    public interface IRbParam : IParam
    {
        string Data { get; set; }
        string RbGroup { get; set; }
        ModulationType Modulation { get; set; }
        string HigherLayerChannelNumber { get; set; }
        bool MapToHigherLayer { get; set; }
        string RbFrame { get; set; }
        string RbSlotNumber { get; set; }
    }

    public interface ITrChParam : IParam
    {
        bool CodingState { get; set; }
        string Data { get; set; }
        string PhyChannels { get; set; }
        string HigherLayerChannelNumber { get; set; }
        bool MapToHigherLayer { get; set; }
        int RNTI { get; set; }
        string Name { get; set; }
    }
}
