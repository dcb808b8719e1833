namespace BriroDor.Measurements
{
    /// <summary>
    /// Datalink names. Each string must match the name the property page uses, or the link is not
    /// found.
    /// </summary>
    public class WcdmaNameStrings
    {

        public const string SyncConfig = "syncConfig"; //get from property page
        
        /// <summary>
        /// Datalink name for Adaptive Sync Config.
        /// </summary>
        public const string AdaptiveSyncConfig = "adaptiveSyncConfig"; //get from property page

       
		  /// <summary>
		  ///  Datalink name for "FineTimingFlag".
		  /// </summary>
		  public const string FineTimingFlag = "fineTimingFlag"; //get from property page

        /// <summary>
        /// Datalink name for "IsHomeBsEquiped".
        /// </summary>
        public const string IsHomeBsEquiped = "IsHomeBsEquiped"; //get from property page
  }
}
