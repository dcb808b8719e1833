/*
 * Gives the FDD variant of the carrier EVM measurement. It reports itself as not TDD and plugs FDD
 * dictionaries into the parameter-set serializer. Around a preset, it takes the bandwidth entry
 * out of each of the five per-carrier parameter sets before the base preset runs. After the preset
 * completes, it puts back element i of the mode-level bandwidth array and applies the LTE license
 * check to each set. OnPresetting and OnPresetted must run as a pair, because the second re-adds
 * what the first removed.
 */
using System;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.LteAdvCevm
{
    public class LteAdvCevmMeasurementFdd : LteAdvCevmMeasurement
    {
        public override bool IsTdd
        {
            get
            {
                return false;
            }
        }

        #region Constructor
        /// <summary>
        /// Construct a Lte Measurement Object
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        public LteAdvCevmMeasurementFdd(IApplication parent, MeasConfig measConfig)
            : base(parent, measConfig)
        {
        }
        #endregion Constructor

        #region Initialziation helpers
        protected override void InitializeSerializers()
        {
            // Passes IsTdd (false here) and fills only the FDD dictionary slot, so the serializer
            // works from FDD SCPI mappings.
            this.FormatParameterSetSerializer = new LteAdvParameterSetSerializer(this, IsTdd)
            {
                LteAdvFddDictionaries = ParameterSetScpi.LteDictionaries,
                LteUserMappings = ParameterSetScpi.LteUserMappings
            };
        }
        #endregion Initialziation helpers

        #region Presetting/Presetted
        /// <summary>
        /// Preset the measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            // Calls the base preset before removing entries, so the base logic still sees the full
            // per-carrier sets.
            base.OnPresetting(sender, e);

            // Five per-carrier parameter sets are assumed, matching the five-entry mode arrays
            // read in OnPresetted.
            for (var i = 0; i < 5; i++)
            {
                var parmSet = this.DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[i]);
                parmSet.Remove("DemodLTEBW");
            }
        }

        /// <summary>
        /// Preset the measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Fetches the mode-level array once. Carrier i's set then gets element i under the
            // per-carrier key.
            var carrierBWArray = this.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            for (var i = 0; i < 5; i++)
            {
                var parmSet = this.DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[i]);
                // The entry removed in OnPresetting is added back here, so the Add does not meet
                // an existing key.
                parmSet.Add("DemodLTEBW", carrierBWArray[i]);
                // Runs after the bandwidth entry is back, so the license check sees a complete
                // set.
                LteAdvEvmParamsChecker.DisableEvmParamsWithLteLicense(parmSet, IsTdd);
            }
        }
        #endregion Presetting/Presetted
    }
}
