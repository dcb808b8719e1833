/*
 * Defines the scale choice as an enum parameter with two explicitly added members, linear and
 * logarithmic, each with a label, a display-name delegate and a SCPI keyword, starting at linear.
 */
using System;
using System.ComponentModel;

using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;

using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum Parameter class defining the scale formats for the 
    /// VSA software.
    /// </summary>
    [DesignerCategory("")]
    public class ScaleTypeEnumParam : EnumParamPreDefMemberBase<ScaleType, ScaleTypeEnumParam>
    {
	    public ScaleTypeEnumParam() : base(false, null)
	    {
            this.Members.Add(new EnumMemberInfo(ScaleType.Lin, "linear", EnumDisplayNames.Methods.CommonLinearLC, "LINear", 1, true, true));
            this.Members.Add(new EnumMemberInfo(ScaleType.Log, "logarithmic", EnumDisplayNames.Methods.CommonLogarithmicLC, "LOGarithmic", 0, true, true));

            // Value is set only after both members exist.
            this.DefaultValue = ScaleType.Lin;
            this.Value = this.DefaultValue;
	    }
    }
}
