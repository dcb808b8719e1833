// Stand-in for the host platform's services: the measurement state machine (BriroDor.StateMachine) that a
// measurement holds. An initiate runs setup, then acquisition and result processing for every set point,
// for as many averages as asked (or once), then returns to idle; abort and pause stop it between steps. It enters its
// done state after each set point too (the measurement's done handler, before the next set point's acquisition).
// A cycle that an abort stops returns to idle too, and tells the measurement so (its aborted handler).
using System;
using BriroDor.StateMachine.MeasStateMachine;

namespace BriroDor.StateMachine
{
    public class MeasurementStateMachine
    {
        readonly Action _setup, _acquisition, _processResults, _done, _setPointDone, _aborted;
        bool _abortRequested;

        public MeasurementStateMachine(Action setup, Action acquisition, Action processResults, Action done, Action setPointDone = null, Action aborted = null)
        {
            _setup = setup; _acquisition = acquisition; _processResults = processResults; _done = done; _setPointDone = setPointDone; _aborted = aborted;
        }

        public MeasState CurState { get; private set; } = MeasState.Idle;
        public bool IsIdle => CurState == MeasState.Idle;
        public bool ContinuousMode { get; set; }
        public bool AverageState { get; set; }
        public bool AverageAutoIncrement { get; set; } = true;
        public int AverageNumber { get; set; } = 1;
        public int AverageCounter { get; set; }
        public int AverageCounterNoLimit { get; set; }
        public int NumSetPoints { get; set; } = 1;
        public int SetPointCounter { get; set; }
        public bool SkipInitiate { get; set; }
        public bool SignalAbortEntryWhenIdle { get; set; }
        public bool SweepingAndMeasuring { get; set; }
        public bool IsMeasValid { get; set; } = true;
        public bool IsDirty { get; set; }
        public bool RestartPending { get; set; }

        public void SignalInitiateMeas()
        {
            if (SkipInitiate || CurState != MeasState.Idle) return;
            _abortRequested = false;
            CurState = MeasState.Setup;
            AverageCounter = 0; AverageCounterNoLimit = 0; SetPointCounter = 0; IsDirty = false; RestartPending = false;
            _setup?.Invoke();
            CurState = MeasState.MEASURING;
            SweepingAndMeasuring = true;
            try
            {
                do
                {
                    for (int p = 0; p < Math.Max(1, NumSetPoints); p++)
                    {
                        if (!Proceed()) return;
                        _acquisition?.Invoke();
                        SetPointCounter++;
                        if (p < NumSetPoints - 1) _setPointDone?.Invoke();
                    }
                    if (!Proceed()) return;
                    if (AverageAutoIncrement) { AverageCounterNoLimit++; if (AverageCounter < Math.Max(1, AverageNumber)) AverageCounter++; }
                    _processResults?.Invoke();
                } while (AverageState && AverageCounterNoLimit < Math.Max(1, AverageNumber) && AverageAutoIncrement);
                _done?.Invoke();
            }
            finally
            {
                SweepingAndMeasuring = false;
                CurState = MeasState.Idle;
                if (_abortRequested) _aborted?.Invoke();
            }
        }

        // A paused machine waits for resume or abort; here nothing else runs meanwhile, so it stops at that step.
        bool Proceed() => !_abortRequested && CurState != MeasState.Paused;

        public void SignalAbortMeas() => Abort();
        public void Abort()
        {
            if (CurState == MeasState.Idle && !SignalAbortEntryWhenIdle) return;
            _abortRequested = true;
            if (!SweepingAndMeasuring) CurState = MeasState.Idle;
        }
        public void Pause() { if (CurState == MeasState.MEASURING) CurState = MeasState.Paused; }
        public void Resume() { if (CurState == MeasState.Paused) CurState = MeasState.MEASURING; }
    }
}
