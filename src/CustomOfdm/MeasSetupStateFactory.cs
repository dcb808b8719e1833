/*
 * Builds the measurement-setup parameters once, when the constructor runs. It creates two boolean
 * flags keyed "IFGain" and "IFGainAuto", plus a radio-standard enum of CustomOfdmStandard. Every
 * parameter starts at false or Undefined and is marked for state save and recall. Only the radio
 * standard is bound to a SCPI command.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Implementation of <see cref="StateFactoryBase"/> for the measurement setup
    /// </summary>
    public class MeasSetupStateFactory : Application.StateFactoryBase
    {
        #region Parameters
        private Keysight.SA.Data.IBooleanParameter _ifGain;
        private Keysight.SA.Data.IBooleanParameter _ifGainAutoMan;
        private Keysight.SA.Data.IEnumParameter _radioStd;
        #endregion Parameters

        #region Functions

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeasSetupStateFactory()
            : base("MeasSetupStateFactory")
        {
            // The parameter fields are assigned only here, so they are non-null for the whole life
            // of the instance.
            CreateParameters();
        }

        private void CreateParameters()
        {
            // IF Gain
            _ifGain = new Keysight.SA.Data.BooleanParameter();
            _ifGain.Key = "IFGain";
            _ifGain.DefaultValue = false;
            _ifGain.Value = false;
            _ifGain.SaveRecallType = SaveRecallType.State;

            _ifGainAutoMan = new Keysight.SA.Data.BooleanParameter();
            // WrapAround is set only on the auto/manual flag and not on the IF gain flag, so the
            // two booleans differ in that setting.
            _ifGainAutoMan.WrapAround = true;
            _ifGainAutoMan.Key = "IFGainAuto";
            _ifGainAutoMan.DefaultValue = false;
            _ifGainAutoMan.Value = false;
            _ifGainAutoMan.SaveRecallType = SaveRecallType.State;

            // Undefined is both the default and the starting value, so a preset reports that no
            // standard has been chosen yet.
            _radioStd = new EnumParameter<CustomOfdmStandard>(true, null);
            _radioStd.Key = Names.RadioStandard;
            _radioStd.DefaultValue = CustomOfdmStandard.Undefined;
            _radioStd.Value = CustomOfdmStandard.Undefined;
            _radioStd.SaveRecallType = SaveRecallType.State;
            // The command string is passed in its optional-bracket form, with [:SENSe] written as
            // optional.
            SetScpiCommand(_radioStd, "[:SENSe]:OFDM:RADio:STANdard:PRESet");
        }
    }

    #endregion Functions
}
