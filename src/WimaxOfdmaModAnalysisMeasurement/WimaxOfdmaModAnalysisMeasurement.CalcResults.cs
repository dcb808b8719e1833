/*
 * Turns the raw results of the modulation-accuracy engine object (m_OfdmaModAccMacMeas.Variables)
 * into published trace vectors and DataDictionary result parameters. CalcResultsSymbolErrVect and
 * CalcResultsSymbolPowerVect read interleaved I/Q point lists, store a per-point value, and
 * average the points flagged in the burst vector into per-subcarrier and per-symbol RMS values in
 * dB. The two methods share the point, subcarrier and symbol counts. CalcResultsZoneInfo and
 * CalcResultsScalars copy scalar engine variables into result parameters, and both of them write
 * AntennaIndex. All buffers are members that are resized and reused on every call, and -999 (or
 * 999 for percent values) marks an entry that has no value.
 */
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System;
    using Agilent.Physics;
    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using BriroDor.Common;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using BriroDor.GpsaTypes;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.MAC;
    using BriroDor.PlatformDatabase;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.Common.MemoryManager;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.Ccl.Api.UnitConversions;

    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger {
        /// <summary>
        /// Computes per-point power in linear units and in dBm, plus the RMS power per subcarrier
        /// and per symbol in dBm. The three counts are expected in the form
        /// CalcResultsSymbolErrVect produces them: numSymbErrVec points laid out as numSymbols rows
        /// of numSubcarrs points.
        /// </summary>
        private void CalcResultsSymbolPowerVect(int numSymbErrVec, int numSubcarrs, int numSymbols, ArraySegmentEx<float> dataBurstVec)
        {
            int m_NumPowVect = 0;
            if (m_OfdmaModAccMacMeas.Variables["fofdmMeasV"].Value != null)
                m_NumPowVect = m_OfdmaModAccMacMeas.MeasV.Length / 2;
            // These buffers persist between calls and are resized only when the point count
            // changes.
            if (m_SymbolPowerInDBMArray.Length != m_NumPowVect)
                m_SymbolPowerInDBMArray.Resize(m_NumPowVect);
            if (m_SymbolPowerArray.Length != m_NumPowVect)
                m_SymbolPowerArray.Resize(m_NumPowVect);

            // Nothing below runs unless the power list and the error-vector list have the same
            // number of points. On a mismatch, the two symbol power arrays are resized but not
            // refilled, and no vectors are published.
            if (m_NumPowVect == numSymbErrVec)
            {
                if (m_RmsPowerVsSubcarrCounterIntArray == null || m_RmsPowerVsSubcarrCounterIntArray.Length != numSubcarrs)
                    m_RmsPowerVsSubcarrCounterIntArray = new int[numSubcarrs];
                if (m_RmsPowerVsSubcarrArray.Length != numSubcarrs)
                    m_RmsPowerVsSubcarrArray.Resize(numSubcarrs);

                if (m_RmsPowerVsSymbolCounterIntArray == null || m_RmsPowerVsSymbolCounterIntArray.Length != numSymbols)
                    m_RmsPowerVsSymbolCounterIntArray = new int[numSymbols];
                if (m_RmsPowerVsSymbolArray.Length != numSymbols)
                    m_RmsPowerVsSymbolArray.Resize(numSymbols);

                float dataBbiAux;
                float dataBbqAux;
                // The counters and sums are member arrays reused across calls, so they must be
                // zeroed before accumulating. Otherwise the averages would include the previous
                // acquisition.
                for (int i = 0; i < numSubcarrs; i++)
                {
                    m_RmsPowerVsSubcarrCounterIntArray[i] = 0;
                    m_RmsPowerVsSubcarrArray[i] = 0;
                }

                for (int i = 0; i < numSymbols; i++)
                {
                    m_RmsPowerVsSymbolCounterIntArray[i] = 0;
                    m_RmsPowerVsSymbolArray[i] = 0;
                }

                float tempResult = 0;

                float pointPowerInDbm = float.NaN;

                // The engine's normalization factor is an amplitude ratio, so it is converted to
                // dB with 20·log10. For example, a factor of 2 adds about 6.02 dB to every power
                // value.
                float auxNormFactorIndB = Convert.ToSingle(m_OfdmaModAccMacMeas.Variables["fofdmNormFactor"].Value);
                auxNormFactorIndB = Convert.ToSingle(20 * Math.Log10(auxNormFactorIndB));
                float normalCplxGainIndBm = Convert.ToSingle(IoUtils.BbiqRefImpedanceValue);
                // dB offset for the baseband I/Q reference impedance, as returned by
                // PowerCalcUtil.MagSqTodBmOffset. It is added to every 10·log10 of a magnitude
                // squared.
                float normalCplxGainIndBm2 = Convert.ToSingle(PowerCalcUtil.MagSqTodBmOffset(normalCplxGainIndBm));

                // The burst vector is indexed by point, so it must cover every power point. When
                // it is missing or too short, this loop is skipped, every counter stays 0, and
                // every average below becomes -999.
                if (dataBurstVec != null && m_NumPowVect <= dataBurstVec.Length)
                    for (int i = 0; i < m_NumPowVect; i++)
                    {
                        dataBbiAux = m_OfdmaModAccMacMeas.MeasV[i * 2];
                        dataBbqAux = m_OfdmaModAccMacMeas.MeasV[i * 2 + 1];
                        tempResult = dataBbiAux * dataBbiAux + dataBbqAux * dataBbqAux;
                        // Linear power value is the I/Q magnitude scaled by the engine's
                        // NormFactor. The dBm value below instead adds the dB form of the factor
                        // to the squared magnitude.
                        m_SymbolPowerArray[i] = Convert.ToSingle(Math.Sqrt(tempResult) * m_OfdmaModAccMacMeas.NormFactor);

                        // Only points whose burst flag is positive enter the averages. Points are
                        // laid out symbol by symbol, so with 4 subcarriers point 9 goes to
                        // subcarrier 1 of symbol 2.
                        if (dataBurstVec != null && dataBurstVec[i] > 0 && numSubcarrs != 0)
                        {
                            int subcarr = i % numSubcarrs;
                            int symb = i / numSubcarrs;

                            if (m_RmsPowerVsSubcarrCounterIntArray != null && m_RmsPowerVsSubcarrCounterIntArray.Length > subcarr)
                                m_RmsPowerVsSubcarrCounterIntArray[subcarr] += 1;

                            if (m_RmsPowerVsSubcarrArray != null && m_RmsPowerVsSubcarrArray.Length > subcarr)
                                m_RmsPowerVsSubcarrArray[subcarr] += tempResult;

                            if (m_RmsPowerVsSymbolCounterIntArray.Length > symb)
                                m_RmsPowerVsSymbolCounterIntArray[symb] += 1;

                            if (m_RmsPowerVsSymbolArray.Length > symb)
                                m_RmsPowerVsSymbolArray[symb] += tempResult;
                        }
                        // A zero magnitude has no logarithm, so it gets the -999 sentinel instead
                        // of negative infinity.
                        if (tempResult > 0)
                        {
                            pointPowerInDbm = Convert.ToSingle(10.0 * Math.Log10(tempResult) + normalCplxGainIndBm2 + auxNormFactorIndB);
                            m_SymbolPowerInDBMArray[i] = pointPowerInDbm;
                        }
                        else
                            m_SymbolPowerInDBMArray[i] = -999;
                    }

                // The dBm list is also stored in the shared result-vector slot for the power
                // vector.
                m_SymbolPowerInDBMVec.Value = ListValueUtil.GetSAListValue<float>(m_SymbolPowerInDBMArray);
                m_ResultsVectors[(int)SymbolResultVector.PowerVector].Value = m_SymbolPowerInDBMVec.Value;

                m_SymbolPowerVec.Value = ListValueUtil.GetSAListValue<float>(m_SymbolPowerArray);

                double avgPowerInDbm;
                double avgPower;
                // Turns each subcarrier's sum of squared magnitudes into a mean power in dBm, in
                // place. For example, two points summing to 0.02 give a mean of 0.01, which is -20
                // dB before the two offsets. Subcarriers with no flagged points, or with a
                // non-positive mean, get -999.
                for (int i = 0; i < numSubcarrs; i++)
                    if (m_RmsPowerVsSubcarrCounterIntArray[i] == 0)
                        m_RmsPowerVsSubcarrArray[i] = -999;
                    else
                    {
                        avgPower = m_RmsPowerVsSubcarrArray[i] / m_RmsPowerVsSubcarrCounterIntArray[i];
                        if (avgPower > 0)
                        {
                            avgPowerInDbm = 10.0 * Math.Log10(avgPower) + normalCplxGainIndBm2 + auxNormFactorIndB;
                            m_RmsPowerVsSubcarrArray[i] = Convert.ToSingle(avgPowerInDbm);
                        }
                        else
                            m_RmsPowerVsSubcarrArray[i] = -999;
                    }
                m_RmsSymbolPowerInDBMVec.Value = ListValueUtil.GetSAListValue<float>(m_RmsPowerVsSubcarrArray);

                // Same in-place conversion per symbol row. Symbols whose points were all outside
                // the burst stay at -999.
                for (int i = 0; i < numSymbols; i++)
                    if (m_RmsPowerVsSymbolCounterIntArray[i] == 0)
                        m_RmsPowerVsSymbolArray[i] = -999;
                    else
                    {
                        avgPower = m_RmsPowerVsSymbolArray[i] / m_RmsPowerVsSymbolCounterIntArray[i];
                        if (avgPower > 0)
                        {
                            avgPowerInDbm = 10.0 * Math.Log10(avgPower) + normalCplxGainIndBm2 + auxNormFactorIndB;
                            m_RmsPowerVsSymbolArray[i] = Convert.ToSingle(avgPowerInDbm);
                        }
                        else
                            m_RmsPowerVsSymbolArray[i] = -999;
                    }
                m_RmsSymbolPowerSymbolInDBMVec.Value = ListValueUtil.GetSAListValue<float>(m_RmsPowerVsSymbolArray);
            }
        }

        /// <summary>
        /// Computes per-point error-vector magnitude and its dB form, plus the RMS error per
        /// subcarrier and per symbol in dB. It returns the point, subcarrier and symbol counts
        /// through out parameters.
        /// </summary>
        private void CalcResultsSymbolErrVect(out int numSymbErrVec, out int numSubcarrs, out int numSymbols, ArraySegmentEx<float> dataBurstVec)
        {
            numSymbErrVec = 0;
            // ErrVectV is interleaved I/Q, so the number of points is half its length. It stays 0
            // when the engine value is not a float segment.
            if (m_OfdmaModAccMacMeas.Variables["fofdmErrVectV"].Value as ArraySegmentEx<float> != null)
                numSymbErrVec = m_OfdmaModAccMacMeas.ErrVectV.Length / 2;
            // The engine's subcarrier interval value serves as the row length of the point grid,
            // and it is read without a null check.
            numSubcarrs = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarrierInterval"].Value;
            numSymbols = 0;
            // Integer division drops a partial last row. For example, with 1000 points and 96
            // subcarriers there are 10 symbols. Points 960 to 999 map to symbol 10, are skipped by
            // the length checks below, and still count toward their subcarriers.
            if (numSubcarrs != 0)
                numSymbols = numSymbErrVec / numSubcarrs;
            if (m_SymbolRceArray.Length != numSymbErrVec)
                m_SymbolRceArray.Resize(numSymbErrVec);
            if (m_SymbolEvmArray.Length != numSymbErrVec)
                m_SymbolEvmArray.Resize(numSymbErrVec);

            // Counter and sum buffers are reallocated or resized only when the counts change, then
            // zeroed below because they keep values from earlier calls.
            if (m_RmsEvmVsSubcarrCounterIntArray == null || m_RmsEvmVsSubcarrCounterIntArray.Length != numSubcarrs)
                m_RmsEvmVsSubcarrCounterIntArray = new int[numSubcarrs];
            if (m_RmsEvmVsSubcarrArray.Length != numSubcarrs)
                m_RmsEvmVsSubcarrArray.Resize(numSubcarrs);

            if (m_RmsEvmVsSymbolCounterIntArray == null || m_RmsEvmVsSymbolCounterIntArray.Length != numSymbols)
                m_RmsEvmVsSymbolCounterIntArray = new int[numSymbols];
            if (m_RmsEvmVsSymboArray.Length != numSymbols)
                m_RmsEvmVsSymboArray.Resize(numSymbols);

            float dataBbiAux;
            float dataBbqAux;
            double tempResult;
            float evmResValue;
            for (int i = 0; i < numSubcarrs; i++)
            {
                m_RmsEvmVsSubcarrCounterIntArray[i] = 0;
                m_RmsEvmVsSubcarrArray[i] = 0;
            }

            for (int i = 0; i < numSymbols; i++)
            {
                m_RmsEvmVsSymbolCounterIntArray[i] = 0;
                m_RmsEvmVsSymboArray[i] = 0;
            }

            // The burst vector must cover every error point, because dataBurstVec[i] is read for
            // each one. Otherwise no point is processed, the per-point arrays keep their old
            // contents, and every average becomes -999.
            if (dataBurstVec != null && numSymbErrVec > 0 && numSymbErrVec <= dataBurstVec.Length)
                for (int i = 0; i < numSymbErrVec; i++)
                {
                    dataBbiAux = m_OfdmaModAccMacMeas.ErrVectV[i * 2];
                    dataBbqAux = m_OfdmaModAccMacMeas.ErrVectV[i * 2 + 1];
                    // The squared magnitude is kept for the RMS sums, and its square root is the
                    // per-point EVM.
                    tempResult = dataBbiAux * dataBbiAux + dataBbqAux * dataBbqAux;
                    evmResValue = Convert.ToSingle(Math.Sqrt(tempResult));
                    m_SymbolEvmArray[i] = evmResValue;

                    // Only points flagged as burst points are summed, using the same row/column
                    // mapping as the power method.
                    if (dataBurstVec[i] > 0 && numSubcarrs != 0)
                    {
                        int subcarr = i % numSubcarrs;
                        int symb = i / numSubcarrs;

                        if (m_RmsEvmVsSubcarrCounterIntArray.Length > subcarr)
                            m_RmsEvmVsSubcarrCounterIntArray[subcarr] += 1;

                        if (m_RmsEvmVsSubcarrArray.Length > subcarr)
                            m_RmsEvmVsSubcarrArray[subcarr] += Convert.ToSingle(tempResult);

                        if (m_RmsEvmVsSymbolCounterIntArray.Length > symb)
                            m_RmsEvmVsSymbolCounterIntArray[symb] += 1;

                        if (m_RmsEvmVsSymboArray.Length > symb)
                            m_RmsEvmVsSymboArray[symb] += Convert.ToSingle(tempResult);
                    }

                    // The dB form is 20·log10 of the magnitude, so 0.1 gives -20 dB. A zero
                    // magnitude gets the -999 sentinel.
                    if (evmResValue > 0)
                        m_SymbolRceArray[i] = Convert.ToSingle(20 * Math.Log10(evmResValue));
                    else
                        m_SymbolRceArray[i] = -999;
                }

            m_SymbolErrorVec.Value = ListValueUtil.GetSAListValue<float>(m_SymbolEvmArray);
            m_SymbolErrorInDBVec.Value = ListValueUtil.GetSAListValue<float>(m_SymbolRceArray);
            // The dB error list also fills the shared result-vector slot for the error vector in
            // dB.
            m_ResultsVectors[(int)SymbolResultVector.ErrorVectorDB].Value = m_SymbolErrorInDBVec.Value;

            // RMS per subcarrier is the square root of the mean of the squared magnitudes,
            // converted to dB. For example, 0.01 and 0.03 average to 0.02, whose root 0.1414 is
            // about -17.0 dB. Empty subcarriers stay at -999.
            for (int i = 0; i < numSubcarrs; i++)
                if (m_RmsEvmVsSubcarrCounterIntArray[i] == 0)
                    m_RmsEvmVsSubcarrArray[i] = -999;
                else
                {
                    evmResValue = Convert.ToSingle(Math.Sqrt(m_RmsEvmVsSubcarrArray[i] / m_RmsEvmVsSubcarrCounterIntArray[i]));
                    if (evmResValue > 0)
                        m_RmsEvmVsSubcarrArray[i] = Convert.ToSingle(20 * Math.Log10(evmResValue));
                    else
                        m_RmsEvmVsSubcarrArray[i] = -999;
                }
            m_RmsSymbolErrorInDBVec.Value = ListValueUtil.GetSAListValue<float>(m_RmsEvmVsSubcarrArray);

            // Same RMS conversion per symbol row, done in place in the sum array.
            for (int i = 0; i < numSymbols; i++)
                if (m_RmsEvmVsSymbolCounterIntArray[i] == 0)
                    m_RmsEvmVsSymboArray[i] = -999;
                else
                {
                    evmResValue = Convert.ToSingle(Math.Sqrt(m_RmsEvmVsSymboArray[i] / m_RmsEvmVsSymbolCounterIntArray[i]));
                    if (evmResValue > 0)
                        m_RmsEvmVsSymboArray[i] = Convert.ToSingle(20 * Math.Log10(evmResValue));
                    else
                        m_RmsEvmVsSymboArray[i] = -999;
                }
            m_RmsSymbolErrorSymbolInDBVec.Value = ListValueUtil.GetSAListValue<float>(m_RmsEvmVsSymboArray);
        }

        /// <summary>
        /// Copies the PRBS seed detection, seed, cell ID and segment number into result parameters,
        /// and sets AntennaIndex according to the radio device and the analyzed downlink zone.
        /// </summary>
        private void CalcResultsZoneInfo()
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DataDictionary["Radio Device"];
            bool isBase = radioDevice.Value.Equals(RadioDevice.Base);

            IBooleanParameter resultSeedDetected = DataDictionary.SafeGet<IBooleanParameter>("ResPrbsSeedDetected");
            IIntParameter resultSeed = DataDictionary.SafeGet<IIntParameter>("ResPrbsSeed");
            IIntParameter resultCellId = DataDictionary.SafeGet<IIntParameter>("ResCellId");
            IIntParameter resultSegment = DataDictionary.SafeGet<IIntParameter>("ResSegment");

            // These casts unbox the engine values directly, so each variable must hold exactly a
            // bool or int.
            resultSeedDetected.Value = (bool)m_OfdmaModAccMacMeas.Variables["ofdmaPrbsSeedDetected"].Value;
            resultSeed.Value = (int)m_OfdmaModAccMacMeas.Variables["ofdmaPrbsSeed"].Value;
            resultCellId.Value = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaZoneCellID"].Value;
            resultSegment.Value = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaSegNum"].Value;

            IIntParameter antennaIndex = DataDictionary.SafeGet<IIntParameter>("AntennaIndex");
            // An antenna index is reported only for a base device. Every other device gets -999.
            if (isBase)
            {
                IEnumParameter sourceBurstMapSelect = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                IEnumParameter sourceBurstAnalysisMethod = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
                WiMaxOfdmaDownlinkZone zone = null;
                if (sourceBurstAnalysisMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
                {
                    IIntParameter sourceBurstZone = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
                    // SetupZoneNumber is one-based, so zone 1 is DLZ[0] of the first map entry. A
                    // number past the zone count leaves zone null, which gives -999.
                    int idxZone = sourceBurstZone.Value - 1;
                    if (m_OfdmaMap[0].DLZ.Count > idxZone)
                        zone = m_OfdmaMap[0].DLZ[idxZone];
                }
                else
                    zone = m_SingleBurstDLZone;

                // The engine's used-antenna value is reported only when a zone was found and its
                // STC type is not UseAllSubchannels.
                if (zone != null && !zone.StcType.Equals(WiMaxVsaOFDMADownlinkStcType.UseAllSubchannels))
                    antennaIndex.Value = (int)m_OfdmaModAccMacMeas.Variables["ofdmaUsedAntenna"].Value;
                else
                    antennaIndex.Value = -999;
            }
            else
                antennaIndex.Value = -999;
        }

        /// <summary>
        /// Copies the scalar modulation-accuracy results into DataDictionary parameters. It
        /// converts EVM percentages with ConvertPercentIntoDB and fills sentinels where a result
        /// does not apply.
        /// </summary>
        private void CalcResultsScalars(bool isBase)
        {
            IDoubleParameter resRmsRceDb = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRce");
            IDoubleParameter resRmsEvmPerCent = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvm");
            IDoubleParameter resPkRceDb = DataDictionary.SafeGet<IDoubleParameter>("ResPkRce");
            IDoubleParameter resPkEvmPerCent = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvm");
            IIntParameter resPkRcePosCarr = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosCarr");
            IIntParameter resPkRcePosSymb = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosSymb");
            IDoubleParameter resRmsPilotRce = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRce");
            IDoubleParameter resRmsPilotEvm = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvm");
            IDoubleParameter resRmsUnmodRce = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRce");
            IDoubleParameter resRmsUnmodEvm = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvm");
            IDoubleParameter resRssi = DataDictionary.SafeGet<IDoubleParameter>("ResRssi");
            IFrequencyParameter resFreqError = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqError");
            IDoubleParameter resIqOffset = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffset");
            ITimeParameter resIqTimingSkew = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkew");
            IDoubleParameter resIqQuadErr = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErr");
            IRelativeAmplitudeParameter resIqGainImb = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImb");
            IDoubleParameter resSymbClockErr = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErr");
            IDoubleParameter resSyncCorr = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorr");
            ITimeParameter resTimeOffset = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffset");
            IAmplitudeParameter resTotalPower = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPower");
            IDoubleParameter resPmblRceDb = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRce");
            IDoubleParameter resPmblRceDbm = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndB");
            IDoubleParameter resPmblPcinrR1 = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1");
            IDoubleParameter resPmblPcinrR3 = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3");
            IRelativeAmplitudeParameter resPmblBoosting = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoosting");
            IIntParameter resPmblNumOfErr = DataDictionary.SafeGet<IIntParameter>("ResPmblNumOfErrors");
            IIntParameter resRssiAnntennaIdx = DataDictionary.SafeGet<IIntParameter>("AntennaIndex");

            double rawEvm;
            double rawPkEvm;
            int rawPkEvmIdx;
            int rawPkEvmSubcarIdx;

            IEnumParameter sourcePilotInRceResult = DataDictionary.SafeGet<IEnumParameter>("SetupPilotInRceResult");
            // The pilot setting chooses which engine set supplies the RMS and peak EVM and the
            // peak position: the fofdm set when pilots are included, the data-only ofdmaData set
            // otherwise.
            if (sourcePilotInRceResult.Value.Equals(PilotInRceResult.Include))
            {
                rawEvm = (double)m_OfdmaModAccMacMeas.Variables["fofdmEVM"].Value;
                rawPkEvm = (double)m_OfdmaModAccMacMeas.Variables["fofdmEVMPk"].Value;
                rawPkEvmIdx = (int)m_OfdmaModAccMacMeas.Variables["fofdmEVMPkIdx"].Value;
                rawPkEvmSubcarIdx = (int)m_OfdmaModAccMacMeas.Variables["fofdmEVMPkSubcarIdx"].Value;
            }
            else
            {
                rawEvm = (double)m_OfdmaModAccMacMeas.Variables["ofdmaDataEVM"].Value;
                rawPkEvm = (double)m_OfdmaModAccMacMeas.Variables["ofdmaDataEVMPk"].Value;
                rawPkEvmIdx = (int)m_OfdmaModAccMacMeas.Variables["ofdmaDataEVMPkIdx"].Value;
                rawPkEvmSubcarIdx = (int)m_OfdmaModAccMacMeas.Variables["ofdmaDataEVMPkSubcarIdx"].Value;
            }

            // A NaN RMS EVM is replaced by 999 before both the percent and the dB results are set.
            // The peak EVM gets no such replacement.
            if (double.IsNaN(rawEvm))
                rawEvm = 999;
            resRmsEvmPerCent.Value = rawEvm;
            resRmsRceDb.Value = ConvertPercentIntoDB(rawEvm);

            resPkEvmPerCent.Value = rawPkEvm;
            resPkRceDb.Value = ConvertPercentIntoDB(rawPkEvm);

            resPkRcePosSymb.Value = rawPkEvmIdx;
            resPkRcePosCarr.Value = rawPkEvmSubcarIdx;

            // Pilot and unmodulated EVM are read regardless of the pilot setting, each with the
            // same NaN-to-999 replacement.
            double rawEvmPilot = (double)m_OfdmaModAccMacMeas.Variables["fofdmPilotEVM"].Value;
            if (double.IsNaN(rawEvmPilot))
                rawEvmPilot = 999;
            resRmsPilotEvm.Value = rawEvmPilot;
            resRmsPilotRce.Value = ConvertPercentIntoDB(rawEvmPilot);

            double rawEvmUnmod = (double)m_OfdmaModAccMacMeas.Variables["ofdmaUnmodEVM"].Value;
            if (double.IsNaN(rawEvmUnmod))
                rawEvmUnmod = 999;
            resRmsUnmodEvm.Value = rawEvmUnmod;
            resRmsUnmodRce.Value = ConvertPercentIntoDB(rawEvmUnmod);

            double rawRssi = (double)m_OfdmaModAccMacMeas.Variables["ofdmaRssi"].Value;
            // RSSI and the preamble results are filled only for a base device with a positive raw
            // RSSI. The raw value is divided by the reference impedance value before conversion
            // from watts to dBm.
            if (isBase && rawRssi > 0)
            {
                double normalCplxGain = IoUtils.BbiqRefImpedanceValue;
                resRssi.Value = ConvertAmplitudeAndPower.WattToDbm(rawRssi / normalCplxGain);

                double rawResPmblRceDb = (double)m_OfdmaModAccMacMeas.Variables["ofdmaPmblEVM"].Value;
                if (double.IsNaN(rawResPmblRceDb))
                    rawResPmblRceDb = 999.0;
                // Despite its name, this holds the dB conversion of the preamble EVM, and it is
                // published as ResPmblRceIndB.
                double resultBoostingDbm = ConvertPercentIntoDB(rawResPmblRceDb);

                double resultR1 = (double)m_OfdmaModAccMacMeas.Variables["ofdmaPmblCINR_R1"].Value;
                double resultR3 = (double)m_OfdmaModAccMacMeas.Variables["ofdmaPmblCINR_R3"].Value;
                double resultBoosting = (double)m_OfdmaModAccMacMeas.Variables["ofdmaPmblBoosting"].Value;
                int resultNumErrors = (int)m_OfdmaModAccMacMeas.Variables["ofdmaPmblNumErrs"].Value;

                resPmblRceDb.Value = rawResPmblRceDb;
                resPmblRceDbm.Value = resultBoostingDbm;
                resPmblPcinrR1.Value = resultR1;
                resPmblPcinrR3.Value = resultR3;
                resPmblBoosting.Value = resultBoosting;
                resPmblNumOfErr.Value = resultNumErrors;
            }
            else
            {
                // Outside that case, every preamble and RSSI result gets a sentinel: -999 for dB
                // and ratio values, and 999 for EVM and the error count.
                resRssi.Value = -999.0;
                resPmblRceDb.Value = 999.0;
                resPmblRceDbm.Value = 999.0;
                resPmblPcinrR1.Value = -999.0;
                resPmblPcinrR3.Value = -999.0;
                resPmblBoosting.Value = -999.0;
                resPmblNumOfErr.Value = 999;
                // This also overwrites the AntennaIndex set by CalcResultsZoneInfo, so for a base
                // device with non-positive RSSI the value depends on which of the two methods runs
                // later.
                resRssiAnntennaIdx.Value = -999;
            }

            resFreqError.Value = (double)m_OfdmaModAccMacMeas.Variables["fofdmFreqErr"].Value;

            double rawIqOffset = (double)m_OfdmaModAccMacMeas.Variables["fofdmIQOffset"].Value;
            // The linear I/Q offset is converted with 10·log10, so 0.001 gives -30 dB. A raw value
            // of 0 yields negative infinity.
            resIqOffset.Value = 10.0 * Math.Log10(rawIqOffset);

            double rawIqTimingSkew = (double)m_OfdmaModAccMacMeas.Variables["fofdmIQTimingSkew"].Value;
            resIqTimingSkew.Value = rawIqTimingSkew;

            double rawIqQuadErr = (double)m_OfdmaModAccMacMeas.Variables["fofdmIQQuadErr"].Value;
            resIqQuadErr.Value = rawIqQuadErr;

            double rawIqGainImb = (double)m_OfdmaModAccMacMeas.Variables["fofdmIQGainImb"].Value;
            resIqGainImb.Value = rawIqGainImb;

            double rawSymbClkErr = (double)m_OfdmaModAccMacMeas.Variables["fofdmSymClkErr"].Value;
            // The symbol clock error is scaled by one million, so 2.5e-6 is published as 2.5.
            resSymbClockErr.Value = rawSymbClkErr * 1e6;

            resSyncCorr.Value = (double)m_OfdmaModAccMacMeas.Variables["fofdmSyncCorr"].Value;

            // The time offset is the truncated search point count times the decimated sample time.
            // For example, 100 points at 1e-7 s give 1e-5 s.
            resTimeOffset.Value = (double)m_OfdmaModAccMacMeas.Variables["wmanOfdmaTruncSearchPoints"].Value * (double)m_OfdmaModAccMacMeas.Variables["SampleTimeSwDecimated"].Value;
            IEnumParameter triggerSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            // For any trigger source other than free run, a fixed 5e-5 s and the acquisition
            // engine's trigger interpolator time are both subtracted from the offset.
            if (!triggerSource.Value.Equals(TriggerSource.Free_Run))
            {
                resTimeOffset.Value += -5e-5;
                double triggerOffset = (double)m_OfdmaAcquitionMacMeas.Variables["TriggerInterpolatorTime"].Value;
                resTimeOffset.Value -= triggerOffset;
            }

            resTotalPower.Value = (double)m_OfdmaModAccMacMeas.Variables["WiMAX-OFDMA Total Power"].Value;
        }

        /// <summary>
        /// Copies the engine's waveform trace into the member buffer m_waveformData and publishes
        /// it as the waveform trace.
        /// </summary>
        private void CalcResultsWaveform()
        {
            SingleArray dataResWaveFormTmp = (SingleArray)Convert.ChangeType(m_OfdmaModAccMacMeas.Variables["WiMAX-OFDMA WaveformTrace"].Value, typeof(SingleArray));
            // The copy starts at index 0 of both arrays and takes the source length, so the member
            // buffer must be at least that long. When the engine value is null, the buffer's
            // previous contents are published again.
            if (dataResWaveFormTmp != null)
            {
                NativeArray.CopyTo(dataResWaveFormTmp, m_waveformData.InnerArray(), 0, 0, dataResWaveFormTmp.Length);
            }

            m_WaveformTrace.Value = ListValueUtil.GetSAListValue<float>(m_waveformData);
        }
    }
}
