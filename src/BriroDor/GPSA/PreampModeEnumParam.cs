/*
 * Defines the preamp mode enum parameter with Off, Low Band and Full Range members at indexes 0 to
 * 2, each paired with a display-name method from EnumDisplayNames.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class PreampModeEnumParam : EnumParamPreDefMemberBase<PreampMode, PreampModeEnumParam>
    {
        public PreampModeEnumParam()
            : base()
        {
            // All three members pass the same fourth string argument, so that string does not tell
            // them apart.
            this.Members.Add(new EnumMemberInfo(PreampMode.PreampOff, "Off",
                EnumDisplayNames.Methods.CommonOff, "no scpi", 0, true, true));
            this.Members.Add(new EnumMemberInfo(PreampMode.LowBand, "Low Band",
                EnumDisplayNames.Methods.PreampLowBand, "no scpi", 1, true, true));
            this.Members.Add(new EnumMemberInfo(PreampMode.FullRange, "Full Range",
                EnumDisplayNames.Methods.PreampFullRange, "no scpi", 2, true, true));
            // Starts and defaults to PreampOff.
            this.DefaultValue = PreampMode.PreampOff;
            this.Value = this.DefaultValue;
        }
    }
}
