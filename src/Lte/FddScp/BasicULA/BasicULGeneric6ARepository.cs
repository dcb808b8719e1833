/*
 * Defines the uplink physical-channel, resource-block and transport-channel parameter bags kept in
 * the uplink component repository's arrays. The resource-block and transport-channel classes match
 * their downlink counterparts field for field but live in their own namespace. The two sets are
 * therefore distinct types and cannot be stored in each other's arrays.
 */
using System.Xml.Serialization;

namespace BriroDor.Measurements.Lte.FddScp.BasicULA
{
    public class PhyChParam : IUplinkPhyChParam 
    {
        /// <summary>
        /// Per-slot settings come in pairs, one value per slot, and the two members of a pair are
        /// independent; nothing here derives one from the other.
        /// </summary>
        public decimal CyclicShiftFor1stSlot { get; set; }
        public decimal CyclicShiftFor2ndSlot { get; set; }
        public decimal DmrsCyclicShiftFor1stSlot { get; set; }
        public decimal DmrsCyclicShiftFor2ndSlot { get; set; }
        public decimal DmrsGroupIndexForSlot0 { get; set; }
        public decimal DmrsGroupIndexForSlot1 { get; set; }
        public double DmrsPower { get; set; }
        public decimal DmrsSeqIndexForSlot0 { get; set; }
        public decimal DmrsSeqIndexForSlot1 { get; set; }
        public PucchFormat Format { get; set; }
        public decimal GroupIndexFor1stSlot { get; set; }
        public decimal GroupIndexFor2ndSlot { get; set; }
        public bool MapToHigherLayer { get; set; }
        public string Name { get; set; }
        public decimal OthogonalIndexFor1stSlot { get; set; }
        public decimal OthogonalIndexFor2ndSlot { get; set; }
        public double Power { get; set; }
        public string RbGroups { get; set; }
        public bool State { get; set; }
        public decimal VRBOffsetFor1stSlot { get; set; }
        public decimal VRBOffsetFor2ndSlot { get; set; }
        /// <summary>
        /// The VRB size is a single value shared by both slots, unlike the paired offsets above.
        /// </summary>
        public decimal VRBSize { get; set; }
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
        public string PhyChannels { get; set; }
        public double Power { get; set; }
        public bool State { get; set; }
    }
}
