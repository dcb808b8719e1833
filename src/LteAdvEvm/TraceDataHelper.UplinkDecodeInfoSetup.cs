using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.InstInterfaces;
using AgtVsaDataLib;
using System.Collections;


using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Measurements.VSA;
using BriroDor.Data;


namespace BriroDor.Measurements.LteAdvEvm
{
	/// <summary>
	/// Class for helping to configure traces.
	/// </summary>
	public partial class TraceDataHelper
	{

        /// <summary>
        /// Returns f with two decimals and an explicit sign, e.g. 1.5 gives "+1.50" and -2.25 gives
        /// "-2.25"; zero matches the third format section and gets the sign added below.
        /// </summary>
        private string ConvertToPowerBoost(float f)
        {
            string sign = "+";
            if (f < 0)
                sign = "-";
            
            // The sign in the pattern avoids a doubled sign; a value that rounds to zero, e.g.
            // -0.001, uses the "0.00" section, so it falls to the prefix below and comes out as
            // "-0.00".
            string output = string.Format("{0:+0.00;-0.00;0.00}", f);

            // duplicate signs might appear under certain circumstances.
            if (output.Contains("+") || output.Contains("-"))
                return output;
            else
                return sign + output;
        }
        
        #region Traces

        /// <summary>
        /// Function to setup uplink decode summary trace
        /// </summary>      
        /// <param name="trace"></param>              
        /// <param name="dataDictionary"></param>
        /// <param name="bebopParam"></param>
        /// <param name="ccIndex"></param>        
        public void SetupUplinkDecodeInfo(BriroDor.Measurements.VSA.ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // The returned carrier info is updated below, so the names and units travel with this
            // carrier's settings.
            ComponentCarrierConfgInfo compCarrConfInfo;
            compCarrConfInfo = this.ExtractCarrierDecodeInfo(dataDictionary, bebopParam, ccIndex);

            // get the state for this trace.
            AgtVsaDataLib.IState state = trace.DataState;
            state["TrcLedBits"] = 32;
            state["DemodBitsPerSymbol"] = 1;
            state["YUnit"] = "";
            state["MeasData"] = false;

            int index = 0;
            // The pre-increment makes the rows use Idx 1 and 2, never 0.
            state[state.SubKey("SummaryValueAttrib", "Idx", ++index)] = "PUCCH Decoder" + " ,,0,7,7,1";
            state[state.SubKey("SummaryValueAttrib", "Idx", ++index)] = "PUSCH Decoder" + " ,,0,1,0,2";

            // Stuff the metric names and units into the SetupData.
            string metricNamesStatic = "PUCCH Decoder";

            // Names and units are comma-separated lists in row order; both must keep the same
            // count of entries as the summary rows set above.
            compCarrConfInfo.UplinkDecodeInfoStaticNames = metricNamesStatic + ","
                                                      + "PUSCH Decoder";
            compCarrConfInfo.UplinkDecodeInfoStaticUnits = ""
                                                      + "," + "";
        }
        #endregion

    }
}
