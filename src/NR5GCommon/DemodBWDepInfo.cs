/*
 * Copies the preset-to-standard selection into the per-carrier demodulation bandwidth array, but
 * only for a change whose instigator is named ModePresetToStandardState. Each of the first
 * NumComponentCarriers entries receives the enum value cast to NR5GBWType, and entries past that
 * count keep their values.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class DemodBWDepInfo : ParameterArrayDepInfo
    {
        private static string[] _superiors = new string[1]{ "ModePresetToStandardState"};
        public DemodBWDepInfo(IDataDictionary dict) : base(dict, "MccMeasCcBWArray", _superiors) { }
        public override void Adjust()
        {
            // A null instigator is checked first because its Name is read next.
            if (_dependencyResolver.Instigator == null)
                return;
            if (_dependencyResolver.Instigator.Name != "ModePresetToStandardState")
                return;
            var linkType = _data.SafeGet<IEnumParameter>("ModePresetToStandardState");
            var numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            for (var i = 0; i < numComponentCarriers.Value; i++)
            {
                _externalObj[i].Value = (NR5GBWType)linkType.Value;
            }
        }

    }
}
