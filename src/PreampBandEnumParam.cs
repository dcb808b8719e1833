using System;
using System.Collections;
using System.ComponentModel;

using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum Parameter class defining the High band preamp options.
    /// </summary>
    [DesignerCategory("")]
    public class PreampBandEnumParam : EnumParamPreDefMemberBase<PreampBand, PreampBandEnumParam>
	{
		public PreampBandEnumParam()
            : base(false, null)
		{
            // Both members have the display text "n/a" and no display-name method. Only their SCPI
            // strings LOW and FULL tell them apart.
            this.Members.Add(new EnumMemberInfo(PreampBand.Low, "n/a", null, "LOW", 0, true, true));
            this.Members.Add(new EnumMemberInfo(PreampBand.Full, "n/a", null, "FULL", 1, true, true));

            this.DefaultValue = PreampBand.Low;
            this.Value = this.DefaultValue;
        }
    }

    /// <summary>
    /// Convenience class for defining some functions to deal with the 
    /// PreampBandEnumParam class.
    /// </summary>
    [DesignerCategory("")]
    public class PreampBandUtilities
    {
        /// <summary>
        /// Returns true only when the preamp max frequency is strictly above the low-band max
        /// frequency. Example: 26.5e9 against 3.6e9 gives true, and equal values give false.
        /// </summary>
        public static bool HighbandPreampExists(IDataDictionary dic)
        {
            bool highbandExists;

            // dic should not be null at this point.
            Hashtable pfDatabase = dic.SafeGet<Hashtable>("PlatformDatabase");
            // Only a debug assert guards this. A missing database still fails on the lookup that
            // follows.
            AssertUtil.DebugAssert("HighbandPreampExists", pfDatabase != null);

            // First, check if the relevant platform DB parameters exist
            double pfPreampMaxFreq = (double)pfDatabase["PreampMaxFreq"];
            // Both keys must be present and stored as boxed doubles, or the unboxing cast throws.
            double pfLowBandMaxFreq = (double)pfDatabase["PreampLowBandMaxFreq"];

            if (pfPreampMaxFreq > pfLowBandMaxFreq)
            {
                highbandExists = true;
            }
            else
            {
                highbandExists = false;
            }
            return highbandExists;
        }
    }
}
