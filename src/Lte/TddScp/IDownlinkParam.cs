/*
 * Holds the powers and on/off states for Psch, Ssch and the reference signal, plus OSTP, RSTP and
 * the cell-specific ratio. SSTransmitAntennaPort here is the TddScp enum, where Port0 is 0, while
 * the FddScp enum starts Port0 at 1.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IDownlinkParam : ILinkParam
    {
        PDSCHCellSpecificRatio CellSpecificRatio { get; set; }

        decimal OSTP { get; set; }

        decimal PschPower { get; set; }

        bool PschState { get; set; }

        decimal RefSigPower { get; set; }

        bool RefSigState { get; set; }

        decimal RSTP { get; set; }

        decimal SschPower { get; set; }

        bool SschState { get; set; }

        SSTransmitAntennaPort SSTransAntennaPort { get; set; }
    }
}
