using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// This property allows you to define whether cyclic delay diversity (CDD)-large delay CDD (also called CDD mode-1, TM divesity) or w/o CDD is used with the Alamouti scheme. This parameter is used when Alamouti MIMO decoding is enabled using :SENSe:LTE:BSTation:TRANsmit#:SCHeme:MIMO.
    /// </summary>
    public enum LteCyclicDelayDiversity
    {
        /// <summary>
        /// Alamouti decoding with no cyclic delay diversity; used only when Alamouti MIMO decoding
        /// is enabled.
        /// </summary>
        [ScpiName("WOCDd")]
        WithoutCDD = 1,
        /// <summary>
        /// Large-delay cyclic delay diversity, also called CDD mode 1.
        /// </summary>
        [ScpiName("LDCDd")] 
        LargeDelay = 2
    }
}
