/*
 * Defines the ADC dither enum parameter with four members, Medium, Off, High and Auto, which
 * starts and defaults to Off. It also exposes a switch that reads or sets the Enabled flag of the
 * High member.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.GPSA
{
    [System.ComponentModel.DesignerCategoryAttribute("")]  // avoid Codecleanup RP0003 issue for enum params that are class declarations
    public class AdcDitherEnumParam : EnumParamPreDefMemberBase<BriroDor.Types.OnOffHighAuto, AdcDitherEnumParam>
    {
        /// <summary>
        /// Names the member that HighEnabled looks up, so its getter and setter always act on the
        /// same entry.
        /// </summary>
        private const BriroDor.Types.OnOffHighAuto HIGH_ADC_MODE = BriroDor.Types.OnOffHighAuto.High;
        /// <summary>
        /// Adds the members in list order and then copies Value into DefaultValue, so DefaultValue
        /// also ends as Off.
        /// </summary>
        public AdcDitherEnumParam()
            : base()
        {
            this.Members.Add(new EnumMemberInfo(BriroDor.Types.OnOffHighAuto.Medium, "Medium",
                EnumDisplayNames.Methods.CommonMedium, "ON", 1, true, true));
            this.Members.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(BriroDor.Types.OnOffHighAuto.Off, true));
            this.Members.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(BriroDor.Types.OnOffHighAuto.High, true));
            this.Members.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(BriroDor.Types.OnOffHighAuto.Auto, true));
            this.Value = BriroDor.Types.OnOffHighAuto.Off;
            this.DefaultValue = this.Value;
        }

        public Boolean HighEnabled
        {
            get
            {
                EnumMemberInfo member  =this.GetEnumMemberInfo(HIGH_ADC_MODE);
                return member.Enabled;
            }
            set
            {
                EnumMemberInfo member = this.GetEnumMemberInfo(HIGH_ADC_MODE);
                member.Enabled = value;
            }
        }
    }
}
