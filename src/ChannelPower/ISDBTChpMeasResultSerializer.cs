/*
 * Collects ISDBT channel power results from the data dictionary by key and emits them as numbered
 * results chosen by the current view. When a "Y Axis Unit" entry exists, power values are
 * converted from dBm into that unit using the stored impedance. Otherwise the stored values are
 * emitted unchanged. The RF spectrum view emits the power pair and the first result trace. The
 * shoulder attenuation view emits pass/fail, the three attenuations and the four maximum shoulder
 * values.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class ISDBTChpMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Passes everything to the base serializer and adds no state of its own.
        /// </summary>
        public ISDBTChpMeasResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        /// <summary>
        /// Reads all keys every time it runs, whichever view is active, then emits only the set
        /// that belongs to the current view.
        /// </summary>
        protected override void AddResults()
        {
            IEnumParameter viewSelection = _dataDictionary.SafeGet<IEnumParameter>("View Selection");

            IDoubleParameter channelPowerResult = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            IDoubleParameter powerSpectralDensityResult = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            // Index 0 holds channel power and index 1 holds power spectral density. Both stay 0
            // only if neither branch below assigns them.
            double[] totalPowerResult = new double[] { 0, 0 };
            // The presence of the unit key, not its value, decides whether conversion happens.
            // Unit and impedance are looked up again for each converted value.
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                totalPowerResult[0] = YAxisConversion.ConvertFromDbm(
                    channelPowerResult.Value,
                    _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));

                totalPowerResult[1] = YAxisConversion.ConvertFromDbm(
                    powerSpectralDensityResult.Value,
                    _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                totalPowerResult[0] = channelPowerResult.Value;
                totalPowerResult[1] = powerSpectralDensityResult.Value;
            }

            IDoubleParameter overallShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            IDoubleParameter lowerShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            IDoubleParameter upperShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            // Stored in the order overall, lower, upper. The attenuation values are copied as read
            // and never converted to the amplitude unit.
            double[] shoulderAttenResult = new double[] { 0, 0, 0 };
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                shoulderAttenResult[0] = overallShouAttenResult.Value;
                shoulderAttenResult[1] = lowerShouAttenResult.Value;
                shoulderAttenResult[2] = upperShouAttenResult.Value;
            }
            else
            {
                shoulderAttenResult[0] = overallShouAttenResult.Value;
                shoulderAttenResult[1] = lowerShouAttenResult.Value;
                shoulderAttenResult[2] = upperShouAttenResult.Value;
            }


            IDoubleParameter lowerMaxShouFreqResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            IDoubleParameter lowerMaxShouPowerResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            IDoubleParameter upperMaxShouFreqResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            IDoubleParameter upperMaxShouPowerResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");

            // Order is lower frequency, lower power, upper frequency, upper power; only the power
            // entries go through the amplitude conversion.
            double[] maxShouParams = new double[4] { 0, 0, 0, 0 };

            // Frequency entries 0 and 2 are never converted. Only power entries 1 and 3 go through
            // the conversion.
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                maxShouParams[0] = lowerMaxShouFreqResult.Value;
                maxShouParams[1] = YAxisConversion.ConvertFromDbm(
                    lowerMaxShouPowerResult.Value,
                    _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                maxShouParams[2] = upperMaxShouFreqResult.Value;
                maxShouParams[3] = YAxisConversion.ConvertFromDbm(
                    upperMaxShouPowerResult.Value,
                    _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                maxShouParams[0] = lowerMaxShouFreqResult.Value;
                maxShouParams[1] = lowerMaxShouPowerResult.Value;
                maxShouParams[2] = upperMaxShouFreqResult.Value;
                maxShouParams[3] = upperMaxShouPowerResult.Value;
            }

            IBooleanParameter passFailStatus = _dataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");

            // Only the first element of the trace array is emitted.
            var trace = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            // The default label shares the RF spectrum branch, so any view value other than
            // ShoulderAtten produces spectrum results.
            switch ((enumViewSelectISDBT)viewSelection.Value)
            {
                case enumViewSelectISDBT.RFSpectrum:
                default:
                    AddMeasResult(1, totalPowerResult);
                    AddMeasResult(2, trace[0].Value);
                    break;
                case enumViewSelectISDBT.ShoulderAtten:
                    // In this view result 1 is the pass/fail boolean rather than the power pair.
                    AddMeasResult(1, passFailStatus.Value);
                    AddMeasResult(2, shoulderAttenResult);
                    AddMeasResult(3, maxShouParams);
                    break;
            }
        }
    }
}
