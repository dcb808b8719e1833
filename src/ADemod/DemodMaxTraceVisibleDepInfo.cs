/*
 * Keeps the Demod Max trace tied to averaging for the AM, FM and PM measurements. At measurement
 * start, FirstChange switches the trace off with a warning if it is visible while Average State is
 * off. Adjust runs when Average State is the instigator and sets the visibility to equal the
 * averaging state, so the trace appears when averaging turns on and disappears when it turns off.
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
    public class DemodMaxTraceVisibleDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _demodMaxTraceVisible;
        private IBooleanParameter _avgState;
        private string _measName;

        /// <summary>
        /// The supplier name must equal the string that Adjust tests on the instigator.
        /// </summary>
        static string[] _sups = { "Average State" };

        public DemodMaxTraceVisibleDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>(ADemodNameStrings.DemodMaxTraceVisible), _sups)
        {
            _avgState = dict.SafeGet<IBooleanParameter>("Average State");
            _demodMaxTraceVisible = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.DemodMaxTraceVisible);
            _measName = (dict as ISaveRecallable).Name;
        }

        public override void FirstChange()
        {
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                if ((_demodMaxTraceVisible.Value == true) && (_avgState.Value == false))
                {
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning, " Demod Max trace only available when averaging is On.");
                    _demodMaxTraceVisible.Value = false;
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
                    bool bAverageOn = _avgState.Value;
                    // A copy rather than a toggle, so repeated Average State changes always leave
                    // the visibility equal to the averaging state.
                    _demodMaxTraceVisible.Value = bAverageOn;
			    }
            }
		}
	}
}
