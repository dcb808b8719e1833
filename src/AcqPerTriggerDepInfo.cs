using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Info that manages the internal relationship of acqs per trigger
    /// parameters to the acquisition per trigger cross-referenced to the different
    /// trigger sources.
    /// e.g. video acqs per trigger for a video trigger, etc.
    /// </summary>
    public class AcqPerTriggerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The current trigger source picks which per-source value AcqsPerTrigger mirrors.
        /// </summary>
        IEnumParameter<TriggerSource> m_ts;
        private IIntParameter _fmtAptr;
        private IIntParameter _videoAptr;
        private IIntParameter _lineAptr;
        private IIntParameter _ext1Aptr;
        private IIntParameter _ext2Aptr;
        private IIntParameter _rfbAptr;
        private IIntParameter _periodicAptr;

        // this variable 'couple trig to num traces' is available on 89601(50 Ohm version with trace count > 10.04).
        // But it is not for N9057(75 Ohm). Thus in this case use 'null'
        private IBooleanParameter _coupleTrigToNumTraces;
        private IIntParameter _averageNumber;

        /// <summary>
        /// Any change in a per-source value, the source, the average number or the coupling reruns
        /// this chain.
        /// </summary>
        static string[] s_sups = new string[] {"VideoTriggerAcqPerTriggerDepInfo", 
                    "LineTriggerAcqPerTriggerDepInfo", 
                    "External1TriggerAcqPerTriggerDepInfo", 
                    "External2TriggerAcqPerTriggerDepInfo", 
                    "RFBurstTriggerAcqPerTriggerDepInfo",
                    "PeriodicTimerTriggerAcqPerTriggerDepInfo",
                    "FmtAcqPerTriggerDepInfo",
                    "TriggerSourceDepInfo",
                    "AverageNumberDepInfo",      // adding this to superior list because when trace count changes,AcqsPerTrigger Max changes
                    "CoupleTrigToNumTracesDepInfo" }; // because when trace count changes, CoupleTrigToNumTraces can not be changed

        /// <summary>
        /// Constructor to the AcqPerTriggerDepInfo class.
        /// </summary>
        public AcqPerTriggerDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("AcqsPerTrigger"), dict, s_sups)

        {
            m_ts = dict.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // Per-source parameters may be absent; a source whose parameter is missing is skipped
            // in FirstChange.
            _fmtAptr = dict.SafeGetIfExists<IIntParameter>("FmtAcqPerTrigger");
            _videoAptr = dict.SafeGetIfExists<IIntParameter>("VideoTriggerAcqPerTrigger");
            _lineAptr = dict.SafeGetIfExists<IIntParameter>("LineTriggerAcqPerTrigger");
            _ext1Aptr = dict.SafeGetIfExists<IIntParameter>("External1TriggerAcqPerTrigger");
            _ext2Aptr = dict.SafeGetIfExists<IIntParameter>("External2TriggerAcqPerTrigger");
            _rfbAptr = dict.SafeGetIfExists<IIntParameter>("RFBurstTriggerAcqPerTrigger");
            _periodicAptr = dict.SafeGetIfExists<IIntParameter>("PeriodicTimerTriggerAcqPerTrigger");
            _coupleTrigToNumTraces = dict.SafeGetIfExists<IBooleanParameter>("CoupleTrigToNumTraces");
            // Unlike the others this must exist, as Adjust copies it when coupling is on.
            _averageNumber = dict.SafeGet<IIntParameter>("Average Number"); //we should error if average number is off
        }

        /// <summary>
        /// Overridden First Change method to update/first change the AcqsPerTrigger
        /// value based on the source propery value.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // A non-integer AcqsPerTrigger falls back to 1.
            int newVal = _externalObj is IIntParameter ? ((IIntParameter)_externalObj).Value : 1;
            // A user edit of AcqsPerTrigger is written back to the per-source value for the
            // current source; other sources keep theirs.
            if ((m_ts.Value == TriggerSource.Line))
            {
                if (_lineAptr != null) _lineAptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.Ext1))
            {
                if (_ext1Aptr != null) _ext1Aptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.Ext2))
            {
                if (_ext2Aptr != null) _ext2Aptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.Video))
            {
                if (_videoAptr != null) _videoAptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.RFBurst))
            {
                if (_rfbAptr != null) _rfbAptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.PeriodicTimer))
            {
                if (_periodicAptr != null) _periodicAptr.Value = newVal;
            }
            else if ((m_ts.Value == TriggerSource.FMT))
            {
                if (_fmtAptr != null) _fmtAptr.Value = newVal;
            }

            //when the external dependency is an IIntParameter, we need to update the max property to give feedback to the operator that 
            //his chosen value is no longer valid
            if (_externalObj is IIntParameter)
            {
                // The maximum is refreshed so a value now over the limit is shown against the new
                // bound.
                TriggerAcqPerTriggerDepInfo.UpdateMax((IIntParameter)_externalObj, _data);
            }
        }

        /// <summary>
        /// Overridden Adjust method to update the AcqsPerTrigger values
        /// based on the source property value.
        /// </summary>
        public override void Adjust()
        {
            IIntParameter apTr;
            if ((m_ts.Value == TriggerSource.Line))
            {
                apTr = _lineAptr;
            }
            else if ((m_ts.Value == TriggerSource.Ext1))
            {
                apTr = _ext1Aptr;
            }
            else if ((m_ts.Value == TriggerSource.Ext2))
            {
                apTr = _ext2Aptr;
            }
            else if ((m_ts.Value == TriggerSource.Video))
            {
                apTr = _videoAptr;
            }
            else if ((m_ts.Value == TriggerSource.RFBurst))
            {
                apTr = _rfbAptr;
            }
            else if ((m_ts.Value == TriggerSource.PeriodicTimer))
            {
                apTr = _periodicAptr;
            }
            else if ((m_ts.Value == TriggerSource.FMT))
            {
                apTr = _fmtAptr;
            }
            else // trigger source is not one of the above cases
            {
                // Sources without their own value use 1 below.
                apTr = null;
            }

            // Update AcqsPerTrigger-parm value with approprate Trigger-Type-based parameter.
            _externalObj.Value = apTr != null ? apTr.Value : 1; // this is the end of the daisychain (de)
            if (_externalObj is IIntParameter)
            {
                TriggerAcqPerTriggerDepInfo.UpdateMax((IIntParameter)_externalObj, _data);
            }

            // if couple trig to num traces is available, make sure aquires per trigger is ok
            if (_coupleTrigToNumTraces != null && _coupleTrigToNumTraces.Value)
            {
                // With coupling on, the average number overrides the per-source value.
                _externalObj.Value = _averageNumber.Value;
                if (apTr != null)
                {
                    // The per-source maximum is refreshed before the coupled value is copied back
                    // into it.
                    TriggerAcqPerTriggerDepInfo.UpdateMax(apTr, _data);
                    apTr.Value = _externalObj is IIntParameter ? ((IIntParameter)_externalObj).Value : apTr.Value;
                }
            }
        }
    }
}
