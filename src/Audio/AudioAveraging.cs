/*
 * Keeps running averages of audio frequency, level, distortion and SINAD in parameters shared
 * through the data dictionary. Each DoAverage call takes one reading. With averaging off it stores
 * the reading directly. With averaging on it folds the reading into the stored values through
 * NumericAverage, weighted by the counter. In Repeated mode the counter restarts after reaching
 * the average number. In Exponential mode the counter keeps growing while the weight stays fixed
 * at the average number. Level is scaled by the attenuation in dB before it is stored.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Audio
{
    public class AudioAveraging : IAudioAveraging
    {
        private IFrequencyParameter _audioFreq;
        private IAmplitudeParameter _audioLevel;
        private IDoubleParameter _audioDist;
        private IDoubleParameter _audioSinad;
        private IExpRepeatParameter _averageMode;
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        private IRelativeAmplitudeParameter _audioAtten;

        public int AvgCounter { get; private set; }

        public AudioAveraging(IDataDictionary data)
        {
            _averageMode = data.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = data.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = data.SafeGet<IIntParameter>("Average Number");
            _audioFreq = data.SafeGet<IFrequencyParameter>("AudioFreq");
            _audioLevel = data.SafeGet<IAmplitudeParameter>("AudioLevel");
            _audioDist = data.SafeGet<IDoubleParameter>("AudioDist");
            _audioSinad = data.SafeGet<IDoubleParameter>("AudioSinad");
            _audioAtten = data.SafeGet<IRelativeAmplitudeParameter>("AudioAtten");
        }

        public void DoAverage(float freq, float level, float dist, float sinad)
        {
            if (!_averageState.Value)
            {
                _audioFreq.Value = freq;
                // Converts the attenuation from dB to a linear voltage factor; for example, 20 dB
                // multiplies the level by 10.
                _audioLevel.Value = level * Math.Pow(10.0, _audioAtten.Value / 20);
                _audioDist.Value = dist;
                _audioSinad.Value = sinad;
                return;
            }

            // Once Repeated mode has reached the average number, the counter resets. The next
            // count is then 1, and NumericAverage with count 1 returns the new reading, which
            // drops the old average.
            if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeated
                && AvgCounter >= _averageNumber.Value)
            {
                ClearCounter();
            }

            AvgCounter++;

            level = (float)(level * Math.Pow(10.0, _audioAtten.Value / 20));

            //Exponential averaging after average counter reached the average number
            if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exponential
                && AvgCounter > _averageNumber.Value)
            {
                // In the exponential phase the weight stays at the average number; with number 10,
                // new = input/10 + old*9/10.
                _audioFreq.Value = NumericAverage(freq, _audioFreq.Value, _averageNumber.Value);
                _audioLevel.Value = NumericAverage(level, _audioLevel.Value, _averageNumber.Value);
                _audioDist.Value = NumericAverage(dist, _audioDist.Value, _averageNumber.Value);
                _audioSinad.Value = NumericAverage(sinad, _audioSinad.Value, _averageNumber.Value);
                return;
            }

            _audioFreq.Value = NumericAverage(freq, _audioFreq.Value, AvgCounter);
            _audioLevel.Value = NumericAverage(level, _audioLevel.Value, AvgCounter);
            _audioDist.Value = NumericAverage(dist, _audioDist.Value, AvgCounter);
            _audioSinad.Value = NumericAverage(sinad, _audioSinad.Value, AvgCounter);

            return;
        }

        // To provide static methods vs. instance methods so AudioAveraging could be used by other quality measurements.
        public static double NumericAverage(double input, double averagedVal, int currentCount)
        {
            if (currentCount <= 0)
            {
                throw new System.FormatException("currentCount must be larger than 0");
            }
            double inputSum = input + averagedVal * (currentCount - 1);
            double returnVal = inputSum / currentCount;
            if (double.IsNaN(returnVal) || double.IsInfinity(returnVal))
            {
                // A NaN or infinite result is stored as 999.0 instead.
                returnVal = 999.0;
            }
            return returnVal;
        }

        /// <summary>
        /// After a reset the next DoAverage counts 1, so its reading replaces the stored values.
        /// </summary>
        public void ClearCounter()
        {
            AvgCounter = 0;
        }
    }
}
