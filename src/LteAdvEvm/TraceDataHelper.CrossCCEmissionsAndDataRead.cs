/*
 * Fills display traces for an LTE-Advanced measurement from analysis outputs:
 * UpdateCrossCCInbandEmissions takes the per-slot in-band emission results of one component
 * carrier, keeps only the displayed slot's row, and writes power values, subcarrier types, x
 * values and a limit line into the trace's data vector and state items. Bebop parameter and output
 * tables are indexed by carrier, so the selected carrier and the carrier holding the cross-carrier
 * results can be different entries. Every unmanaged buffer is opened with an access-pointer call,
 * filled by one of the DataRead/Shuffle2DDataRead copy loops, and then released in a finally
 * block. The other helpers build trace-name lists, map modulation codes to text, and work out
 * per-carrier subcarrier spacing, occupancy, symbol timing and frame duration.
 */
namespace BriroDor.Measurements.LteAdvEvm
{
    using Agilent.Common.MemoryManager;
    using Agilent.CommonControls;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.Lte;
    using BriroDor.Measurements.VSA;
    using BriroDor.Types;
    using Agilent.Vsa.NativeUtil;
    using Agilent.Vsa.Util;
    using AgtVsaDataLib;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Helper class to put all data into traces
    /// </summary>
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Update one trace with cross-carrier inband emission data.
        /// </summary>
        /// <param name="trace">Trace to fill the data in.</param>
        /// <param name="dataDictionary">Data dictionary.</param>
        /// <param name="bebopParams">Bebop parameters.</param>
        /// <param name="bebopOutputs">Bebop outputs.</param>
        public unsafe void UpdateCrossCCInbandEmissions(ITraceView trace, IDataDictionary dataDictionary, IDictionary[] bebopParams, List<Hashtable> bebopOutputs)
        {
            // Settings shared by all carriers come from the top-level dictionary; the selected
            // carrier enum, cast to int, is then used as the index into the parameter and output
            // tables and into LteAdvParamSet.
            int numCCs = dataDictionary.SafeGetValue<int>("NumComponentCarriersAtSetup");
            LteAdvComponentCarrier selectedFrame = (LteAdvComponentCarrier)dataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier").Value;
            int iFrame = (int)selectedFrame;
            bool isDownlink = IsDownlink(bebopParams[iFrame]);

            // Get selected measurement results, could be any CC
            IDataDictionary ccDataDict = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[iFrame]] as IDataDictionary;
            bool isIsUseRelPowerLevels = ((IParameter<bool>)ccDataDict.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls")).Value;
            IIntParameter isDemodLTE_DL_Count = ccDataDict.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double dLTETimeScaleFactor = ((IParameter<double>)ccDataDict.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor")).Value;
            bool isPrachActive = IsPrachAnalysis(bebopParams[iFrame], iFrame);
            float impedance = (float)((IParameter<double>)dataDictionary["Impedance"]).Value;

            bool configIsNormal = DecideIfCpLengthNormal(bebopOutputs[iFrame], ccDataDict);
            // The symbol time depends on whether the cyclic prefix is normal, and it is divided by
            // the time scale factor, so a factor of 2 halves it.
            double symbolTime = configIsNormal ? 7.142857142857143e-05 : 8.333333333333333e-05;
            symbolTime /= dLTETimeScaleFactor;

            Hashtable bebopOutput = bebopOutputs[iFrame];
            IDictionary bebopParam = bebopParams[iFrame];

            // Cross-carrier state supplies three things: whether results are valid, which
            // carrier's outputs hold them (indexCA, used below to index bebopOutputs), and the
            // start frequency of the reference carrier, used to turn the first x value into a
            // subcarrier start.
            bool isValid = _crossCCConfig.IsInbandEmissionForCAValid;
            int indexCA = _crossCCConfig.NonAllocatedCCIndex;
            double startFreq = _crossCCConfig.StartFreqOfRefCC;

            int lteMeasOffsetInSlots = (int)bebopParam["lteMeasOffsetInSlots"];
            // The start slot index is optional in the outputs; when it is missing, 0 is used, so
            // the displayed-slot offset below depends only on the measurement offset.
            object vobj = bebopOutput["lteAnalysisStartSlotIdx"];
            int lteAnalysisStartSlotIndex = 0;
            if (vobj != null)
            {
                lteAnalysisStartSlotIndex = (int)vobj;
            }

            int lteMeasLengInSlots = (int)bebopParam["lteMeasIntInSlots"];
            double fofdmNormFactor = (double)bebopOutputs[iFrame]["fofdmNormFactor"];
            // In relative-power mode the normalization factor is replaced by its inverse square,
            // so 2 becomes 0.25.
            if (isIsUseRelPowerLevels)
            {
                fofdmNormFactor = 1 / (fofdmNormFactor * fofdmNormFactor);
            }

            ArraySegmentEx<float> traceData = null;
            ArraySegmentEx<float> chanType = null;
            ArraySegmentEx<double> arbhData = null;
            ArraySegmentEx<float> lim1_X = null;
            ArraySegmentEx<float> lim1_Connect = null;

            ArraySegmentEx<double> limit1X = null;
            ArraySegmentEx<double> limit1Y = null;
            ArraySegmentEx<float> connects = null;

            // Everything below runs only when results are valid and a carrier index is given;
            // otherwise the buffers stay null and the method ends in ClearTrace.
            if (isValid && indexCA >= 0)
            {
                int boolMask = (int)bebopOutputs[indexCA]["InBandEmissionPassFailForCA"];
                bool pass = (boolMask == 0) ? true : false;
                double margin = (double)bebopOutputs[indexCA]["InBandEmissionMarginForCA"];
                int rb = (int)bebopOutputs[indexCA]["InBandEmissionRBForCA"];
                // slot is an absolute slot number; it is shown as DisplayedSlot and then turned
                // into a row index into the per-slot arrays.
                int slot = (int)bebopOutputs[indexCA]["InBandEmissionSlotForCA"];

                lim1_X = (ArraySegmentEx<float>)bebopOutputs[indexCA]["lteInbandEmissionsForCAFreqPerRBV"];
                lim1_Connect = (ArraySegmentEx<float>)bebopOutputs[indexCA]["lteInbandEmissionsForCATestLimitPerRBV"];
                traceData = (ArraySegmentEx<float>)bebopOutputs[indexCA]["lteInbandEmissionsForCAPwrPerRBV"];

                // A null power array skips all trace writing and leads to ClearTrace at the end of
                // the method.
                if (traceData != null)
                {
                    arbhData = (ArraySegmentEx<double>)bebopOutputs[indexCA]["InbandEmissionsForCAArbXV"];
                    chanType = (ArraySegmentEx<float>)bebopOutputs[indexCA]["lteInbandEmissionsForCAChanTypePerRBV"];

                    // The power, channel-type, x and limit arrays hold one row per measured slot,
                    // laid out one after another, so integer division gives the row length; for
                    // example, 600 values over 20 slots give rows of 30 points.
                    int rowSize = traceData.Length / lteMeasLengInSlots;
                    limit1X = (ArraySegmentEx<double>)bebopOutputs[indexCA]["InbandEmissionsForCAUpperLimitXV"];
                    limit1Y = (ArraySegmentEx<double>)bebopOutputs[indexCA]["InbandEmissionsForCAUpperLimitYV"];
                    connects = (ArraySegmentEx<float>)bebopOutputs[indexCA]["InbandEmissionsForCAConnectV"];

                    IDataVector traceDataIDataVectorR = trace.DataVector;

                    IState traceDataState = trace.DataState;
                    traceDataState["TrcLedBits"] = 32; // 32: BIT_InbandEmiss
                    traceDataState["XStart"] = (double)lim1_X[0]; // basic x unit is Hz
                    // The subcarrier start is the offset of the first x value from the reference
                    // carrier start in units of 180 kHz; an x value 360 kHz above startFreq gives
                    // 2.
                    traceDataState["DemodOFDMSubcarStrt"] = ((double)(lim1_X[0] - startFreq)) / 180e3;

                    traceDataIDataVectorR.DataSet(BuiltinTypeCode.Float, rowSize, false);
                    arbhData.Resize(rowSize);

                    float maxTraceData = 0.0f;

                    traceDataState["DisplayedSlot"] = slot;
                    // Row index inside the per-slot arrays: for example, slot 5 with start index 2
                    // and offset 1 gives row 2, whose data starts at 2 * rowSize.
                    int displayedSlot = slot - lteAnalysisStartSlotIndex - lteMeasOffsetInSlots;

                    // The first pass over the displayed row counts the points that will carry a
                    // limit (SRS/DMRS-type or unused subcarriers with a nonzero limit) so the
                    // limit arrays can be sized exactly, and finds the largest power among the
                    // other points for relative scaling.
                    int realRowSize = 0;
                    for (int jj = 0; jj < rowSize; jj++)
                    {
                        if (IsUlInactive((int)chanType[displayedSlot * rowSize + jj]) || IsUlUnused((int)chanType[displayedSlot * rowSize + jj]))
                        {
                            if (lim1_Connect[displayedSlot * rowSize + jj] != 0.0)
                            {
                                realRowSize++;
                            }
                        }
                        else
                        {
                            // This keeps the largest value among the allocated points in the row.
                            maxTraceData = System.Math.Max(maxTraceData, traceData[displayedSlot * rowSize + jj]);
                        }
                    }

                    // The limit buffers and the matching state arrays must be sized to realRowSize
                    // before the second pass writes into them through indices i, j and k.
                    limit1X.Resize(realRowSize);
                    limit1Y.Resize(realRowSize);
                    connects.Resize(realRowSize);
                    traceDataState.ItemArrayDataSet("Lim1_X", BuiltinTypeCode.Double, realRowSize);
                    traceDataState.ItemArrayDataSet("Lim1_Y", BuiltinTypeCode.Double, realRowSize);
                    traceDataState.ItemArrayDataSet("Lim1_Connect", BuiltinTypeCode.Bool, realRowSize);
                    traceDataState.ItemArrayDataSet("DemodArbXValuesForTraces", BuiltinTypeCode.Double, rowSize);

                    bool connect = false;

                    int i = 0;
                    int j = 0;
                    int k = 0;

                    // The second pass copies the displayed row to the front of traceData and
                    // chanType in place. Each read index is at or after the write index, so no
                    // source value is overwritten before it is read. lim1_Connect and lim1_X are
                    // not compacted and are still read at the row offset.
                    for (int tmpi = 0; tmpi < rowSize; tmpi++)
                    {
                        traceData[tmpi] = traceData[displayedSlot * rowSize + tmpi];
                        chanType[tmpi] = chanType[displayedSlot * rowSize + tmpi];
                        // The zero check avoids dividing by zero when the row has no allocated
                        // points or all of their powers are zero.
                        if (isIsUseRelPowerLevels && maxTraceData != 0.0f)
                        {
                            traceData[tmpi] /= maxTraceData;
                        }

                        // Power is turned into magnitude here; the transform passed to DataRead
                        // below applies any further scaling when the values are written to the
                        // trace.
                        traceData[tmpi] = (float)System.Math.Sqrt(traceData[tmpi]);

                        arbhData[tmpi] = (double)lim1_X[displayedSlot * rowSize + tmpi];
                        
                        // This condition matches the one in the counting pass, so exactly
                        // realRowSize limit points are written and i, j and k stay within the
                        // resized buffers.
                        if ((IsUlInactive((int)chanType[tmpi]) || IsUlUnused((int)chanType[tmpi])) &&
                            lim1_Connect[displayedSlot * rowSize + tmpi] != 0.0)
                        {
                            limit1X[i++] = arbhData[tmpi];
                            limit1Y[j] = (double)lim1_Connect[displayedSlot * rowSize + tmpi];
                            if (isIsUseRelPowerLevels && maxTraceData != 0.0f)
                            {
                                limit1Y[j] = limit1Y[j] / maxTraceData;
                            }

                            // The limit becomes dB. In absolute mode it is then shifted by
                            // 10*log10(2*impedance) and +30; with 50 ohms that is -20 + 30, a net
                            // +10 dB.
                            limit1Y[j] = (float)(10.0 * System.Math.Log10(limit1Y[j]));
                            if (!isIsUseRelPowerLevels)
                            {
                                limit1Y[j] = (float)(limit1Y[j] - (10.0 * System.Math.Log10(2.0f * impedance)) + 30);
                            }

                            j++;
                            // Each run of adjacent limit points starts with 0 and continues with
                            // 1, and any point without a limit resets the flag. Limit points at 3,
                            // 4, 5 and 7 give 0, 1, 1, 0, so there is a break before point 7.
                            connects[k++] = connect ? (float)1 : 0;
                            connect = true;
                        }
                        else
                        {
                            connect = false;
                        }
                    }

                    // Relative-mode values are already normalized by the row maximum and pass
                    // unchanged; absolute-mode values are multiplied by 2 * fofdmNormFactor.
                    Func<float, float> func = (float fIn) =>
                    {
                        return isIsUseRelPowerLevels ? fIn : (float)(fIn * 2.0f * fofdmNormFactor);
                    };

                    try
                    {
                        // The vector pointer is valid only between AccessPointer and
                        // UnaccessPointer, so the copy stays inside this try and the release in
                        // the finally block.
                        IntPtr ptrR = new IntPtr(traceDataIDataVectorR.AccessPointer);
                        DataRead(
                            rowSize,
                            (float*)ptrR.ToPointer(),
                            traceData,
                            func);
                    }
                    catch (System.Runtime.InteropServices.COMException comex)
                    {
                        // A COM error with code 1 is ignored; any other code is rethrown as a new
                        // COMException with the same error code, after the finally block has
                        // released the pointer.
                        if (comex.ErrorCode != 1)
                        {
                            throw new System.Runtime.InteropServices.COMException("Error doing interop copy", comex.ErrorCode);
                        }
                    }
                    finally
                    {
                        traceDataIDataVectorR.UnaccessPointer();
                    }

                    // The subcarrier-type item is created with one short per point and filled from
                    // chanType, whose first rowSize entries now hold the displayed row.
                    traceDataState.ItemArrayDataSet("DemodOFDMSubcarType", BuiltinTypeCode.Short, rowSize);

                    try
                    {
                        IntPtr ptr_chanType = new IntPtr(traceDataState.get_AccessPointer("DemodOFDMSubcarType"));
                        DataRead(
                            rowSize,
                            (short*)ptr_chanType.ToPointer(),
                            chanType);

                        IntPtr lim1_X_ptr = new IntPtr(traceDataState.get_AccessPointer("Lim1_X"));
                        IntPtr lim1_Y_ptr = new IntPtr(traceDataState.get_AccessPointer("Lim1_Y"));
                        IntPtr lim1_Connect_ptr = new IntPtr(traceDataState.get_AccessPointer("Lim1_Connect"));
                        IntPtr traceArbHdata_ptr = new IntPtr(traceDataState.get_AccessPointer("DemodArbXValuesForTraces"));

                        // Each limit copy uses the resized buffer length, which equals realRowSize
                        // and so matches the size given to the state array above.
                        DataReadDouble(
                            limit1X.Length,
                            (double*)lim1_X_ptr.ToPointer(),
                            limit1X);

                        DataReadDouble(
                            limit1Y.Length,
                            (double*)lim1_Y_ptr.ToPointer(),
                            limit1Y);

                        // The connect flags come from floats and are written as shorts, giving 0
                        // or 1 in the Bool-typed state item.
                        DataRead(
                            connects.Length,
                            (short*)lim1_Connect_ptr.ToPointer(),
                            connects);

                        DataReadDouble(
                            rowSize,
                            (double*)traceArbHdata_ptr.ToPointer(),
                            arbhData);
                    }
                    catch (System.Runtime.InteropServices.COMException comex)
                    {
                        if (comex.ErrorCode != 1)
                        {
                            throw new System.Runtime.InteropServices.COMException("Error doing interop copy", comex.ErrorCode);
                        }
                    }
                    finally
                    {
                        // Each of the five state pointers opened above is released here, even
                        // after an error, and the limit line is then marked for update.
                        traceDataState.UnaccessPointer("DemodOFDMSubcarType");
                        traceDataState.UnaccessPointer("Lim1_X");
                        traceDataState.UnaccessPointer("Lim1_Y");
                        traceDataState.UnaccessPointer("Lim1_Connect");
                        traceDataState.UnaccessPointer("DemodArbXValuesForTraces");
                        traceDataState["UpdateLimitsReqd"] = true;
                    }
                }
            }

            // This covers every case with no data: invalid results, a negative carrier index, a
            // null power array or an empty one.
            if (traceData == null || traceData.Length < 1)
            {
                ClearTrace(trace);
            }
        }

        /// <summary>
        /// Returns true for the three SRS channel-type codes and for every code above
        /// NR5G_UL_PtrsUEB. Such points are left out of the row maximum and can carry a limit
        /// point.
        /// </summary>
        private static bool IsUlInactive(int chanType)
        {
            bool rt = false;
            switch (chanType)
            {
                case (int)OfdmPhysChanType.LteUplink_Srs:
                case (int)OfdmPhysChanType.LteMixed_Srs:
                case (int)OfdmPhysChanType.LteNbIoT_SRS:
                    rt = true;
                    break;

                default:
                    if (chanType > (int)OfdmPhysChanType.NR5G_UL_PtrsUEB)
                    {
                        rt = true;
                    }

                    break;
            }

            return rt;
        }

        /// <summary>
        /// Returns true for the listed DMRS and blank codes, for the unused special subframe, and
        /// for codes from Nr5g_DMRS_UEA_SemiOpenloop up to but not including NR5G_UL_Prach. Like
        /// IsUlInactive, it marks points that are left out of the maximum and can carry a limit.
        /// </summary>
        private static bool IsUlUnused(int chanType)
        {
            bool rt = false;
            switch (chanType)
            {
                case (int)OfdmPhysChanType.LteUplink_Dmrs:
                case (int)OfdmPhysChanType.LteNbIoT_DMRS:
                case (int)OfdmPhysChanType.NR5G_UL_VSA_DMRS1_DMA_Blank:
                    rt = true;
                    break;

                default:
                    if ((chanType == (int)OfdmPhysChanType.LteMixed_UnusedSpecialSubFrame) ||
                        ((chanType >= (int)OfdmPhysChanType.Nr5g_DMRS_UEA_SemiOpenloop) && (chanType < (int)OfdmPhysChanType.NR5G_UL_Prach)))
                    {
                        rt = true;
                    }

                    break;
            }

            return rt;
        }

        /// <summary>
        /// Creates the indexed name array.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="arrayLength">Length of the array.</param>
        /// <param name="isZeroBased">if set to <c>true</c> [is zero based].</param>
        /// <param name="formatString">The format string.</param>
        /// <returns>The result.</returns>
        private static string[] GetIndexedNameArray(string prefix, int arrayLength, bool isZeroBased, string formatString)
        {
            // Builds names as the prefix plus a number formatted with formatString. For example,
            // prefix "D", length 3, not zero-based and format "0" give D1, D2 and D3; with format
            // "00" the first becomes D01.
            string[] names = new string[arrayLength];
            for (int i = 0; i < arrayLength; i++)
            {
                if (isZeroBased)
                {
                    names[i] = prefix + i.ToString(formatString);
                }
                else
                {
                    names[i] = prefix + (i + 1).ToString(formatString);
                }
            }

            return names;
        }

        /// <summary>
        /// The order is fixed: "No Data", two cross-carrier names, six Acp/Obw pairs, D1 to D8, the
        /// CC0 names, copies for CC1 to CC4, and a copy with "CC0 " removed. The total is 23 plus
        /// six times the length of CC0TraceDataNames.
        /// </summary>
        private static string[] GetAllTraceNameArray()
        {
            ArrayList allTraceName = new ArrayList();
            allTraceName.Add("No Data");
            allTraceName.Add("Cross-CC Summary1");
            allTraceName.Add("Cross-CC In-band Emissions1");
            for (int i = 1; i <= 6; i++)
            {
                allTraceName.Add("Acp Summary Trc" + i.ToString());
                allTraceName.Add("Obw Summary Trc" + i.ToString());
            }

            for (int i = 1; i <= 8; i++)
            {
                allTraceName.Add("D" + i.ToString());
            }

            allTraceName.AddRange(TracesDataNames.CC0TraceDataNames);

            string[] array = null;
            // Each copy replaces every "CC0" in a name with the carrier number, so a name with no
            // "CC0" repeats unchanged in each block.
            for (int nc = 1; nc < 5; nc++)
            {
                array = new string[TracesDataNames.CC0TraceDataNames.Length];
                for (int j = 0; j < TracesDataNames.CC0TraceDataNames.Length; j++)
                {
                    array[j] = TracesDataNames.CC0TraceDataNames[j].Replace("CC0", string.Format("CC{0}", nc));
                }

                allTraceName.AddRange(array);
            }

            // The carrier-less block removes only "CC0 " with its trailing space; a name that has
            // "CC0" without a following space is kept as it is.
            array = new string[TracesDataNames.CC0TraceDataNames.Length];
            for (int j = 0; j < TracesDataNames.CC0TraceDataNames.Length; j++)
            {
                array[j] = TracesDataNames.CC0TraceDataNames[j].Replace("CC0 ", string.Empty);
            }

            allTraceName.AddRange(array);

            return allTraceName.ToArray(typeof(string)) as string[];
        }

        private static string[] GetDownlinkTraceName()
        {
            // Returns a new 25-entry array on each call. Its positions match the first 25 entries
            // of GetUplinkTraceNames, which uses "Layer" where this list uses "Demod".
            string[] tmpDLTraceName = new string[]
            {
                "Layer IQ Meas1",
                "Layer IQ Ref1",
                "Layer IQ Meas Time1",
                "Layer IQ Ref Time1",
                "Layer IQ Freq Meas1",
                "Layer IQ Freq Ref1",
                "Layer Detected Allocations Time1",
                "Layer Antenna Beam Pattern1",
                "Layer Error Vector Time1",
                "Layer RMS Error Vector Time1",
                "Layer Error Vector Spectrum1",
                "Layer RMS Error Vector Spectrum1",
                "Demod Common Tracking Error1",
                "Layer RB Error Mag Spectrum1",
                "Layer RB Error Mag Time1",
                "Layer RB Power Spectrum1",
                "Layer RB Power Time1",
                "Demod Freq Err Per Slot1",
                "Demod IQ Offset Per Slot1",
                "Demod In-band Emissions1",
                "Demod Error Summary1",
                "Demod Frame Summary1",
                "Layer Symbol Table1",
                "Demod CW0 Decoded Symbol Table1",
                "Demod DL Decode Info1"
            };

            return tmpDLTraceName;
        }

        private static string[] GetUplinkTraceNames()
        {
            // Returns a new 29-entry array on each call; the last four derotated entries have no
            // downlink counterpart.
            string[] tmpULTraceName = new string[]
            {
                "Demod IQ Meas1",
                "Demod IQ Ref1",
                "Demod IQ Meas Time1",
                "Demod IQ Ref Time1",
                "Demod IQ Freq Meas1",
                "Demod IQ Freq Ref1",
                "Demod Detected Allocations Time1",
                "Demod Antenna Beam Pattern1",
                "Demod Error Vector Time1",
                "Demod RMS Error Vector Time1",
                "Demod Error Vector Spectrum1",
                "Demod RMS Error Vector Spectrum1",
                "Demod Common Tracking Error1",
                "Demod RB Error Mag Spectrum1",
                "Demod RB Error Mag Time1",
                "Demod RB Power Spectrum1",
                "Demod RB Power Time1",
                "Demod Freq Err Per Slot1",
                "Demod IQ Offset Per Slot1",
                "Demod In-band Emissions1",
                "Demod Error Summary1",
                "Demod Frame Summary1",
                "Demod Symbol Table1",
                "Demod Decoded Symbol Table1",
                "Demod UL Decode Info1",
                "Demod Derotated IQ Meas1",
                "Demod Derotated IQ Meas Time1",
                "Demod Derotated IQ Ref1",
                "Demod Derotated IQ Ref Time1",
            };
            return tmpULTraceName;
        }

        #region Read data into traces

        /// <summary>
        /// Fills totalPoints floats with fval; the source segment is never read.
        /// </summary>
        private unsafe void DataReadFill(int totalPoints, float* fData, ArraySegmentEx<float> source, float fval = 0.0f)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                fData[i] = fval;
            }
        }

        /// <summary>
        /// Short version of the constant fill; the source is not read here either.
        /// </summary>
        private unsafe void DataReadFill(int totalPoints, short* sData, ArraySegmentEx<float> source, short sval = 0)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                sData[i] = sval;
            }
        }

        /// <summary>
        /// Copies the first totalPoints values one by one, through func when one is given. The
        /// caller must make sure both the source and the buffer hold at least totalPoints entries.
        /// </summary>
        private unsafe void DataRead(int totalPoints, float* fData, ArraySegmentEx<float> source, Func<float, float> func = null)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                if (func == null)
                {
                    fData[i] = source[i];
                }
                else
                {
                    fData[i] = func(source[i]);
                }
            }
        }

        /// <summary>
        /// Copies doubles, through func when one is given, into an unmanaged buffer; it is the same
        /// as the segment overload below, but for plain arrays.
        /// </summary>
        private unsafe void DataReadDouble(int totalPoints, double* dData, double[] source, Func<double, double> func = null)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                if (func == null)
                {
                    dData[i] = source[i];
                }
                else
                {
                    dData[i] = func(source[i]);
                }
            }
        }

        private unsafe void DataReadDouble(int totalPoints, double* dData, ArraySegmentEx<double> source, Func<double, double> func = null)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                if (func == null)
                {
                    dData[i] = source[i];
                }
                else
                {
                    dData[i] = func(source[i]);
                }
            }
        }

        /// <summary>
        /// Copies totalPoints values starting at offset in the source, so an offset of 30 copies
        /// source[30] onward into fData[0] onward.
        /// </summary>
        private unsafe void DataRead(int totalPoints, float* fData, ArraySegmentEx<float> source, int offset)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                fData[i] = source[i + offset];
            }
        }

        private unsafe void DataRead(int totalPoints, float* fData, float[] source)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                fData[i] = source[i];
            }
        }

        /// <summary>
        /// The cast to short drops the fractional part, so 2.7 becomes 2 and -2.7 becomes -2.
        /// </summary>
        private unsafe void DataRead(int totalPoints, short* sData, ArraySegmentEx<float> source)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                sData[i] = (short)source[i];
            }
        }

        private unsafe void DataRead(int totalPoints, short* sData, float[] source)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                sData[i] = (short)source[i];
            }
        }

        /// <summary>
        /// Writes 1 for true and 0 for false.
        /// </summary>
        private unsafe void DataRead(int totalPoints, short* sData, bool[] source)
        {
            for (int i = 0; i < totalPoints; i++)
            {
                sData[i] = source[i] == true ? (short)1 : (short)0;
            }
        }

        /// <summary>
        /// Transposes a row-major matrix with segmentLength rows and segmentLengthm columns into
        /// column-major order, applying func if it is given. With 2 rows and 3 columns, source
        /// element (1,0) at index 3 goes to index 1. In complex mode each element is an I/Q pair,
        /// so both indices are doubled.
        /// </summary>
        private unsafe void Shuffle2DDataRead(int totalPoints, float* fData, float[] source, int segmentLength, int segmentLengthm, bool bInComplex, Func<float, float> func = null, Func<int, float, float, float, float> funcRms = null)
        {
            int arrayLength = segmentLength;
            int arrayLengthm = segmentLengthm;

            for (int i = 0; i < arrayLength; i++)
            {
                for (int j = 0; j < arrayLengthm; j++)
                {
                    if (bInComplex)
                    {
                        if (func == null)
                        {
                            fData[2 * (j * arrayLength + i)] = source[2 * (i * arrayLengthm + j)];
                            fData[2 * (j * arrayLength + i) + 1] = source[2 * (i * arrayLengthm + j) + 1];
                        }
                        else
                        {
                            fData[2 * (j * arrayLength + i)] = func(source[2 * (i * arrayLengthm + j)]);
                            fData[2 * (j * arrayLength + i) + 1] = func(source[2 * (i * arrayLengthm + j) + 1]);
                        }
                    }
                    else
                    {
                        if (func == null)
                        {
                            fData[j * arrayLength + i] = source[i * arrayLengthm + j];
                        }
                        else
                        {
                            fData[j * arrayLength + i] = func(source[i * arrayLengthm + j]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each i, it averages over j the magnitude sqrt(a*a+b*b) of the pair at source[i +
        /// segmentLength*j] and the next entry. Pairs (3,4) and (0,0) give (5+0)/2 = 2.5. A
        /// segmentLengthm of 0 gives 0/0, which is NaN.
        /// </summary>
        private unsafe void Shuffle2DDataReadRms(int totalPoints, float* fData, ArraySegmentEx<float> source, int segmentLength, int segmentLengthm)
        {
            int arrayLength = segmentLength;

            for (int i = 0; i < arrayLength; i++)
            {
                float tmpSumTotal = 0.0f;
                float tmpMag = 0.0f;
                for (int j = 0; j < segmentLengthm; j++)
                {
                    tmpMag = source[i + (segmentLength * j)] * source[i + (segmentLength * j)] +
                        source[i + (segmentLength * j) + 1] * source[i + (segmentLength * j) + 1];
                    tmpSumTotal = (float)System.Math.Sqrt((double)tmpMag) + tmpSumTotal;
                }

                fData[i] = tmpSumTotal / segmentLengthm;
            }
        }

        /// <summary>
        /// Without funcRms this is the same transpose as the float-array overload. With funcRms,
        /// each column j is folded over all rows by calling funcRms(j, running total, I, Q), and
        /// the result goes to fData[j], so only segmentLengthm values are written.
        /// </summary>
        private unsafe void Shuffle2DDataRead(int totalPoints, float* fData, ArraySegmentEx<float> source, int segmentLength, int segmentLengthm, bool bInComplex, Func<float, float> func = null, Func<int, float, float, float, float> funcRms = null)
        {
            if (funcRms == null)
            {
                for (int i = 0; i < segmentLength; i++)
                {
                    for (int j = 0; j < segmentLengthm; j++)
                    {
                        if (bInComplex)
                        {
                            if (func == null)
                            {
                                fData[2 * (j * segmentLength + i)] = source[2 * (i * segmentLengthm + j)];
                                fData[2 * (j * segmentLength + i) + 1] = source[2 * (i * segmentLengthm + j) + 1];
                            }
                            else
                            {
                                fData[2 * (j * segmentLength + i)] = func(source[2 * (i * segmentLengthm + j)]);
                                fData[2 * (j * segmentLength + i) + 1] = func(source[2 * (i * segmentLengthm + j) + 1]);
                            }
                        }
                        else
                        {
                            if (func == null)
                            {
                                fData[j * segmentLength + i] = source[i * segmentLengthm + j];
                            }
                            else
                            {
                                fData[j * segmentLength + i] = func(source[i * segmentLengthm + j]);
                            }
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < segmentLengthm; j++)
                {
                    float tmpSumTotal = 0.0f;
                    for (int i = 0; i < segmentLength; i++)
                    {
                        tmpSumTotal = funcRms(j, tmpSumTotal, source[2 * (i * segmentLengthm + j)], source[2 * (i * segmentLengthm + j) + 1]);
                    }

                    fData[j] = tmpSumTotal;
                }
            }
        }

        /// <summary>
        /// Writes a centered block index for each point: with segmentLength 12 and segmentLengthm
        /// 6, points 0 to 11 get -3 and points 12 to 23 get -2, counting upward.
        /// </summary>
        private unsafe void Shuffle2DDataReadAllocation(int totalPoints, float* fData, int segmentLength, int segmentLengthm)
        {
            int allocationRBIndex = 0;
            for (int i = 0; i < totalPoints; i++)
            {
                allocationRBIndex = (i / segmentLength) - (segmentLengthm / 2);
                fData[i] = allocationRBIndex;
            }
        }

        /// <summary>
        /// Same transpose as the float overloads, but each value, after func if one is given, is
        /// cast to short, which drops the fractional part.
        /// </summary>
        private unsafe void Shuffle2DDataRead(int totalPoints, short* sData, float[] source, int segmentLength, int segmentLengthm, bool bInComplex, Func<float, float> func = null, Func<int, float, float, float, float> funcRms = null)
        {
            for (int i = 0; i < segmentLength; i++)
            {
                for (int j = 0; j < segmentLengthm; j++)
                {
                    if (bInComplex)
                    {
                        if (func == null)
                        {
                            sData[2 * (j * segmentLength + i)] = (short)source[2 * (i * segmentLengthm + j)];
                            sData[2 * (j * segmentLength + i) + 1] = (short)source[2 * (i * segmentLengthm + j) + 1];
                        }
                        else
                        {
                            sData[2 * (j * segmentLength + i)] = (short)func(source[2 * (i * segmentLengthm + j)]);
                            sData[2 * (j * segmentLength + i) + 1] = (short)func(source[2 * (i * segmentLengthm + j) + 1]);
                        }
                    }
                    else
                    {
                        if (func == null)
                        {
                            sData[j * segmentLength + i] = (short)source[i * segmentLengthm + j];
                        }
                        else
                        {
                            sData[j * segmentLength + i] = (short)func(source[i * segmentLengthm + j]);
                        }
                    }
                }
            }
        }

        private unsafe void Shuffle2DDataRead(int totalPoints, short* sData, ArraySegmentEx<float> source, int segmentLength, int segmentLengthm, bool bInComplex, Func<float, float> func = null, Func<int, float, float, float, float> funcRms = null)
        {
            for (int i = 0; i < segmentLength; i++)
            {
                for (int j = 0; j < segmentLengthm; j++)
                {
                    if (bInComplex)
                    {
                        if (func == null)
                        {
                            sData[2 * (j * segmentLength + i)] = (short)source[2 * (i * segmentLengthm + j)];
                            sData[2 * (j * segmentLength + i) + 1] = (short)source[2 * (i * segmentLengthm + j) + 1];
                        }
                        else
                        {
                            sData[2 * (j * segmentLength + i)] = (short)func(source[2 * (i * segmentLengthm + j)]);
                            sData[2 * (j * segmentLength + i) + 1] = (short)func(source[2 * (i * segmentLengthm + j) + 1]);
                        }
                    }
                    else
                    {
                        if (func == null)
                        {
                            sData[j * segmentLength + i] = (short)source[i * segmentLengthm + j];
                        }
                        else
                        {
                            sData[j * segmentLength + i] = (short)func(source[i * segmentLengthm + j]);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the modulation format.
        /// </summary>
        /// <param name="modFmt">The mod FMT.</param>
        /// <returns>The modulation format text.</returns>
        private string ParseModulationFormat(int modFmt)
        {
            // Codes not listed, including 0, give "---". Code 1 and the Geran QPSK value both map
            // to "QPSK".
            string strOut = string.Empty;
            switch (modFmt)
            {
                case 1:
                case (int)TestModFormat.Geran_QPSK:
                    strOut = "QPSK";
                    break;

                case 2:
                    strOut = "16QAM";
                    break;

                case 3:
                    strOut = "64QAM";
                    break;

                case 20:
                    strOut = "256QAM";
                    break;

                case 17:
                    strOut = "Mixed";
                    break;

                case 186:
                    strOut = "Z-Chu";
                    break;

                case (int)LteModulationEnum.Geran_PI_OVER_2_BPSK:// 1003
                    strOut = "π/2-BPSK";
                    break;

                case (int)LteModulationEnum.Geran_PI_OVER_4_QPSK:// 1004
                    strOut = "π/4-QPSK";
                    break;

                default:
                    strOut = "---";
                    break;
            }

            return strOut;
        }

        /// <summary>
        /// Extracts the carrier information.
        /// </summary>
        /// <param name="dataDictionary">The data dictionary.</param>
        /// <param name="bebopParam">The bebop parameter.</param>
        /// <param name="ccIndex">Index of the cc.</param>
        /// <returns>The <c>ComponentCarrierConfgInfo</c> result.</returns>
        private ComponentCarrierConfgInfo ExtractCarrierInfo(IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // Fills the stored config entry for this carrier with frequency, subcarrier spacing
            // and occupancy, symbol timing and count, and subcarriers per RB, all taken from the
            // carrier's settings and bebop parameters.
            bool is3K75 = Is3K75SubcarrierSpacing(dataDictionary, bebopParam, ccIndex);

            ComponentCarrierConfgInfo result = _ccConfigInfos[ccIndex];
            IDataDictionary ccDataDicidX = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            IIntParameter isDemodLTE_DL_Count = ccDataDicidX.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double refFreq = ((IParameter<double>)dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq")).Value;
            double freqOffset = ((IParameter<double>)dataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[ccIndex]).Value;
            // The carrier center is the shared reference frequency plus this carrier's entry in
            // the offset array.
            double centerFreq = refFreq + freqOffset;
            double dLTETimeScaleFactor = ((IParameter<double>)ccDataDicidX.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor")).Value;
            double prachSubCarrierSpacing = 0.0;
            bool isPrachActive = IsPrachAnalysis(bebopParam, ccIndex);
            float[] pRACHActiveV = (float[])bebopParam["ltePRACHActiveV"];
            float[] pRACHConfigIdxV = (float[])bebopParam["ltePRACHConfigIdxV"];

            int numSubcarriersPerRB = 12;
            bool isLteTdd = SafegetBebopParamOutput<int>(bebopParam, "lteDuplexMode", (int)LteDuplexMode.TDD, ccIndex) == (int)LteDuplexMode.TDD;
            float prachConfigIndex = 0f;
            // NB-IoT carriers use 3.75 or 15 kHz spacing, with no time scaling. Other carriers
            // start at 15 kHz times the time scale factor and change to a PRACH spacing when PRACH
            // is active.
            if (IsNBIoTCarriers[ccIndex])
            {
                prachSubCarrierSpacing = is3K75 ? 3750.0 : 15000.0;
            }
            else
            {
                prachSubCarrierSpacing = 15000 * dLTETimeScaleFactor;
                if (isPrachActive)
                {
                    // The config index comes from the first message whose active flag equals 1. If
                    // none matches, it stays 0 and the 1250 Hz branch is taken.
                    for (int iMessageIndex = 0; iMessageIndex < pRACHActiveV.Length; iMessageIndex++)
                    {
                        if (MathUtil.IsDoubleEqual(pRACHActiveV[iMessageIndex], 1))
                        {
                            prachConfigIndex = pRACHConfigIdxV[iMessageIndex];
                            break;
                        }
                    }

                    if (isLteTdd)
                    {
                        // TDD with a config index above 47 uses 7500 Hz; every other PRACH case
                        // uses 1250 Hz. Both are multiplied by the time scale factor.
                        if (prachConfigIndex > 47)
                        {
                            prachSubCarrierSpacing = dLTETimeScaleFactor * 7500;
                        }
                        else
                        {
                            prachSubCarrierSpacing = dLTETimeScaleFactor * 1250;
                        }
                    }
                    else
                    {
                        prachSubCarrierSpacing = dLTETimeScaleFactor * 1250;
                    }
                }
            }

            LteBWType bw = (LteBWType)((IDataObject)ccDataDicidX.SafeGet<IEnumParameter>("DemodLTEBW")).Value;

            // the default value
            int symbolPerSlot = 7;
            LteCpLengthMode cpSize = (LteCpLengthMode)((IDataObject)ccDataDicidX.SafeGet<IEnumParameter>("DemodLTECpLengthMode")).Value;
            int symbolPerSubframe = ((IParameter<int>)ccDataDicidX.SafeGet<IIntParameter>("DemodLTEMeasIntSlot")).Value;
            int measIntervalLengthInSlots = ((IParameter<int>)ccDataDicidX.SafeGet<IIntParameter>("DemodLTEMeasIntSlot")).Value;
            // GetSymbolTime overwrites symbolPerSlot through its out parameter, so the default of
            // 7 holds only if that method leaves it unchanged.
            double symbolTime = GetSymbolTime(dataDictionary, cpSize == LteCpLengthMode.Normal, ccIndex, is3K75, out symbolPerSlot);

            // Both multipliers come from DemodLTEMeasIntSlot, so with 7 symbols per slot and 20
            // slots the count is 7*20+20 = 160.
            int symbolNumber = symbolPerSlot * symbolPerSubframe + measIntervalLengthInSlots;
            bool downlink = IsDownlink(bebopParam);

            int subcarOccupied = 0;
            // Occupied subcarriers follow the bandwidth, with downlink one higher, so 10 MHz gives
            // 601 for downlink and 600 for uplink. Any bandwidth not listed uses the 1200/1201
            // values. For 200 kHz the count is 48 at 3.75 kHz spacing and 12 otherwise.
            switch (bw)
            {
                case LteBWType.LteBW200KHz:
                    subcarOccupied = is3K75 ? 48 : 12;
                    break;

                case LteBWType.LteBW1p4MHz:
                    subcarOccupied = downlink ? 73 : 72;
                    break;

                case LteBWType.LteBW3MHz:
                    subcarOccupied = downlink ? 181 : 180;
                    break;

                case LteBWType.LteBW5MHz:
                    subcarOccupied = downlink ? 301 : 300;
                    break;

                case LteBWType.LteBW10MHz:
                    subcarOccupied = downlink ? 601 : 600;
                    break;

                case LteBWType.LteBW15MHz:
                    subcarOccupied = downlink ? 901 : 900;
                    break;

                default:
                    subcarOccupied = downlink ? 1201 : 1200;
                    break;
            }

            // For PRACH on a non-NB-IoT carrier, the occupancy is scaled by 12 and, for TDD with
            // an index above 47, divided by 6. Subcarriers per RB become 12*15000 divided by the
            // spacing: 144 at 1250 Hz or 24 at 7500 Hz, with a scale factor of 1.
            if (!IsNBIoTCarriers[ccIndex] && isPrachActive)
            {
                subcarOccupied *= numSubcarriersPerRB;
                if (isLteTdd && prachConfigIndex > 47)
                {
                    subcarOccupied /= 6;
                }

                numSubcarriersPerRB = (int)(numSubcarriersPerRB * 15000 / prachSubCarrierSpacing);
            }

            result.RefFreq = refFreq;
            result.CenterFreq = centerFreq;
            result.FreqOffset = freqOffset;
            result.SubcarrierOccupied = subcarOccupied;  // LTE spec
            result.SubcarrierSpacing = prachSubCarrierSpacing;  // 3.75KHz / 15KHz for NB-IOT, 15KHz / 1.25KHz / 7.5kHz for Std
            result.SymbolTime = symbolTime;  // In second
            result.SymbolNumber = symbolNumber;
            // For NB-IoT the whole occupied width counts as one RB, for example 48 subcarriers at
            // 3.75 kHz.
            result.NumSubcarriersPerRB = IsNBIoTCarriers[ccIndex] ? subcarOccupied : numSubcarriersPerRB;

            return result;
        }

        /// <summary>
        /// Determines whether [is3K75 subcarrier spacing] [the specified data dictionary].
        /// </summary>
        /// <param name="dataDictionary">The data dictionary.</param>
        /// <param name="bebopParam">The bebop parameter.</param>
        /// <param name="ccIndex">The cc index.</param>
        /// <returns>The result.</returns>
        private bool Is3K75SubcarrierSpacing(IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // True only for uplink, and only when NB-IoT PRACH is active or both the tone type is
            // T1 and the spacing is S3K75. With auto-detect on, the auto-detected parameters are
            // read; otherwise element 0 of the per-user arrays is used.
            IDataDictionary ccDataDictionary = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool downlink = IsDownlink(bebopParam);
            bool autoDetect = ((IParameter<bool>)ccDataDictionary.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled")).Value;
            EnumParameter DemodNBIoT_Auto_UL_U1_RUTones_Type = ccDataDictionary.SafeGet<EnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type");
            EnumParameterArray DemodNBIoT_UL_U_RUTones_Type_Array = ccDataDictionary.SafeGet<EnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array");
            bool is3_75k_15kt1 = autoDetect ? (NBIoTRUTonesType)((DataObject)DemodNBIoT_Auto_UL_U1_RUTones_Type).Value == NBIoTRUTonesType.T1 : ((NBIoTRUTonesType)((IDataObject)DemodNBIoT_UL_U_RUTones_Type_Array[0]).Value) == NBIoTRUTonesType.T1;
            EnumParameter DemodNBIoT_Auto_UL_U1_SubCar_Spacing = ccDataDictionary.SafeGet<EnumParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing");
            EnumParameterArray DemodNBIoT_UL_U_SubCar_Spacing_Array = ccDataDictionary.SafeGet<EnumParameterArray>("DemodNBIoT_UL_U_SubCar_Spacing_Array");
            bool is3_75k = autoDetect ? (NBIoTSubCarrierSpacingMode)((DataObject)DemodNBIoT_Auto_UL_U1_SubCar_Spacing).Value == NBIoTSubCarrierSpacingMode.S3K75 : (NBIoTSubCarrierSpacingMode)((IDataObject)DemodNBIoT_UL_U_SubCar_Spacing_Array[0]).Value == NBIoTSubCarrierSpacingMode.S3K75;
            bool isPrachActive = ((IParameter<bool>)ccDataDictionary.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active")).Value;
            return !downlink && ((is3_75k_15kt1 && is3_75k) || isPrachActive);
        }

        /// <summary>
        /// Gets the duration of the frame for a single trace.
        /// </summary>
        /// <param name="dataDictionary">The data dictionary.</param>
        /// <param name="bebopParam">The bebop parameter.</param>
        /// <param name="ccIndex">The CC (frame) index.</param>
        /// <returns>The frame duration in seconds.</returns>
        private double GetFrameDuration(IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // The frame duration is 2 ms whenever Is3K75SubcarrierSpacing is true, and 1 ms
            // otherwise.
            if (Is3K75SubcarrierSpacing(dataDictionary, bebopParam, ccIndex))
            {
                return 0.002;
            }

            return 0.001;
        }
    }
}
