/*
 * Exposes ModeLTEPresetToStandardState as a dependency node under that name, with no superiors,
 * and connects the base's data-touched event at construction.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class PresetToStandardDepInfo: DataObjDepInfo
    {
        public PresetToStandardDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("ModeLTEPresetToStandardState"), dict, null, "ModeLTEPresetToStandardState")
        {
            ConnectDataTouchedEvent();
        }
    }
}
