/*
 * Fills a trace's data state with a per-antenna-path MIMO summary table for one component carrier,
 * and prepares the state for equalizer channel frequency-response traces. UpdateMimoInfoTable
 * first lays out the table cells with one SetupOneRowInMimoInfoTable call per row. It then rewinds
 * its cell index and fills the header and value cells with UpdateOneRowInMimoInfoTable in the same
 * row order, so the two passes must stay in step. All cells are numbered SubKey entries in the
 * trace's IState, and the shared rowInfo object carries column widths plus the names and units of
 * the last row set up. The two frequency-response setup methods write X-axis, segment and
 * trace-hint keys; the Diff variant shortens the axis by one subcarrier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Measurements.VSA;
using BriroDor.InstInterfaces;
using AgtVsaDataLib;
using Agilent.Common.MemoryManager;
using BriroDor.InstConfInterfaces;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Builds the summary table as a grid of SummaryValue cells: a header row with one column
        /// per antenna port, then one row per metric. It also publishes SummaryValueIdxs, Names and
        /// Units so each value cell can be looked up by name. NB-IoT carriers get 7 metric rows and
        /// other carriers get 10; in uplink every value cell shows "---".
        /// </summary>
        public void UpdateMimoInfoTable(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary lteParams = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);
            IDataVector dataVec = trace.DataVector;
            IState state = trace.DataState;

            int nPortOneChan = NumberOfAntennaPort(bebopParam, ccIndex);
            // NumberOfAntennaPort is treated as an exponent, so 1 gives 1 column, 2 gives 2 and 3
            // gives 4.
            nPortOneChan = (int)Math.Pow(2, nPortOneChan - 1);
            // The receive-channel count is fixed at 1 here, so the column count equals the port
            // count. SetupMimoEqChFreqResp reads the channel count from the parameters instead.
            int numInChans = 1;
            int totColsCount = nPortOneChan * numInChans;

            MimoInfoTableRowInfo rowInfo = new MimoInfoTableRowInfo();
            // Slot 0 holds the row-label width and slots 1..totColsCount hold the value-column
            // widths, so the array has one more slot than there are columns.
            rowInfo.ColumnWidths = new int[totColsCount + 1];
            rowInfo.ColumnWidths[0] = 16;
            for (int i = 1; i < rowInfo.ColumnWidths.Length; ++i)
            {
                rowInfo.ColumnWidths[i] = 12;
            }
            rowInfo.FirstValue_DataWidth = 1;
            // first element is blank, second element is row name
            int idx = totColsCount + 2;
            bool isEvmDb = false;
            bool lteIncludeInactivePaths = true;
            // In uplink these flags keep their defaults: EVM stays in %rms and inactive paths are
            // not masked.
            if (isDownlink)
            {
                isEvmDb = (bool)bebopOutput["lteReportEvmInDb"];
                lteIncludeInactivePaths = IsNBIoTCarriers[ccIndex] ? (bool)bebopOutput["nbiotIncludeInactivePaths"] : (bool)bebopOutput["lteIncludeInactivePaths"];
            }
            string summaryValueNames = string.Empty, summaryValueUnits = string.Empty;
            int numberOfRows = 0;
            // The row order set up here must match the order of the UpdateOneRowInMimoInfoTable
            // calls below, because both passes advance the same cell numbering by totColsCount + 1
            // per row.
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSPwr", "RSPwr.(dB)", "dB");
            numberOfRows++;
            // rowInfo.Names and Units are overwritten by every setup call, so they are appended
            // right after each call, before the next row replaces them.
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSEVM", isEvmDb ? "RSEVM.(dB)" : "RSEVM.(%rms)",
                isEvmDb ? "dB" : "%rms");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSCTE", "RSCTE.(%rms)", "%rms");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSTiming", "RSTiming.(nsec)", "nsec");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSPhase", "RSPhase.(deg)", "deg");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSSymClk", "RSSymClk.(ppm)", "ppm");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "RSFreq", "RSFreq.(Hz)", "Hz");
            numberOfRows++;
            summaryValueNames += rowInfo.Names;
            summaryValueUnits += rowInfo.Units;
            // [D1104] cannot estimate and has them all for NBIoT
            if (!IsNBIoTCarriers[ccIndex])
            {
                // The IQ impairment rows exist only for non-NB-IoT carriers. This is why
                // numberOfRows can be 7 or 10, and the fill pass below must skip the same rows.
                SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "IQGainImb", "IQGainImb.(dB)", "dB");
                numberOfRows++;
                summaryValueNames += rowInfo.Names;
                summaryValueUnits += rowInfo.Units;
                SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "IQQuadErr", "IQQuadErr.(deg)", "deg");
                numberOfRows++;
                summaryValueNames += rowInfo.Names;
                summaryValueUnits += rowInfo.Units;
                SetupOneRowInMimoInfoTable(state, rowInfo, ref idx, totColsCount, "IQTimSkew", "IQTimSkew(nsec)", "nsec");
                numberOfRows++;
                summaryValueNames += rowInfo.Names;
                summaryValueUnits += rowInfo.Units;
            }
            // Each row's name and unit lists end with a comma, so only the final trailing comma is
            // removed after all rows have been joined.
            if (summaryValueNames.EndsWith(","))
            {
                summaryValueNames = summaryValueNames.Substring(0, summaryValueNames.Length - 1);
            }
            if (summaryValueUnits.EndsWith(","))
            {
                summaryValueUnits = summaryValueUnits.Substring(0, summaryValueUnits.Length - 1);
            }
            // Lists the cell number of every value cell, row by row, skipping the label cells.
            // With 2 ports: rowDelta 3, start 5, so row 0 gives 5,6 and row 1 gives 8,9. Cells 4
            // and 7 are the row labels.
            int totalValues = totColsCount * numberOfRows;
            short[] idxValues = new short[totalValues];
            int ct = 0, idxStartIdx = totColsCount + 3, rowDelta = totColsCount + 1, colDelta = totColsCount;
            for (short i = 0; i < numberOfRows; ++i)
            {
                for (short j = 0; j < colDelta; ++j)
                {
                    idxValues[ct++] = (short)(i * rowDelta + idxStartIdx + j);
                }
            }
            // The index list, the names and the units line up position by position. Their lengths
            // agree as long as every setup call added one name and one unit per column.
            state[NameStringMeas.SummaryValueIdxs] = idxValues;
            state[NameStringMeas.SummaryValueNames] = summaryValueNames;
            state[NameStringMeas.SummaryValueUnits] = summaryValueUnits;

            ArraySegmentEx<float> segDetAnten = null, segAntenPower = null, segRSEvmAnten = null,
                segEvmCpe = null, segTimingErr = null, segPhaseErr = null, segSymClkErr = null, segFreqErr = null,
                segLteIQGainImb = null, segLteIQQuadErr = null, segLteIQTimingSkew = null;
            // For uplink no segment is read and all stay null, so every fill call below takes its
            // "---" path.
            if (isDownlink)
            {
                if (IsNBIoTCarriers[ccIndex])
                {
                    segDetAnten = (ArraySegmentEx<float>)bebopOutput["nbiotDetAntennaV"];
                    segAntenPower = (ArraySegmentEx<float>)bebopOutput["nbiotPowerPerAntennaV"];

                    segRSEvmAnten = (ArraySegmentEx<float>)bebopOutput["nbiotRSEvmPerAntennaV"];

                    segEvmCpe = (ArraySegmentEx<float>)bebopOutput["nbiotCpePerAntennaV"];
                    segTimingErr = (ArraySegmentEx<float>)bebopOutput["nbiotTimingOffsetPerAntennaV"];
                    segPhaseErr = (ArraySegmentEx<float>)bebopOutput["nbiotPhaseOffsetPerAntennaV"];
                    segSymClkErr = (ArraySegmentEx<float>)bebopOutput["nbiotSymClkOffsetPerAntennaV"];
                    segFreqErr = (ArraySegmentEx<float>)bebopOutput["nbiotFreqOffsetPerAntennaV"];
                }
                else
                {
                    segDetAnten = (ArraySegmentEx<float>)bebopOutput["lteDetAntennaV"];
                    segAntenPower = (ArraySegmentEx<float>)bebopOutput["ltePowerPerAntennaV"];

                    segRSEvmAnten = (ArraySegmentEx<float>)bebopOutput["lteRSEvmPerAntennaV"];

                    segEvmCpe = (ArraySegmentEx<float>)bebopOutput["lteCpePerAntennaV"];
                    segTimingErr = (ArraySegmentEx<float>)bebopOutput["lteTimingOffsetPerAntennaV"];
                    segPhaseErr = (ArraySegmentEx<float>)bebopOutput["ltePhaseOffsetPerAntennaV"];
                    segSymClkErr = (ArraySegmentEx<float>)bebopOutput["lteSymClkOffsetPerAntennaV"];
                    segFreqErr = (ArraySegmentEx<float>)bebopOutput["lteFreqOffsetPerAntennaV"];

                    segLteIQGainImb = (ArraySegmentEx<float>)bebopOutput["lteIQGainImbV"];
                    segLteIQQuadErr = (ArraySegmentEx<float>)bebopOutput["lteIQQuadErrV"];
                    segLteIQTimingSkew = (ArraySegmentEx<float>)bebopOutput["lteIQTimingSkewV"];
                }
            }

            // Rewinds to cell 1, the blank top-left corner, and fills the header row whose cells
            // the setup pass skipped by starting at totColsCount + 2.
            idx = 1;
            state[state.SubKey("SummaryValue", "Idx", idx++)] = " ";
            for (int i = 0; i < numInChans; ++i)
            {
                for (int j = 0; j < nPortOneChan; ++j)
                {
                    // Every header cell gets the same attribute string and a data width of 12,
                    // matching ColumnWidths[1..].
                    state[state.SubKey("SummaryValueAttrib", "Idx", idx)] = "Txn_Rxn,,0,11,3";
                    state[state.SubKey("SummaryValueDataWidth", "Idx", idx)] = 12;
                    if (IsNBIoTCarriers[ccIndex])
                    {
                        // Header labels are the reference-signal name, port and receiver, for
                        // example "NRS1/Rx0" for NB-IoT or "C-RS1/Rx0" otherwise.
                        state[state.SubKey("SummaryValue", "Idx", idx++)] = string.Concat("NRS" + j, "/Rx" + i);
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", idx++)] = string.Concat("C-RS" + j, "/Rx" + i);
                    }
                }
            }

            // Power is converted from linear to dB with 10·log10. This row ignores antenna
            // detection and never hides inactive paths.
            UpdateOneRowInMimoInfoTable(state, rowInfo, segAntenPower, ref idx, totColsCount,
                (par, ase, idxCmp) => (float)(10 * Math.Log10(par)), null);
            // Each EVM value is shown only if the detected-antenna entry at the same index is
            // non-zero (at least FLOAT_TOL in magnitude), or if inactive paths are included.
            // Otherwise the convertor returns NaN, which is shown as "---". The dB form uses
            // 20·log10 of the value.
            if (isEvmDb)
            {
                UpdateOneRowInMimoInfoTable(state, rowInfo, segRSEvmAnten, ref idx, totColsCount,
                    (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? (float)(20 * Math.Log10(par)) : Single.NaN,
                    segDetAnten);
            }
            else
            {
                UpdateOneRowInMimoInfoTable(state, rowInfo, segRSEvmAnten, ref idx, totColsCount,
                    (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? par : Single.NaN,
                    segDetAnten);
            }
            UpdateOneRowInMimoInfoTable(state, rowInfo, segEvmCpe, ref idx, totColsCount,
                (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? par : Single.NaN, segDetAnten);
            // Timing offset is multiplied by 1e9 to match the nsec unit given to this row in the
            // setup pass.
            UpdateOneRowInMimoInfoTable(state, rowInfo, segTimingErr, ref idx, totColsCount,
                (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? (float)(par * 1e9) : Single.NaN,
                segDetAnten);
            UpdateOneRowInMimoInfoTable(state, rowInfo, segPhaseErr, ref idx, totColsCount,
                (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? par : Single.NaN, segDetAnten);
            UpdateOneRowInMimoInfoTable(state, rowInfo, segSymClkErr, ref idx, totColsCount,
                (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? par : Single.NaN, segDetAnten);
            UpdateOneRowInMimoInfoTable(state, rowInfo, segFreqErr, ref idx, totColsCount,
                (par, ase, idxCmp) => Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths ? par : Single.NaN, segDetAnten);

            // Besides the detection mask, the IQ rows also show "---" for any value within
            // FLOAT_TOL of -999. Gain imbalance is shown with 20·log10 and timing skew is scaled
            // by 1e9 to nsec.
            if (!IsNBIoTCarriers[ccIndex])
            {
                UpdateOneRowInMimoInfoTable(state, rowInfo, segLteIQGainImb, ref idx, totColsCount,
                    (par, ase, idxCmp) => Math.Abs(par + 999) >= FLOAT_TOL && (Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths) ? (float)(20 * Math.Log10(par)) : Single.NaN,
                     segDetAnten);
                UpdateOneRowInMimoInfoTable(state, rowInfo, segLteIQQuadErr, ref idx, totColsCount,
                    (par, ase, idxCmp) => Math.Abs(par + 999) >= FLOAT_TOL && (Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths) ? par : Single.NaN,
                     segDetAnten);
                UpdateOneRowInMimoInfoTable(state, rowInfo, segLteIQTimingSkew, ref idx, totColsCount,
                    (par, ase, idxCmp) => Math.Abs(par + 999) >= FLOAT_TOL && (Math.Abs(ase[idxCmp]) >= FLOAT_TOL || lteIncludeInactivePaths) ? (float)(par * 1e9) : Single.NaN,
                     segDetAnten);
            }
        }

        /// <summary>
        /// Writes the layout of one table row starting at cell idx, which is passed by ref and ends
        /// past the row: one label cell and then count value cells. It puts this row's
        /// comma-terminated names and units into rowInfo for the caller to collect. Only layout
        /// keys are written; the values come from UpdateOneRowInMimoInfoTable.
        /// </summary>
        private void SetupOneRowInMimoInfoTable(IState state, MimoInfoTableRowInfo rowInfo, ref int idx, int count, string header, string title, string unit)
        {
            // The label cell gets width ColumnWidths[0] (16) and data width FirstValue_DataWidth
            // (1), and its attribute starts with the display title.
            state[state.SubKey("SummaryValueLblWidth", "Idx", idx)] = rowInfo.ColumnWidths[0];
            // first data value for each row is a label
            state[state.SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.FirstValue_DataWidth;
            state[state.SubKey("SummaryValueAttrib", "Idx", (idx++))] = title + ",,0,8,0,2"; // start a row

            string summaryValueNames = "", summaryValueUnits = "";
            const int resultSummaryRetSize = 33;
            for (int i = 0; i < count; ++i)
            {
                // Maps the column index to a position that skips 6, 15, 24 and 33, so i = 0..5 map
                // to 0..5, i = 6 maps to 7 and i = 14 maps to 16. The attribute then carries n +
                // 33; for example, i = 6 writes ",,0,11,40,2".
                int n = i;
                if (n >= 6)
                    ++n;
                if (n >= 15)
                    ++n;
                if (n >= 24)
                    ++n;
                if (n >= 33)
                    ++n;

                state[state.SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[i + 1];
                state[state.SubKey("SummaryValueAttrib", "Idx", (idx++))] = string.Format(",,0,11,{0:D},2", n + resultSummaryRetSize);

                // The four header names are compared case-insensitively. IQ rows are named per
                // transmitter only (for example "IQGainImbTx0"), and "IQTimSkew" is published as
                // "IQTimingSkewTx0". All other rows are named per transmitter and receiver, for
                // example "RSPwrTx0Rx0".
                if (string.Compare(header, "IQGainImb", true) == 0 || string.Compare(header, "IQQuadErr", true) == 0 ||
                    string.Compare(header, "IQTimingSkew", true) == 0 || string.Compare(header, "IQTimSkew", true) == 0)
                {
                    if (string.Compare(header, "IQTimSkew", true) == 0)
                        summaryValueNames += "IQTimingSkewTx" + i + ",";
                    else
                        summaryValueNames += header + "Tx" + i + ",";
                }
                else
                    summaryValueNames += header + "Tx" + i + "Rx0,";
                // One unit is added per column, so the unit list stays the same length as the name
                // list.
                summaryValueUnits += unit + ",";
            }
            // These fields are replaced, not appended to; the caller joins them across rows.
            rowInfo.Names = summaryValueNames;
            rowInfo.Units = summaryValueUnits;
        }

        /// <summary>
        /// Fills one table row at cell idx: a blank label cell, then count value cells. idx
        /// advances by count + 1 on every path, so later rows stay aligned even when data is
        /// missing. The convertor receives the value, the comparison segment aseCmp and the column
        /// index, and returns NaN to hide a cell.
        /// </summary>
        private void UpdateOneRowInMimoInfoTable(IState state, MimoInfoTableRowInfo rowInfo,
            ArraySegmentEx<float> ase, ref int idx, int count,
            Func<float, ArraySegmentEx<float>, int, float> convertor = null, ArraySegmentEx<float> aseCmp = null)
        {
            // The label cell is blank here because the setup pass already put the row title in its
            // attribute.
            state[state.SubKey("SummaryValue", "Idx", (idx++))] = " ";
            // Values are written only when the segment exists and has exactly one entry per
            // column. A null or wrongly sized segment turns the whole row into "---".
            if (ase != null && ase.Count == count)
            {
                for (int i = 0; i < count; ++i)
                {
                    // A NaN from the analyzer displays as "---". A NaN from the convertor also
                    // displays as "---".
                    if (Single.IsNaN(ase[i]))
                    {
                        state[state.SubKey("SummaryValue", "Idx", (idx++))] = "---";
                    }
                    else
                    {
                        if (convertor == null)
                        {
                            // With no convertor, the raw float is stored unchanged.
                            state[state.SubKey("SummaryValue", "Idx", (idx++))] = ase[i];
                        }
                        else
                        {
                            var out1 = convertor(ase[i], aseCmp, i);
                            if (float.IsNaN(out1))
                            {
                                state[state.SubKey("SummaryValue", "Idx", (idx++))] = "---";
                            }
                            else
                            {
                                state[state.SubKey("SummaryValue", "Idx", (idx++))] = out1;
                            }
                        }
                    }
                }
            }
            else
            {
                // Still writes count placeholder cells, so the next row starts at the same cell it
                // would with valid data.
                for (int i = 0; i < count; ++i)
                {
                    state[state.SubKey("SummaryValue", "Idx", (idx++))] = "---";
                }
            }
        }

        /// <summary>
        /// Sets trace-state keys for the equalizer channel frequency-response trace. The x axis is
        /// in Hz, with one point per occupied subcarrier, repeated as one segment per port and
        /// receiver path, and y is a unitless transfer function.
        /// </summary>
        public void SetupMimoEqChFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary lteParams = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);
            ComponentCarrierConfgInfo carrierInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            IDictionary nonBebopParams = _nonBebopParams[ccIndex];
            IState state = trace.DataState;
            state.Remove(NameStringMeas.FreqValidMin);
            state.Remove(NameStringMeas.FreqValidMax);
            int numCarriers = carrierInfo.SubcarrierOccupied;
            // Centres the occupied subcarriers on the carrier frequency. For example, 1200
            // subcarriers at 15000 Hz give a start of CenterFreq − 15000·1199/2 = CenterFreq −
            // 8,992,500 Hz. DemodOFDMSubcarStrt below becomes −1200/2 = −600.
            double freqStart = carrierInfo.CenterFreq - (carrierInfo.SubcarrierSpacing * (numCarriers - 1) / 2.0);
            state[NameStringMeas.AliasedData] = false;
            state[NameStringMeas.ResBW] = carrierInfo.SubcarrierSpacing;
            state[NameStringMeas.XDelta] = carrierInfo.SubcarrierSpacing;
            state[NameStringMeas.XDomain] = 1;
            state[NameStringMeas.XUnit] = "Hz";
            state[NameStringMeas.XStart] = freqStart;
            state[NameStringMeas.XCenterHackDisable] = true;
            state.Remove(NameStringMeas.ZeroPadding);
            // Subframe-based x-axis traces are flagged only for uplink with PRACH analysis.
            // Otherwise the key is removed so an earlier setting does not stay behind.
            bool isPrachIncluded = IsPrachAnalysis(bebopParam, ccIndex);
            if (isDownlink == false && isPrachIncluded)
            {
                state[NameStringMeas.DemodLTEXAxisSubframeTraces] = true;
            }
            else
            {
                state.Remove(NameStringMeas.DemodLTEXAxisSubframeTraces);
            }
            state[NameStringMeas.DemodAttrib] = true;

            SetupMarkerLabel(lteParams, isDownlink, bebopParam, nonBebopParams, state, ccIndex);

            state[NameStringMeas.YUnit] = "";
            state[NameStringMeas.DataXferFunc] = true;
            state[NameStringMeas.MeasData] = false;

            // The y-hint range is 10^±0.25, about 0.562 to 1.778, and is symmetric in log terms
            // around a unity response, with the reference at mid-screen.
            state[NameStringMeas.TraceHintYMax] = Math.Pow(10.0, 0.25);
            state[NameStringMeas.TraceHintYMin] = Math.Pow(10, -0.25);
            state[NameStringMeas.TraceHintYCoord] = 4;
            state[NameStringMeas.TraceHintYRefPos] = 0.5;
            state.Remove(NameStringMeas.TraceHintYOnlySyms);

            state[NameStringMeas.DataLabelIdxs] = false;

            state[NameStringMeas.DemodOutPtsPerSym] = 1L; // 1 value per point

            // Splits the x axis into path segments. Each segment is SubcarrierOccupied points long
            // and is separated by a drawn vertical line.
            state["XSegmentDelta"] = (long)1;
            state["XSegmentDomain"] = (short)3;
            state["XSegmentStart"] = (long)0;
            state["XSegmentUnit"] = "Path";
            state["XSegmentDraw"] = (short)1; // draw vertical line
            state["XSegmentLen"] = carrierInfo.SubcarrierOccupied;

            // Here the receive-channel count comes from the parameters, with a default of 1. The
            // port count uses the same power-of-two conversion as the summary table.
            int numInChan = SafegetBebopParamOutput<int>(bebopParam, BebopParamNameStrings.LteNumInputChannels, 1, ccIndex);
            int nPortOneChan = NumberOfAntennaPort(bebopParam, ccIndex);
            nPortOneChan = (int)Math.Pow(2, nPortOneChan - 1);
            int idx = 1;
            // Segment names run receiver-major, so all ports for Rx0 come before those for Rx1.
            // The number of names is numInChan × nPortOneChan.
            for (int i = 0; i < numInChan; ++i)
            {
                for (int j = 0; j < nPortOneChan; ++j)
                {
                    state[state.SubKey("XSegmentNames", "Idx", (idx++))] = string.Concat((IsNBIoTCarriers[ccIndex] ? "NRS" : "C-RS") + j, "/Rx" + i); // RS0/Rx0, RS1/Rx0, RS0/Rx1, RS1/Rx1,
                }
            }
            state["ChannelNum"] = numInChan;
            state["DataOverload"] = false;
            state["DataRealTime"] = false;

            state.Remove("DisplayAllLines");
            state.Remove(NameStringMeas.IsGpVsa);
            state["LogicalChanNum"] = numInChan;
            state["LogicalChanOper"] = 0; // Channel - Basic
            state["PowerData"] = false;
            state.Remove("RestartMeas");
            state.Remove("UserCalConstsOn");
            state.Remove("TimeCorrectionsOff");

            // The same two keys, DataLabelIdxs and DataLabel, are excluded from 2D averaging along
            // both columns and rows.
            string freq2dExclKeys = string.Format("{0},{1}", "DataLabelIdxs", "DataLabel");
            state["Avg2DColExclKeys"] = freq2dExclKeys;
            state["Avg2DRowExclKeys"] = freq2dExclKeys;
            state["DemodOFDMSubcarStrt"] = -numCarriers / 2;
        }

        /// <summary>
        /// Same setup as SetupMimoEqChFreqResp, but for the differential response, whose axis has
        /// one fewer subcarrier than are occupied. Its y hints are tighter, and its y coordinate
        /// comes from the trace instead of being fixed.
        /// </summary>
        public void SetupMimoEqChFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary lteParams = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);
            ComponentCarrierConfgInfo carrierInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            IState state = trace.DataState;

            state["DemodOutPtsPerSym"] = 1L; // 1 value per point

            state.Remove(NameStringMeas.FreqValidMin);
            state.Remove(NameStringMeas.FreqValidMax);
            // With one point fewer, the start moves up by half a subcarrier spacing. For example,
            // 1200 occupied subcarriers give numCarriers 1199, a start of CenterFreq −
            // 599·spacing, and DemodOFDMSubcarStrt of −1199/2 = −599, since integer division
            // truncates toward zero.
            int numCarriers = carrierInfo.SubcarrierOccupied - 1;
            double freqStart = carrierInfo.CenterFreq - (carrierInfo.SubcarrierSpacing * (numCarriers - 1) / 2.0);
            state[NameStringMeas.AliasedData] = false;
            state[NameStringMeas.ResBW] = carrierInfo.SubcarrierSpacing;
            state[NameStringMeas.XDelta] = carrierInfo.SubcarrierSpacing;
            state[NameStringMeas.XDomain] = 1;
            state[NameStringMeas.XUnit] = "Hz";
            state[NameStringMeas.XStart] = freqStart;
            state["XSegmentDelta"] = (long)1;
            state["XSegmentDomain"] = (short)3;
            state["XSegmentStart"] = (long)0;
            // The segment length is shortened by one to match the reduced point count set above.
            state["XSegmentLen"] = carrierInfo.SubcarrierOccupied - 1;
            state["XSegmentUnit"] = "Path";
            state["XSegmentDraw"] = (short)1; // draw vertical line
            state[NameStringMeas.XCenterHackDisable] = true;
            state.Remove(NameStringMeas.ZeroPadding);
            state[NameStringMeas.DemodAttrib] = true;
            state[NameStringMeas.YUnit] = "";
            state[NameStringMeas.DataXferFunc] = true;
            state[NameStringMeas.MeasData] = false;
            state[NameStringMeas.PowerData] = true;
            // The y-hint range is 10^±0.05, about 0.891 to 1.122, narrower than in the
            // non-differential trace.
            state[NameStringMeas.TraceHintYMax] = Math.Pow(10.0, 0.05);
            state[NameStringMeas.TraceHintYMin] = Math.Pow(10, -0.05);
            // The trace's YCoordinate enum value is converted through _cordXlate instead of the
            // fixed 4 used in SetupMimoEqChFreqResp.
            state[NameStringMeas.TraceHintYCoord] = TraceViewBase._cordXlate[(int)trace.YCoordinate];
            state[NameStringMeas.TraceHintYRefPos] = 0.5;
            state.Remove(NameStringMeas.TraceHintYOnlySyms);
            int numInChan = SafegetBebopParamOutput<int>(bebopParam, BebopParamNameStrings.LteNumInputChannels, 1, ccIndex);
            int nPortOneChan = NumberOfAntennaPort(bebopParam, ccIndex);
            nPortOneChan = (int)Math.Pow(2, nPortOneChan - 1);
            int idx = 1;
            for (int i = 0; i < numInChan; ++i)
            {
                for (int j = 0; j < nPortOneChan; ++j)
                {
                    state[state.SubKey("XSegmentNames", "Idx", (idx++))] = string.Concat((IsNBIoTCarriers[ccIndex] ? "NRS" : "C-RS") + j, "/Rx" + i); // RS0/Rx0, RS1/Rx0, RS0/Rx1, RS1/Rx1,
                }
            }

            // Differential traces average per 2D bin and set no averaging exclusion keys, unlike
            // the non-differential setup.
            state[NameStringMeas.Avg2DType] = 1; // per 2D bin
            state["ChannelNum"] = numInChan;
            state["DataOverload"] = false;
            state["DataRealTime"] = false;

            state.Remove("DisplayAllLines");
            state.Remove(NameStringMeas.IsGpVsa);
            state["LogicalChanNum"] = numInChan;
            state["LogicalChanOper"] = 0; // Channel - Basic
            state["PowerData"] = false;
            state.Remove("RestartMeas");
            state.Remove("UserCalConstsOn");
            state.Remove("TimeCorrectionsOff");

            // In differential mode, BEBOP will skips RS. So numbers of subcarriers would be one less and shift the freq start 1 point higher. (Start from 1,2,3,.., instead of 0,1,2,..) No fftshift is required
            state["DemodOFDMSubcarStrt"] = -numCarriers / 2;
        }
    }
}
