/*
 * When PointsPerSymbol changes under the OffsetQpsk or ShapedOffsetQpsk format, reruns the
 * offset-QPSK coupling in DDemodMeasUtils. Any other format leaves nothing to do.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;
    
    public class PointsPerSymbolDepInfo : DataDepInfo
    {
        private IDataDictionary _dict;
        static private string[] _sups = new string[] { };
        private IEnumParameter _modFormat;

        public PointsPerSymbolDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("PointsPerSymbol"), _sups, "PointsPerSymbol")
        {
            _dict = dict;
            _modFormat = dict["ModulationFormat"] as IEnumParameter;
        }

        public override void FirstChange()
        {
            // The format is compared with the two enum members directly, while
            // ModulationFormatDepInfo asks DDemodMeasUtils. Both paths end in the same coupling
            // call.
            if ((ModulationFormat)_modFormat.Value == ModulationFormat.OffsetQpsk
                || (ModulationFormat)_modFormat.Value == ModulationFormat.ShapedOffsetQpsk)
            {
                // Ensure that MeasureFilter, ReferenceFilter and MeasurementLength are coupled.
                DDemodMeasUtils.DoCouplingForOffsetQpsk(_dict);
            }
        }
    }
}
