/*
 * Builds three hidden diagnostic settings for a measurement: an IF bandwidth, an on/off tracking
 * flag and an averaging count. Each gets limits, a default, a save/recall policy and a SCPI
 * command path under the given measurement node. The constructor names the base state factory and
 * then calls ConfigureComponent once. The parameters are kept in private fields.
 */
using System.ComponentModel;
using System.Linq;

using Keysight.SA.Data;

using ahwi = BriroDor.InstInterfaces;
using measSA = BriroDor.Application;

namespace BriroDor.Measurements.Trfl
{
    [DesignerCategory("")]  //prevents from CA wizard from failing
    public class DiagnosticsStateFactory : measSA.StateFactoryBase
    {
        //=== private members ===
        private IFrequencyParameter _ifBw;        //diagnostic mode IF BW setting
        private IBooleanParameter _trackingMode;        //use code or not in diagnostic mode
        private IIntParameter _avgNumber;        //AVGNumber set within diag. mode        

        public DiagnosticsStateFactory(ahwi.IDataDictionary data, string measNode) : base("DiagnosticsStateFactory") {
            ConfigureComponent(data, measNode);
		}

        /// <summary>
        /// Every parameter follows the same order: set its limits, copy its default into Value,
        /// give it a key, then register its SCPI path. For example, measNode "TRFL" yields
        /// "[:SENSe]:TRFL:DIFBw", where the square brackets mark the SENSe node as optional under
        /// SCPI convention.
        /// </summary>
        private void ConfigureComponent(ahwi.IDataDictionary data, string measNode) {

            // Diagnostics IF BW
            _ifBw = new FrequencyParameter();
            _ifBw.CustomerVisible = false;
            _ifBw.FormatString = "{0:A5}Hz";
            _ifBw.FormattedValue = "1.875 MHz";
            _ifBw.MaxValue = 200;
            _ifBw.MinValue = 5;
            _ifBw.DefaultValue = 5;
            // Value is taken from DefaultValue after the 5 to 200 limits are in place, so the
            // parameter starts at its default.
            _ifBw.Value = _ifBw.DefaultValue;
            _ifBw.Key = "DiagnosticsIfBandwidth";
            _ifBw.SaveRecallType = SaveRecallType.EntireState;
            SetScpiCommand(_ifBw, "[:SENSe]:" + measNode + ":DIFBw");

            // Tracking Mode
            _trackingMode = new BooleanParameter();
            _trackingMode.CustomerVisible = false;
            _trackingMode.DisabledErrorMessage = "";
            _trackingMode.DisplayName = "";
            _trackingMode.DefaultValue = false;
            _trackingMode.Value = _trackingMode.DefaultValue;
            _trackingMode.DisabledErrorMessage = "";
            _trackingMode.SaveRecallType = SaveRecallType.EntireState;
            _trackingMode.Key = "DiagnosticsTrackingMode";
            SetScpiCommand(_trackingMode, "[:SENSe]:" + measNode + ":TRAC");

            //Avg Number setting
            _avgNumber = new IntParameter();

            _avgNumber.CustomerVisible = false;
            _avgNumber.MinValue = 25;
            _avgNumber.MaxValue = 900;
            _avgNumber.DefaultValue = 25;
            _avgNumber.Value = _avgNumber.DefaultValue;
            // Unlike the IF bandwidth and the tracking flag, the averaging count is marked
            // NotSaved, so it is left out of the saved state.
            _avgNumber.SaveRecallType = SaveRecallType.NotSaved;
            _avgNumber.Key = "DiagnosticsAvgNumber";
            SetScpiCommand(_avgNumber, "[:SENSe]:" + measNode + ":AVGN");
        }
    }
}
