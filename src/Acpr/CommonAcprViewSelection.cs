using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// These two views are common to all releases of ACPR
    /// </summary>
    public enum CommonAcprViewSelection
    {
        // Result must be first, since the commands test for it as "less than" and we need that to work, since
        // we can't count backward from it. CarrierInformation must come next, and is tested to determine whether
        // we need to run the call back for the view when it changes. Then we'll count backward for all the views
        // that get added later.

        /// <summary>
        /// Result Trace - Power Result view
        /// </summary>
        [ScpiName("PRESult")]
        [GuiName("Power Result")]
        ResultTrace = 1,

        /// <summary>
        /// Carrier Information - Carrier Information view
        /// </summary>
        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        CarrierInformation = 2
    }
}
