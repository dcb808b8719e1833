namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasurement
    {
        // Carrier index information of the multi-carrier variants; none for a single carrier block.
        public virtual IAcprCarrierIndexInfoHolder AcprCarrierIndexInfoHolder { get; set; }

        // The engine's filter type for a channel: flattop stays flattop, every other shape runs Gaussian,
        // as the carrier channels are set up.
        protected static BriroDor.MAC.AclrEnum.FilterType ToAclrFilterType(BriroDor.Measurements.FilterType filterType)
        {
            return filterType == BriroDor.Measurements.FilterType.Flattop ? BriroDor.MAC.AclrEnum.FilterType.FLATTOP : BriroDor.MAC.AclrEnum.FilterType.GAUSSIAN;
        }
    }
}
