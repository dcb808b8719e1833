/*
 * Defines the downlink physical-channel, resource-block and transport-channel parameter bags that
 * the component repository stores in arrays and exposes through their interfaces.
 */
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.FddScp.BasicDLA
{
    public class PhyChParam : IDownlinkPhyChParam
    {
        public bool MapToHigherLayer { get; set; }
        public string Name { get; set; }
        public int[] PdcchAllocation { get; set; }
        public PhichAllocation PhichAllocation { get; set; }
        public PhichDuration PhichDuration { get; set; }
        public double Power { get; set; }
        /// <summary>
        /// Resource-block groups are stored as free text, so their format is neither parsed nor
        /// checked here.
        /// </summary>
        public string RbGroups { get; set; }
        public bool State { get; set; }
    }

    public class RbParam : IRbParam
    {
        public ModulationType Modulation { get; set; }
        public double Power { get; set; }
        public string RbFrame { get; set; }
        public string RbGroup { get; set; }
        public string RbSlotNumber { get; set; }
        public bool State { get; set; }
    }

    public class TrChParam : ITrChParam
    {
        public string Name { get; set; }
        /// <summary>
        /// Held as a single string; any list or naming format is up to the code that reads it.
        /// </summary>
        public string PhyChannels { get; set; }
        public double Power { get; set; }
        public bool State { get; set; }
    }
}
