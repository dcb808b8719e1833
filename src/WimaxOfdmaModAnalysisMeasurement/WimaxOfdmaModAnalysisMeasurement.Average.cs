/*
 * Turns the latest single-acquisition WiMAX OFDMA modulation results into Avg, Max and SD
 * companion results, reading and writing every value as a named parameter in DataDictionary. The
 * Average method first looks up each source parameter and its companions by string key, then takes
 * one of two paths. When averaging applies, it folds the current value into running values through
 * Averaging.DoAverage or DoAbsAverage, all keyed by _averageCounter. Otherwise it copies the
 * current value straight across. Some running values persist only in the companion parameters and
 * others only in member fields, and in the averaging path the isBase flag decides whether the
 * preamble-dependent figures are computed or set to -999.
 */
using System;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using BriroDor.WimaxOfdma;
using Agilent.Vsa.Measurement.Interop;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UnitConversions;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger, IMeasurement,
                                                    IMeasStateMachine,
                                                    IDataContainer, IDataSerializerContainer, IDisposable
    {
        /// <summary>
        /// Performs averaging and updates maximum hold value.
        /// </summary>
        /// <param name="isBase">Indicates whether the signal is a base-station signal that carries a preamble.</param>
        private void Average(bool isBase)
        {
            // ResVmResRmsRce
            IDoubleParameter resRmsRce_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRce");
            // The keys are passed as they stand, and several use a casing that differs from the
            // variable names, such as "ResRmsEVMSD" for resRmsEvmSD and the "Sd" and "IndB"
            // suffixes in the preamble groups, so any new key must be spelled exactly. Every later
            // .Value access assumes that each lookup returned a parameter.
            IDoubleParameter resRmsRceAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceAvg");
            // The Rce parameters are the dB companions of the Evm percent parameters. In the
            // averaging path the Rce Avg, Max and SD are never averaged themselves: each is
            // derived from its Evm counterpart through ConvertPercentIntoDB once that counterpart
            // is updated.
            IDoubleParameter resRmsRceMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceMax");
            IDoubleParameter resRmsRceSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceSD");
            IDoubleParameter resRmsEvm_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvm");
            IDoubleParameter resRmsEvmAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvmAvg");
            IDoubleParameter resRmsEvmMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvmMax");
            IDoubleParameter resRmsEvmSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEVMSD");
            // The peak group follows the same four-part Rce/Evm pattern as the RMS group above,
            // with the scalar mean held in m_PkEvmScalarAvg.
            IDoubleParameter resPkRce_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkRce");
            IDoubleParameter resPkRceAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceAvg");
            IDoubleParameter resPkRceMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceMax");
            IDoubleParameter resPkRceSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceSD");
            IDoubleParameter resPkEvm_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvm");
            IDoubleParameter resPkEvmAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmAvg");
            IDoubleParameter resPkEvmMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmMax");
            IDoubleParameter resPkEvmSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmSD");
            // The carrier and symbol positions are integers. Their Max companions record where the
            // current maximum peak EVM was found; they are not a maximum of the positions
            // themselves.
            IIntParameter resPkRcePosCarr_tmp = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosCarr");
            IIntParameter resPkRcePosCarrMax_tmp = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosCarrMax");
            IIntParameter resPkRcePosSymb_tmp = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosSymb");
            IIntParameter resPkRcePosSymbMax_tmp = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosSymbMax");

            // ResVmResRmsDataRce
            IDoubleParameter resRmsPilotRce_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRce");
            // This group reads the ResRmsPilot keys and follows the same Rce/Evm pattern, with its
            // scalar mean kept in m_RmsPilotEvmScalarAvg.
            IDoubleParameter resRmsPilotRceAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceAvg");
            IDoubleParameter resRmsPilotRceMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceMax");
            IDoubleParameter resRmsPilotRceSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceSD");
            IDoubleParameter resRmsPilotEvm_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvm");
            IDoubleParameter resRmsPilotEvmAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmAvg");
            IDoubleParameter resRmsPilotEvmMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmMax");
            IDoubleParameter resRmsPilotEvmSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmSD");

            // ResVmResRmsUnmodRce
            IDoubleParameter resRmsUnmodRce_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRce");
            // The unmodulated group repeats the same Rce/Evm pattern, with its scalar mean kept in
            // m_RmsUnmodEvmScalarAvg.
            IDoubleParameter resRmsUnmodRceAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceAvg");
            IDoubleParameter resRmsUnmodRceMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceMax");
            IDoubleParameter resRmsUnmodRceSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceSD");
            IDoubleParameter resRmsUnmodEvm_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvm");
            IDoubleParameter resRmsUnmodEvmAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmAvg");
            IDoubleParameter resRmsUnmodEvmMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmMax");
            IDoubleParameter resRmsUnmodEvmSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmSD");

            // ResVmResRssi
            IDoubleParameter resRssi_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRssi");
            // RSSI has Avg, Max and SD companions, but its running values are kept in watts in
            // member fields, and in the averaging path they are computed only when isBase is true.
            IDoubleParameter resRssiAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRssiAvg");
            IDoubleParameter resRssiMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRssiMax");
            IDoubleParameter resRssiSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResRssiSD");

            // ResVmResFreqError
            IFrequencyParameter resFreqError_tmp = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqError");
            // Frequency error keeps its running mean, absolute maximum and SD directly in the
            // companion parameters, with no member-field copies.
            IFrequencyParameter resFreqErrorAvg_tmp = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorAvg");
            IFrequencyParameter resFreqErrorMax_tmp = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorMax");
            IFrequencyParameter resFreqErrorSD_tmp = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorSD");

            // ResVmResIqOffset
            IDoubleParameter resIqOffset_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffset");
            // IQ offset is treated as a dBm value: the averaging path converts it to watts,
            // averages it there and converts the results back.
            IDoubleParameter resIqOffsetAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetAvg");
            IDoubleParameter resIqOffsetMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetMax");
            IDoubleParameter resIqOffsetSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetSD");

            // ResVmResIqTimingSkew
            ITimeParameter resIqTimingSkew_tmp = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkew");
            // Timing skew has only Avg and Max companions, so neither path writes a spread for it.
            ITimeParameter resIqTimingSkewAvg_tmp = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkewAvg");
            ITimeParameter resIqTimingSkewMax_tmp = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkewMax");

            // ResVmResIqQuadErr
            IDoubleParameter resIqQuadErr_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErr");
            // Quadrature error likewise has only Avg and Max companions and no spread.
            IDoubleParameter resIqQuadErrAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErrAvg");
            IDoubleParameter resIqQuadErrMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErrMax");

            // ResVmResIqGainImb
            IRelativeAmplitudeParameter ResIqGainImb_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImb");
            // The source gain imbalance is read as a linear ratio, while its Avg and Max are
            // written in dB in both paths, so the source and its companions are in different
            // units.
            IRelativeAmplitudeParameter ResIqGainImbAvg_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbAvg");
            IRelativeAmplitudeParameter ResIqGainImbMax_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbMax");

            // ResVmResSymbClockErr
            IDoubleParameter ResSymbClockErr_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErr");
            // Symbol clock error keeps its mean, absolute maximum and SD in the companion
            // parameters, the same way frequency error does.
            IDoubleParameter ResSymbClockErrAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrAvg");
            IDoubleParameter ResSymbClockErrMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrMax");
            IDoubleParameter ResSymbClockErrSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrSD");

            // ResVmResSyncCorr
            IDoubleParameter ResSyncCorr_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorr");
            // Sync correlation has the same four parameters, but its Max uses the plain Maximum
            // type rather than AbsMax.
            IDoubleParameter ResSyncCorrAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrAvg");
            IDoubleParameter ResSyncCorrMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrMax");
            IDoubleParameter ResSyncCorrSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrSD");

            // ResVmResTimeOffset
            ITimeParameter ResTimeOffset_tmp = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffset");
            // Time offset is handled like frequency error: mean, absolute maximum and SD, all held
            // in the companion parameters.
            ITimeParameter ResTimeOffsetAvg_tmp = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetAvg");
            ITimeParameter ResTimeOffsetMax_tmp = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetMax");
            ITimeParameter ResTimeOffsetSD_tmp = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetSD");

            // ResVmResTotalPower
            IAmplitudeParameter ResTotalPower_tmp = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPower");
            // Total power is averaged in watts through member fields whatever the value of isBase,
            // and only the dBm conversions are written back to the parameters.
            IAmplitudeParameter ResTotalPowerAvg_tmp = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerAvg");
            IAmplitudeParameter ResTotalPowerMax_tmp = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerMax");
            IAmplitudeParameter ResTotalPowerSD_tmp = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerSD");

            // ResVmResPwmblRce
            IDoubleParameter resPmblRce_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRce");
            // The preamble Rce has both a percent form and a dB form, and each form has its own
            // Avg, Max and SD.
            IDoubleParameter resPmblRceAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceAvg");
            IDoubleParameter resPmblRceMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceMax");
            IDoubleParameter resPmblRceSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceSd");
            // The dB source parameter is read only by the non-averaging path. The averaging path
            // derives all three dB companions from the percent statistics instead.
            IDoubleParameter resPmblRceInDB_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndB");
            IDoubleParameter resPmblRceInDBAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBAvg");
            IDoubleParameter resPmblRceInDBMax_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBMax");
            IDoubleParameter resPmblRceInDBSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBSd");

            // ResVmResPwmblPcinrR1
            IDoubleParameter resPmblPcinrR1_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1");
            // The R1 and R3 preamble figures are averaged as linear values after DbmToWatt, and
            // only for base signals. Otherwise their companions get -999.
            IDoubleParameter resPmblPcinrR1Avg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Avg");
            IDoubleParameter resPmblPcinrR1Max_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Max");
            IDoubleParameter resPmblPcinrR1SD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Sd");


            // ResVmResPwmblPcinrR3
            IDoubleParameter resPmblPcinrR3_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3");
            IDoubleParameter resPmblPcinrR3Avg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Avg");
            IDoubleParameter resPmblPcinrR3Max_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Max");
            IDoubleParameter resPmblPcinrR3SD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Sd");


            // ResVmResPwmblBoosting
            IRelativeAmplitudeParameter resPmblBoosting_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoosting");
            // Boosting is read as a linear ratio, and its Avg and Max are written in dB. Its SD is
            // -999 on every path.
            IRelativeAmplitudeParameter resPmblBoostingAvg_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingAvg");
            IRelativeAmplitudeParameter resPmblBoostingMax_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingMax");
            IRelativeAmplitudeParameter resPmblBoostingSD_tmp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingSd");


            // ResVmResPwmblNumOfErrors
            IIntParameter resPmblNumOfErrors_tmp = DataDictionary.SafeGet<IIntParameter>("ResPmblNumOfErrors");
            // The error count source and its Max are integers, while Avg and SD are doubles, so
            // the average can be fractional while the maximum stays a whole count.
            IDoubleParameter resPmblNumOfErrorsAvg_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblNumOfErrorsAvg");
            IIntParameter resPmblNumOfErrorsMax_tmp = DataDictionary.SafeGet<IIntParameter>("ResPmblNumOfErrorsMax");
            IDoubleParameter resPmblNumOfErrorsSD_tmp = DataDictionary.SafeGet<IDoubleParameter>("ResPmblNumOfErrorsSd");


            // Averaging runs only when it is switched on, the average count is above 1 and
            // auto-detect is inactive. In every other case the else branch copies the
            // single-acquisition values into the Avg and Max parameters instead.
            if (_averageState.Value && _averageNumber.Value > 1 && !(bool)m_AutoDetectActive)
            {
                // resVmResRmsRce
                m_RmsEvmScalarAvg = Averaging.DoAverage(resRmsEvm_tmp.Value, m_RmsEvmScalarAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                // The Avg parameter holds the Rms-type running value, and the Scalar-type mean
                // exists only in m_RmsEvmScalarAvg. Both are separate running values fed the same
                // sample and the same counter.
                resRmsEvmAvg_tmp.Value = Averaging.DoAverage(resRmsEvm_tmp.Value, resRmsEvmAvg_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                // The Max parameter is itself the running maximum: it is read and written back on
                // every call, so anything that writes it between calls changes what the next call
                // compares against.
                resRmsEvmMax_tmp.Value = Averaging.DoAverage(resRmsEvm_tmp.Value, resRmsEvmMax_tmp.Value, _averageCounter.Value, Averaging.AverageType.Maximum);
                // The SD feeds the deviation from the running scalar mean into an RMS average. The
                // scalar mean therefore has to be updated first, on the line above, so this
                // acquisition is already included.
                resRmsEvmSD_tmp.Value = Averaging.DoAverage(resRmsEvm_tmp.Value - m_RmsEvmScalarAvg, resRmsEvmSD_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                // The three dB values are converted only after all three percent statistics
                // include this acquisition, so the Rce and Evm companions always describe the same
                // set of acquisitions.
                resRmsRceAvg_tmp.Value = this.ConvertPercentIntoDB(resRmsEvmAvg_tmp.Value);
                resRmsRceMax_tmp.Value = this.ConvertPercentIntoDB(resRmsEvmMax_tmp.Value);
                resRmsRceSD_tmp.Value = this.ConvertPercentIntoDB(resRmsEvmSD_tmp.Value);

                // Peak EVM repeats the order used above: the scalar mean is updated first, then
                // the Avg, the Max and finally the SD that depends on that mean.
                m_PkEvmScalarAvg = Averaging.DoAverage(resPkEvm_tmp.Value, m_PkEvmScalarAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                resPkEvmAvg_tmp.Value = Averaging.DoAverage(resPkEvm_tmp.Value, resPkEvmAvg_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                resPkEvmMax_tmp.Value = Averaging.DoAverage(resPkEvm_tmp.Value, resPkEvmMax_tmp.Value, _averageCounter.Value, Averaging.AverageType.Maximum);
                // The deviation here uses the m_PkEvmScalarAvg value updated two lines earlier, so
                // moving the SD line above it would measure against the previous mean.
                resPkEvmSD_tmp.Value = Averaging.DoAverage(resPkEvm_tmp.Value - m_PkEvmScalarAvg, resPkEvmSD_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                resPkRceAvg_tmp.Value = this.ConvertPercentIntoDB(resPkEvmAvg_tmp.Value);
                resPkRceMax_tmp.Value = this.ConvertPercentIntoDB(resPkEvmMax_tmp.Value);
                resPkRceSD_tmp.Value = this.ConvertPercentIntoDB(resPkEvmSD_tmp.Value);

                // The peak location is copied only when this acquisition set the new maximum.
                // Exact equality works because a Maximum average returns one of its two inputs
                // unchanged.
                if (resPkEvmMax_tmp.Value == resPkEvm_tmp.Value)
                {
                    // When the current peak ties the previous maximum, the equality also holds,
                    // and the positions move to this acquisition.
                    resPkRcePosCarrMax_tmp.Value = resPkRcePosCarr_tmp.Value;
                    resPkRcePosSymbMax_tmp.Value = resPkRcePosSymb_tmp.Value;
                }

                // resVmResRmsDataRce
                m_RmsPilotEvmScalarAvg = Averaging.DoAverage(resRmsPilotEvm_tmp.Value, m_RmsPilotEvmScalarAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                // The pilot EVM Avg is an Rms-type running value held in its parameter, while the
                // scalar mean lives in m_RmsPilotEvmScalarAvg, which was updated just before.
                resRmsPilotEvmAvg_tmp.Value = Averaging.DoAverage(resRmsPilotEvm_tmp.Value, resRmsPilotEvmAvg_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                resRmsPilotEvmMax_tmp.Value = Averaging.DoAverage(resRmsPilotEvm_tmp.Value, resRmsPilotEvmMax_tmp.Value, _averageCounter.Value, Averaging.AverageType.Maximum);
                // The SD depends on the pilot scalar mean already including this acquisition, so
                // it has to stay after that update.
                resRmsPilotEvmSD_tmp.Value = Averaging.DoAverage(resRmsPilotEvm_tmp.Value - m_RmsPilotEvmScalarAvg, resRmsPilotEvmSD_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                resRmsPilotRceAvg_tmp.Value = this.ConvertPercentIntoDB(resRmsPilotEvmAvg_tmp.Value);
                resRmsPilotRceMax_tmp.Value = this.ConvertPercentIntoDB(resRmsPilotEvmMax_tmp.Value);
                resRmsPilotRceSD_tmp.Value = this.ConvertPercentIntoDB(resRmsPilotEvmSD_tmp.Value);

                // resVmResRmsUnmodRce
                m_RmsUnmodEvmScalarAvg = Averaging.DoAverage(resRmsUnmodEvm_tmp.Value, m_RmsUnmodEvmScalarAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                // The unmodulated EVM follows the same sequence: field mean, then the Rms Avg in
                // the parameter, then the Max and the SD.
                resRmsUnmodEvmAvg_tmp.Value = Averaging.DoAverage(resRmsUnmodEvm_tmp.Value, resRmsUnmodEvmAvg_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                resRmsUnmodEvmMax_tmp.Value = Averaging.DoAverage(resRmsUnmodEvm_tmp.Value, resRmsUnmodEvmMax_tmp.Value, _averageCounter.Value, Averaging.AverageType.Maximum);
                // The deviation is taken against m_RmsUnmodEvmScalarAvg as updated on the line
                // before the Avg.
                resRmsUnmodEvmSD_tmp.Value = Averaging.DoAverage(resRmsUnmodEvm_tmp.Value - m_RmsUnmodEvmScalarAvg, resRmsUnmodEvmSD_tmp.Value, _averageCounter.Value, Averaging.AverageType.Rms);
                // The dB companions are converted from the finished percent statistics, as in the
                // other EVM groups.
                resRmsUnmodRceAvg_tmp.Value = this.ConvertPercentIntoDB(resRmsUnmodEvmAvg_tmp.Value);
                resRmsUnmodRceMax_tmp.Value = this.ConvertPercentIntoDB(resRmsUnmodEvmMax_tmp.Value);
                resRmsUnmodRceSD_tmp.Value = this.ConvertPercentIntoDB(resRmsUnmodEvmSD_tmp.Value);


                // resVmResFreqError
                resFreqErrorAvg_tmp.Value = Averaging.DoAverage(resFreqError_tmp.Value, resFreqErrorAvg_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // AbsMax keeps the value with the largest magnitude, so a large negative frequency
                // error can become the reported maximum.
                resFreqErrorMax_tmp.Value = Averaging.DoAbsAverage(resFreqError_tmp.Value, resFreqErrorMax_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.AbsMax);
                // The deviation is taken against an average that already contains this
                // acquisition, so this line must stay after the Avg update.
                resFreqErrorSD_tmp.Value = Averaging.DoAverage(resFreqError_tmp.Value - resFreqErrorAvg_tmp.Value, resFreqErrorSD_tmp.Value,
                                _averageCounter.Value, Averaging.AverageType.Rms);

                //Calculated with IQ offset values converted to watts
                double iqOffsetLin = ConvertAmplitudeAndPower.DbmToWatt(resIqOffset_tmp.Value);
                // All three running IQ offset values live in member fields in watts. The
                // parameters only receive the dBm conversions, so the linear state is never
                // rebuilt from them.
                m_IqOffsetLinAvg = Averaging.DoAverage(iqOffsetLin, m_IqOffsetLinAvg, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // The maximum is taken in watts; because the dBm conversion keeps the order of
                // values, this gives the same result as taking the maximum in dBm.
                m_IqOffsetLinMax = Averaging.DoAverage(iqOffsetLin, m_IqOffsetLinMax, _averageCounter.Value,
                                Averaging.AverageType.Maximum);
                // The deviation uses m_IqOffsetLinAvg after this acquisition was added, so this
                // line must follow the mean update.
                m_IqOffsetSDLin = Averaging.DoAverage(iqOffsetLin - m_IqOffsetLinAvg, m_IqOffsetSDLin,
                                _averageCounter.Value, Averaging.AverageType.Rms);

                // Both conversions back to dBm happen after the three linear updates, so the
                // reported Avg and Max always include the current acquisition.
                resIqOffsetAvg_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_IqOffsetLinAvg);
                resIqOffsetMax_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_IqOffsetLinMax);
                // The SD in watts can be zero, for example when all acquisitions are identical.
                // The result is then whatever WattToDbm returns for zero, since no -999 guard
                // exists here as there is for the power figures.
                resIqOffsetSD_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_IqOffsetSDLin);
                // resVmResIqTimingSkew
                m_IqTimingSkewAvg = Averaging.DoAverage(resIqTimingSkew_tmp.Value, m_IqTimingSkewAvg, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // AbsMax keeps the skew with the largest magnitude, so a negative skew can be
                // reported as the maximum, with its sign kept.
                m_IqTimingSkewMax = Averaging.DoAbsAverage(resIqTimingSkew_tmp.Value, m_IqTimingSkewMax, _averageCounter.Value,
                                Averaging.AverageType.AbsMax);

                // The running values live in member fields rather than in the Avg and Max
                // parameters, so they carry over to the next call regardless of what is written to
                // the parameters.
                resIqTimingSkewAvg_tmp.Value = m_IqTimingSkewAvg;
                // Only the field values are copied out; the running maximum is never read back
                // from the parameter.
                resIqTimingSkewMax_tmp.Value = m_IqTimingSkewMax;

                // resVmResIqQuadErr
                m_IqQuadErrorAvg = Averaging.DoAverage(resIqQuadErr_tmp.Value, m_IqQuadErrorAvg, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // Quadrature error also uses AbsMax, so the largest error of either sign is kept.
                // No SD is computed for it.
                m_IqQuadErrorMax = Averaging.DoAbsAverage(resIqQuadErr_tmp.Value, m_IqQuadErrorMax, _averageCounter.Value,
                                Averaging.AverageType.AbsMax);

                // The parameters receive straight copies of the fields, because quadrature error
                // needs no unit conversion.
                resIqQuadErrAvg_tmp.Value = m_IqQuadErrorAvg;
                resIqQuadErrMax_tmp.Value = m_IqQuadErrorMax;


                // resVmResIqGainImb
                m_IqGainImbalanceAvg = Averaging.DoAverage(ResIqGainImb_tmp.Value, m_IqGainImbalanceAvg, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // The maximum is taken on the linear ratio before the log. Since 20·log10 is
                // increasing, this picks the same acquisition as a maximum taken in dB would.
                m_IqGainImbalanceMax = Averaging.DoAverage(ResIqGainImb_tmp.Value, m_IqGainImbalanceMax, _averageCounter.Value,
                                Averaging.AverageType.Maximum);

                // The gain imbalance is averaged as a linear voltage ratio, and 20·log10 turns it
                // into dB. For example, a ratio of 1.01 gives about 0.086 dB. A non-positive
                // average would make Log10 return NaN or negative infinity.
                ResIqGainImbAvg_tmp.Value = 20 * System.Math.Log10(m_IqGainImbalanceAvg);
                // The Max is converted with the same 20·log10 as the Avg, so both companions are
                // in dB while the fields stay linear.
                ResIqGainImbMax_tmp.Value = 20 * System.Math.Log10(m_IqGainImbalanceMax);

                // resVmResSymbClockErr
                ResSymbClockErrAvg_tmp.Value = Averaging.DoAverage(ResSymbClockErr_tmp.Value, ResSymbClockErrAvg_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // AbsMax keeps the clock error with the largest magnitude, with its sign kept. The
                // running value is read from and written back to the Max parameter.
                ResSymbClockErrMax_tmp.Value = Averaging.DoAbsAverage(ResSymbClockErr_tmp.Value, ResSymbClockErrMax_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.AbsMax);
                // The SD uses the Avg parameter as updated on the line before, so the deviation
                // includes this acquisition.
                ResSymbClockErrSD_tmp.Value = Averaging.DoAverage(ResSymbClockErr_tmp.Value - ResSymbClockErrAvg_tmp.Value, ResSymbClockErrSD_tmp.Value,
                                _averageCounter.Value, Averaging.AverageType.Rms);

                // resVmResSyncCorr
                ResSyncCorrAvg_tmp.Value = Averaging.DoAverage(ResSyncCorr_tmp.Value, ResSyncCorrAvg_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // With the plain Maximum type, the largest signed correlation value is kept, not
                // the one with the largest magnitude.
                ResSyncCorrMax_tmp.Value = Averaging.DoAverage(ResSyncCorr_tmp.Value, ResSyncCorrMax_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.Maximum);
                // The spread is computed from this acquisition's distance to the sync correlation
                // mean updated just above.
                ResSyncCorrSD_tmp.Value = Averaging.DoAverage(ResSyncCorr_tmp.Value - ResSyncCorrAvg_tmp.Value, ResSyncCorrSD_tmp.Value,
                                _averageCounter.Value, Averaging.AverageType.Rms);

                // resVmResTimeOffset
                ResTimeOffsetAvg_tmp.Value = Averaging.DoAverage(ResTimeOffset_tmp.Value, ResTimeOffsetAvg_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.Scalar);
                // Time offset uses AbsMax, so a large negative offset can become the reported
                // maximum.
                ResTimeOffsetMax_tmp.Value = Averaging.DoAbsAverage(ResTimeOffset_tmp.Value, ResTimeOffsetMax_tmp.Value, _averageCounter.Value,
                                Averaging.AverageType.AbsMax);
                // The deviation is measured against the Avg that already includes this
                // acquisition, which ties this line to the one above it.
                ResTimeOffsetSD_tmp.Value = Averaging.DoAverage(ResTimeOffset_tmp.Value - ResTimeOffsetAvg_tmp.Value, ResTimeOffsetSD_tmp.Value,
                                _averageCounter.Value, Averaging.AverageType.Rms);

                // RSSI is averaged only for base-station signals; otherwise its Avg, Max and SD
                // are set to -999.
                if (isBase) //Preamble is not available in the PermNET measurement
                {
                    // resVmResRssi Only for the base, because the PermNet does not have a preamble.
                    double Rssi_lin = ConvertAmplitudeAndPower.DbmToWatt(resRssi_tmp.Value);  
                    // Power is averaged in watts, then the Avg and Max are converted back to dBm.
                    m_RssiInWattAvg = Averaging.DoAverage(Rssi_lin, m_RssiInWattAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    // Three linear running values are kept in member fields: the Scalar mean, the
                    // Maximum and the Rms value. The Rms value is used only to derive the SD
                    // below.
                    m_RssiInWattMax = Averaging.DoAverage(Rssi_lin, m_RssiInWattMax, _averageCounter.Value, Averaging.AverageType.Maximum);
                    m_RssiInWattRms = Averaging.DoAverage(Rssi_lin, m_RssiInWattRms, _averageCounter.Value, Averaging.AverageType.Rms);

                    // Only the mean and the maximum are converted back to dBm; the Rms running
                    // value is never written to a parameter.
                    resRssiAvg_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_RssiInWattAvg);
                    resRssiMax_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_RssiInWattMax);

                    // The spread comes from |rms² − mean²|, worked in watts; the absolute value
                    // absorbs rounding when both terms are nearly equal. The result is a variance
                    // in W², so 5·log10 gives 10·log10 of the standard deviation. For example, rms
                    // 2e-3 W and mean 1e-3 W give 3e-6 W², and 5·log10(3e-6) ≈ −27.6.
                    double testRssi = Math.Abs((m_RssiInWattRms * m_RssiInWattRms) - (m_RssiInWattAvg * m_RssiInWattAvg));
                    // A zero difference would make Log10 return negative infinity. In that case
                    // the -999 placeholder is written instead.
                    if (testRssi > 0)
                    {
                        // This value is 10·log10 of the standard deviation in watts, so it is on
                        // the same dB scale as the other power figures.
                        resRssiSD_tmp.Value = 5 * Math.Log10(testRssi);
                    }
                    else
                    {
                        // -999 is the placeholder written for results that cannot be computed or
                        // do not apply, and it is used throughout this method.
                        resRssiSD_tmp.Value = -999;
                    }
                }
                else
                {
                    // For non-base signals the RSSI fields are neither read nor changed, so they
                    // keep whatever they held before, while the parameters are overwritten on
                    // every call.
                    resRssiAvg_tmp.Value = -999;
                    resRssiMax_tmp.Value = -999;
                    resRssiSD_tmp.Value = -999;
                }
                // resVmResTotalPower
                double TotalPower_lin = ConvertAmplitudeAndPower.DbmToWatt(ResTotalPower_tmp.Value);              

                // Total power is averaged on both base and non-base signals, in watts, using the
                // same three running values as RSSI.
                m_TotalPowerInWattAvg = Averaging.DoAverage(TotalPower_lin, m_TotalPowerInWattAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                m_TotalPowerInWattMax = Averaging.DoAverage(TotalPower_lin, m_TotalPowerInWattMax, _averageCounter.Value, Averaging.AverageType.Maximum);
                m_TotalPowerInWattRms = Averaging.DoAverage(TotalPower_lin, m_TotalPowerInWattRms, _averageCounter.Value, Averaging.AverageType.Rms);

                // The mean and the maximum go back to dBm; the Rms running value only feeds the
                // spread below.
                ResTotalPowerAvg_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_TotalPowerInWattAvg);
                ResTotalPowerMax_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_TotalPowerInWattMax);               
                // This is the same variance-in-watts form as RSSI. A difference of zero, which
                // happens when every acquisition so far read the same power, is reported as -999.
                double testTotalPower = Math.Abs((m_TotalPowerInWattRms * m_TotalPowerInWattRms) - (m_TotalPowerInWattAvg * m_TotalPowerInWattAvg));
                // The check keeps Log10 away from a zero argument. Any positive difference,
                // however small, gives a finite result.
                if (testTotalPower > 0)
                {
                    ResTotalPowerSD_tmp.Value = 5 * Math.Log10(testTotalPower);
                }
                else
                {
                    ResTotalPowerSD_tmp.Value = -999;
                }

                // ResVmResPwmblRce
                m_PreambleRceScalarAvg = Averaging.DoAverage(resPmblRce_tmp.Value, m_PreambleRceScalarAvg, _averageCounter.Value,
                    Averaging.AverageType.Scalar);
                // The preamble Rce mirrors the EVM groups: the scalar mean is kept in a field and
                // the Rms-type Avg in the parameter. It is averaged for base and non-base signals
                // alike.
                resPmblRceAvg_tmp.Value = Averaging.DoAverage(resPmblRce_tmp.Value, resPmblRceAvg_tmp.Value, _averageCounter.Value,
                    Averaging.AverageType.Rms);
                resPmblRceMax_tmp.Value = Averaging.DoAverage(resPmblRce_tmp.Value, resPmblRceMax_tmp.Value, _averageCounter.Value,
                    Averaging.AverageType.Maximum);
                // The SD uses m_PreambleRceScalarAvg, which was updated first for this reason.
                resPmblRceSD_tmp.Value = Averaging.DoAverage(resPmblRce_tmp.Value - m_PreambleRceScalarAvg, resPmblRceSD_tmp.Value, _averageCounter.Value,
                    Averaging.AverageType.Rms);

                // The dB forms are derived from the finished percent statistics through
                // ConvertPercentIntoDB, not from the dB source parameter.
                resPmblRceInDBAvg_tmp.Value = this.ConvertPercentIntoDB(resPmblRceAvg_tmp.Value);
                resPmblRceInDBMax_tmp.Value = this.ConvertPercentIntoDB(resPmblRceMax_tmp.Value);
                resPmblRceInDBSD_tmp.Value = this.ConvertPercentIntoDB(resPmblRceSD_tmp.Value);

                // The two preamble CINR figures are averaged only for base signals.
                if (isBase)
                {
                    // ResVmResPwmblPcinrR1
                    double PmblPcinrR1_lin = ConvertAmplitudeAndPower.DbmToWatt(resPmblPcinrR1_tmp.Value);
                    // The value is converted as if it were dBm, so 10 and 20 become 0.01 W and 0.1
                    // W. Any averaging in this linear form therefore weights the higher reading
                    // far more than averaging the dB numbers would.
                    m_PreamblePcinrR1Avg = Averaging.DoAverage(PmblPcinrR1_lin, m_PreamblePcinrR1Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    m_PreamblePcinrR1Max = Averaging.DoAverage(PmblPcinrR1_lin, m_PreamblePcinrR1Max, _averageCounter.Value,
                        Averaging.AverageType.Maximum);
                    m_PreamblePcinrR1Rms = Averaging.DoAverage(PmblPcinrR1_lin, m_PreamblePcinrR1Rms, _averageCounter.Value,
                        Averaging.AverageType.Rms);

                    // Only the mean and the maximum are converted back; the Rms running value
                    // feeds nothing but the spread below.
                    resPmblPcinrR1Avg_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_PreamblePcinrR1Avg);
                    resPmblPcinrR1Max_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_PreamblePcinrR1Max);

                    // This is the same variance-in-linear-units form as RSSI, applied to the R1
                    // preamble figure after the dBm-to-watt conversion.
                    double testPreambleR1 = Math.Abs((m_PreamblePcinrR1Rms * m_PreamblePcinrR1Rms) - (m_PreamblePcinrR1Avg * m_PreamblePcinrR1Avg));
                    // A zero difference writes the -999 placeholder instead of calling Log10.
                    if (testPreambleR1 > 0)
                    {
                        resPmblPcinrR1SD_tmp.Value = 5 * Math.Log10(testPreambleR1);
                    }
                    else
                    {
                        resPmblPcinrR1SD_tmp.Value = -999;
                    }

                    // ResVmResPwmblPcinrR3
                    double PmblPcinrR3_lin = ConvertAmplitudeAndPower.DbmToWatt(resPmblPcinrR3_tmp.Value);
                    // R3 uses its own three running member fields, handled exactly like R1.
                    m_PreamblePcinrR3Avg = Averaging.DoAverage(PmblPcinrR3_lin, m_PreamblePcinrR3Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    m_PreamblePcinrR3Max = Averaging.DoAverage(PmblPcinrR3_lin, m_PreamblePcinrR3Max, _averageCounter.Value,
                        Averaging.AverageType.Maximum);
                    m_PreamblePcinrR3Rms = Averaging.DoAverage(PmblPcinrR3_lin, m_PreamblePcinrR3Rms, _averageCounter.Value,
                        Averaging.AverageType.Rms);

                    // Both values are converted back with WattToDbm, so the result is on the same
                    // dB scale as the source.
                    resPmblPcinrR3Avg_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_PreamblePcinrR3Avg);
                    resPmblPcinrR3Max_tmp.Value = ConvertAmplitudeAndPower.WattToDbm(m_PreamblePcinrR3Max);

                    // This is the same variance-in-linear-units form, applied to the R3 preamble
                    // figure.
                    double testPreambleR3 = Math.Abs((m_PreamblePcinrR3Rms * m_PreamblePcinrR3Rms) - (m_PreamblePcinrR3Avg * m_PreamblePcinrR3Avg));
                    // The same zero check as for R1 keeps Log10 finite.
                    if (testPreambleR3 > 0)
                    {
                        resPmblPcinrR3SD_tmp.Value = 5 * Math.Log10(testPreambleR3);
                    }
                    else
                    {
                        resPmblPcinrR3SD_tmp.Value = -999;
                    }
                }
                else
                {
                    // For non-base signals the R1 and R3 member fields are left untouched, and
                    // only the parameters receive the placeholder.
                    resPmblPcinrR1Avg_tmp.Value = -999;
                    resPmblPcinrR1Max_tmp.Value = -999;
                    resPmblPcinrR1SD_tmp.Value = -999;

                    resPmblPcinrR3Avg_tmp.Value = -999;
                    resPmblPcinrR3Max_tmp.Value = -999;
                    resPmblPcinrR3SD_tmp.Value = -999;
                }


                // ResVmResPwmblBoosting
                if (isBase)
                {
                    // Boosting keeps only a Scalar mean and a Maximum, with no Rms running value,
                    // which is why no spread can be derived for it.
                    m_PreambleBoostingAvg = Averaging.DoAverage(resPmblBoosting_tmp.Value, m_PreambleBoostingAvg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    m_PreambleBoostingMax = Averaging.DoAverage(resPmblBoosting_tmp.Value, m_PreambleBoostingMax, _averageCounter.Value,
                        Averaging.AverageType.Maximum);

                    // Boosting is averaged as a linear power ratio and reported in dB using
                    // 10·log10. For example, a ratio of 2 gives about 3.01 dB.
                    resPmblBoostingAvg_tmp.Value = 10 * System.Math.Log10(m_PreambleBoostingAvg);
                    // Both values use 10·log10, because boosting is treated as a power ratio,
                    // unlike the gain imbalance, which uses 20·log10.
                    resPmblBoostingMax_tmp.Value = 10 * System.Math.Log10(m_PreambleBoostingMax);
                }
                else
                {
                    // For non-base signals the boosting fields keep their earlier values, and only
                    // the parameters are set to -999.
                    resPmblBoostingAvg_tmp.Value = -999;
                    resPmblBoostingMax_tmp.Value = -999;
                }
                // No spread is computed for boosting, so its SD is -999 in both branches.
                resPmblBoostingSD_tmp.Value = -999;


                // Error counts are averaged only for base signals.
                if (isBase) //The preamble in the PermNET is allways 0, to calculate an error is needless
                {
                    // ResVmResPwmblNumOfErrors
                    m_PreambleNumOfErrorsAvg = Averaging.DoAverage(resPmblNumOfErrors_tmp.Value, m_PreambleNumOfErrorsAvg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    // The running maximum is kept in the member field and copied to the Max
                    // parameter, as the average is copied to the Avg parameter.
                    if (resPmblNumOfErrors_tmp.Value > m_PreambleNumOfErrorsMax)
                    {
                        // The maximum is raised only when the new count is strictly larger, and
                        // this method never lowers it. It does not go through DoAverage, so it
                        // does not depend on the counter.
                        m_PreambleNumOfErrorsMax = resPmblNumOfErrors_tmp.Value;
                    }
                    // The mean is a double and can be fractional. For example, counts of 1 and 2
                    // can give a mean between them.
                    resPmblNumOfErrorsAvg_tmp.Value = m_PreambleNumOfErrorsAvg;
                    // The field is cast to int because the Max parameter holds a whole count.
                    resPmblNumOfErrorsMax_tmp.Value = (int)m_PreambleNumOfErrorsMax;
                }
                else
                {
                    // For non-base signals the error-count fields are left unchanged, and the
                    // parameters get the placeholder.
                    resPmblNumOfErrorsAvg_tmp.Value = -999;
                    resPmblNumOfErrorsMax_tmp.Value = -999;
                }
                // No spread is computed for the error count, so its SD is always -999.
                resPmblNumOfErrorsSD_tmp.Value = -999;
            }
            else
            {
                // resVmResRmsRce
                resRmsRceAvg_tmp.Value = resRmsRce_tmp.Value;
                // This path reads and writes no running member field, so the state built by
                // earlier averaged calls is left exactly as it was.
                resRmsRceMax_tmp.Value = resRmsRce_tmp.Value;
                // With a single acquisition there is no spread. SDs on a dB scale get -999,
                // because zero has no dB value, while linear SDs such as EVM percent, frequency
                // and time get 0.
                resRmsRceSD_tmp.Value = -999;

                // Avg and Max both equal the single reading, so on their own they show no spread.
                resRmsEvmAvg_tmp.Value = resRmsEvm_tmp.Value;
                resRmsEvmMax_tmp.Value = resRmsEvm_tmp.Value;
                resRmsEvmSD_tmp.Value = 0;

                // Peak Rce is copied straight from its own source parameter rather than converted
                // from the peak EVM percent.
                resPkRceAvg_tmp.Value = resPkRce_tmp.Value;
                resPkRceMax_tmp.Value = resPkRce_tmp.Value;
                resPkRceSD_tmp.Value = -999;

                // The peak EVM percent SD is 0 because it is a linear value.
                resPkEvmAvg_tmp.Value = resPkEvm_tmp.Value;
                resPkEvmMax_tmp.Value = resPkEvm_tmp.Value;
                resPkEvmSD_tmp.Value = 0;

                // With no averaging, the peak position always follows the current peak.
                resPkRcePosCarrMax_tmp.Value = resPkRcePosCarr_tmp.Value;
                // This is unconditional, unlike the averaged path, which copies the positions only
                // on a new maximum.
                resPkRcePosSymbMax_tmp.Value = resPkRcePosSymb_tmp.Value;

                // resVmResRmsDataRce
                resRmsPilotRceAvg_tmp.Value = resRmsPilotRce_tmp.Value;
                // The pilot Rce is also copied from its own source, so no dB conversion happens in
                // this path.
                resRmsPilotRceMax_tmp.Value = resRmsPilotRce_tmp.Value;
                resRmsPilotRceSD_tmp.Value = -999;

                resRmsPilotEvmAvg_tmp.Value = resRmsPilotEvm_tmp.Value;
                resRmsPilotEvmMax_tmp.Value = resRmsPilotEvm_tmp.Value;
                resRmsPilotEvmSD_tmp.Value = 0;

                // resVmResRmsUnmodRce
                resRmsUnmodRceAvg_tmp.Value = resRmsUnmodRce_tmp.Value;
                // The unmodulated Rce is copied directly as well, and its SD gets the dB
                // placeholder.
                resRmsUnmodRceMax_tmp.Value = resRmsUnmodRce_tmp.Value;
                resRmsUnmodRceSD_tmp.Value = -999;

                resRmsUnmodEvmAvg_tmp.Value = resRmsUnmodEvm_tmp.Value;
                resRmsUnmodEvmMax_tmp.Value = resRmsUnmodEvm_tmp.Value;
                resRmsUnmodEvmSD_tmp.Value = 0;

                // resVmResRssi
                resRssiAvg_tmp.Value = resRssi_tmp.Value;
                // In this path RSSI is copied whatever the value of isBase, unlike the averaged
                // path, which writes -999 for non-base signals.
                resRssiMax_tmp.Value = resRssi_tmp.Value;
                resRssiSD_tmp.Value = -999;

                // resVmResFreqError
                resFreqErrorAvg_tmp.Value = resFreqError_tmp.Value;
                // The signed frequency error goes into Max unchanged. With a single reading there
                // is no magnitude comparison to make.
                resFreqErrorMax_tmp.Value = resFreqError_tmp.Value;
                resFreqErrorSD_tmp.Value = 0;

                // resVmResIqOffset
                resIqOffsetAvg_tmp.Value = resIqOffset_tmp.Value;
                // IQ offset is copied in dBm with no watt conversion, because a single reading
                // needs none.
                resIqOffsetMax_tmp.Value = resIqOffset_tmp.Value;
                resIqOffsetSD_tmp.Value = -999;

                // resVmResIqTimingSkew
                resIqTimingSkewAvg_tmp.Value = resIqTimingSkew_tmp.Value;
                // Timing skew has no SD parameter, so only the Avg and Max are written.
                resIqTimingSkewMax_tmp.Value = resIqTimingSkew_tmp.Value;

                // resVmResIqQuadErr
                resIqQuadErrAvg_tmp.Value = resIqQuadErr_tmp.Value;
                resIqQuadErrMax_tmp.Value = resIqQuadErr_tmp.Value;

                // resVmResIqGainImb
                ResIqGainImbAvg_tmp.Value = 20 * System.Math.Log10(ResIqGainImb_tmp.Value);
                // Gain imbalance is the one figure here that still goes through a conversion,
                // because its source is linear. For example, a ratio of 1 gives 0 dB in both the
                // Avg and the Max.
                ResIqGainImbMax_tmp.Value = 20 * System.Math.Log10(ResIqGainImb_tmp.Value);

                // resVmResSymbClockErr
                ResSymbClockErrAvg_tmp.Value = ResSymbClockErr_tmp.Value;
                // Symbol clock error is a linear value, so its SD is 0 rather than the
                // placeholder.
                ResSymbClockErrMax_tmp.Value = ResSymbClockErr_tmp.Value;
                ResSymbClockErrSD_tmp.Value = 0;

                // resVmResSyncCorr
                ResSyncCorrAvg_tmp.Value = ResSyncCorr_tmp.Value;
                // Sync correlation is copied unchanged, with an SD of 0.
                ResSyncCorrMax_tmp.Value = ResSyncCorr_tmp.Value;
                ResSyncCorrSD_tmp.Value = 0;

                // resVmResTimeOffset
                ResTimeOffsetAvg_tmp.Value = ResTimeOffset_tmp.Value;
                // Time offset is copied unchanged, with an SD of 0.
                ResTimeOffsetMax_tmp.Value = ResTimeOffset_tmp.Value;
                ResTimeOffsetSD_tmp.Value = 0;

                // resVmResTotalPower
                ResTotalPowerAvg_tmp.Value = ResTotalPower_tmp.Value;
                // Total power is copied in dBm, and its SD gets the dB placeholder.
                ResTotalPowerMax_tmp.Value = ResTotalPower_tmp.Value;
                ResTotalPowerSD_tmp.Value = -999;

                // ResVmResPwmblRce
                resPmblRceAvg_tmp.Value = resPmblRce_tmp.Value;
                // The percent form is copied from its source, and its SD of 0 is set a few lines
                // below.
                resPmblRceMax_tmp.Value = resPmblRce_tmp.Value;
                // The dB form is copied from its own source parameter here, whereas the averaged
                // branch converts it from the percent average.
                resPmblRceInDBAvg_tmp.Value = resPmblRceInDB_tmp.Value;
                resPmblRceInDBMax_tmp.Value = resPmblRceInDB_tmp.Value;
                // The percent SD is 0 while the dB SD is -999, which follows the linear-versus-dB
                // rule used throughout this path.
                resPmblRceSD_tmp.Value = 0;
                resPmblRceInDBSD_tmp.Value = -999;

                // ResVmResPwmblPcinrR1
                resPmblPcinrR1Avg_tmp.Value = resPmblPcinrR1_tmp.Value;
                // R1 and R3 are copied whatever the value of isBase, unlike the averaged path,
                // which writes -999 for non-base signals.
                resPmblPcinrR1Max_tmp.Value = resPmblPcinrR1_tmp.Value;
                resPmblPcinrR1SD_tmp.Value = -999;

                // ResVmResPwmblPcinrR3
                resPmblPcinrR3Avg_tmp.Value = resPmblPcinrR3_tmp.Value;
                resPmblPcinrR3Max_tmp.Value = resPmblPcinrR3_tmp.Value;
                resPmblPcinrR3SD_tmp.Value = -999;

                // ResVmResPwmblBoosting
                if (isBase && resRssi_tmp.Value > -999)
                {
                    // Despite its name, this variable already holds the value in dB, produced by
                    // 10·log10 of the linear ratio.
                    double tmpBoostingLin = 10 * System.Math.Log10(resPmblBoosting_tmp.Value);
                    // The boosting values need both a base signal and an RSSI reading above -999.
                    // For example, an RSSI of exactly -999 sends control to the placeholder branch
                    // even for a base signal.
                    resPmblBoostingAvg_tmp.Value = tmpBoostingLin;
                    resPmblBoostingMax_tmp.Value = tmpBoostingLin;
                }
                else
                {
                    // For non-base signals, or when the RSSI reading holds the placeholder, both
                    // boosting companions receive -999.
                    resPmblBoostingAvg_tmp.Value = -999;
                    resPmblBoostingMax_tmp.Value = -999;
                }
                resPmblBoostingSD_tmp.Value = -999;

                // ResVmResPwmblNumOfErrors
                resPmblNumOfErrorsAvg_tmp.Value = resPmblNumOfErrors_tmp.Value;
                // The integer count is copied into the double Avg and the integer Max. The SD gets
                // -999 in every case.
                resPmblNumOfErrorsMax_tmp.Value = resPmblNumOfErrors_tmp.Value;
                resPmblNumOfErrorsSD_tmp.Value = -999;

                // Averaging can be on here while auto-detect is active, and then this acquisition
                // was not averaged, so the counter is stepped back by one. That keeps later
                // running averages from being weighted by an acquisition they never took in.
                if (_averageState.Value && _averageNumber.Value > 1)
                --_averageCounter.Value;
            }
        }
    }
}
