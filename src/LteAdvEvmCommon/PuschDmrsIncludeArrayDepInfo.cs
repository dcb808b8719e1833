using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
  /// <summary>
  /// Twin of PuschIncludeArrayDepInfo with the roles of the two arrays swapped; editing a row in
  /// either array excludes every other row in both arrays.
  /// </summary>
  public class PuschDmrsIncludeArrayDepInfo : ParameterArrayDepInfo
  {
    #region constructor
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="dic">IDataDictionary</param>
    /// <param name="suffixStr">Suffix string to differentiate between different subblocks instances</param>
    public PuschDmrsIncludeArrayDepInfo( IDataDictionary dic, string suffixStr )
        : base( dic, "DemodLTE_UL_U_PUSCH_IncludeDmrs_Array", null, "PUSCHUserDmrsIncludeArrayDepInfo" + suffixStr )
    {
    }
    #endregion

    #region override
    /// <summary>
    /// Overriden funtion to handle depedency when state goes from not include to Include
    /// </summary>
    public override void FirstChange()
    {
      bool isIncluded = false;
      IEnumParameterArray DemodPuschInclude = _data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Include_Array");
      //Find out if the changed row has been set to Include
      for ( int count = 0; count < _externalObj.Size; count++ )
      {
        // The changed row must read Include before any other row is cleared; setting a row to
        // Exclude leaves the others alone.
        if ( count == ChangedIndex && (LteInclude)(_externalObj[count]).Value == LteInclude.Include )
        {
          isIncluded = true;
          break;
        }
      }
      if ( isIncluded )
      {
        for ( int i = 0; i < _externalObj.Size; i++ )
        {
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
