/*
 * Keeps the two-element "ACP Measurement Noise BW" frequency array in line with the LTE bandwidth
 * parameter "DemodLTEBW", and declares a dependency on "CevmModeBWDepInfo" with the same suffix as
 * its own name. Adjust overwrites both elements with a fixed pair for the chosen bandwidth, except
 * during load-setting or clipping resolution. FirstChange only lowers elements that exceed the
 * channel spacing from MsrUtils.
 */
using BriroDor.Measurements;
using BriroDor.Msr;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// LTE Dep Info for adjusting AcpNoiseBwEfficent
    /// </summary>
    public class AcpMeasurementNoiseBwLteFddDepInfo : ParameterArrayDepInfo
    {
        public AcpMeasurementNoiseBwLteFddDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict, "ACP Measurement Noise BW", new string[] { "CevmModeBWDepInfo"   + suffixStr }, "AcpMeasurementNoiseBwLteFddDepInfo" + suffixStr)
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
            // An unlisted bandwidth keeps the 5 MHz pair, 4.515e6 and 4.5e6.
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

            // Element 1 gets a slightly narrower figure than element 0: for 10 MHz, element 0
            // becomes 9.015e6 and element 1 becomes 9e6.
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

            // This path does not check the cast, so the external object must be a frequency array
            // with at least two elements.
            IFrequencyParameterArray data = _externalObj as IFrequencyParameterArray;
            data[0].Value = preFilterBwUser;
            data[1].Value = preFilterBwInternalWrite;
        }

        private void doClipping()
        {
            IEnumParameter bandwidth = _data.SafeGet<IEnumParameter>("DemodLTEBW");

            // Each element is clamped separately and only downward; values at or below the spacing
            // stay as they are, and a missing array is skipped.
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
