/*
 * Ties the trigger jitter removal setting to the trigger source and allows it only with External1
 * or External2, for the AM, FM and PM measurements. At measurement start, FirstChange turns the
 * setting off with a warning if it is on under any other source. When a TriggerSourceDepInfo is
 * the instigator, Adjust clears and disables the setting for other sources and re-enables it for
 * the two external ones.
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
    public class RemoveTriggerJitterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The supplier is named by type, and Adjust matches the instigator with an is test against
        /// that same type.
        /// </summary>
        private static Type[] _sups = { typeof(TriggerSourceDepInfo) };
        private IEnumParameter _triggerSource;
        private IBooleanParameter _removeJitter;
        private string _measName;
        
        public RemoveTriggerJitterDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>(ADemodNameStrings.RemoveTriggerJitterState), _sups)
        {
            _triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");
            _removeJitter = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.RemoveTriggerJitterState);
            _measName = (dict as ISaveRecallable).Name;
        }
        
        public override void FirstChange()
        {

            // one time condition check when meas start
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                // Equals compares the current enum value with each external source; any other
                // trigger source counts as invalid.
                bool validTrigger = _triggerSource.Value.Equals(BriroDor.Types.TriggerSource.External1) || _triggerSource.Value.Equals(BriroDor.Types.TriggerSource.External2);

                if (!validTrigger && _removeJitter.Value)
                {
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostWarningMsg(ScpiStatusNumber.Warning_QueueEmptyWarning, "Demod Waveform Timing Adjust only availabe when Trigger Source is Externa 1 or External 2.");
                    _removeJitter.Value = false;
                }

            }

        }
       
		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
                if (_dependencyResolver.Instigator is TriggerSourceDepInfo)
                {
                    if (_measName == "AM" || _measName == "FM" || _measName == "PM")
                    {
                        bool validTrigger = _triggerSource.Value.Equals(BriroDor.Types.TriggerSource.External1) || _triggerSource.Value.Equals(BriroDor.Types.TriggerSource.External2);

                        if (!validTrigger)
                        {
                            _removeJitter.Value = false;
                            _removeJitter.Enabled = false;
                        }
                        else
                        {
                            // Re-enabling does not turn the setting back on; if the source was
                            // earlier non-external, the value stays false until it is set again.
                            _removeJitter.Enabled = true;
                        }

                    }

				}
			}
		}
	}
}
