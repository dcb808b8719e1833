/*
 * Defines the peak table readout choice as an enum parameter with three members, All, Above DL and
 * Below DL, each registered with a display name resource and a command token.
 */
namespace BriroDor.Measurements
{
    using System.ComponentModel;
    using BriroDor.Types;
    using BriroDor.Application;

    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;

    using BriroDor.Application.ResourceCatalog;

    /// <summary>
    /// This enum is used to describe the read out portion of the peak table.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PeakReadoutEnumParam : Keysight.SA.Data.EnumParamPreDefMemberBase<PkTblReadoutType, PeakReadoutEnumParam>
    {
        public PeakReadoutEnumParam() : base(false, null)
        {
            Members.Add(new EnumMemberInfo(PkTblReadoutType.All, "All",
                EnumDisplayNames.Methods.CommonAll, "ALL", 0, true, true));

            Members.Add(new EnumMemberInfo(PkTblReadoutType.AboveDL, "Above DL",
                EnumDisplayNames.Methods.PkTblReadoutAboveDL, "GTDLine", 1, true, true));

            Members.Add(new EnumMemberInfo(PkTblReadoutType.BelowDL, "Below DL",
                EnumDisplayNames.Methods.PkTblReadoutBelowDL, "LTDLine", 2, true, true));

            // Copying DefaultValue into Value makes a new instance start at All.
            DefaultValue = PkTblReadoutType.All;
            Value = DefaultValue;
        }
    }
}
