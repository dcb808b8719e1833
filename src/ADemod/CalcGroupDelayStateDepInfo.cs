/*
 * Sets the group delay calculation back to off at measurement start when its inputs cannot support
 * it, and warns the user through the instrument message service. The supplier list is empty and
 * Adjust is not overridden, so all the work happens in FirstChange, which applies only to the AM,
 * FM and PM measurements. FirstChange first checks the IsRefTraceEmpty flag. It then checks
 * whether a Max, Min or Avg source trace is selected while Average State is off. Either case posts
 * a warning and sets CalcGroupDelayState to false.
 */
using System;
using Common.DR;
using BriroDor.Data;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ADemod
{
    public class CalcGroupDelayStateDepInfo : DataObjDepInfo
    {
        // my monitored parameters
        private IBooleanParameter _isRefTraceEmpty;
        private IBooleanParameter _calcGroupDelayState;
        private IEnumParameter _calcGroupDelayTraceSource;
        private IBooleanParameter _averageState;
        private string _measName;

        static Type[] _sups = { };

        public CalcGroupDelayStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>(ADemodNameStrings.CalcGroupDelayState), _sups)
        {            
            _isRefTraceEmpty = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.IsRefTraceEmpty);
            _calcGroupDelayState = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.CalcGroupDelayState);
            _calcGroupDelayTraceSource = dict.SafeGet<IEnumParameter>(ADemodNameStrings.GroupDelayTraceSource);
            // Average State is looked up by a literal name rather than by an ADemodNameStrings
            // constant.
            _averageState = dict.SafeGet<IBooleanParameter>("Average State");
            _measName = (dict as ISaveRecallable).Name; ;
        }

        public override void FirstChange()
        {
            // one time condition check when meas start
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                // This check runs first. The source check below reads the state again, so once
                // this block has set it to false the second warning is skipped.
                if ((_calcGroupDelayState.Value == true) && (_isRefTraceEmpty.Value == true))
                {
                    // Message to user
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning,
                        " Reference trace is empty!");

                    // Set calc group delay back to off
                    _calcGroupDelayState.Value = false;

                }

                // Check to see if Average State and group delay source trace is selected
                // only when calc group delay state is on.
                if ((_calcGroupDelayState.Value == true) && (_averageState.Value == false) && ((DemodTrace)_calcGroupDelayTraceSource.Value != DemodTrace.Demod))
                {
                    string avgTypeString = string.Empty;
                    // Maps the source to the label used in the warning. For example, DemodMax with
                    // averaging off posts " Demod Max trace is empty!". The enclosing test
                    // excludes Demod, and any other value leaves the label empty, which gives
                    // "trace is empty!".
                    switch ((DemodTrace)_calcGroupDelayTraceSource.Value)
                    {
                        case DemodTrace.DemodAvg:
                            avgTypeString = " Demod Avg ";
                            break;
                        case DemodTrace.DemodMax:
                            avgTypeString = " Demod Max ";
                            break;
                        case DemodTrace.DemodMin:
                            avgTypeString = " Demod Min ";
                            break;
                        default:
                            break;
                    }

					// Message to user
					IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
					msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning,
						avgTypeString + "trace is empty!");

					// Set calc group delay back to off					
					_calcGroupDelayState.Value = false;
                }

            }

        }

    }

}
