/*
 * Dependency rules for WiMAX demodulation parameters, each a VsaDepInfoBase subclass built from a
 * data dictionary, a target key and the key or keys it depends on. The Adjust overrides read the
 * superior parameters through SuperiorList, in the order given to the constructor, and update the
 * target (_externalObj). They do this by enabling or disabling it from an auto/manual enum, by
 * setting its minimum, or by setting its bandwidth value. FsBWDepInfo acts in FirstChange instead,
 * turning off the automatic bandwidth ratio when the target changes.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Vsa.Measurement;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Wimax
{
    internal class FsBWDepInfo : VsaDepInfoBase
    {
        /// <summary>
        /// Wraps the single dependsOn key in an array, so SuperiorList[0] is that key.
        /// </summary>
        public FsBWDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new string[] { dependsOn }) { }

        public override void FirstChange()
        {
            // While booting or while the measurement is updating, a change leaves BWRatioAuto as
            // it is.
            if (IsBooting)
                return;
            if (Measurement.Measurement.IsUpdating)
                return;

            var BWRatio = _data[NameStringDemodWMAN.BWRatioAuto] as IBooleanParameter;
            BWRatio.Value = false;
        }
    }

    internal class DataModDepInfo : VsaDepInfoBase
    {
        public DataModDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new string[] { dependsOn }) { }

        public override void Adjust()
        {
            var autoMan = _data[SuperiorList[0].ToString()] as IEnumParameter;

            var val = (WimaxSubCarrierModType)autoMan.Value;

            // The target is enabled only in Manual mode; every other selection disables it.
            _externalObj.Enabled = (val == WimaxSubCarrierModType.Manual);
        }
    }

    internal class ResLenDepInfo : VsaDepInfoBase
    {
        public ResLenDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new string[] { dependsOn }) { }

        public override void Adjust()
        {
            var autoMan = _data[SuperiorList[0].ToString()] as IEnumParameter;

            var val = (WimaxResLenSel)autoMan.Value;

            _externalObj.Enabled = (val == WimaxResLenSel.Manual);
        }
    }

    internal class ResLenMaxDepInfo : VsaDepInfoBase
    {
        public ResLenMaxDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new string[] { dependsOn }) { }

        public override void Adjust()
        {
            var autoMan = _data[SuperiorList[0].ToString()] as IEnumParameter;

            var val = (WimaxResLenSel)autoMan.Value;

            // Inverse of ResLenDepInfo: this target is enabled in every mode except Manual.
            _externalObj.Enabled = (val != WimaxResLenSel.Manual);
        }
    }

    internal class SearchLenDepInfo : VsaDepInfoBase
    {
        /// <summary>
        /// The order of dependsOn matters: result length, chip rate, then sample window length.
        /// </summary>
        public SearchLenDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn) { }

        public override void Adjust()
        {
            // The minimum is (1 + resLen) / (chipRate * sampleWinLen / 256); for example, resLen
            // 3, chipRate 128 and sampleWinLen 4 give 4 / 2 = 2. A zero chip rate or window length
            // divides by zero and yields infinity.
            double resLen = _data.SafeGet<IDoubleParameter>(SuperiorList[0].ToString()).Value;
            double chipRate = _data.SafeGet<IDoubleParameter>(SuperiorList[1].ToString()).Value;
            double sampleWinLen = _data.SafeGet<IDoubleParameter>(SuperiorList[2].ToString()).Value;

            (_externalObj as IDoubleParameter).MinValue = (1 + resLen) / (chipRate * sampleWinLen / 256);
        }
    }

    internal class StdBwDepInfo : VsaDepInfoBase
    {
        public StdBwDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn) { }

        public override void Adjust()
        {
            var enumBw = _data.SafeGet<IEnumParameter>(SuperiorList[0].ToString());
            // SuperiorList[0] is the bandwidth enum and SuperiorList[1] is the standard enum.
            var enumStd = _data.SafeGet<IEnumParameter>(SuperiorList[1].ToString());

            (_externalObj as IDoubleParameter).Value = EnumBwToDouble((WimaxStdBWs)enumBw.Value);

            // Copies the selected standard into PresetToStandard, so that parameter follows the
            // standard enum.
            var std = _data[NameStringDemodWMAN.PresetToStandard] as IEnumParameter;
            std.Value = enumStd.Value;
        }

        double EnumBwToDouble(WimaxStdBWs eBw)
        {
            // Indexed by the enum's integer value: 0 gives 1.25e6, 3 gives 2.5e6 and 17 gives
            // 28.0e6.
            double[] value = 
            {
                1.25e6,
                1.5e6,
                1.75e6,
                2.5e6,
                3.0e6,
                3.5e6,
                5.0e6,
                5.5e6,
                6.0e6,
                7.0e6,
                10.0e6,
                11.0e6,
                12.0e6,
                14.0e6,
                15.0e6,
                20.0e6,
                24.0e6,
                28.0e6,
            };
            // An enum value outside 0 to 17 throws IndexOutOfRangeException.
            return value[(int)eBw];
        }
    }
}
