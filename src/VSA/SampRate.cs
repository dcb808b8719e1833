/*
 * Adds a read-only SCPI query under the measurement's own SENSe subtree that reports the hardware
 * input sample rate. AddScpi stores the measurement and registers a node that has only a query.
 * The query's action calls MeasurementInputSampleRate and writes the double it returns into the
 * parameter's data element. The query is refused with a data corrupt or stale status when the
 * stored measurement is not the application's current one, and AddScpi must run before the query
 * is used.
 */
using System;
using Keysight.Ccl.Api;                                             // for IScpiMessageHandler,...
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;                                     // for ScpiParameter,...
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;                                    // IInstrumentData

using BriroDor.MAC;

namespace BriroDor.Measurements.VSA
{
    public class SampRate 
    {
        //***********************************************************************
        //  Member Variables
        //***********************************************************************
        private const ScpiStatusNumber DataCorruptOrStaleError = (ScpiStatusNumber)(-230);

        /// <summary>
        /// Set by AddScpi; the query handler reaches both the hardware and the parent application
        /// through it.
        /// </summary>
        private VsaMeasurementBase _meas;
        protected static bool _aborting = false;
      
        //---------------------------------------------------------------------
        public void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree, VsaMeasurementBase meas)
        {
            _meas = meas;
            
            // The node path embeds ScpiName, so a ScpiName of X gives [:SENSe]:X:SWEep:ISRate.
            // Passing null in the command slot makes the node query-only.
            MeasUtil.AddScpiNode(theTree.Root, "[:SENSe]:" + _meas.ScpiName + ":SWEep:ISRate", null, CreateInputSampleRateQuery());
        }
        
	    //***********************************************************************
        //  Delegate definition associated with query create methods.
        //  These delegates should match their respective scpi query parameter types.
        //***********************************************************************
        private delegate double DoubleQueryDelegate();

        //***********************************************************************
        //  CreateQuery methods
        //***********************************************************************
        public ScpiQuery CreateInputSampleRateQuery()
        {
            DecimalNumericParameter  oDecimalNumericParameter  = new DecimalNumericParameter (
                new DoubleDataElement(     0.0,  AccuracyFactory.Relative(10)));
            // The query action writes the handler's return value into this element, which backs
            // the returned parameter.
            TypedDataElement <double>decimalOutput = oDecimalNumericParameter.DataElement;              // for default double value
           
            QueryUIAction       oQueryUIAction      = new QueryUIAction(new DoubleQueryDelegate(MeasurementInputSampleRate),
                                                                        decimalOutput);
            ScpiQuery           scpiQuery           = new ScpiQuery( null,      
                                                                     oQueryUIAction,
                                                                     new ScpiParameter[] {oDecimalNumericParameter});
            return scpiQuery;
        }

        //***********************************************************************
        //  Scpi Handler methods
        //***********************************************************************
        private double MeasurementInputSampleRate()
        {
            var util = _meas.ParentApplication as BriroDor.Application.ApplicationBase;
            // A measurement that is registered but not current throws instead of returning a rate,
            // naming itself by ScpiName in the message.
            if (_meas != util.CurrentMeasurement)
                throw new InstrumentException(DataCorruptOrStaleError, Keysight.SA.Data.Resources.IDS_Err_Cmd_Not_Allowed,
                                                    new object[] { String.Format(" '{0}' is not the current measurement", _meas.ScpiName)});
           
            return _meas.Hardware.InputSampleRate;
        }
    }
}
