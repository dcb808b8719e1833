/*
 * Keeps the Demod Avg trace visible only while averaging is on, for the AM, FM and PM
 * measurements. At measurement start, FirstChange hides the trace and posts a warning if it is
 * shown while Average State is off. When Average State is the instigator, Adjust copies its value
 * into the visibility, so turning averaging on also shows the trace.
 */
using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ADemod
{
    public class DemodAvgTraceVisibleDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _demodAvgTraceVisible;
        private IBooleanParameter _avgState;
        private string _measName;

        /// <summary>
        /// This literal must match the name that Adjust compares against Instigator.Name.
        /// </summary>
        static string[] _sups = { "Average State" };

        public DemodAvgTraceVisibleDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>(ADemodNameStrings.DemodAvgTraceVisible), _sups)
        {
            _avgState = dict.SafeGet<IBooleanParameter>("Average State");
            _demodAvgTraceVisible = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.DemodAvgTraceVisible);
            _measName = (dict as ISaveRecallable).Name;
        }

        public override void FirstChange()
        {
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                if ((_demodAvgTraceVisible.Value == true) && (_avgState.Value == false))
                {
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning, " Demod Avg trace only available when averaging is On.");
                    _demodAvgTraceVisible.Value = false;
                }
            }
        }

        public override void Adjust()
        {
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
            
                if (_dependencyResolver.Instigator.Name == "Average State")
                {
                    // Visibility follows averaging in both directions: false hides the trace and
                    // true shows it, whatever its previous state.
                    bool bAverageOn = _avgState.Value;
                    _demodAvgTraceVisible.Value = bAverageOn;
                }
            }
        }
    }

}
