using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>Specify list power gate source</summary>
    public enum ListSweepGateSource
    {
        ////<summary>Specify free run gate trigger</summary>
        [ScpiName("IMMediate")]
        [GuiName("Free Run")]
        None = 0,
        ////<summary>Specify gate trigger on video signal</summary>        
        [ScpiName("VIDeo")]
        [GuiName("Video")]
        Video = 2,
        ////<summary>Specify gate trigger on external signal on front panel</summary>        
        [ScpiName("EXTernal2")]
        [GuiName("Ext Front")]
        ExtFront = 3,
        ////<summary>Specify gate trigger on external signal on rear panel</summary>
        [ScpiName("EXTernal1")]
        [GuiName("Ext Rear")]
        ExtRear = 4,
        ////<summary>Specify gate trigger on RF burst input signal</summary>        
        [ScpiName("RFBurst")]
        [GuiName("RF Burst")]
        RFBurst = 5,
        ////<summary>specify set list power to periodically trigger gate</summary>
        [ScpiName("FRAMe")]
        [GuiName("Periodic Timer")]
        Period = 6
    }
}
