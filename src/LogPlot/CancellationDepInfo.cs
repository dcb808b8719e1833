/*
 * Flags a noise-cancellation request that cannot be carried out, and enables or disables the
 * cancellation setting itself. The reference trace is picked from the trace array by a 1-based
 * index: a value of 2 reads element 1. CancellationMessageDepInfo leaves every parameter unchanged
 * and only posts settings-conflict errors through the message service. A DANL measurement always
 * produces an error. A Phase Noise measurement produces one when the caller-supplied check rejects
 * the reference trace. CancellationDepInfo forces cancellation off and disables it when a View
 * reference trace differs in NFE state from the first live trace.
 */
using System;
using Common.DR;
using BriroDor.Data;
using Agilent.Physics;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SAPhysics;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Dependency class for CancellationMessage.
    /// </summary>
    public class CancellationMessageDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _cancellation;
        private IListParameterArray _traceArray;
        private IIntParameter _refTrace;
        private IEnumParameter _measType;
        /// <summary>
        /// Supplied by the constructor and called only on the Phase Noise path, with the reference
        /// trace's list value as its argument.
        /// </summary>
        private Func<LogPlotListValue,bool> _isCancellationDoableFunc = null;

        public CancellationMessageDepInfo(IBooleanParameter cancellation, 
            IListParameterArray traceArray, IIntParameter refTrace, IEnumParameter measType,
            Func<LogPlotListValue, bool> isCancellationDoableFunc)
            : base(cancellation, typeof(MeasTypeDepInfo))
        {
            _cancellation = cancellation;
            _traceArray = traceArray;
            _refTrace = refTrace;
            _measType = measType;
            _isCancellationDoableFunc = isCancellationDoableFunc;
        }

        /// <summary>
        /// FirstChange function.
        /// </summary>
        public override void FirstChange()
        {
            NoiseCancellationErrorMessage();
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            NoiseCancellationErrorMessage();
        }

        /// <summary>
        /// Shared by FirstChange and Adjust, so the same check runs on the first change and on
        /// every later adjustment. Nothing happens while cancellation is off, and measurement types
        /// other than DANL and PhaseNoise post nothing.
        /// </summary>
        private void NoiseCancellationErrorMessage()
        {
            // Noise Cancellation function isn't support if user information trace 
            // already compensation or recalled trace.
            if (_cancellation.Value.Equals(true))
            {
                if (_measType.Value.Equals(MeasType.DANL))
                {
                    IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                    ms.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.E_UnableToDoSelection),
                        CommonResources.E_UnableToDoSelection);
                }
                else if (_measType.Value.Equals(MeasType.PhaseNoise))
                {
                    // The index is 1-based, so a reference trace of 1 reads element 0. The direct
                    // cast throws if the stored value is not a LogPlotListValue.
                    var refTraceList = (LogPlotListValue)_traceArray[_refTrace.Value - 1].Value;
                    bool isCancellationDoable = _isCancellationDoableFunc(refTraceList);
                    // An error is posted only when the check returns false; the cancellation value
                    // is left as the user set it.
                    if (isCancellationDoable == false)
                    {
                        IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                        ms.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                            ApplicationResourceHelper.GetResourceManager(CommonResources.E_UnableToDoAMSelection),
                            CommonResources.E_UnableToDoAMSelection);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dependency class for Cancellation.
    /// </summary>
    public class CancellationDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _cancellation;
        private IListParameterArray _traceArray;
        private IEnumParameterArray _traceTypeArray;
        private IIntParameter _refTrace;

        public CancellationDepInfo(IBooleanParameter cancellation, IListParameterArray traceArray, IEnumParameterArray traceTypeArray, IIntParameter refTrace)
            : base(cancellation, typeof(TraceArrayDepInfo), typeof(TraceTypeDepInfo))
        {
            _cancellation = cancellation;
            _traceArray = traceArray;
            _traceTypeArray = traceTypeArray;
            _refTrace = refTrace;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // Scans the traces in array order for the first Raw or Smoothed one. If there is none,
            // the value stays null and the View branch below re-enables cancellation.
            LogPlotListValue firstTracePlVal = null;
            for(int i = 0; i < _traceArray.Size; ++i)
                if (_traceTypeArray[i].Value.Equals(TraceType.Raw) || _traceTypeArray[i].Value.Equals(TraceType.Smoothed))
                {
                    firstTracePlVal = _traceArray[i].Value as LogPlotListValue;
                    break;
                }

            //As Amptd Noise Cancellation function doesn't support for NFE, update NoiseCancellation
            if (_traceTypeArray[_refTrace.Value - 1].Value.Equals(TraceType.View))
            {
                LogPlotListValue refTracePlVal = _traceArray[_refTrace.Value - 1].Value as LogPlotListValue;
                // The "as" cast gives null for a value of another type, and either null skips the
                // NFE comparison and enables cancellation.
                if (firstTracePlVal != null && refTracePlVal != null && firstTracePlVal.NfeEnabled != refTracePlVal.NfeEnabled)
                {
                    // The value is cleared before the parameter is disabled, so a disabled setting
                    // never stays on.
                    _cancellation.Value = false;
                    _cancellation.Enabled = false;
                }
                else
                {
                    _cancellation.Enabled = true;
                }
            }
            else
            {
                _cancellation.Enabled = true;
            }
        }
    }
}
