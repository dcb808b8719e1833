/*
 * Holds three preset-driven nodes for TDD settings. PresetToStandardDepInfo wraps
 * ModePresetToStandardState under that same name, which is the name DemodBWDepInfo matches against
 * its instigator. The two array nodes copy a preset enum into each active carrier's entry, but
 * only when a change has an instigator, and only after running the base Adjust.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NR5GCommon
{
    public class PresetToStandardDepInfo : DataObjDepInfo
    {
        public PresetToStandardDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("ModePresetToStandardState"), dict, null, "ModePresetToStandardState")
        {
            ConnectDataTouchedEvent();
        }
    }

    public class TddLteAdvDwGPUpConfigDepInfo : ParameterArrayDepInfo
    {
        private static string[] _superiors = new string[] { "PresetToDwGPUpLenConfig" };

        private IEnumParameter _predefCPLength;
        private IEnumParameterArray _predefDGULengthArray;

        public TddLteAdvDwGPUpConfigDepInfo(IDataDictionary data)
            : base(data, "ModeDwGPUpLenConfig", _superiors)
        {
            _predefDGULengthArray = data["ModeDwGPUpLenConfig"] as IEnumParameterArray;
            _predefCPLength = data["PredefCpLengthMode"] as IEnumParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // The Extended member stays enabled only while the first carrier's entry has an
            // underlying value of 6 or less: 6 enables it, 7 disables it. The (int)(object)
            // unboxing requires an int-backed enum.
            _predefCPLength.Members[PreCpLengthMode.Extended].Enabled =
                (int)(object)_predefDGULengthArray[0].Value <= 6;
        }

        public override void Adjust()
        {
            // Without an instigator, nothing is copied and the base Adjust is skipped too.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            base.Adjust();
            // The preset is read by the key at SuperiorList[0]. Only the first
            // NumComponentCarriers entries are overwritten: with 2 carriers, entries 0 and 1
            // change and the rest keep their values.
            var enumParameter = _data.SafeGet<IEnumParameter>(SuperiorList[0]);
            var numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            for (var i = 0; i < numComponentCarriers.Value; i++)
            {
                _externalObj[i].Value = (LteDwGPUpConfigType)enumParameter.Value;
            }
        }
    }

    public class TddLteAdvUlDlAllocationDepInfo : ParameterArrayDepInfo
    {
        private static string[] _superiors = new string[] { "PresetToUlDlConfig" };

        public TddLteAdvUlDlAllocationDepInfo(IDataDictionary data)
            : base(data, "ModeUlDlAlloc", _superiors)
        {
        }

        public override void Adjust()
        {
            // As in the DwGPUp node, a null instigator skips both the base Adjust and the copy.
            // Otherwise each active carrier's entry receives the preset cast to
            // LteUlDlAllocationType.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            base.Adjust();
            var enumParameter = _data.SafeGet<IEnumParameter>(SuperiorList[0]);
            var numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            for (var i = 0; i < numComponentCarriers.Value; i++)
            {
                _externalObj[i].Value = (LteUlDlAllocationType)enumParameter.Value;
            }
        }
    }
}
