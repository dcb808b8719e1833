/*
 * Discards the stored reference demod trace when Sweep Time, DemodWaveformOffsetTime or
 * DemodWaveformPoints instigates an adjustment for the AM, FM or PM measurement and the trace is
 * not already empty. It shrinks both reference buffers in the Metrics results object to a single
 * -999 point and resets the reference deviation result to 1.0. It then warns the user which
 * setting changed, marks IsRefTraceEmpty true and hides the reference trace. The group delay and
 * show-reference checks read that IsRefTraceEmpty flag at measurement start.
 */
using System;
using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ADemod
{
	public class ClearReferenceTraceDepInfo : DataObjDepInfo
	{
        private string _measName;
        private IBooleanParameter _isRefTraceVisible;
        private IBooleanParameter _isRefTraceEmpty;

        private ADemodResults _results;

		/// <summary>
		/// These supplier names must match the strings that Adjust compares against
		/// Instigator.Name. "Sweep Time" is written as a literal both here and in the switch.
		/// </summary>
		static string[] _sups = {"Sweep Time", ADemodNameStrings.DemodWaveformOffsetTime, ADemodNameStrings.DemodWaveformPoints};
        private IDoubleParameter _resRefTraceDev;

		public ClearReferenceTraceDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>(ADemodNameStrings.ClearRefTrace), _sups)
		{
            _measName = (dict as ISaveRecallable).Name;
            // The cast uses as, so a missing or differently typed Metrics entry leaves _results
            // null, and Adjust then skips the clear.
            _results = dict["Metrics"] as ADemodResults;
            _isRefTraceEmpty = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.IsRefTraceEmpty);
            _isRefTraceVisible = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.RefTraceVisible);

            _resRefTraceDev = dict.SafeGet<IDoubleParameter>(ADemodNameStrings.ResRefTraceDeviation);
		}

		public override void Adjust()
		{
			if (_measName == "AM" || _measName == "FM" || _measName == "PM")
			{
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
            
                // clear reference trace
                if ((_dependencyResolver.Instigator.Name == "Sweep Time"
                    || _dependencyResolver.Instigator.Name == ADemodNameStrings.DemodWaveformOffsetTime
                    || _dependencyResolver.Instigator.Name == ADemodNameStrings.DemodWaveformPoints)
                    && (_isRefTraceEmpty.Value == false) && (_results != null))
                {
                    _results.RefDemodTraceY.Resize(1);
                    _results.RefDemodTraceY[0] = -999; // if changes, the trace data will be cleared                               

                    // The float buffer is reset the same way, so both buffers end up holding one
                    // point.
                    _results.RefDemodTraceY_Float.Resize(1);
                    _results.RefDemodTraceY_Float[0] = -999f;

                    // clear reference deviation
                    _resRefTraceDev.Value = 1.0;

                    string message = String.Empty;
                    // Builds the warning text. For example, a DemodWaveformPoints change posts "
                    // Demod Waveform Point is changed! Reference Trace cleared.". The enclosing
                    // test admits only these three names, so the default case is not reached.
                    switch (_dependencyResolver.Instigator.Name)
                    {
                        case "Sweep Time":
                            message = " Demod Waveform Time";
                            break;
                        case ADemodNameStrings.DemodWaveformOffsetTime:
                            message = " Demod Waveform Offset";
                            break;
                        case ADemodNameStrings.DemodWaveformPoints:
                            message = " Demod Waveform Point";
                            break;
                        default:
                            break;
                    }

                    // Message to user
				    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
				    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning, 
                        message + " is changed! Reference Trace cleared.");

                    // use RefTraceEmpty to maintain reference trace empty state
                    _isRefTraceEmpty.Value = true;

                    if (_isRefTraceVisible.Value == true)
                    {
                        _isRefTraceVisible.Value = false;
                    }

                }
			}
		}
	}


}
