/*
 * Copies LTE-Advanced EVM analysis results into trace views so they can be drawn: equalizer
 * channel frequency response, per-antenna impulse response and common tracking error, per-slot
 * frequency error, and spectrum-flatness limit lines. Each trace type has a Setup method that
 * fixes the static trace state (axis domain, units, Y hints, segment names, marker labels) and an
 * Update method that reads float arrays by key from the bebopOutput dictionary. The Update methods
 * size the trace's data vector, set X start and step from carrier and timing settings, and copy
 * the samples through raw pointers. They then fill side arrays in the trace state: per-point color
 * codes, data-label indexes and limit-line points. Each pointer obtained with AccessPointer or
 * get_AccessPointer is released in a finally block. Per-carrier state comes from the shared
 * _nonBebopParams and _ccConfigInfos arrays indexed by ccIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Agilent.Common.MemoryManager;
using BriroDor.Measurements.VSA;
using AgtVsaDataLib;
using Keysight.SA.Data;
using Keysight.Common.InstMetadata;

#pragma warning disable 168
namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Shared update path for MIMO equalizer traces picked by a result key and a suffix. The
        /// suffix selects which bebopOutput arrays are read: "Color" pairs the data with a color
        /// array, "Inst" reads key+"Inst" data with key+"Color" colors,
        /// "lteSpectrumFlatnessTestLimitV" also reads that limit table, and any other suffix is
        /// appended to the key to form a plain data key. The method writes the samples into the
        /// data vector, then fills subcarrier-type colors, data-label indexes and, for flatness,
        /// the Lim1_X/Lim1_Y/Lim1_Connect limit arrays in the trace state.
        /// </summary>
        private unsafe void UpdateMimoEqChFreqRespCore(ITraceView trace, IDataDictionary dataDictionary,
                                               IDictionary bebopOutput, IDictionary bebopParam, int ccIndex, 
                                               string valueListKey, string valueListKeySuffix ,bool isComplex = true ) 
        {
            bool isComplexCore = isComplex;
            bool isDownlink = IsDownlink(bebopParam);
            IDataDictionary demodGrDictionary = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            ComponentCarrierConfgInfo ccConfigInfo = _ccConfigInfos[ccIndex];

            // Divisor applied to the 0.0005 s slot time when building the X axis of the per-slot
            // IQ offset trace.
            double demodLTETimeScaleFactor = demodGrDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            int measureOffsetInSlots = MeasureOffsetInSlots(bebopParam, ccIndex);


            // Analysis start slot reported by the analysis; when present it must box an int,
            // because it is unboxed with (int) below, and null counts as slot 0.
            object val = bebopOutput["lteAnalysisStartSlotIdx"];
            IDataVector dataVector = trace.DataVector;
            IState dataState = trace.DataState;

            // Marker labels are set up only when the key is not the frequency-difference result
            // and a suffix is given.
            if ((string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0) && (string.Compare(valueListKeySuffix , "") != 0))
            {
                SetupMarkerLabel(demodGrDictionary, isDownlink, bebopParam,
                                                  nonBebopParam, dataState, ccIndex);
            }

            ArraySegmentEx<float> resultData = null;
            ArraySegmentEx<float> resultColorData = null;
            ArraySegmentEx<float> resultSubLimSpecFlat = null;
            // The data and color arrays are both read here; the color array is overwritten in
            // place below with color codes before it is copied into the trace state.
            if (string.Compare(valueListKeySuffix , "Color") == 0)
            {
                //color
                resultData = (ArraySegmentEx<float>)bebopOutput[valueListKey];
                resultColorData = (ArraySegmentEx<float>)bebopOutput[valueListKey + valueListKeySuffix];
            }
            else if (string.Compare(valueListKeySuffix, "Inst") == 0)
            {
                // used for intercarrier flatness
                resultData = (ArraySegmentEx<float>)bebopOutput[valueListKey + valueListKeySuffix];
                resultColorData = (ArraySegmentEx<float>)bebopOutput[valueListKey + "Color"];
            }
            else if (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") == 0)
            {
                // used for Spectrum Flatness
                resultData = (ArraySegmentEx<float>)bebopOutput[valueListKey];
                resultSubLimSpecFlat = (ArraySegmentEx<float>)bebopOutput[valueListKeySuffix];
                resultColorData = (ArraySegmentEx<float>)bebopOutput[valueListKey + "Color"]; 
            }
            else
            {   // non color
               resultData = (ArraySegmentEx<float>)bebopOutput[valueListKey+valueListKeySuffix];
            }

            // A complex trace needs at least one I/Q pair, so an empty result or a single float
            // clears the trace instead of drawing it.
            if (resultData == null || (resultData.Length < 1) ||
                (resultData.Length == 1 && isComplexCore))
            {
                ClearTrace(trace);
                return;
            }

            // Complex data holds interleaved I/Q floats, so the point count is half the float
            // count, e.g. 1200 floats give 600 complex points.
            dataVector.DataSet((short)DataType.adtREAL32, resultData.Length / (isComplexCore ? 2 : 1), isComplexCore);

            dataState[DacKeys.TrcLedBits] = 32;

            // Per-slot IQ offset gets a time axis with one point per slot. With scale factor 1, a
            // measure offset of 2 slots and a start slot of 3, the step is 0.0005 s and XStart is
            // 0.0005 * (2 + 3) = 0.0025 s.
            if ((string.Compare(valueListKey + valueListKeySuffix , "lteIQOffsetPerSlotV", true) == 0))
            {
                double tempTimeScale = 0.0005 / demodLTETimeScaleFactor;
                dataState[DacKeys.XStart] = tempTimeScale * (measureOffsetInSlots + ((val == null) ? 0 : (int) val)); 
                dataState[DacKeys.XDelta] =  tempTimeScale;
            }

            if (string.Compare(valueListKey, "lteEqFreqPerSlotV2D", true) == 0)
            {
                // For the 2-D per-slot result, the first segment is numbered by the absolute slot
                // index, meaning the measure offset plus the analysis start slot.
                dataState[DacKeys.XSegmentStart] = measureOffsetInSlots + ((val == null) ? 0 : (int) val) ; 
            }
            IntPtr srcPtr = IntPtr.Zero;
            try
            {
                // The vector's buffer is pinned only between AccessPointer and UnaccessPointer;
                // the finally block releases it even when the copy throws.
                srcPtr = new IntPtr(dataVector.AccessPointer);
                DataRead(resultData.Length, (float*)srcPtr.ToPointer(), resultData);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                // A COM error with code 1 is ignored; any other code is rethrown with a new
                // message that keeps the original error code.
                if (ce.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ce.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }

            int Limitline = 0 ;
            double[] limitlineX = null ;
            double[] limitlineY = null ;
            bool[] limitConnectX = null;


            //Setting Sub-carrier types
            dataState.ItemArrayDataSet(DacKeys.DemodOFDMSubcarType, (short)DataType.adtINT16 , resultData.Length / (isComplex ? 2 : 1));

            // This exact condition is repeated at allocation, pointer access, copy and release of
            // DataLabelIdxs; all four copies must stay the same so every access is paired with one
            // release.
            if ((string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0) && ((string.Compare(valueListKeySuffix, "") != 0) 
                && (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") != 0)))
            {
                //Setting the Data Label indexes
                dataState.ItemArrayDataSet(DacKeys.DataLabelIdxs, (short)DataType.adtINT16, resultData.Length);
            }

            // Builds the spectrum-flatness limit line. The limit table holds blocks of 6 floats,
            // one block per group of occupied subcarriers, and each block holds 3 (subcarrier
            // index, linear limit) pairs. An index of -1 marks an unused pair.
            if (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") == 0) {

                //check out how many lines we can display.
                int symbol_num = ccConfigInfo.NumSubcarriersPerRB;
                // Number of occupied resource blocks, e.g. 600 occupied subcarriers / 12 per block
                // = 50; the integer division drops any remainder.
                int RB_numOcc = ccConfigInfo.SubcarrierOccupied / symbol_num;
                int arraySize = resultSubLimSpecFlat.Length / 6;

                // FreqOffset shifts every limit-line X value by a fixed frequency.
                double subcarrierSpacing = ccConfigInfo.FreqOffset;
                bool connect;

                // Count how many line segments to plot.
                for (int f1 = 0; f1 < arraySize; f1++)
                {
                    // First pass only counts the used pairs, so the three limit arrays can be
                    // sized before any point is written.
                    for (int f2 = 0; f2 < 3; f2++)
                    {
                        // check to see if anything is there, if yes count it.
                        if (resultSubLimSpecFlat[f1 * 3 * 2 + (f2 * 2) + 0] != -1f)
                        {
                            Limitline++;
                        }
                    }
                }


                // These state arrays are allocated at Limitline * 2 entries, which matches the
                // managed arrays below that are later copied into them.
                dataState.ItemArrayDataSet("Lim1_X", (short) DataType.adtREAL64, Limitline * 2);
                dataState.ItemArrayDataSet("Lim1_Y", (short) DataType.adtREAL64, Limitline * 2);
                dataState.ItemArrayDataSet("Lim1_Connect", (short) DataType.adtBOOL, Limitline * 2);
                limitlineX = new double[Limitline * 2];
                limitlineY = new double[Limitline * 2];
                limitConnectX = new bool[Limitline * 2];
                connect = true;

                // z1, z2 and z3 are the write positions for the X, Y and connect arrays; the loop
                // writes them together, one point at a time.
                int z1 = 0;
                int z2 = 0;
                int z3 = 0;
                for (int f1 = 0; f1 < arraySize; f1++) { 
                    // Remembers the last used pair in the block, whose limit value is carried to
                    // the block's closing point.
                    int lastLineAppear = 0;
                    for (int f2 = 0; f2 < 3; f2++) {    //check to see if anything is there
                        if (resultSubLimSpecFlat[f1 * 3 * 2 + (f2 * 2) + 0] != -1f)
                        {
                            // Every used pair after the first in a block first gets a point one
                            // subcarrier before its own index, carrying the previous pair's limit.
                            // This turns the change of limit into a vertical step instead of a
                            // sloped line.
                            if (f2 != 0 )      // avoid draw Horizontal line
                            {
                                double subindex2 = resultSubLimSpecFlat[f1 * 3 * 2 + (f2 * 2) + 0];
                                subindex2--;
                                // X is the offset from the carrier's left edge plus the block
                                // start plus the subcarrier index. For 12 subcarriers per RB, 50
                                // RBs, 600 occupied, 15 kHz spacing and zero offset: -15000 * 300
                                // = -4.5 MHz; for block 0 and index 9 this gives -4.5e6 + 135000 =
                                // -4.365 MHz.
                                limitlineX[z1++] = (-ccConfigInfo.SubcarrierSpacing * ((symbol_num * RB_numOcc) / 2)
                                         + ccConfigInfo.SubcarrierOccupied * ccConfigInfo.SubcarrierSpacing * f1
                                         + ccConfigInfo.SubcarrierSpacing * subindex2 + subcarrierSpacing);

                                limitlineY[z2] = resultSubLimSpecFlat[(f1 * 3 * 2) + ((f2 - 1) * 2) + 1];
                                // The table holds linear limits, and 20 * log10 turns them into
                                // dB; a value of 10 becomes 20.
                                limitlineY[z2] = 20 * Math.Log10(limitlineY[z2]);
                                z2++;
                                limitConnectX[z3++] = connect;
                            }


                            // The used pair's own point, at its subcarrier index with its own
                            // limit value.
                            double subindex = resultSubLimSpecFlat[f1 * 3 * 2 + (f2 * 2) + 0];
                            limitlineX[z1++] = (-ccConfigInfo.SubcarrierSpacing * ((symbol_num * RB_numOcc) / 2)
                                     + ccConfigInfo.SubcarrierOccupied * ccConfigInfo.SubcarrierSpacing * f1
                                     + ccConfigInfo.SubcarrierSpacing * subindex + subcarrierSpacing);

                            limitlineY[z2] = resultSubLimSpecFlat[(f1 * 3 * 2) + (f2 * 2 + 1)];
                            limitlineY[z2] = 20 * Math.Log10(limitlineY[z2]);
                            z2++;

                            limitConnectX[z3++] = connect;

                            lastLineAppear = f2;
                        }
                    }

                    // Each block ends with a point at the start of the next block (f1 + 1,
                    // subindex 0) holding the last used pair's limit, so the line reaches the
                    // block's right edge.
                    limitlineX[z1++] = (-ccConfigInfo.SubcarrierSpacing * ((symbol_num * RB_numOcc) / 2)
                         + ccConfigInfo.SubcarrierOccupied * ccConfigInfo.SubcarrierSpacing * (f1+1)
                             + subcarrierSpacing);
                    limitlineY[z2] = resultSubLimSpecFlat[(f1 * 3 * 2) + (lastLineAppear * 2) + 1];
                    limitlineY[z2] = 20 * Math.Log10(limitlineY[z2]);
                    z2++;

                    limitConnectX[z3++] = connect;
                }
            }

            // Antenna-detection data and the include-inactive flag are read only for colored
            // traces other than the listed keys. Elsewhere antennaDetected stays null, and every
            // color code is then written as 0.
            bool includedInvalid = false;
            ArraySegmentEx<float> antennaDetected = null;
            int numOfTraceNum = 1;
            if (string.Compare(valueListKeySuffix, "Color") == 0 && string.Compare(valueListKey, "fofdmEqChanFreqV") != 0
                && string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0 && string.Compare(valueListKey, "lteEqFreqPerSlotV2D") != 0)
            {
                includedInvalid = this.SafegetBebopParamOutput<bool>(bebopParam, "lteIncludeInactivePaths", ccIndex);
                antennaDetected = (ArraySegmentEx<float>)bebopOutput["lteDetAntennaV"];
                int numOfPort = NumberOfAntennaPort(bebopParam, ccIndex);
                // Port count is a power of two from the returned value: a return of 1 gives 1
                // trace, 2 gives 2 and 3 gives 4.
                numOfPort = (int)Math.Pow(2.0, (double)(numOfPort - 1));
                int numSpatialStream = 1;
                numOfTraceNum = numOfPort * numSpatialStream;
            }

            IntPtr dataPtr = IntPtr.Zero;
            IntPtr dataLabelIdxsPtr = IntPtr.Zero;
            IntPtr limitPtr = IntPtr.Zero;
            IntPtr limitY = IntPtr.Zero;
            IntPtr limitConn = IntPtr.Zero;
            try
            {
                // Subcarrier-type pointer is always taken here and always released in the finally
                // block below.
                dataPtr = new IntPtr(dataState.get_AccessPointer(DacKeys.DemodOFDMSubcarType));

                if ((string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0) && ((string.Compare(valueListKeySuffix, "") != 0)
                    && (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") != 0)))
                {
                    dataLabelIdxsPtr = new IntPtr(dataState.get_AccessPointer(DacKeys.DataLabelIdxs));
                }

                // Limit pointers are taken only in flatness mode, the same mode in which the
                // finally block releases them and requests a limit update.
                if (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") == 0)
                {
                    limitPtr = new IntPtr(dataState.get_AccessPointer("Lim1_X"));
                    limitY = new IntPtr(dataState.get_AccessPointer("Lim1_Y"));
                    limitConn = new IntPtr(dataState.get_AccessPointer("Lim1_Connect"));

                }

               // fill the data label indices... same for both col and non-col cases
               //
               if (string.Compare(valueListKeySuffix, "Color") == 0 || string.Compare(valueListKeySuffix, "Inst") == 0)
               {

                       int colorervalue = 33;      // Start of the COMP color code
                       int antenna = 0 ;
                       // Color array is split into numOfTraceNum equal blocks, one per antenna
                       // trace, and every entry in a block gets that antenna's code.
                       for (int i = 0; i < resultColorData.Length; i++)
                       {
                           // With 1200 color entries and 2 traces, each block is 600, so entry 700
                           // belongs to antenna 1.
                           antenna = (i) / (resultColorData.Length / numOfTraceNum);
                           colorervalue = antenna;

                           // Antenna index is raised past the values 6, 15, 24 and 33 before the
                           // base of 33 is added. Antenna 5 gives 38 and antenna 6 gives 40, so
                           // the skipped values are never produced.
                           if (colorervalue >= 6)
                               colorervalue++;
                           if (colorervalue >= 15)
                               colorervalue++;
                           if (colorervalue >= 24)
                               colorervalue++;
                           if (colorervalue >= 33)
                               colorervalue++;

                           if (antennaDetected == null)
                           {
                               resultColorData[i] = 0;
                           }
                           else
                           {
                               // A path gets its color only when inactive paths are included or
                               // its antenna was detected; otherwise the code is 0.
                               resultColorData[i] = (includedInvalid || antennaDetected[antenna] != 0) 
                                                      ? (short)((colorervalue) + 33) : 0;
                           }
                           
                       } // for
                       // Writes the computed color codes into the subcarrier-type array as INT16
                       // values.
                       DataRead(resultColorData.Length, (short*)dataPtr.ToPointer(), resultColorData);
                   
                }
                else if ((string.Compare(valueListKey, "lteEqFreqPerSlotV2D") == 0)) {
                    // For the 2-D per-slot result, every run of SubcarrierOccupied entries gets
                    // its own code: with 600 occupied, entry 1250 is in run 2 and gets 35.
                    for (int i = 0; i < resultColorData.Length; i++)
                    {
                        resultColorData[i] = (i / ccConfigInfo.SubcarrierOccupied) + 33;
                    }
                    DataRead(resultColorData.Length, (short*)dataPtr.ToPointer(), resultColorData);
                }
                if ((string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0) && ((string.Compare(valueListKeySuffix, "") != 0)
                    && (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") != 0)))
                {
                    // Label-index array is filled from resultData, with the same element count
                    // used to allocate it.
                    DataRead(resultData.Length, (short*)dataLabelIdxsPtr.ToPointer(), resultData);
                }

                // Copies the three limit-line arrays built above into the pointers taken for
                // Lim1_X, Lim1_Y and Lim1_Connect.
                if (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") == 0) {
                    DataReadDouble(limitlineX.Length, (double*)limitPtr.ToPointer(), limitlineX);
                    DataReadDouble(limitlineY.Length, (double*)limitY.ToPointer(), limitlineY);
                    DataRead(limitConnectX.Length, (short*)limitConn.ToPointer(), limitConnectX);
                }

            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if (ce.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ce.ErrorCode);
            }
            finally
            {
                // Release mirrors the access step, under the same conditions, so no state array
                // stays pinned after a failed copy.
                dataState.UnaccessPointer(DacKeys.DemodOFDMSubcarType);
                if ((string.Compare(valueListKey, "lteEqChanFreqDiffV") != 0) && ((
                    string.Compare(valueListKeySuffix, "") != 0) && (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") != 0)))
                {
                    dataState.UnaccessPointer(DacKeys.DataLabelIdxs);
                }

                if (string.Compare(valueListKeySuffix, "lteSpectrumFlatnessTestLimitV") == 0)
                {
                    dataState.UnaccessPointer("Lim1_X");
                    dataState.UnaccessPointer("Lim1_Y");
                    dataState.UnaccessPointer("Lim1_Connect");

                    // Raised only after the limit arrays are released, so the new limit line is
                    // re-read from the state.
                    dataState[DacKeys.UpdateLimitsReqd] = true;
                }
            }
        }

        /// <summary>
        /// Sets up the MIMO equalizer impulse-response trace through the shared setup path.
        /// </summary>
        public void SetupMimoEqImplsResp(ITraceView trace, IDataDictionary dataDictionary,
                                  IDictionary bebopParam, int ccIndex)
        {
            this.SetupMimoEqImplsRespCore(trace, dataDictionary, bebopParam, ccIndex, "MIMO Eq Impulse Response1");
        }


        /// <summary>
        /// Shared setup for demod and MIMO traces whose behavior depends on traceName. It resets
        /// unused state keys, picks the X-axis mode from PRACH/uplink settings and sets the Y-axis
        /// hints for the trace type. For the MIMO names it also names one X segment per antenna
        /// path, then sets up marker labels for every name except the frequency-error trace.
        /// </summary>
        public void SetupMimoEqImplsRespCore(ITraceView trace, IDataDictionary dataDictionary,
                               IDictionary bebopParam,  int ccIndex, string traceName)
        {
            IDataDictionary demodGrDictionary = dataDictionary.SafeGet<DataDictionary>(
                                                     LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);
            ComponentCarrierConfgInfo ccConfigInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];

            int numOccupiedSubcarrierPerCC = ccConfigInfo.SubcarrierOccupied;

            double startFreq = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (numOccupiedSubcarrierPerCC - 1) / 2.0;
            IState dataState = trace.DataState;
            ClearUnusedKeys(dataState);

            // Marks the trace as demodulation data; MeasData is cleared further down.
            dataState[DacKeys.DemodAttrib] = true;

            if (string.Compare(traceName, "Demod Common Tracking Error1") == 0
                || string.Compare(traceName, "Demod Eq Impulse Response1") == 0)
            {
                dataState[DacKeys.DemodOFDMSubcarType] = null;
            }


            // Subframe X axis is used only for uplink PRACH analysis; any other case removes the
            // key, so a subframe setting from an earlier PRACH run does not remain.
            bool prachFlag = IsPrachAnalysis(bebopParam, ccIndex);
            // X scaling by time only happens in PRACH mode, an uplink case
            if (!isDownlink && prachFlag)
            {
                dataState["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {   // put DL back to subSymbol, if it was PRACH then it was set to subframe.
                //
                dataState.Remove(DacKeys.DemodLTEXAxisSubframeTraces);
            }

            if (!(string.Compare(traceName, "Demod Freq Err Per Slot1", false) == 0))
            {
                dataState[DacKeys.YUnit] = "";
            }


            dataState[DacKeys.MeasData] = false; 

            // Impulse responses use a log-10 Y axis from 1e-5 to 1, with the reference at the top.
            if ((string.Compare(traceName, "Demod Eq Impulse Response1") == 0)
                || (string.Compare(traceName, "MIMO Eq Impulse Response1") == 0))
            {
                dataState[DacKeys.DataXferFunc] = true;

                dataState[DacKeys.TraceHintYMax] = 1.0;
                dataState[DacKeys.TraceHintYMin] = 0.00001;
                dataState[DacKeys.TraceHintYCoord] = (int)DataTransFormMethod.dtLOG_10;
                dataState[DacKeys.TraceHintYRefPos] = 1.0;
            }
            else
                if (string.Compare(traceName, "Demod Freq Err Per Slot1") == 0)
                {
                    // Frequency error per slot has one point per symbol, a linear Y axis of ±1000
                    // centered at 0.5, and slot-based traces instead of the subframe axis.
                    dataState[DacKeys.DemodOutPtsPerSym] = (long)1;
                    dataState["DemodLTERBSlotTraces"] = true;
                    dataState.Remove(DacKeys.DemodLTEXAxisSubframeTraces);

                    dataState[DacKeys.TraceHintYMax] = 1000.0;
                    dataState[DacKeys.TraceHintYMin] = -1000.0;
                    dataState[DacKeys.TraceHintYCoord] = (int)DataTransFormMethod.dtLINEAR;
                    dataState[DacKeys.TraceHintYRefPos] = 0.5;
                }
                else
                {
                    // Every other trace name gets a ±5 real-valued Y axis centered at 0.5.
                    dataState[DacKeys.DemodOutPtsPerSym] = (long)1;
                    dataState[DacKeys.TraceHintYMax] = 5.0;
                    dataState[DacKeys.TraceHintYMin] = -5.0;
                    dataState[DacKeys.TraceHintYCoord] = (int)DataTransFormMethod.dtREAL;
                    dataState[DacKeys.TraceHintYRefPos] = 0.5;
                }

            dataState.Remove(DacKeys.TraceHintYOnlySyms);

            // MIMO traces split the X axis into discrete segments, one per path, counted from 0.
            if (string.Compare(traceName, "MIMO Eq Impulse Response1") == 0 ||
                string.Compare(traceName, "MIMO Common Tracking Error1") == 0)
            {
                dataState[DacKeys.XSegmentDelta] = (long)1;
                dataState[DacKeys.XSegmentDomain] = (short)DataDomain.ddDISCRETE;
                dataState[DacKeys.XSegmentStart] = (long)0;
                dataState[DacKeys.XSegmentUnit] = "Path";
                dataState[DacKeys.XSegmentDraw] = (short)XSegmentDrawMethod.sdmALWAYS_VISIBLE;

                int numOfPort = NumberOfAntennaPort(bebopParam, ccIndex);
                // Same power-of-two port count used by the update path, so the number of named
                // segments matches the number of data blocks.
                numOfPort = (int)Math.Pow(2.0, (double)(numOfPort - 1));

                int numSpatialStream = 1;


                // Segment names are stored under 1-based Idx subkeys. With 4 ports and 1 stream
                // they are C-RS0/Rx0 through C-RS3/Rx0, with an NRS prefix on NB-IoT carriers.
                int idx = 1;
                for (int j = 0; j < numSpatialStream; j++)  // Columns
                {
                    for (int i = 0; i < numOfPort; i++)    // Rows
                    {
                        dataState[dataState.get_SubKey(DacKeys.XSegmentNames, "Idx",
                             idx++)] = ((IsNBIoTCarriers[ccIndex]) ? "NRS" : "C-RS" )
                                            + i.ToString() + "/Rx" + j.ToString();
                    }
                }

            }

            // some of these labels are static, but this function is called every time
            //
            if (string.Compare(traceName, "Demod Freq Err Per Slot1") != 0)
            {
                SetupMarkerLabel(demodGrDictionary, isDownlink, bebopParam,
                                 nonBebopParam, dataState, ccIndex);


            }
        }




        /// <summary>
        /// Picks the NB-IoT or LTE per-antenna impulse-response key for the carrier and updates it
        /// as a colored trace.
        /// </summary>
        public void UpdateMimoEqImplsResp(ITraceView trace, IDataDictionary dataDictionary,
                                         IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            if (this.IsNBIoTCarriers[ccIndex])
            {
                UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput,
                                      bebopParam, ccIndex, "nbiotChanEstImpPerAntennaV2D", "Color");
            }
            else
            {
                UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput,
                                     bebopParam, ccIndex, "lteChanEstImpPerAntennaV2D", "Color");
            }
        }

        /// <summary>
        /// Shared update for per-antenna time-domain traces (impulse response, common phase error,
        /// per-slot frequency error). It reads the result array, sizes the data vector, derives the
        /// X axis from the symbol time or carrier spacing, and copies the samples. It then fills
        /// per-antenna color codes and data-label indexes in the trace state.
        /// </summary>
        public unsafe void UpdateMimoEqImplsRespCore(ITraceView trace, IDataDictionary dataDictionary,
                                         IDictionary bebopOutput, IDictionary bebopParam, int ccIndex,
										 string valueKey, string valueKeySuffix = "", bool isComplex = true)
        {
            bool isComplexCore = isComplex;
            bool isDownlink = IsDownlink(bebopParam);
            IDataDictionary demodGrDictionary = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            ComponentCarrierConfgInfo ccConfigInfo = _ccConfigInfos[ccIndex];
            double demodLTETimeScaleFactor = demodGrDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;



            bool prachflag = IsPrachAnalysis(bebopParam, ccIndex);
            object val = null;


            // Symbol time is the 0.0005 s slot divided by the symbols per slot: 7 for normal
            // cyclic prefix (7.142857e-5 s) and 6 otherwise (8.333e-5 s). It is then divided by
            // the time-scale factor.
            bool cpLengthIsNormal = DecideIfCpLengthNormal(bebopOutput, demodGrDictionary);
            
            double symTi = cpLengthIsNormal ? 7.142857142857143e-05 : 8.333333333333333e-05;
            symTi = symTi / demodLTETimeScaleFactor;

            int symNum = cpLengthIsNormal ? 7 : 6;
            
			int measureOffsetInSlots = MeasureOffsetInSlots(bebopParam, ccIndex);
			int measureOffsetInSymbols = MeasureOffsetInSymbols(bebopParam, ccIndex);


			// Analysis start slot, treated as 0 when absent; when present it must box an int.
			val = bebopOutput["lteAnalysisStartSlotIdx"];
			
			int resultVal = 0;
			if (val != null) resultVal = (int)val;

            // Measurement offset in symbols: 2 slots and 3 symbols with normal prefix give 2 * 7 +
            // 3 = 17.
            int measOffsetSym = measureOffsetInSlots * symNum + measureOffsetInSymbols;

            IDataVector dataVector = trace.DataVector;
            IState dataState = trace.DataState;

            // Frequency error per slot gets no marker labels and, further down, no data-label or
            // subcarrier-type arrays.
            if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) != 0)
            {
            SetupMarkerLabel(demodGrDictionary, isDownlink, bebopParam,
                                         nonBebopParam, dataState, ccIndex);
            }

            int numOfPort = NumberOfAntennaPort(bebopParam, ccIndex);
            numOfPort = (int)Math.Pow(2.0, (double)(numOfPort - 1));
         
            int numSpatialStream = 1;  //lteSpatialStreamNumberV

            int numOfTraceNum = numOfPort * numSpatialStream;
            ArraySegmentEx<float> resultData = null;
            ArraySegmentEx<float> resultColorData = null;
            // get the result key

            if (string.Compare(valueKeySuffix, "Color", false)==0)
            {
                resultData = (ArraySegmentEx<float>)bebopOutput[valueKey];
                resultColorData = (ArraySegmentEx<float>)bebopOutput[valueKey + valueKeySuffix];
            }   
            else
                resultData = (ArraySegmentEx<float>)bebopOutput[valueKey];

            if (resultData == null || resultData.Count < 1)
            {
                ClearTrace(trace);
                return;
            }
            dataVector.DataSet((short)DataType.adtREAL32, resultData.Length / (isComplexCore ? 2 : 1), isComplexCore);
            dataState[DacKeys.TrcLedBits] = 32;

            // numSetOfIQ counts complex points (float count / 2), and each of the numOfTraceNum
            // antenna traces gets an equal share.
            int numSubFrameSym = resultData.Length / (2 * numOfTraceNum);
            int numOccupiedSubcarrier = ccConfigInfo.SubcarrierOccupied;
            int numSetOfIQ = resultData.Length >> 1;
            dataState["XDomain"] = (int)DataDomain.ddTIME;
            dataState["XUnit"] = "Sec";

            if (string.Compare(valueKey, "lteCpePerAntennaV2D", false)== 0)
            {
                // CPE is one point per symbol: with 17 offset symbols and normal prefix, XStart is
                // 17 * 7.142857e-5 ≈ 1.214e-3 s.
                dataState[DacKeys.XStart] = symTi * measOffsetSym;
                dataState[DacKeys.XDelta] = symTi;
                dataState[DacKeys.XSegmentLen] = numSetOfIQ / numOfTraceNum;
            }
            else if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) == 0)
            {
                // Frequency error has one point per 0.0005 s slot, starting at the symbol offset
                // time plus the analysis start slot.
                dataState["XStart"] = symTi * measOffsetSym + resultVal * 0.0005;

                dataState["XDelta"] = 0.0005;
                dataState["YUnit"] = "Hz";

            }
            else
                if (string.Compare(valueKey, "fofdmCPEV", false) == 0)
                {
                    // For PRACH, frameTime * offset * (symDuration / frameTime) is offset * 0.0005
                    // s, e.g. 4 slots give 0.002 s, while the step is one frame duration.
                    if (prachflag)
                    {
                        double demodTimeScaleFactor = 1;

                        double frameTime = GetFrameDuration(dataDictionary, bebopParam, ccIndex) / demodTimeScaleFactor;
                        double symDuration = 0.0005 / demodTimeScaleFactor;

                        int measureOffsetSlots = this.SafegetBebopParamOutput<int>(bebopParam, "lteMeasOffsetInSlots", ccIndex);

                        dataState["DemodLTEXAxisSubframeTraces"] = true;
                        dataState[DacKeys.XStart] = (frameTime * measureOffsetSlots * (symDuration / frameTime));
                        dataState[DacKeys.XDelta] = frameTime;
                    }
                    else
                    {
                        dataState[DacKeys.XStart] = symTi * measOffsetSym;
                        dataState[DacKeys.XDelta] = symTi;
                    }
                }
                else if (string.Compare(valueKeySuffix, "Color", false) == 0)
                {
                    // Colored impulse responses are centered on zero time. With 2048 I/Q points
                    // over 2 traces (N = 1024) and 15 kHz spacing, XDelta is 1 / 15.36e6 ≈ 65.1 ns
                    // and XStart is -512 / 15.36e6 ≈ -33.3 µs.
                    dataState["XStart"] = -(numSetOfIQ / (2 * numOfTraceNum)) / (ccConfigInfo.SubcarrierSpacing * (numSetOfIQ / numOfTraceNum));
                    dataState["XDelta"] = 1 / (ccConfigInfo.SubcarrierSpacing * (numSetOfIQ / numOfTraceNum));
                    dataState[DacKeys.XSegmentLen] = numSetOfIQ / numOfTraceNum;
                }
                else
                {
                    // Single-trace version of the centered time axis, using every I/Q point as one
                    // response.
                    dataState["XStart"] = -(numSetOfIQ / 2) / (ccConfigInfo.SubcarrierSpacing * numSetOfIQ);
                    dataState["XDelta"] = 1 / (ccConfigInfo.SubcarrierSpacing * numSetOfIQ);

                }

            IntPtr srcPtr = IntPtr.Zero;
            try
            {
                srcPtr = new IntPtr(dataVector.AccessPointer);
                // Same pinned copy into the data vector as in the frequency-response path, with
                // COM error code 1 ignored.
                DataRead(resultData.Length, (float*)srcPtr.ToPointer(), resultData);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if (ce.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ce.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }


            // this should not be in the try-catch block, shall always carry on after getting a non-Com Exception
            if (string.Compare(valueKeySuffix, "Color", false) == 0)
            {
                // Subcarrier-type array is created only for colored traces, matching the
                // conditional access and release below.
                dataState.ItemArrayDataSet(DacKeys.DemodOFDMSubcarType, (short)DataType.adtINT16, resultData.Length);
            }

            if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) != 0 )   // not a time response
            {
                dataState.ItemArrayDataSet(DacKeys.DataLabelIdxs, (short)DataType.adtINT16, resultData.Length);
            }
            //Read the subcarrier types and Data labels
            bool includedInvalid = this.IsNBIoTCarriers[ccIndex] ? this.SafegetBebopParamOutput<bool>(bebopParam, "nbiotIncludeInactivePaths", ccIndex) :
				                                                   this.SafegetBebopParamOutput<bool>(bebopParam, "lteIncludeInactivePaths", ccIndex);
            ArraySegmentEx<float> antennaDetected = this.IsNBIoTCarriers[ccIndex] ? (ArraySegmentEx<float>)bebopOutput["nbiotDetAntennaV"] : (ArraySegmentEx<float>)bebopOutput["lteDetAntennaV"];

            try
            {
                IntPtr dataPtr = IntPtr.Zero;
                IntPtr tmpPtr =  IntPtr.Zero ;
                if (string.Compare(valueKeySuffix, "Color", false) == 0)
                {
                    dataPtr = new IntPtr(dataState.get_AccessPointer(DacKeys.DemodOFDMSubcarType));
                }
                if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) != 0)
                {
                    tmpPtr = new IntPtr(dataState.get_AccessPointer(DacKeys.DataLabelIdxs));
                }

                // fill the data label indices... same for both col, and non-col cases

               if (string.Compare(valueKeySuffix, "Color", false) == 0)
               {
                    int colorervalue = 33;      // Start of the COMP color code
                    int antenna = 0;
                    for (int i = 0; i < resultColorData.Length; i++)
                    {
                        // Each antenna block gets one color code, built with the same
                        // skip-and-offset rule as the frequency-response path.
                        antenna = i / ( resultColorData.Length / numOfTraceNum);
                        colorervalue = antenna;

                        if (colorervalue >= 6)
                            colorervalue++;
                        if (colorervalue >= 15)
                            colorervalue++;
                        if (colorervalue >= 24)
                            colorervalue++;
                        if (colorervalue >= 33)
                            colorervalue++;

                        resultColorData[i] = (includedInvalid || antennaDetected[antenna] != 0) ? (short)((colorervalue) + 33) : 0;
                    }

                    DataRead(resultColorData.Length, (short*)dataPtr.ToPointer(), resultColorData);

               }
                if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) != 0 )   // not a time response
                {
                    DataRead(resultData.Length, (short*)tmpPtr.ToPointer(), resultData);
                }
                // Returning inside try still runs the finally block, which releases whichever
                // state pointers were taken.
                return;
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if (ce.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ce.ErrorCode);
                return;
            }
            finally
            {
                if (string.Compare(valueKeySuffix, "Color", false) == 0)
                {
                    dataState.UnaccessPointer(DacKeys.DemodOFDMSubcarType);
                }
                if (string.Compare(valueKey, "lteFreqErrPerSlotV", false) != 0 )
                {
                    dataState.UnaccessPointer(DacKeys.DataLabelIdxs);
                }
            }
        }

        /// <summary>
        /// Sets up the MIMO common tracking error trace through the shared setup path.
        /// </summary>
        public void SetupMimoCTE(ITraceView trace, IDataDictionary dataDictionary,
                                  IDictionary bebopParam, int ccIndex)
        {
            this.SetupMimoEqImplsRespCore(trace, dataDictionary, bebopParam, ccIndex, "MIMO Common Tracking Error1");
        }

        /// <summary>
        /// Picks the NB-IoT or LTE per-antenna CPE key for the carrier and updates it as a colored
        /// trace.
        /// </summary>
        public void UpdateMimoCTE(ITraceView trace, IDataDictionary dataDictionary,
                                         IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            if (this.IsNBIoTCarriers[ccIndex])
            {
                UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput,
                                      bebopParam, ccIndex, "nbiotCpePerAntennaV2D", "Color");
            }
            else
            {
                UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput,
                                     bebopParam, ccIndex, "lteCpePerAntennaV2D", "Color");
            }
        }

        /// <summary>
        /// Sets up the equalizer channel frequency-response trace as a frequency-domain plot over
        /// the carrier's occupied subcarriers. It uses one point per subcarrier, a log-10 Y axis
        /// and all subcarriers marked as used.
        /// </summary>
        public void SetupEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary,
                                        IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary demodGrDictionary = dataDictionary.SafeGet<DataDictionary>(
                                                    LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);
            ComponentCarrierConfgInfo ccConfigInfo = this.ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            IDictionary nonBebopParam = this._nonBebopParams[ccIndex];
            IState dataState = trace.DataState;

            // Valid-frequency limits are removed so none remain on this trace from an earlier
            // setup.
            dataState.Remove(DacKeys.FreqValidMin);
            dataState.Remove(DacKeys.FreqValidMax);

            
            int numOccupiedSubcarrierPerCC = ccConfigInfo.SubcarrierOccupied;

            // X starts at the centre of the lowest occupied subcarrier: 600 subcarriers at 15 kHz
            // around 0 Hz give -15000 * 599 / 2 = -4.4925 MHz.
            double startFreq = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (numOccupiedSubcarrierPerCC - 1) / 2.0;

            dataState[DacKeys.AliasedData] = false;
            dataState[DacKeys.ResBW] = ccConfigInfo.SubcarrierSpacing;
            dataState[DacKeys.XDelta] = ccConfigInfo.SubcarrierSpacing;
            dataState[DacKeys.XDomain] = (int) DataDomain.ddFREQUENCY;
            dataState[DacKeys.XUnit] = "Hz";
            dataState[DacKeys.XStart] = startFreq;

            dataState[DacKeys.XCenterHackDisable] = true;
            dataState.Remove(DacKeys.ZeroPadding);


            bool prachflag = IsPrachAnalysis(bebopParam, ccIndex);
            // X scaling by time only happens in PRACH mode, an uplink case
            if (!isDownlink && prachflag)
            {
                dataState["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {   // put DL back to subSymbol, if it was PRACH then it was set to subframe.
                //
                dataState.Remove(DacKeys.DemodLTEXAxisSubframeTraces);
            }
            dataState[DacKeys.DemodAttrib] = true;

            SetupMarkerLabel(demodGrDictionary, isDownlink, bebopParam,
                                                  nonBebopParam, dataState, ccIndex);

            dataState[DacKeys.YUnit] = "";

            dataState[DacKeys.DataXferFunc] = true;
            dataState[DacKeys.MeasData] = false;

            // Y limits are reciprocals (their product is 1), so on the log-10 axis the default
            // range is symmetric around 1, which sits at reference position 0.5.
            dataState[DacKeys.TraceHintYMax] = 1.778279410038905;
            dataState[DacKeys.TraceHintYMin] = 0.5623413251903547;

            dataState[DacKeys.TraceHintYCoord] = (int)DataTransFormMethod.dtLOG_10;
            dataState[DacKeys.TraceHintYRefPos] = 0.5;

            dataState.Remove(DacKeys.TraceHintYOnlySyms);

            dataState[DacKeys.DataLabelIdxs] = false;
            // A null subcarrier-type array stands for every subcarrier used, and data labels are
            // turned off.
            dataState[DacKeys.DemodOFDMSubcarType] = null;    // all used

            // Subcarrier numbering starts at minus half the occupied count, e.g. -300 for 600
            // subcarriers.
            dataState[DacKeys.DemodOFDMSubcarStrt] = -(numOccupiedSubcarrierPerCC>>1);

            // created for LTE single carrier display.
            string temp = string.Format("{0}," + DacKeys.DataLabel, DacKeys.DataLabelIdxs);
            dataState[DacKeys.Avg2DColExclKeys] = temp;
            dataState[DacKeys.Avg2DRowExclKeys] = temp;


        }
        
        /// <summary>
        /// Delegates to the six-argument overload, passing false as the last argument.
        /// </summary>
        public void UpdateEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary,
                                          IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateEqChanFreqResp(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, false);
        }
    }
}
#pragma warning restore 168
