/*
 * Keeps the single "CHP Integration BW" frequency in line with "DemodLTEBW", depending on
 * "CevmModeBWDepInfo" with the caller's suffix and named through MsrUtils. Adjust sets it to the
 * nominal channel bandwidth in hertz unless resolution is for a loaded setting or clipping.
 * FirstChange only lowers a value above the channel spacing from MsrUtils.
 */
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// LTE Dep Info for adjusting ChpIntegBW
    /// </summary>
    public class ChpIntegBwLteFddDepInfo : DataObjDepInfo
    {
        public ChpIntegBwLteFddDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict.SafeGet<IFrequencyParameter>("CHP Integration BW"), dict,
                new string[] { "CevmModeBWDepInfo" + suffixStr }, MsrUtils.CreateChpIntegBwLteFddDepInfoName(suffixStr))
        {
        }
        public override void FirstChange()
        {
            doClipping();
        }

        public override void Adjust()
        {
            // Returning early leaves a loaded or clipped width unchanged.
            if (ResolveType == DependencyResolveType.LoadSetting || ResolveType == DependencyResolveType.Clipping) return;
            doAdjust();
        }

        private void doAdjust()
        {
            IEnumParameter bandwidth = _data.SafeGet<IEnumParameter>("DemodLTEBW");
            // Each listed bandwidth maps to its nominal width, for example 10 MHz to 10e6; an
            // unlisted value keeps 4.515e6, not the 5e6 used for 5 MHz.
            double spacing = 4.515e6;       // 5MHz
            switch ((LteBWType)bandwidth.Value)
            {
                case LteBWType.pop_cevm_lte_Bw_1_4_MHz:
                    spacing = 1.4e6;    // 1.4 MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_3_MHz:
                    spacing = 3e6;    // 3MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_5_MHz:
                    spacing = 5e6;       // 5MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_10_MHz:
                    spacing = 10e6;    // 10MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_15_MHz:
                    spacing = 15e6;      // 15MHz
                    break;
                case LteBWType.pop_cevm_lte_Bw_20_MHz:
                    spacing = 20e6;   // 20MHz
                    break;
            }

            // The value is written without a null check, so the external object must be a
            // frequency parameter.
            IFrequencyParameter data = _externalObj as IFrequencyParameter;
            data.Value = spacing;
        }

        private void doClipping()
        {
            IEnumParameter bandwidth = _data.SafeGet<IEnumParameter>("DemodLTEBW");

            double spacing = MsrUtils.GetChanSpacingLte((LteBWType)bandwidth.Value);

            IFrequencyParameter data = _externalObj as IFrequencyParameter;

            // Only lowers the value; a width already within the spacing, or a missing parameter,
            // is left alone.
            if (data != null && data.Value > spacing)
            {
                data.Value = spacing;
            }
        }
    }
}
