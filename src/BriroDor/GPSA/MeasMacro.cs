/*
 * Base for measurement macros: it holds the parent measurement, its data dictionary with a helper
 * wrapper, a trace switch named after the macro and the message service. Derived macros drive
 * sweeps through TakeSweep, which waits for idle, starts one measurement and throws if it is not
 * done within _timeout. WaitForMeasIdle and ReportFailure support this flow.
 */
using System;
using BriroDor.Instrument.Shared;
using BriroDor.Application;
using System.Diagnostics;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;

namespace BriroDor.GPSA
{
    public abstract class MeasMacro: DisposableBase
    {
        protected MeasurementBase _parent;
        protected IDataDictionary _dataDictionary;
        protected IMessageService _messageService;
        
        /// <summary>
        /// wrapper for standard dictionary components
        /// </summary>
        protected DictionaryHelper _values;

        protected TraceSwitch _debug;

        protected string _name;

        protected int _timeout = 90000;  // millisec to get one trace

        protected MeasMacro(MeasurementBase meas, string name)
        {
            _parent = meas;
            _dataDictionary = meas.DataDictionary;
            _values = new DictionaryHelper(_dataDictionary);
            _debug = new TraceSwitch(name, name);
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        protected void ReportFailure(Exception e)
        {
            Trace.WriteLineIf(_debug.TraceError, "Exception", _name);
            // Without a message service the failure is only traced; otherwise it is also published
            // and posted as a general warning.
            if (_messageService != null)
            {
                MessageLogger.Instance.PublishException(e);
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.General_Test_System_Event_Occurred,
                                           ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.FrameworkError));
            }
        }

        protected void TakeSweep()
        {
            WaitForMeasIdle();

            _parent.InitiateMeasurement();

            bool done = _parent.WaitMeasureDone(_timeout);

            if (!done)
            {
                throw new ApplicationException("Internal Sweep timeout");
            }
        }

        protected void WaitForMeasIdle()
        {
            // Polls up to 1500 times with 1 ms sleeps, roughly 1.5 s or more, and returns silently
            // if the measurement is still busy.
            int loopcount = 10 * 150;
            while (!_parent.IsIdle() && (loopcount > 0))
            {
                System.Threading.Thread.Sleep(1);
                loopcount--;
            }
        }

        
    }
}
