namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// this interface is used to define the common properties in and out link
    /// </summary>
    public interface IUplinkPhyChParam : IPhyChParam, IParam
    {
        /// <summary>
        /// Format for the selected PUCCH.
        /// </summary>
        PucchFormat Format { get; set; }

        /// <summary>
        /// Values are decimals, so whole-number fields such as sizes and indices must be rounded by
        /// the caller.
        /// </summary>
        decimal VRBSize { get; set; }
        decimal VRBOffsetFor1stSlot { get; set; }
        decimal VRBOffsetFor2ndSlot { get; set; }

        decimal CyclicShiftFor1stSlot { get; set; }
        decimal CyclicShiftFor2ndSlot { get; set; }
        decimal GroupIndexFor1stSlot { get; set; }
        decimal GroupIndexFor2ndSlot { get; set; }
        decimal OthogonalIndexFor1stSlot { get; set; }
        decimal OthogonalIndexFor2ndSlot { get; set; }

        /// <summary>
        /// DMRS settings use two naming schemes, first/second slot and slot 0/1; both refer to the
        /// two slots of a subframe.
        /// </summary>
        decimal DmrsCyclicShiftFor1stSlot { get; set; }
        decimal DmrsCyclicShiftFor2ndSlot { get; set; }
        decimal DmrsGroupIndexForSlot0 { get; set; }
        decimal DmrsGroupIndexForSlot1 { get; set; }
        decimal DmrsSeqIndexForSlot0 { get; set; }
        decimal DmrsSeqIndexForSlot1 { get; set; }

        /// <summary>
        /// the value of dmrs power
        /// </summary>
        double DmrsPower { get; set; }
    }
}
