using System;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Metod of Capture the next data snaphot. Used in Single Capture Measurements
    /// </summary>
    public enum HWAccListGateSource
    {
        
        /// <summary>
        /// No triggering is selected. The instrument performs single sweep measurements without triggering.
        /// </summary>
        [GuiName("Free Run"), ScpiName("IMMediate")]         None = 0,

        /// <summary>
        /// The instrument triggers when the 
        /// signal conditions set with the External 1 Polarity and External 1 Trigger Type controls 
        /// are satisfied.  External 1 is the Trigger Input on the rear panel.
        /// </summary>
        [GuiName("Ext Rear"), ScpiName("EXTernal1")]           ExtRear = 4,
        
        /// <summary>
        /// The instrument triggers when the 
        /// signal conditions set with the External 2 Polarity and External 2 Trigger Type controls 
        /// are satisfied.  External 2 is the Trigger Input on the front panel.
        /// </summary>
        [GuiName("Ext Front"), ScpiName("EXTernal2")]          ExtFront = 3,

        /// <summary>
        /// Values here are explicit and not in declaration order; ExtFront is 3 while ExtRear is 4,
        /// and there are no members with values 1 or 2. Keep the numbers fixed when editing, since
        /// callers may store or compare the raw integers.
        /// </summary>
        [GuiName("RF Burst"), ScpiName("RFBurst")]       RfBurst = 5,

        /// <summary>
        /// The GUI name reads Periodic Timer, but the remote command sends FRAMe.
        /// </summary>
        [GuiName("Periodic Timer"), ScpiName("FRAMe")]     Period = 6,
    }
}
