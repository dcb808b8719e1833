/*
 * Carries out the demodulation measurement's user-triggered actions: coupling or uncoupling
 * automatic settings, running auto-scale, capturing ratio references and a reference trace, and
 * aborting. Each action reads or writes parameters held in the data dictionary. The results object
 * holds the metrics and trace arrays that the reference actions copy from and into. Auto-couple
 * sets its parameters between DeferResolve and Resolve, so the dependency resolver acts only after
 * all four are set. The ratio reference is taken under the state lock.
 */
namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : BriroDor.Application.MeasurementBase, IDemodMeasInfoProvider
    {
        public override void DoAutoCouple(BriroDor.Types.CoupleType option)
        {
            // Only CombAll turns the four auto states on; any other option turns them all off.
            bool boolind = ((option == BriroDor.Types.CoupleType.CombAll) ? true : false);
            // Resolution is deferred so all four auto flags can change before Resolve recomputes
            // dependent values; any parameter missing from the dictionary is simply skipped.
            DependencyResolver.DeferResolve();

            Keysight.SA.Data.IBooleanParameter cfStepAutoParam = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Center Frequency Step State");
            if (cfStepAutoParam != null)
                cfStepAutoParam.Value = boolind;

            Keysight.SA.Data.IBooleanParameter res_bw_auto_param = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Resolution Bandwidth Auto");
            if (res_bw_auto_param != null)
                res_bw_auto_param.Value = boolind;

            Keysight.SA.Data.IBooleanParameter audio_res_bw_auto_param = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("AFResBWAuto");
            if (audio_res_bw_auto_param != null)
                audio_res_bw_auto_param.Value = boolind;

            Keysight.SA.Data.IBooleanParameter demod_time_auto_param = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DemodTimeAuto");
            if (demod_time_auto_param != null)
                demod_time_auto_param.Value = boolind;

            DependencyResolver.Resolve();
            // Without a message service the coupling still takes effect; only the status line is
            // left unchanged.
            if (_messageService != null)
            {
                if (boolind)
                {
                    string message = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AllFunctionsCoupled);
                    _messageService.PostAdvisoryMsg(message);
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }
        public void RunAutoScale()
        {
            // Delegates entirely to the auto-scale helper.
            _autoScale.Execute();
        }
        public void SetRatioReference()
        {
            // The lock keeps the metrics and the reference parameters consistent while the
            // reference is chosen and written back.
            lock (_stateLock)
            {
                var metrics = _results.Metrics;
                var refState = _dataDictionary["RmsRatioReferenceState"] as Keysight.SA.Data.IBooleanParameter;
                var refValue = _dataDictionary["RmsRatioReferenceValue"] as Keysight.SA.Data.IDoubleParameter;
                var setReference = _dataDictionary["SetRatioReference"] as Keysight.SA.Data.IBooleanParameter;
                var ratioReference = _dataDictionary["RatioReference"] as Keysight.SA.Data.IDoubleParameter;
                // The references are kept in radians; the metrics and the entered value follow the
                // PM unit on screen.
                double toStored = (metrics.IsPM && metrics.IsYAxisUnitInDeg) ? System.Math.PI / 180 : 1;
                // The RMS reference is chosen in this order: an enabled entered reference first,
                // then a capture request, which takes the current RMS, and otherwise the stored
                // RatioReference, reused without conversion. Example: PM shown in degrees with 90
                // entered gives 90 × π/180 ≈ 1.571.
                bool capture = setReference != null && setReference.Value;
                if (refState != null && refValue != null && refState.Value)
                    metrics.RMSRef = refValue.Value * toStored;
                else if (capture)
                    metrics.RMSRef = metrics.RMS * toStored;
                else if (ratioReference != null)
                    metrics.RMSRef = ratioReference.Value;
                // Only a capture snapshots the per-component deviation RMS values; an entered or
                // stored reference leaves them as they were.
                if (capture)
                {
                    metrics.MPXDevRMSRef = metrics.MPXDevRMS;
                    metrics.MonoDevRMSRef = metrics.MonoDevRMS;
                    metrics.StereoDevRMSRef = metrics.StereoDevRMS;
                    metrics.LeftDevRMSRef = metrics.LeftDevRMS;
                    metrics.RightDevRMSRef = metrics.RightDevRMS;
                    metrics.PilotDevRMSRef = metrics.PilotDevRMS;
                    metrics.RDSDevRMSRef = metrics.RDSDevRMS;
                }
                if (ratioReference != null)
                    ratioReference.Value = metrics.RMSRef * toStored;
            }
        }
        public void StoreRefTrace()
        {
            // While the measurement is not prepared the call does nothing, so the reference trace
            // and its empty flag stay as they were.
            if (base.IsPrepared)
            {
                // count starts at the live trace length; each of the other cases resets it to its
                // own source array's length, so the copy matches that source.
                int count = _results.DemodTraceY.Length;
                Keysight.SA.Data.IDoubleParameter _normalizationFactor = base.DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRefTraceDeviation");

                // A source value outside these four cases copies nothing, yet the trace is still
                // published and flagged non-empty below.
                switch ((DemodTrace)_refTraceSource.Value)
                {
                    case DemodTrace.Demod:
                        _results.DemodTraceY.CopyTo<double>(_results.RefDemodTraceY, 0, 0, count, true);
                        // The normalization factor is computed from the same trace that was
                        // copied, so the stored deviation matches the stored reference.
                        _normalizationFactor.Value = GetNormalizeFactor(DemodTrace.Demod);
                        break;
                    case DemodTrace.DemodMax:
                        count = _results.DemodMaxTraceY.Length;
                        _results.DemodMaxTraceY.CopyTo<double>(_results.RefDemodTraceY, 0, 0, count, true);
                        _normalizationFactor.Value = GetNormalizeFactor(DemodTrace.DemodMax);
                        break;
                    case DemodTrace.DemodMin:
                        count = _results.DemodMinTraceY.Length;
                        _results.DemodMinTraceY.CopyTo<double>(_results.RefDemodTraceY, 0, 0, count, true);
                        _normalizationFactor.Value = GetNormalizeFactor(DemodTrace.DemodMin);
                        break;
                    case DemodTrace.DemodAvg:
                        count = _results.DemodAvgTraceY.Length;
                        _results.DemodAvgTraceY.CopyTo<double>(_results.RefDemodTraceY, 0, 0, count, true);
                        _normalizationFactor.Value = GetNormalizeFactor(DemodTrace.DemodAvg);
                        break;
                }

                // The double array is copied into its float companion and published as the list
                // value that the reference trace parameter exposes.
                _refDemodTraceY.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RefDemodTraceY, _results.RefDemodTraceY_Float);
                _isRefTraceEmpty.Value = false;
            }
        }
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            // The abort flag is recorded before the inner measurement is told to abort.
            _isAborted = true;

            _macMeas.Abort();
        }
    }
}
