#region Using Directives

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the Amplitude Unit and the display unit.
    /// </summary>
    /// <remarks>
    /// Whenever the Display Unit is changed this class updates the Amplitude Unit to accommodate that change.
    /// </remarks>
    public class MmrAmplitudeUnitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This class will be dependent on Display Unit.
        /// </summary>
        private static string[] _sups = new string[] { "DisplayUnit" };


        #region Private members

        /// <summary>
        /// Maintains a pointer to enum parameter, which stores the display unit value
        /// </summary>
        private IEnumParameter<MmrPowerDisplayUnit> _displayUnit;

        /// <summary>
        /// Maintains a pointer to amplitude unit parameter, which stores the amplitude unit value
        /// </summary>
        private IAmplitudeUnitParameter _amplitudeUnit;

        #endregion

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic">The data dictionary to use.</param>
        /// <param name="amptdUnitKey">The key to the amplitude unit.</param>
        public MmrAmplitudeUnitDepInfo(IDataDictionary dic,string amptdUnitKey)
            : base((IParameter)dic.SafeGet<IAmplitudeUnitParameter>(amptdUnitKey), dic, _sups)
        {
            // The amplitude unit key comes from the caller, but the display unit key is always
            // DisplayUnit.
            _displayUnit = dic.SafeGet<IEnumParameter<MmrPowerDisplayUnit>>("DisplayUnit");
            _amplitudeUnit = dic.SafeGet<IAmplitudeUnitParameter>(amptdUnitKey);
        }

        /// <summary>
        /// This adjust method will set the amplitude unit to the appropriate line graph unit
        /// </summary>
        public override void Adjust()
        {
            // Every display unit is mapped onto an amplitude unit, so each Adjust overwrites any
            // amplitude unit set by other means.
            switch (_displayUnit.Value)
            {
                // Any display unit without its own case, including values added later, falls back
                // to linear amplitude.
                default:    // Amplitude
                    _amplitudeUnit.Value = AntennaAmplitudeUnit.Lin;
                    break;
                case MmrPowerDisplayUnit.Dbm:
                    _amplitudeUnit.Value = AntennaAmplitudeUnit.Dbm;
                    break;
                case MmrPowerDisplayUnit.Watts:
                    _amplitudeUnit.Value = AntennaAmplitudeUnit.Watts;
                    break;
                case MmrPowerDisplayUnit.Volts:
                    _amplitudeUnit.Value = AntennaAmplitudeUnit.Volts;
                    break;
                case MmrPowerDisplayUnit.Dbuv:
                    _amplitudeUnit.Value = AntennaAmplitudeUnit.Dbuv;
                    break;
            }
        }
    }
}
