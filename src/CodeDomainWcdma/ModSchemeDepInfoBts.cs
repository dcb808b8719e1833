/*
 * Keeps the BTS modulation scheme in line with the symbol rate and the HSDPA and HSPA+ switches,
 * which are listed as its suppliers. Any symbol rate other than 240000 forces the scheme to Auto.
 * At 240000, Adjust still returns QAM16 to Auto when HSDPA is off and QAM64 to Auto when HSPA+ is
 * off. It then enables the QAM16 choice only with HSDPA on, and the QAM64 choice only with both
 * switches on.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.WcdmaDeps;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class ModSchemeDepInfoBts : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter _modSchemeBts;
        IIntParameter _symbolRate;
        IBooleanParameter _hsdpaEnable;
        IBooleanParameter _hspaPlusEnable;

        private static string[] _sups = new string[] { typeof(SymbolRateDepInfo).Name, typeof(HsdpaEnableDepInfo).Name, typeof(HspaPlusEnableDepInfo).Name };

        /// <summary>
        /// Dependency objects relative to modulation scheme for BTS
        /// </summary>
        public ModSchemeDepInfoBts(IDataDictionary info, string name)
            : base((IEnumParameter)(IParameterLwr)info[name], info, _sups, typeof(ModSchemeDepInfoBts).Name)
        {
            // _externalObj is the parameter the base received as info[name], cast back to get the
            // typed enum parameter.
            _modSchemeBts = (IEnumParameter)(IParameterLwr)_externalObj;
            _symbolRate = (IIntParameter)(IParameterLwr)info[NameStrings.SymbolRate];
            _hsdpaEnable = (IBooleanParameter)(IParameterLwr)info["Hsdpa Enable"];
            _hspaPlusEnable = (IBooleanParameter)(IParameterLwr)info["Hspa Plus Enable"];
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // FirstChange applies only the symbol rate rule, and the HSDPA and HSPA+ checks run in
            // Adjust.
            if (_symbolRate.Value != 240000)
            {
                _modSchemeBts.Value = DemodModSchemeType.Auto;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_symbolRate.Value != 240000)
            {
                _modSchemeBts.Value = DemodModSchemeType.Auto;
            }

            bool hsdpcEnable = _hsdpaEnable.Value;
            bool hspaPlusEnable = _hspaPlusEnable.Value;

            if (!hsdpcEnable && _modSchemeBts.Value == DemodModSchemeType.QAM16)
            {
                _modSchemeBts.Value = DemodModSchemeType.Auto;
            }

            if (!hspaPlusEnable && _modSchemeBts.Value == DemodModSchemeType.QAM64)
            {
                _modSchemeBts.Value = DemodModSchemeType.Auto;
            }

            _modSchemeBts.GetEnumMemberInfo(DemodModSchemeType.QAM16).Enabled = hsdpcEnable;
            // Example: at 240000 with HSPA+ on and HSDPA off, a QAM64 value stays selected while
            // the QAM64 choice is disabled.
            _modSchemeBts.GetEnumMemberInfo(DemodModSchemeType.QAM64).Enabled = hsdpcEnable && hspaPlusEnable;
        }
    }
}
