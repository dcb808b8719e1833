/*
 * Declares the option enums and the interface hierarchy for FDD signal models. IModel holds the
 * frequency offset and power. IDownlinkModel adds cell, antenna, cyclic-prefix, power and
 * bandwidth settings, while the uplink models build on IUplinkModel. The advanced and basic
 * variants expose their channel parameter objects through getter-only members, and the
 * LTE-Advanced basic interfaces add CSI-RS or PUCCH n3 settings. The enums and the
 * physical-channel and DCI parameter interfaces are public; the model interfaces are internal.
 */
namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// Each member's value equals the number in its name, so casting to int gives 1 to 8 directly.
    /// </summary>
    public enum AntennaNumber
    {
        Antenna1 = 1,
        Antenna2 = 2,
        Antenna3 = 3,
        Antenna4 = 4,
        Antenna5 = 5,
        Antenna6 = 6,
        Antenna7 = 7,
        Antenna8 = 8,
    }

    public enum CommonPuschDMRS2Type
    {
        /// <summary>
        /// Manual uses -1, outside the 0 to 10 range of the numbered entries, whose values match
        /// their names; 1, 5 and 7 have no member.
        /// </summary>
        Dmrs_Manual = -1,
        Dmrs_0 = 0,
        Dmrs_2 = 2,
        Dmrs_3 = 3,
        Dmrs_4 = 4,
        Dmrs_6 = 6,
        Dmrs_8 = 8,
        Dmrs_9 = 9,
        Dmrs_10 = 10,
    }

    internal interface IModel
    {
        double FreqOffset { get; set; }
        double Power { get; set; }
    }

    public interface IPhyChParam : IParam
    {
        bool MapToHigherLayer { get; set; }
        string Name { get; set; }
        string RbGroups { get; set; }
    }

    public interface IDci : IParam
    {
        /// <summary>
        /// IDownlinkPhyChParam declares a property with the same name and type, so a class
        /// implementing both interfaces can satisfy both with one public property.
        /// </summary>
        int[] PdcchAllocation { get; set; }
    }

    public interface IDownlinkPhyChParam : IPhyChParam
    {
        int[] PdcchAllocation { get; set; }
        PhichAllocation PhichAllocation { get; set; }
        PhichDuration PhichDuration { get; set; }
    }

    internal interface IDownlinkModel : IModel
    {
        AntennaNumber Antenna { get; set; }
        int CellID { get; set; }
        PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
        CyclicPrefix CyclicPrefix { get; set; }
        NumberOfAntenna NumOfAntenna { get; set; }
        decimal PschPower { get; set; }
        decimal RefSigPower { get; set; }
        decimal SschPower { get; set; }
        SSTransmitAntennaPort SSTransAntennaPort { get; set; }
        TransmissionBandwidth TransBW { get; set; }
    }

    internal interface IAdvancedDownlinkModel : IDownlinkModel
    {
        /// <summary>
        /// These members have getters only, so callers of the interface can read the parameter
        /// objects but cannot replace them through it.
        /// </summary>
        IParam CfiInternal { get; }
        IDci DciInternal { get; }
        IParam BchInternal { get; }
        IParam HiInternal { get; }
        IParam[] DlSchInternal { get; }
    }

    internal interface IAdvancedUplinkModel : IUplinkModel
    {
        IParam PucchInternal { get; }
        IParam UlSchInternal { get; }
    }

    internal interface IBasicDownlinkModel : IDownlinkModel
    {
        WaveformGenerationLength WaveGenLength { get; set; }
        IDownlinkPhyChParam[] PhyChInternal { get; }
        IRbParam[] RbgsInternal { get; }
        ITrChParam[] TrChInternal { get; }
    }

    internal interface IBasicUplinkModel : IUplinkModel
    {
        decimal PucchN1 { get; set; }
        int[] PuschCurrentTxNb { get; set; }
        bool PuschFreqHopping { get; set; }
        PuschFrequencyHoppingMode PuschFreqHoppingMode { get; set; }
        PuschFrequencyHoppingType PuschFreqHoppingType { get; set; }
        decimal PuschHoppingOffset { get; set; }
        decimal PuschNumOfSubBands { get; set; }
        WaveformGenerationLength WaveGenLength { get; set; }
        IUplinkPhyChParam[] PhyChInternal { get; }
        IRbParam[] RbgsInternal { get; }
        ITrChParam[] TrChInternal { get; }
        /// <summary>
        /// Exposed as a plain int rather than CommonPuschDMRS2Type, and read-only through this
        /// interface.
        /// </summary>
        int PuschDMRS2Internal { get; }
    }

    internal interface ILteAdvancedBasicDownlinkModel : IBasicDownlinkModel
    {
        bool CSIRSState { get; set; }
        double CSIRSPower { get; set; }
        NumberOfCSIRSAntennaPort NumOfCSIRSAntennaPort { get; set; }
        decimal CSIRSConfiguration { get; set; }
        decimal CSIRSSubframeConfiguration { get; set; }
    }

    internal interface ILteAdvancedBasicUplinkModel : IBasicUplinkModel
    {
        /// <summary>
        /// PucchN3 is an array, unlike the single PucchN1 value in the base interface.
        /// </summary>
        int[] PucchN3 { get; set; }
    }
}
