namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasurement
    {
        // Carrier index information of the multi-carrier variants; none for a single carrier block.
        public virtual IAcprCarrierIndexInfoHolder AcprCarrierIndexInfoHolder { get; set; }
    }
}
