using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Factory for the states that deal with the configuration of the meas
    /// </summary>
    public class MeasSetupStateFactory : StateFactoryBase
    {
        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAutoMan;  ///Boolean to store if auto (true) or manual (false) settings are used
        /// <summary>
        ///constructor
        /// </summary>
        public MeasSetupStateFactory()
            : base("MeasSetupStateFactory")
        {
            // Parameters are created when the factory is constructed, so both fields are set
            // before any caller can reach them.
            CreateParameters();
        }

        /// <summary>
        /// Initialize all of the registered parameters
        /// </summary>
        private void CreateParameters()
        {
            //create the boolean for auto gain setting on or off
            _ifGain = new BooleanParameter();
            // The key is the name this setting is found by, so changing it cuts off anything that
            // looks it up by that name.
            _ifGain.Key = "IFGain";
            _ifGain.DefaultValue = false;
            _ifGain.Value = false;
            _ifGain.SaveRecallType = Keysight.SA.Data.SaveRecallType.CClParam;

            // Auto/manual switch for the IF gain; false (manual) is both the default and the
            // starting value.
            _ifGainAutoMan = new BooleanParameter();
            // With wrap-around set, stepping past either end of this on/off value cycles back to
            // the other end.
            _ifGainAutoMan.WrapAround = true;
            _ifGainAutoMan.Key = "IFGainAuto";
            _ifGainAutoMan.DefaultValue = false;
            _ifGainAutoMan.Value = false;
            _ifGainAutoMan.SaveRecallType = Keysight.SA.Data.SaveRecallType.CClParam;
        }
    }
}
