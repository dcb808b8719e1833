/*
 * Turns the reference trace display back off at measurement start when no reference trace is
 * stored, for the AM, FM and PM measurements, and posts a warning. It decides this from the
 * IsRefTraceEmpty flag rather than from the trace data; ClearReferenceTraceDepInfo sets that flag
 * true when it discards the reference. The supplier list is empty and Adjust is not overridden, so
 * the check runs only in FirstChange.
 */
using System;
using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    public class ShowReferenceTraceDepInfo : DataObjDepInfo
    {
        private SAListParameter<float> _refTrace;
        private IBooleanParameter _showRefTrace;
        private IBooleanParameter _isRefTraceEmpty;
        
        
        static Type[] _sups = new Type[] { };
        private string _measName;

        public ShowReferenceTraceDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>(ADemodNameStrings.RefTraceVisible), _sups)
        {
            _refTrace = dict.SafeGet<SAListParameter<float>>(ADemodNameStrings.RefDemodTraceY);
            _showRefTrace = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.RefTraceVisible);
            _isRefTraceEmpty = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.IsRefTraceEmpty);

            _measName = (dict as ISaveRecallable).Name;

        }

        public override void FirstChange()
        {
            
            // one time condition check when meas start
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                
                // if reference trace data is empty
                if ((_showRefTrace.Value == true) && (_isRefTraceEmpty.Value == true))
                {
                    // Message to user
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    // The check runs once per start, so this class does not catch the display
                    // being turned on later while the flag is still true.
                    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning
                        , " Reference Demod Waveform is empty!");

                    // Set show ref trace back to off
                    _showRefTrace.Value = false;
                }
            }
        }
    }
}
