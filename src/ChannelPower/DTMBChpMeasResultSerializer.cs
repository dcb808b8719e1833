/*
 * Builds the result blocks returned for a DTMB channel power measurement. It reads measured values
 * from the shared data dictionary and emits numbered results through the base class. AddResults
 * gathers channel power, shoulder attenuation, maximum shoulder points and spectrum-mask data, and
 * converts amplitude values out of dBm when a "Y Axis Unit" entry exists. It then picks which
 * blocks to publish from the current view selection. Result numbers restart at 1 for each view, so
 * the same index carries different data in different views.
 */
using BriroDor.Application;
using BriroDor.Measurements;
using System;
using System.Linq;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    ///  Channel Power SCPI results serializer class.
    /// </summary>
    public class DTMBChpMeasResultSerializer : MeasResultSerializerBase
    {
        #region Constructor

        /// <summary>
        /// Channel Power measurement SCPI results serializer class constructor
        /// </summary> 
        public DTMBChpMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Registers the "View Selection" entry in the base class name table under the same
            // name it has in the dictionary.
            NameConversionTable.Add("View Selection", "View Selection");
        }
        #endregion

        /// <summary>
        ///  Setup SCPI results array.
        /// </summary>
        protected override void AddResults()
        {
            var viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            var channelPowerP = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            var psdP = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            // Index 0 holds channel power and index 1 holds power spectral density. Both are
            // converted from dBm to the chosen amplitude unit and impedance only when the
            // dictionary has a "Y Axis Unit" entry; otherwise the stored values pass through
            // unchanged.
            double[] rfspec = new double[2];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                rfspec[0] = YAxisConversion.ConvertFromDbm(channelPowerP.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                rfspec[1] = YAxisConversion.ConvertFromDbm(psdP.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                rfspec[0] = channelPowerP.Value;
                rfspec[1] = psdP.Value;
            }

            var shouattenP = _dataDictionary.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            var lowershouattenP = _dataDictionary.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            var uppershouattenP = _dataDictionary.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            // Overall, lower and upper attenuation values are copied as they are in both branches,
            // so no unit conversion applies to them.
            double[] shouatten = new double[3];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                shouatten[0] = shouattenP.Value;
                shouatten[1] = lowershouattenP.Value;
                shouatten[2] = uppershouattenP.Value;
            }
            else
            {
                shouatten[0] = shouattenP.Value;
                shouatten[1] = lowershouattenP.Value;
                shouatten[2] = uppershouattenP.Value;
            }

            var lowermaxfreqP = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            var lowermaxpowerP = _dataDictionary.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            var uppermaxfreqP = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            var uppermaxpowerP = _dataDictionary.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
            // Order is lower frequency, lower power, upper frequency, upper power; only the two
            // powers pass through the amplitude conversion.
            double[] maxlpower = new double[4];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                maxlpower[0] = lowermaxfreqP.Value;
                maxlpower[1] = YAxisConversion.ConvertFromDbm(lowermaxpowerP.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                maxlpower[2] = uppermaxfreqP.Value;
                maxlpower[3] = YAxisConversion.ConvertFromDbm(uppermaxpowerP.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                maxlpower[0] = lowermaxfreqP.Value;
                maxlpower[1] = lowermaxpowerP.Value;
                maxlpower[2] = uppermaxfreqP.Value;
                maxlpower[3] = uppermaxpowerP.Value;
            }

            var passFailStatus = _dataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");
            var rfSpectrumArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            var FailedPoints = _dataDictionary.SafeGet<SAListParameterArray<double>>("SpecMaskFailedPoints");
            var maskviewarray = _dataDictionary.SafeGet<SAListParameterArray<float>>("DTMBMaskViewTraceArray");

            // The failed-point count comes from the first list, and the second list must be at
            // least as long or the loops below index past its end. An empty first list yields an
            // empty array.
            int len = FailedPoints[0].Value.Length;
            double[] Failedfreq = new double[len];
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                // Each value from the second failed-point list is converted with the same unit and
                // impedance as the scalar powers, so three failed points give three converted
                // values in the same order.
                for (int i = 0; i < len; i++)
                {
                    Failedfreq[i] = YAxisConversion.ConvertFromDbm(FailedPoints[1].Value[i], _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                }
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    Failedfreq[i] = FailedPoints[1].Value[i];
                }
            }

            // Any view value other than the three named ones falls to the RF spectrum output,
            // which returns the two power scalars and the first trace.
            switch ((enumViewSelectDTMB)viewSelectionParam.Value)
            {
                case enumViewSelectDTMB.RFSpectrum:
                default:
                    AddMeasResult(1, rfspec);
                    AddMeasResult(2, rfSpectrumArray[0].Value);
                    break;
                // Returns the three attenuation values as result 1 and the four maximum-shoulder
                // values as result 2.
                case enumViewSelectDTMB.ShoulderAtten:
                    AddMeasResult(1, shouatten);
                    AddMeasResult(2, maxlpower);
                    break;
                // The mask view returns seven blocks: the pass/fail flag, the two power scalars,
                // the first trace, the second mask-view trace, and then the three failed-point
                // lists, of which only the second is unit-converted.
                case enumViewSelectDTMB.SpectrumMask:
                    AddMeasResult(1, passFailStatus);
                    AddMeasResult(2, rfspec);
                    AddMeasResult(3, rfSpectrumArray[0].Value);
                    AddMeasResult(4, maskviewarray[1].Value);
                    AddMeasResult(5, FailedPoints[0].Value);
                    AddMeasResult(6, Failedfreq);
                    AddMeasResult(7, FailedPoints[2].Value);
                    break;
            }
        }
    }
}
