/*
 * Keeps ConstlnNormalizeType in step with EvmNormalizationReference, which is passed to the base
 * as its only superior. Adjust writes 1 to the constellation normalization type when the EVM
 * reference is ReferenceRms, and 0 for any other reference, so the enum's members at 1 and 0 are
 * the only values it produces.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class ConstlnNormalizeTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static string[] _sups = new string[] { "EvmNormalizationReference" };
        private IEnumParameter _evmNormalizationRef;
        private IEnumParameter _constlnNormalizationType;
        public ConstlnNormalizeTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("ConstlnNormalizeType"), _sups, "ConstlnNormalizeType")
        {
            _evmNormalizationRef = dict["EvmNormalizationReference"] as IEnumParameter;
            _constlnNormalizationType = dict["ConstlnNormalizeType"] as IEnumParameter;
        }
        public override void Adjust()
        {
            _constlnNormalizationType.Value = 
                (ConstlnNormalizeType)(((NormalizationReference)_evmNormalizationRef.Value == NormalizationReference.ReferenceRms) ? 1 : 0);
        }
    }
}
