using System;
using System.Collections.Generic;
using BriroDor.Application;
using static BriroDor.Names;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This is a factory for creating the parameters needed and determining what the neds are in the Emi library
    /// </summary>
    public class MeasAtCfStateFactory : EmiMAMStateFactory
    {
        IDataDictionary _data;
        MonitorSpectrumMeasurement _monitorSpectrumMeas;
        ImmediateAction _measureAtCf;
        IBooleanParameter _macfReady;
        ImmediateAction _macfToList;
        string _measNode;
        ISAResourceManagerFactory _factory;
        ISAResourceManager _resources;
        IMessageService _msgService;

        #region MeasureAtCf (real-time) parameters

        /// <summary>
        /// The real-time MeasuretAtCf parameter provides an action to perform a measurement.
        /// </summary>
        public ImmediateAction MeasureAtCf
        {
            get { return _measureAtCf; }
        }

        #endregion

        /// <summary>
        /// ImmediateActionDelegate is a basic delegate for immediate actions
        /// </summary>
        public delegate void ImmediateActionDelegate();

        /// <summary>
        /// MacfQueryDelegate is a delegate for :MACF? Query
        /// </summary>
        public delegate void MacfQueryDelegate(out double r1, out double r2, out double r3, out double r4);

        /// <summary>
        /// Initializes the parameters needed for the Emi FS
        /// </summary>
        public MeasAtCfStateFactory(IMeasurement theMeas, IDataDictionary data, string measNode)
            : base(data, measNode)
        {
            _measNode = measNode;
            _data = data;
            _monitorSpectrumMeas = (MonitorSpectrumMeasurement)theMeas;
            _factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            _resources = _factory.GetResourceManager("EMIReceiver");
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();

            #region MeasureAtCf (real-time) parameters

            // No callback is set here; MacfQuery runs this action's callback, so one must be
            // assigned before the query is used.
            _measureAtCf = new ImmediateAction();

            _macfReady = new BooleanParameter();
            _macfReady.Key = NameStrings.MeasAtCfReady;
            _macfReady.DefaultValue = false;
            _macfReady.Value = false;
            // The ready flag is not saved, so a recalled state never claims a result exists.
            _macfReady.SaveRecallType = DataSaveRecallType.DoNotSave;

            #endregion
            #region Signal List parameters

            _macfToList = new ImmediateAction();
            _data.Add(NameStrings.MeasAtCfToList, _macfToList);
            _macfToList.CallbackDelegate = new ImmediateActionDelegate(DoMacfToList);
            // Registers the SCPI command ":CALCulate:<measNode>:MACF:SLISt", which runs
            // DoMacfToList.
            SetScpiCommand(_macfToList, ":CALCulate:" + _measNode + ":MACF:SLISt");
            #endregion
        }

        /// <summary>
        /// Handles connecting local parameters to the SCPI tree
        /// </summary>
        /// <param name="tree">The SCPI tree being used</param>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode calcMean = tree.FindNode(":CALCulate:" + _measNode);

            // Four numeric return values, in the order of MacfQuery's out parameters: three
            // detector values and then the frequency.
            ScpiNumericParameter param1 = new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter param2 = new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter param3 = new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter faram4 = new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(5)));
            QueryUIAction macfQuery = new QueryUIAction(new MacfQueryDelegate(MacfQuery), null, param1.DataElement, param2.DataElement, param3.DataElement, faram4.DataElement);

            ScpiQuery query = new ScpiQuery(null, macfQuery, param1, param2, param3, faram4);

            ScpiUtil.CreateOrUpdateNode(calcMean, "MACF", null, query);

        }

        /// <summary>
        /// Handles processing the :CALCulate:&lt;MeasNode&gt;:MACF:SLISt command
        /// </summary>
        public void DoMacfToList()
        {
            IFrequencyParameter mamFrequency = _data.SafeGet<IFrequencyParameter>("MAMFrequency");
            // Without a finished measurement, an error is posted and nothing is added to the list.
            if (_data.SafeGet<IBooleanParameter>(NameStrings.MeasAtCfReady).Value)
            {
                _monitorSpectrumMeas.SignalListDataHandler.AddMacfToList(mamFrequency.Value);
            }
            else
            {
                _msgService.PostErrorMsg(ScpiError.ERROR_CAL_SIGNAL_PROCESSING_INCOMPLETE, _resources.GetMessage("EMIReceiver.MeasAtCfNotReady"));
            }
        }

        /// <summary>
        /// Handles processing the :CALCulate:&lt;MeasNode&gt;:MACF? Query
        /// </summary>
        void MacfQuery(out double r1, out double r2, out double r3, out double r4)
        {
            // DoMeasAtCf has not set the result value by the time of the query
            // so we need to call it and then run the query. 
            _measureAtCf.CallbackDelegate.DynamicInvoke();

            // Takes only the number before the first space in the formatted value; for example
            // "-23.5 dBm" gives -23.5. The parse uses the current culture.
            string mamDetValue = _mamDetValue[0].FormattedValue;
            string[] mamDetValueSplit = mamDetValue.Split(' ');
            r1 = Convert.ToDouble(mamDetValueSplit[0]);

            mamDetValue = _mamDetValue[1].FormattedValue;
            mamDetValueSplit = mamDetValue.Split(' ');
            r2 = Convert.ToDouble(mamDetValueSplit[0]);

            mamDetValue = _mamDetValue[2].FormattedValue;
            mamDetValueSplit = mamDetValue.Split(' ');
            r3 = Convert.ToDouble(mamDetValueSplit[0]);

            r4 = _mamFrequency.Value;
        }



    }
}
