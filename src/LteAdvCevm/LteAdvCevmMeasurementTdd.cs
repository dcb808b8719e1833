/*
 * Gives the TDD variant of the carrier EVM measurement. It reports itself as TDD and uses TDD
 * dictionaries for SCPI serialization. During a preset, it removes three per-carrier entries from
 * each of the five parameter sets: bandwidth, UL/DL allocation, and DwGPUp length configuration.
 * After the preset, it re-attaches element i of three mode-level arrays to carrier i's set and
 * applies the LTE license check. The per-carrier sets are looked up through LteAdvEvmNameStrings,
 * and the same key list serves both removal and re-adding.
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
    public class LteAdvCevmMeasurementTdd : LteAdvCevmMeasurement
    {
        public override bool IsTdd
        {
            get
            {
                return true;
            }
        }

        #region Constructor
        /// <summary>
        /// Construct a Lte Measurement Object
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        public LteAdvCevmMeasurementTdd(IApplication parent, MeasConfig measConfig)
            : base(parent, measConfig)
        {
        }
        #endregion Constructor

        #region Initialziation helpers
        protected override void InitializeSerializers()
        {
            // Passes isTdd as a literal true, which agrees with IsTdd. It fills only the TDD
            // dictionary slot, so SCPI mapping uses TDD tables.
            this.FormatParameterSetSerializer = new LteAdvParameterSetSerializer(this, isTdd: true)
            {
                LteAdvTddDictionaries = ParameterSetScpi.LteDictionaries,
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
            // Calls the base preset first, while the three per-carrier entries are still present.
            base.OnPresetting(sender, e);

            for (var i = 0; i < 5; i++)
            {
                var parmSet = this.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                parmSet.Remove("DemodLTEBW");
                // Besides bandwidth, TDD carriers carry UL/DL allocation and the special-subframe
                // length configuration. All three are taken out here and re-added after the
                // preset.
                parmSet.Remove("DemodLTEUlDlAllocation");
                parmSet.Remove("DemodLTEDwGPUpLengthConfig");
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
            // Each of these three mode-level arrays supplies one element per carrier. Index i of
            // every array belongs to carrier i.
            var carrierBWArray = this.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            var carrierULDLArray = this.DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            var carrierDwGPUpLenConfigArray = this.DataDictionary.SafeGet<IEnumParameterArray>("ModeDwGPUpLenConfig");
            for (var i = 0; i < 5; i++)
            {
                // The same lookup key as in OnPresetting, so the Adds land in the sets that were
                // just emptied of these keys.
                var parmSet = this.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                parmSet.Add("DemodLTEBW", carrierBWArray[i]);
                parmSet.Add("DemodLTEUlDlAllocation", carrierULDLArray[i]);
                parmSet.Add("DemodLTEDwGPUpLengthConfig", carrierDwGPUpLenConfigArray[i]);
                // Called with IsTdd (true) only after all three entries are back in the set.
                LteAdvEvmParamsChecker.DisableEvmParamsWithLteLicense(parmSet, IsTdd);
            }
        }
        #endregion Presetting/Presetted
    }
}
