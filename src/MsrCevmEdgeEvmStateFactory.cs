/*
 * Creates six state-saved parameters for the CEVM EDGE measurement (polar modulation alignment,
 * burst sync source, droop compensation, frequency error tolerance range, IF gain auto and IF gain
 * state) and binds each to a SCPI command. The constructor does all of this through a single call
 * to CreateDataObjects, which first builds every parameter at its default value and then derives
 * the command strings from one header. The ScpiExtender property hands out the extender field
 * inherited from StateFactoryBase.
 */
using System;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.EvdoEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// All the parameters, dependences, state and such for the CEVM EDGE measurement.
    /// </summary>
    [DesignerCategory("")]
    public class MsrCevmEdgeEvmStateFactory : StateFactoryBase
    {
        private IBooleanParameter _polarModAlign;
        private IEnumParameter _burstSync;
        private IBooleanParameter _droopComp;
        private IEnumParameter _freqErrorTolRange;
        private IBooleanParameter _ifGainAutoMan;
        private IBooleanParameter _ifGainState;

        /// <summary>
        /// CEVM EDGE measurement statefactory
        /// </summary>
        /// <param name="scpiHeader">The scpi header to use for scpi commands</param>
        public MsrCevmEdgeEvmStateFactory(string scpiHeader)
            : base("MsrCevmEdgeEvmStateFactory")
        {
            // All parameter creation and SCPI binding happen here, so the factory is fully
            // populated by the time the constructor returns.
            CreateDataObjects(scpiHeader);
        }


        /// <summary>
        /// Gets the scpi extender
        /// </summary>
        public ScpiExtender ScpiExtender
        {
            // The backing field is not declared in this class, so it comes from StateFactoryBase.
            get { return this._scpiExtender; }
        }


        /// <summary>
        /// Create the data objects
        /// </summary>
        private void CreateDataObjects(string scpiHeader)
        {
            _polarModAlign = new BooleanParameter();
            _polarModAlign.Key = "PolarModAlign";
            _polarModAlign.DefaultValue = false;
            _polarModAlign.SaveRecallType = SaveRecallType.State;
            // Copying DefaultValue into Value makes a new factory start at its defaults: off,
            // Rfsd, on, Wide, off, off for the six parameters in order.
            _polarModAlign.Value = _polarModAlign.DefaultValue;

            _burstSync = new EnumParameter<GsmBurstSyncType>();
            _burstSync.Key = "Burst Sync";
            _burstSync.DefaultValue = GsmBurstSyncType.Rfsd;
            _burstSync.SaveRecallType = SaveRecallType.State;
            _burstSync.Value = _burstSync.DefaultValue;

            _droopComp = new BooleanParameter();
            _droopComp.Key = "DroopComp";
            _droopComp.DefaultValue = true;
            _droopComp.SaveRecallType = SaveRecallType.State;
            _droopComp.Value = _droopComp.DefaultValue;

            _freqErrorTolRange = new EnumParameter<FreqErrorTolRange>();
            _freqErrorTolRange.Key = "FreqErrorTolRange";
            _freqErrorTolRange.DefaultValue = FreqErrorTolRange.Wide;
            _freqErrorTolRange.SaveRecallType = SaveRecallType.State;
            _freqErrorTolRange.Value = _freqErrorTolRange.DefaultValue;

            // Unlike the others, this parameter also sets its display, reentrancy and wrap-around
            // properties. Its formatted text "Off" agrees with the false default.
            _ifGainAutoMan = new BooleanParameter();
            _ifGainAutoMan.AllowReentrantCalls = false;
            _ifGainAutoMan.CustomerVisible = true;
            _ifGainAutoMan.DisabledErrorMessage = "";
            _ifGainAutoMan.DisplayName = "";
            _ifGainAutoMan.FormatProvider = null;
            _ifGainAutoMan.FormattedValue = "Off";
            _ifGainAutoMan.Key = "IFGainAuto";
            _ifGainAutoMan.SaveRecallType = SaveRecallType.State;
            _ifGainAutoMan.DefaultValue = false;
            _ifGainAutoMan.Value = _ifGainAutoMan.DefaultValue;
            _ifGainAutoMan.WrapAround = true;

            _ifGainState = new BooleanParameter();
            _ifGainState.Key = "IFGain";
            _ifGainState.DefaultValue = false;
            _ifGainState.Value = _ifGainState.DefaultValue;
            _ifGainState.SaveRecallType = SaveRecallType.State;

            // A null or empty header falls back to "[:SENSe]". For example, droop compensation
            // then binds to "[:SENSe]:DROop".
            if (String.IsNullOrEmpty(scpiHeader))
            {
                scpiHeader = "[:SENSe]";
            }
            // Both IF gain commands share this prefix. With the fallback header, the auto command
            // becomes "[:SENSe]:IF:GAIN:AUTO[:STATe]".
            string ifGainScpiHeader = scpiHeader + ":IF:GAIN";

            // Set the scpi commands for each data object
            SetScpiCommand(_burstSync,
                scpiHeader + ":BSYNc:SOURce");
            SetScpiCommand(_droopComp,
                scpiHeader + ":DROop");
            SetScpiCommand(_freqErrorTolRange,
                scpiHeader + ":FERRor:TRANge");
            SetScpiCommand(_polarModAlign,
                scpiHeader + ":BSYNc:PMODulation:ALIGnment");

            // The auto flag and the state flag are separate commands under the same IF gain
            // prefix, told apart only by the ":AUTO" node.
            SetScpiCommand(_ifGainAutoMan,
                ifGainScpiHeader + ":AUTO[:STATe]");
            SetScpiCommand(_ifGainState,
                ifGainScpiHeader + "[:STATe]");
        }
    }
}
