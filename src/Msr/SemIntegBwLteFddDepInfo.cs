/*
 * Keeps the two-element "SEM Integration BW" frequency array matched to the LTE bandwidth in
 * "DemodLTEBW", with a dependency on "CevmModeBWDepInfo" plus the caller's suffix. Adjust writes a
 * fixed pair of widths per bandwidth unless resolution is for a loaded setting or clipping.
 * FirstChange only clamps each element down to the channel spacing from MsrUtils.
 */
using BriroDor.Measurements;
using BriroDor.Msr;
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// LTE Dep Info for adjusting SemIntegBW
    /// </summary>
    public class SemIntegBwLteFddDepInfo : ParameterArrayDepInfo
    {
        public SemIntegBwLteFddDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict, "SEM Integration BW", new string[] { "CevmModeBWDepInfo" + suffixStr}, "SemIntegBwLteFddDepInfo" + suffixStr)
        {
        }
        public override void FirstChange()
        {
            doClipping();
        }

        public override void Adjust()
        {
            // Returning early leaves values loaded from a setting, or just clipped, unchanged.
            if (ResolveType == DependencyResolveType.LoadSetting || ResolveType == DependencyResolveType.Clipping) return;
            doAdjust();
        }

        private void doAdjust()
        {
            IEnumParameter bandwidth = _data.SafeGet<IEnumParameter>("DemodLTEBW");
            // An unlisted bandwidth keeps the 5 MHz pair, 4.515e6 for element 0 and 4.5e6 for
            // element 1.
            double preFilterBwUser = 4.515e6;       // 5MHz
            switch ((LteBWType)bandwidth.Value)
            {
                case LteBWType.pop_cevm_lte_Bw_1_4_MHz:
                    preFilterBwUser = 1.095e6;    // 1.4 MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_3_MHz:
                    preFilterBwUser = 2.715e6;    // 3MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_5_MHz:
                    preFilterBwUser = 4.515e6;       // 5MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_10_MHz:
                    preFilterBwUser = 9.015e6;    // 10MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_15_MHz:
                    preFilterBwUser = 13.515e6;      // 15MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_20_MHz:
                    preFilterBwUser = 18.015e6;   // 20MHz
                    break;
            }

            // The second figure is 15 kHz narrower than the first for each bandwidth; for 20 MHz
            // the pair is 18.015e6 and 18e6.
            double preFilterBwInternalWrite = 4.515e6;
            LteBWType bw = (LteBWType)bandwidth.Value;

            switch (bw)
            {
                case LteBWType.pop_cevm_lte_Bw_1_4_MHz:
                    preFilterBwInternalWrite = 1.08e6; break;
                case LteBWType.pop_cevm_lte_Bw_3_MHz:
                    preFilterBwInternalWrite = 2.7e6; break;
                case LteBWType.pop_cevm_lte_Bw_5_MHz:
                    preFilterBwInternalWrite = 4.5e6; break;
                case LteBWType.pop_cevm_lte_Bw_10_MHz:
                    preFilterBwInternalWrite = 9e6; break;
                case LteBWType.pop_cevm_lte_Bw_15_MHz:
                    preFilterBwInternalWrite = 13.5e6; break;
                case LteBWType.pop_cevm_lte_Bw_20_MHz:
                    preFilterBwInternalWrite = 18e6; break;
            }

            // The cast result is indexed directly, so the external object must be a frequency
            // array with at least two elements.
            IFrequencyParameterArray data = _externalObj as IFrequencyParameterArray;
            data[0].Value = preFilterBwUser;
            data[1].Value = preFilterBwInternalWrite;
        }

        private void doClipping()
        {
            IEnumParameter bandwidth = _data.SafeGet<IEnumParameter>("DemodLTEBW");

            // Both elements are compared with the same spacing and lowered only when above it; a
            // null array leaves nothing to clip.
            double spacing = MsrUtils.GetChanSpacingLte((LteBWType)bandwidth.Value);

            IFrequencyParameterArray data = _externalObj as IFrequencyParameterArray;

            if (data != null)
            {
                if (data[0].Value > spacing)
                {
                    data[0].Value = spacing;
                }

                if (data[1].Value > spacing)
                {
                    data[1].Value = spacing;
                }
            }
        }
    }
}
