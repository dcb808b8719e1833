/*
 * Sets up an AMC downlink zone that starts at three symbols with one RECTANGLE burst, plus an
 * AMCType that defaults to AMC_2by3.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region Class

    /// <summary>
    /// Class for AMC derive from DL_Zone
    /// </summary>
    public class DL_Zone_AMC : DL_Zone
    {
        #region Public members

        /// <summary>
        /// AMCType
        /// </summary>
        public AMCType AMCtype = AMCType.AMC_2by3;

        #endregion

        #region Constructor

        public DL_Zone_AMC()
        {
            NumOfSymbol = 3;
            // Starts with a single burst, so Burst is not null after construction.
            Burst = new DL_Burst[1];
            Burst[0] = new DL_Burst(BurstType.RECTANGLE);

        }
        #endregion
    }
    #endregion
}
