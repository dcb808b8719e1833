using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    internal class CaptureTimeDepInfo : DataObjDepInfo
    {
       /// <summary>
       /// Capture time follows sweep time, the PvT sweep time and the average number, so a change
       /// in any of them re-triggers this dep.
       /// </summary>
       protected static string[] superiorNames = new string[] { "SweepTimeDepInfo", "PvtSweepTimeDepInfo", "AverageNumberDepInfo" };
        
        protected ITimeFreqParameter _captureTime;
        protected ITimeParameter _sweepTime;
        protected IIntParameter _averageNumber;
        
        public CaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeFreqParameter>(@"CaptureTime"), data, superiorNames, "CaptureTimeDepInfo")
        {

            _captureTime = _externalObj as ITimeFreqParameter;
            _averageNumber = _data.SafeGetIfExists<IIntParameter>("Average Number");  //AverageNumber keyword will not work
            _sweepTime = _data.SafeGetIfExists<ITimeParameter>("Sweep Time"); //Sweep Time keyword will not work

        }
       //first change only when one of the superiors change
        public override void FirstChange()
        {
            base.FirstChange();
            // When a superior changes first, the trace count is derived from capture time before
            // capture time is recomputed.
            CalculateTracesAcquisitionTime();
        }
        //adjust is always called when we touch the dependent variable setting if any of the superiors 
        //have actually changed.  Not the case for Overrides.  Overrides may call < adjust> on all bNdi's
        public override void Adjust()
        {
            base.Adjust();
            // Keeps capture time equal to average number times sweep time after any adjustment.
            CalculateCaptureTime();
        }
        protected void CalculateTracesAcquisitionTime()
        {
            if (_averageNumber != null && _sweepTime != null)
            {
                int numberOfTraces = _averageNumber.Value; // Don't Need Read-Back
                double numberOfTracesDouble = Convert.ToDouble(numberOfTraces);

                // A zero sweep time keeps the current average number instead of dividing by zero.
                if (_sweepTime.Value != 0)
                {
                    numberOfTracesDouble = _captureTime.Value / _sweepTime.Value;
                }

                // Guards the double to int conversion, which would overflow for ratios at or above
                // Int32.MaxValue.
                if (numberOfTracesDouble < Int32.MaxValue)
                {
                    // Convert.ToInt32 rounds to nearest even; 10 ms over 3 ms gives 3.33 and so 3
                    // traces.
                    numberOfTraces = Convert.ToInt32(numberOfTracesDouble);
                }
                else
                {
                    numberOfTraces = Int32.MaxValue;
                }

                // Check for limits
                if (numberOfTraces > _averageNumber.MaxValue) numberOfTraces = _averageNumber.MaxValue;
                else if (numberOfTraces < _averageNumber.MinValue) numberOfTraces = _averageNumber.MinValue;

                // update the value of Trace Count   depeninfo ---> AverageNumberDepInfo
                if (numberOfTraces != _averageNumber.Value)
                {
                    _averageNumber.Value = numberOfTraces;
                }


                // Re calculating the Capture Time
                double newSweepTime = _captureTime.Value / numberOfTraces;

                // Check for limits
                if (newSweepTime < _sweepTime.MinValue) newSweepTime = _sweepTime.MinValue;
                if (newSweepTime > _sweepTime.MaxValue) newSweepTime = _sweepTime.MaxValue;

                // update the value of Trace Count Trace Capture time   depeninfo ---> SweepTimeNdInfo
                if (newSweepTime > 0)
                {
                    _sweepTime.Value = newSweepTime;
                }

                // Update the values of Capture Time  depinfo--->captureTimeDepInfo
                CalculateCaptureTime();
            }
        }

        protected void CalculateCaptureTime()
        {
            if (_averageNumber != null && _sweepTime != null)
            {
                _captureTime.Value = _averageNumber.Value * _sweepTime.Value;
            }
            else
            {
                // Without both superiors present, capture time falls back to its default of 0.
                _captureTime.Value = _captureTime.DefaultValue;
            }
        }
	}
}
