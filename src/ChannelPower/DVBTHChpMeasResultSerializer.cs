/*
 * Gathers DVB-T/H channel power results from the shared data dictionary and serializes the set
 * that matches the currently selected view. AddResults is an override of the base serializer's
 * hook. It reads the view selection, then builds fixed-size arrays for channel power and PSD,
 * shoulder attenuation and the maximum shoulder points, and it also converts the amplitudes of the
 * failed spectrum-mask points. Absolute powers are converted out of dBm when a "Y Axis Unit" entry
 * exists. A switch on the view then passes the chosen values to AddMeasResult under result slot
 * indices, so what gets exported depends on the view at the time of the call.
 */
using System;
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Must be stateless class
    /// </summary>
    public class DVBTHChpMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Passes every argument to the base; the class declares no fields of its own, so all data
        /// comes from the dictionary given here.
        /// </summary>
        public DVBTHChpMeasResultSerializer(Object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName) :
            base(measSyncObject, keys, dic, appName, measName)
		{
		}

        /// <summary>
        /// Every result array is built before the view switch, so all dictionary entries read here
        /// must exist whichever view is active, even though only the selected view's values are
        /// added.
        /// </summary>
        protected override void AddResults()
        {
            IEnumParameter tempViewSelect = _dataDictionary.SafeGet<IEnumParameter>("View Selection");

            IDoubleParameter rfSpecResultChpResult = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            IDoubleParameter rfSpecResultPsdResult = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            // Slot 0 holds channel power and slot 1 power spectral density; when a "Y Axis Unit"
            // entry exists both are converted from dBm using that unit and the "Impedance" entry,
            // otherwise they are copied as stored.
            double[] rfSpectResult = new double[2];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                rfSpectResult[0] = YAxisConversion.ConvertFromDbm(rfSpecResultChpResult.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                rfSpectResult[1] = YAxisConversion.ConvertFromDbm(rfSpecResultPsdResult.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                rfSpectResult[0] = rfSpecResultChpResult.Value;
                rfSpectResult[1] = rfSpecResultPsdResult.Value;
            }

            IDoubleParameter overAllShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            IDoubleParameter lowerShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            IDoubleParameter upperShouAttenResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            double[] shoulderAttenResult = new double[3];
            // Like the remote query, export keeps the shoulder attenuations as relative dB values,
            // without amplitude conversion.
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                shoulderAttenResult[0] = overAllShouAttenResult.Value;
                shoulderAttenResult[1] = lowerShouAttenResult.Value;
                shoulderAttenResult[2] = upperShouAttenResult.Value;
            }
            else
            {
                shoulderAttenResult[0] = overAllShouAttenResult.Value;
                shoulderAttenResult[1] = lowerShouAttenResult.Value;
                shoulderAttenResult[2] = upperShouAttenResult.Value;
            }
            
            IDoubleParameter lowerMaxShouFreqResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            IDoubleParameter lowerMaxShouPowerResult = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            IDoubleParameter upperMaxShouFreqResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            IDoubleParameter upperMaxShouPowerResult = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
            // Order is lower frequency, lower power, upper frequency, upper power; only the two
            // power entries go through ConvertFromDbm, since the frequencies carry no amplitude
            // unit.
            double[] maxShouResult = new double[4];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                maxShouResult[0] = lowerMaxShouFreqResult.Value;
                maxShouResult[1] = YAxisConversion.ConvertFromDbm(lowerMaxShouPowerResult.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                maxShouResult[2] = upperMaxShouFreqResult.Value;
                maxShouResult[3] = YAxisConversion.ConvertFromDbm(upperMaxShouPowerResult.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                maxShouResult[0] = lowerMaxShouFreqResult.Value;
                maxShouResult[1] = lowerMaxShouPowerResult.Value;
                maxShouResult[2] = upperMaxShouFreqResult.Value;
                maxShouResult[3] = upperMaxShouPowerResult.Value;
            }


            IBooleanParameter passFailStatus = _dataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");
            IEnumParameter selectedMask = _dataDictionary.SafeGet<IEnumParameter>("Selected Mask");
            SAListParameterArray<float> spectrumTraceDataObjects = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            SAListParameterArray<double> specMaskFailPointsDataObjects = _dataDictionary.SafeGet<SAListParameterArray<double>>("SpecMaskFailedPoints");
            SAListParameterArray<float> dvbthSpecMaskTraceDataObjects = _dataDictionary.SafeGet<SAListParameterArray<float>>("DVBTHMaskViewTraceArray");

            // The failed-point list is read by position: entry 0 gives the count and is exported
            // unchanged, entry 1 holds the amplitudes converted below, and entry 2 is exported
            // unchanged. With three failed points, tempCount is 3, so entry 1 must hold at least
            // three values and convertedAmpl receives three of them.
            int tempCount = specMaskFailPointsDataObjects[0].Value.Length;
            double[] convertedAmpl = new double[tempCount];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                for (int i = 0; i < tempCount; i++)
                {
                    convertedAmpl[i] = YAxisConversion.ConvertFromDbm((double)specMaskFailPointsDataObjects[1].Value[i], _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                }
            }
            else
            {
                for (int i = 0; i < tempCount; i++)
                {
                    convertedAmpl[i] = (double)specMaskFailPointsDataObjects[1].Value[i];
                }
            }

            // The view value is cast to enumViewSelectDVBTH, and any value other than
            // ShoulderAtten or SpectrumMask falls to the RFSpectrum branch, which exports channel
            // power, PSD and the spectrum trace.
            switch ((enumViewSelectDVBTH)tempViewSelect.Value)
            {
                case enumViewSelectDVBTH.ShoulderAtten:
                    // In the shoulder view, the first slot receives the three relative
                    // attenuations and the trace slot receives the four maximum-shoulder values.
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_SERIALIZED, shoulderAttenResult);
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_TRACE_SERIALIZED, maxShouResult);
                    break;
                case enumViewSelectDVBTH.SpectrumMask:
                    // In the mask view the first two slots carry a boolean and an enum value
                    // rather than arrays. The channel power pair moves to the array slot and the
                    // mask data fills the char and string slots, so anyone reading the slots must
                    // map them according to the view.
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_SERIALIZED, passFailStatus.Value);
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_TRACE_SERIALIZED, selectedMask.Value);                    
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_ARRAY_SERIALIZED, rfSpectResult);
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_ARRAY_TRACE_SERIALIZED, spectrumTraceDataObjects[0].Value);
                    
                    // Entry 1 of the mask-view trace array is exported here, while the spectrum
                    // trace above uses entry 0 of its own array.
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_CHAR_SERIALIZED, dvbthSpecMaskTraceDataObjects[1].Value);

                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_STRING_SERIALIZED, specMaskFailPointsDataObjects[0].Value);
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_STRING_TRACE_SERIALIZED, convertedAmpl);                    
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_ARRAY_TRACE_CHAR_SERIALIZED, specMaskFailPointsDataObjects[2].Value);                   
                    break;
                case enumViewSelectDVBTH.RFSpectrum:
                default:
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_SERIALIZED, rfSpectResult);
                    AddMeasResult((int)MeasBase.DataDictionaryResultsIndex.VSA_CHPA_RESULTS_TRACE_SERIALIZED, spectrumTraceDataObjects[0].Value);
                    break;
            }            
        }
    }
}
