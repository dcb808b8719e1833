/*
 * A FUSC downlink zone adds no settings of its own; its constructor gives it one symbol and a
 * single RECTANGLE burst.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region Class


    /// <summary>
    /// Class for FUSC derive from DL_Zone
    /// </summary>
    public class DL_Zone_FUSC : DL_Zone
    {
        #region Constructor

        public DL_Zone_FUSC()
        {
            NumOfSymbol = 1;
            Burst = new DL_Burst[1];
            Burst[0] = new DL_Burst(BurstType.RECTANGLE);
        }
        #endregion
    }
    #endregion
}
