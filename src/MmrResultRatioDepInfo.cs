#region Using Directives

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the Log Ratio result,Linear result.
    /// </summary>
    /// <remarks>
    /// Whenever the Log Result or the Ratio Reference changes, this class will update the log ratio and Linear result. 
    /// </remarks>
    public class MmrResultRatioDepInfo : SADepInfo
    {
        /// <summary>
        /// The Result. (SEM, MTPR, ACPR, etc.).
        /// </summary>
        private IAmplitudeParameter _result;

        /// <summary>
        /// The resulting log ratio.
        /// </summary>
        private IRelativeAmplitudeParameter _resultLogRatio;

        /// <summary>
        /// The resulting linear ratio.
        /// </summary>
        private IDoubleParameter _resultLinRatio;

        /// <summary>
        /// The ratio mode (log or linear).
        /// </summary>
        private IEnumParameter<EnumLogLin> _ratioMode;

        /// <summary>
        /// The ratio reference parameter.
        /// </summary>
        private IAmplitudeParameter _ratioReference;

        /// <summary>
        /// The impedance parameter.
        /// </summary>
        private IImpedanceParameter _impedence;

        /// <summary>
        /// The Y axis amplitude unit.
        /// </summary>
        private IAmplitudeUnitParameter _amplitudeUnit;

        /// <summary>
        /// The display mode.
        /// </summary>
        private IEnumParameter<DisplayMode> _displayMode;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic">The information dictionary (for LogRatio and Log Result parameters).</param>
        /// <param name="resultLogKey">The key to the Log RatioLog Ratio result</param>
        /// <param name="resultLinKey">The key to the Linear Ratio result</param>
        /// <param name="resultKey">The key to the Result (SEM/ACP/MCACP/OBW)</param>
        /// <remarks>
        /// This class must be created in all measurements that have ratio references (such as SEM, ACPR, MTPR and OBW).
        /// It computes and configures the ratio result, fro the result of the power.
        /// </remarks>
        public MmrResultRatioDepInfo(IDataDictionary dic, string resultKey, string resultLogKey, string resultLinKey)
            : base(new string[]{
            resultKey,
            "DisplayMode",
            "RatioMode",
            "Impedance",
            typeof(MmrRatioReferenceDepInfo).Name,
            typeof(MmrAmplitudeUnitDepInfo).Name
            })
        {
            // The superiors passed to the base are the result key, the display mode, the ratio
            // mode, the impedance, the ratio reference rule and the amplitude unit rule.
            _result = dic.SafeGet<IAmplitudeParameter>(resultKey);
            _displayMode = dic.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
            _ratioMode = dic.SafeGet<IEnumParameter<EnumLogLin>>("RatioMode");
            _resultLogRatio = dic.SafeGet<IRelativeAmplitudeParameter>(resultLogKey);
            _resultLinRatio = dic.SafeGet<IDoubleParameter>(resultLinKey);
            _ratioReference = dic.SafeGet<IAmplitudeParameter>("RatioReference");
            _impedence = dic.SafeGet<IImpedanceParameter>("Impedance");
            _amplitudeUnit = dic.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
        }

        /// <summary>
        /// Computes the Log Ratio and Linear ratio based on the log results and the ratio references.
        /// </summary>
        public override void Adjust()
        {
            // Standard display needs no ratio, so neither ratio output is updated.
            if (_displayMode.Value == DisplayMode.Standard)
                return;

            // Both values are in dB, so the log ratio is a difference: -10 dBm against -20 dBm
            // gives 10 dB.
            if (_ratioMode.Value == EnumLogLin.Logarithmic)
            {
                _resultLogRatio.Value = _result.Value - _ratioReference.Value; //No units conversion required here.
                return;
            }
            // Any unit other than Volts is treated as Watts, so the linear ratio is either a
            // voltage ratio or a power ratio.
            AntennaAmplitudeUnit units = _amplitudeUnit.Value == AntennaAmplitudeUnit.Volts ? AntennaAmplitudeUnit.Volts : AntennaAmplitudeUnit.Watts; // these are also ratios as dBc and dBm.
            // Both values are converted to linear units before dividing, since a ratio of dB
            // values would not be a linear ratio.
            double measurementResult = YAxisConversion.ConvertFromDbm(_result.Value, units, _impedence); // dBm to V or W
            double ratioReference = YAxisConversion.ConvertFromDbm(_ratioReference.Value, units, _impedence);
            // The linear ratio is given in percent: in Watts, -20 dBm against -10 dBm gives 0.01
            // mW / 0.1 mW * 100 = 10.
            _resultLinRatio.Value = (measurementResult / ratioReference) * 100;
        }
    }
}
