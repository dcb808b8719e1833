/*
 * Defines the Y-axis units parameter with thirteen members, all created with the true flag. They
 * cover power, voltage, squared and per-hertz units, plus three per-metre units listed under the
 * EMI heading. No DefaultValue or Value is set here.
 */
using Keysight.SA.Data;
using BriroDor.Utils;
using static BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other;

using BriroDor.Types;
namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class YAxisUnitsEnumParam :
                        EnumParamPreDefMemberBase<YAxisUnits, YAxisUnitsEnumParam>
    {
        // Needs to be a null ctor because some tests set the member's value by name instead
        // instead of casting to the necessary int value.
        public YAxisUnitsEnumParam()
            : base(false)
        {
            // Members are appended in the order written; the numbers in the trailing comments are
            // not passed to CreateEnumMemberInfo, so they need not match the list position.
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.dBm, true)); //0
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.dBmV, true)); //1
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Volts, true)); // 5
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Watts, true)); // 3
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.dBuV, true)); //2
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.dBVolts, true)); // 4
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Volts2, true)); // 6
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Watts2, true)); // 7
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Watts2_Volts2, true)); //9
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Watts_PerHertz, true)); // 8
            //EMI units
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Volts_PerMeter, true)); //12
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.dBuV_PerMeter, true)); // 11
            Members.Add(EnumUtils.CreateEnumMemberInfo(YAxisUnits.Amps_PerMeter, true)); //10

        }
    }
}
