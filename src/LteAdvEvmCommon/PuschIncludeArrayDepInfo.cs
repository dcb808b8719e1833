using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
  /// <summary>
  /// This class implements dependency object for PuschIncludeArrayDepInfo 
  /// </summary>
  /// <remarks>
  /// Impacting Parameters: 
  ///     1.PUSCH Include array
  /// Impacted Parameters:   
  ///     1.PUSCH Include array (other rows)
  ///     2.PUSCH DMRS Include array
  /// </remarks>
  public  class PuschIncludeArrayDepInfo : ParameterArrayDepInfo
  {
    #region constructor
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="dic">IDataDictionary</param>
    /// <param name="suffixStr">Suffix string to differentiate between different subblocks instances</param>
    public PuschIncludeArrayDepInfo( IDataDictionary dic, string suffixStr )
        : base( dic, "DemodLTE_UL_U_PUSCH_Include_Array", null, "PUSCHUserIncludeArrayDepInfo" + suffixStr )
    {
    }
    #endregion

    #region override
    /// <summary>
    /// Overriden funtion to handle depedency when state goes from not include to Include
    /// </summary>
    public override void FirstChange()
    {
      // Only the changed row matters; the loop just confirms that it now reads Include.
      bool isIncluded = false;
      IEnumParameterArray DemodPuschInclude = _data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array");
      //Find out if the changed row has been set to Include
      for ( int count = 0; count < _externalObj.Size; count++ )
      {
        if ( count == ChangedIndex && (LteInclude)(_externalObj[count]).Value == LteInclude.Include )
        {
          isIncluded = true;
          break;
        }
      }
      // Turning a row to Exclude changes nothing else, so several rows can end up excluded but
      // never more than one included.
      if ( isIncluded )
      {
        for ( int i = 0; i < _externalObj.Size; i++ )
        {
          // The PUSCH and DMRS include arrays are cleared together, so the two arrays always agree
          // on which row is the single included one.
          if ( i != ChangedIndex )
          {
            (_externalObj[i]).Value = LteInclude.Exclude;
            (DemodPuschInclude[i]).Value = LteInclude.Exclude;
          }
        }
        // Whenever a row is marked as included, all other rows get excluded
      }
    }
    #endregion
  }
}
