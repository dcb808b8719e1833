using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Vsa.LTE;

using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// A helper class for traces.
    /// </summary>
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Arbitrary channel response (bar graph) - Update eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        /// <param name="isInst">True if the trace is for instrument state</param>
        private unsafe void UpdateEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex, bool isInst)
        {
            // This is fixed to true, so the arbitrary response is always sized as complex pairs of
            // floats. The Diff variant fixes it to false instead.
            bool isMagOnly = true;

            var traceData = trace.DataVector;
            var traceState = trace.DataState;
            ArraySegmentEx<float> arbChanv;
            ArraySegmentEx<float> respColor;

            if (isInst == false)
            {
                arbChanv = (ArraySegmentEx<float>)bebopOutput["fofdmEqChanFreqV"];
                respColor = (ArraySegmentEx<float>)bebopOutput["fofdmEqChanFreqVColor"];
            }
            else
            {
                arbChanv = (ArraySegmentEx<float>)bebopOutput["fofdmEqChanFreqVInst"];
                // The color vector is read from the same key whether or not isInst is set. Only
                // the response vector switches to its Inst key.
                respColor = (ArraySegmentEx<float>)bebopOutput["fofdmEqChanFreqVColor"];
            }

            // A missing or empty output vector clears the trace rather than leaving the last
            // acquisition on screen.
            if ((arbChanv == null) || (respColor == null) || (arbChanv.Length < 1) || ((arbChanv.Length == 1) && isMagOnly))
            {
                ClearTrace(trace);
                return;
            }

            // With isMagOnly set, the float count is halved into complex points, so 200 floats
            // give 100 points. A single float therefore cannot form a point and is cleared above.
            traceData.DataSet(TraceData.IdxDoubleComplex, arbChanv.Length / (isMagOnly ? 2 : 1), isMagOnly);
            // Bit 5 is set here before any copy is made, so the LED state is written even when the
            // copy below throws.
            traceState[NameStringVsa.TrcLedBits] = 1 << 5;

            try
            {
                var dataPtr = new IntPtr(traceData.AccessPointer);
                DataRead(arbChanv.Length, (float*)dataPtr.ToPointer(), arbChanv, null);
            }
            catch (COMException ex)
            {
                // An ErrorCode of 1 is swallowed and the trace keeps whatever was copied. Any
                // other code is rethrown with only its code kept.
                if (ex.ErrorCode != 1)
                {
                    throw new COMException("Error during interop copy", ex.ErrorCode);
                }
            }
            finally
            {
                // The pointer is released in finally, so the data vector is unlocked even when the
                // copy fails.
                traceData.UnaccessPointer();
            }

            // Both state arrays must be allocated at their final lengths before their pointers are
            // taken in the next block.
            traceState.ItemArrayDataSet(NameStringVsa.DemodOFDMSubcarType, TraceState.IdxShort, respColor.Length);
            traceState.ItemArrayDataSet(NameStringVsa.DataLabelIdxs, TraceState.IdxShort, arbChanv.Length);

            try
            {
                var unmanagedTypePtr = new IntPtr(traceState.get_AccessPointer(NameStringVsa.DemodOFDMSubcarType));
                var unmanagedDataLabelIdxsPtr = new IntPtr(traceState.get_AccessPointer(NameStringVsa.DataLabelIdxs));

                // The initial value 33 is overwritten on the first pass. It only survives when
                // respColor is empty, and then the loop never runs.
                int mask = 33;
                int colorIndex = 0;
                for (int i = 0; i < respColor.Length; i++)
                {
                    // colorIndex is taken from the color value reported for each subcarrier.
                    colorIndex = (int)respColor[i];
                    mask = colorIndex;

                    // The four thresholds step mask past 6, 15, 24 and 33, so an index of 6
                    // becomes 7 and an index of 30 becomes 34.
                    if (mask >= 6)
                    {
                        mask += 1;
                    }

                    if (mask >= 15)
                    {
                        mask += 1;
                    }

                    if (mask >= 24)
                    {
                        mask += 1;
                    }

                    if (mask >= 33)
                    {
                        mask += 1;
                    }

                    // The short result lands in a float segment, and that same segment is then
                    // copied out as shorts to DemodOFDMSubcarType, so this loop decides the
                    // subcarrier type values.
                    respColor[i] = (short)(33 + mask);
                }

                DataRead(respColor.Length, (short*)unmanagedTypePtr.ToPointer(), respColor);
                // The response floats are copied a second time, this time as shorts into
                // DataLabelIdxs. The array was sized to arbChanv.Length for that reason.
                DataRead(arbChanv.Length, (short*)unmanagedDataLabelIdxsPtr.ToPointer(), arbChanv);
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != 1)
                {
                    throw new COMException("Error during interop copy", ex.ErrorCode);
                }
            }
            finally
            {
                // Both state pointers are released together. This assumes both were acquired,
                // because an exception in the first get_AccessPointer still reaches this finally.
                traceState.UnaccessPointer(NameStringVsa.DemodOFDMSubcarType);
                traceState.UnaccessPointer(NameStringVsa.DataLabelIdxs);
            }
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Setup eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be setupd</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupInstEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupEqChanFreqResp(trace, dataDictionary, bebopParam, ccIndex);
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Update eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateInstEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateEqChanFreqResp(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, true);
        }

        /// <summary>
        /// Differential channel response (bar graph) - Setup eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be setup</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupEqChanFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // The per-carrier parameter set is picked by ccIndex, so ccIndex must fall within
            // LteAdvParamSet and _nonBebopParams.
            var dd = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDl = IsDownlink(bebopParam);
            var confgInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

            var nonBebopParams = _nonBebopParams[ccIndex];
            var traceState = trace.DataState;

            ////
            // a few keys need to be removed, otehrwise the trace is not dispayed
            ////
            traceState.Remove(NameStringBebop.FreqValidMin);
            traceState.Remove(NameStringBebop.FreqValidMax);

            ////
            // setup settings for xaxis
            ////
            var nSubcarriersOcc = confgInfo.SubcarrierOccupied;
            // X starts at the left edge of the occupied band. For example, 1200 subcarriers at 15
            // kHz around center fc give fc - 9 MHz.
            var xLeftBandEdge = confgInfo.CenterFreq - confgInfo.SubcarrierSpacing * nSubcarriersOcc / 2;

            traceState[NameStringVsa.AliasedData] = false;

            traceState[NameStringVsa.ResBW] = confgInfo.SubcarrierSpacing;
            traceState[NameStringVsa.XDelta] = confgInfo.SubcarrierSpacing;
            traceState[NameStringVsa.XDomain] = (int)Domain.Freq;
            traceState[NameStringVsa.XUnit] = "Hz";
            traceState[NameStringVsa.XStart] = xLeftBandEdge;
            // XCenterHackDisable keeps the explicit XStart from being moved by the default
            // centering.
            traceState[NameStringVsa.XCenterHackDisable] = true;

            traceState.Remove(NameStringVsa.ZeroPadding);

            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            // The subframe X-axis key is set only for uplink PRACH analysis. It is removed in
            // every other case so a previous setting cannot linger.
            if ((isDl == false) && (isPrachAnalysis == true))
            {
                traceState[NameStringVsa.DemodLTEXAxisSubframeTraces] = true;
            }
            else
            {
                traceState.Remove(NameStringVsa.DemodLTEXAxisSubframeTraces);
            }

            ////
            // Marker Label
            ////
            traceState[NameStringVsa.DemodAttrib] = true;
            SetupMarkerLabel(dd, isDl, bebopParam, nonBebopParams, traceState, ccIndex, string.Empty);

            ////
            // y-units
            ////
            traceState[NameStringVsa.YUnit] = string.Empty;
            traceState[NameStringVsa.DataXferFunc] = true;
            traceState[NameStringVsa.MeasData] = false;

            // These hints give a linear range of about plus and minus 1 dB around unity: 1.122 is
            // 10^(1/20) and 0.891 is 10^(-1/20). They suit a difference response centered on 1.
            traceState[NameStringVsa.TraceHintYMax] = 1.1220184543019633;
            traceState[NameStringVsa.TraceHintYMin] = 0.8912509381337456;

            traceState[NameStringVsa.TraceHintYCoord] = TraceViewBase._cordXlate[(int)trace.YCoordinate];
            // The reference position of 0.5 puts the unity level in the middle of the display.
            traceState[NameStringVsa.TraceHintYRefPos] = 0.5;
            traceState.Remove(NameStringVsa.TraceHintYOnlySyms);

            // bargraph specific
            traceState[NameStringVsa.DemodOFDMSubcarType] = null;
            // Subcarriers are numbered starting from the negative half of the occupied count, so
            // 1200 occupied gives -600. Integer division drops the half for an odd count.
            traceState[NameStringVsa.DemodOFDMSubcarStrt] = (-nSubcarriersOcc / 2);

            int channelNum = SafegetBebopParamOutput(bebopParam, NameStringBebop.lteNumInputChannels, 1, ccIndex);
            traceState[NameStringVsa.ChannelNum] = channelNum;
            traceState[NameStringVsa.DataOverload] = false;
            traceState[NameStringVsa.DataRealTime] = false;
            traceState.Remove(NameStringVsa.DisplayAllLines);
            traceState.Remove(NameStringMeas.IsGpVsa);
            traceState[NameStringVsa.LogicalChanNum] = channelNum;
            traceState[NameStringVsa.LogicalChanOper] = (int)Points.Operation.Normal;

            traceState[NameStringVsa.PowerData] = true;
            traceState.Remove(NameStringVsa.RestartMeas);
            traceState.Remove(NameStringVsa.UserCalConstsOn);
            traceState.Remove(NameStringVsa.TimeCorrectionsOff);

            // The label keys are left out of 2D averaging in both directions, so averaging never
            // combines them.
            string keys = string.Format("{0},{1}", new object[] { NameStringVsa.DataLabelIdxs, NameStringVsa.DataLabel });
            traceState[NameStringVsa.Avg2DColExclKeys] = keys;
            traceState[NameStringVsa.Avg2DRowExclKeys] = keys;
        }

        /// <summary>
        /// Differential channel response (bar graph) - Update eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateEqChanFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateEqChanFreqRespDiff(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, false);
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Update eq channel freq response bargraph
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        /// <param name="isInst">True if the trace is for instrument state</param>
        private unsafe void UpdateEqChanFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex, bool isInst)
        {
            // Here isMagOnly is false, so every float is one complex point and a single-element
            // vector is still drawn.
            bool isMagOnly = false;

            var traceData = trace.DataVector;
            var traceState = trace.DataState;
            ArraySegmentEx<float> arbChanDiffv;
            ArraySegmentEx<float> respColor;

            if (isInst == false)
            {
                arbChanDiffv = (ArraySegmentEx<float>)bebopOutput["lteEqChanFreqDiffV"];
                respColor = (ArraySegmentEx<float>)bebopOutput["lteEqChanFreqDiffVColor"];
            }
            else
            {
                arbChanDiffv = (ArraySegmentEx<float>)bebopOutput["lteEqChanFreqDiffVInst"];
                respColor = (ArraySegmentEx<float>)bebopOutput["lteEqChanFreqDiffVColor"];
            }

            if ((arbChanDiffv == null) || (respColor == null) || (arbChanDiffv.Length < 1) || ((arbChanDiffv.Length == 1) && isMagOnly))
            {
                ClearTrace(trace);
                return;
            }

            // Without halving, 200 floats give 200 points.
            traceData.DataSet(TraceData.IdxDoubleComplex, arbChanDiffv.Length / (isMagOnly ? 2 : 1), isMagOnly);
            traceState[NameStringVsa.TrcLedBits] = 1 << 5;

            try
            {
                IntPtr dataPtr = new IntPtr(traceData.AccessPointer);
                DataRead(arbChanDiffv.Length, (float*)dataPtr.ToPointer(), arbChanDiffv, null);
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != 1)
                {
                    throw new COMException("Error during interop copy", ex.ErrorCode);
                }
            }
            finally
            {
                traceData.UnaccessPointer();
            }

            traceState.ItemArrayDataSet(NameStringVsa.DemodOFDMSubcarType, TraceState.IdxShort, respColor.Length);
            traceState.ItemArrayDataSet(NameStringVsa.DataLabelIdxs, TraceState.IdxShort, arbChanDiffv.Length);

            try
            {
                IntPtr unmanagedTypePtr = new IntPtr(traceState.get_AccessPointer(NameStringVsa.DemodOFDMSubcarType));
                IntPtr unmanagedDataLabelIdxsPtr = new IntPtr(traceState.get_AccessPointer(NameStringVsa.DataLabelIdxs));

                int mask = 33;
                int colorIndex = 0;

                for (int i = 0; i < respColor.Length; i++)
                {
                    // As in the arbitrary response, colorIndex is taken from each subcarrier's
                    // color value.
                    colorIndex = (int)respColor[i];
                    mask = colorIndex;

                    if (mask >= 6)
                    {
                        mask += 1;
                    }

                    if (mask >= 15)
                    {
                        mask += 1;
                    }

                    if (mask >= 24)
                    {
                        mask += 1;
                    }

                    if (mask >= 33)
                    {
                        mask += 1;
                    }

                    respColor[i] = (short)(33 + mask);
                }

                DataRead(respColor.Length, (short*)unmanagedTypePtr.ToPointer(), respColor);
                DataRead(arbChanDiffv.Length, (short*)unmanagedDataLabelIdxsPtr.ToPointer(), arbChanDiffv);
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != 1)
                {
                    throw new COMException("Error during interop copy", ex.ErrorCode);
                }
            }
            finally
            {
                traceState.UnaccessPointer(NameStringVsa.DemodOFDMSubcarType);
                traceState.UnaccessPointer(NameStringVsa.DataLabelIdxs);
            }
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Setup eq channel freq response bargraph diff
        /// </summary>
        /// <param name="trace">Trace to be setupd</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupInstEqChanFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupEqChanFreqRespDiff(trace, dataDictionary, bebopParam, ccIndex);
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Update eq channel freq response bargraph diff
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateInstEqChanFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateEqChanFreqRespDiff(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, true);
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Setup eq channel freq response impulse response
        /// </summary>
        /// <param name="trace">Trace to be setup</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupEqImpulseResponse(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupMimoEqImplsRespCore(trace, dataDictionary, bebopParam, ccIndex, "Demod Eq Impulse Response1");
        }

        /// <summary>
        /// Arbitrary channel response (bar graph) - Update eq channel freq response impulse response
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateEqImpulseResponse(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // The final argument is true here, and for CTE, but false for frequency error and IQ
            // offset per slot. What that flag controls belongs to the core routine.
            UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "fofdmEqImpV", string.Empty, true);
        }

        /// <summary>
        /// PerSlot - Setup Eq. Chan. Freq Response
        /// </summary>
        /// <param name="trace">Trace to be setup</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupPerSlotEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupMimoEqChFreqRespCore(trace, dataDictionary, bebopParam, ccIndex, "Demod Per Slot Eq Chan Freq Resp1");
        }

        /// <summary>
        /// PerSlot - Update Eq. Chan. Freq Response
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdatePerSlotEqChanFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // The second key names a spectrum flatness limit vector. The IQ offset update passes
            // an empty string there.
            UpdateMimoEqChFreqRespCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "lteEqFreqPerSlotV2D", "lteSpectrumFlatnessTestLimitV", true);
        }

        /// <summary>
        /// UE Common Tracking Error (CTE) - Setup trace settings
        /// </summary>
        /// <param name="trace">Trace to be setup</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupCTE(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupMimoEqImplsRespCore(trace, dataDictionary, bebopParam, ccIndex, "Demod Common Tracking Error1");
        }

        /// <summary>
        /// UE Common Tracking Error (CTE) - Update trace data
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateCTE(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "fofdmCPEV", string.Empty, true);
        }

        /// <summary>
        /// Fequency Error Per Slot - Setup trace settings
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupFreqErrorPerSlot(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupMimoEqImplsRespCore(trace, dataDictionary, bebopParam, ccIndex, "Demod Freq Err Per Slot1");
        }

        /// <summary>
        /// Fequency Error Per Slot - Update trace data
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateFreqErrorPerSlot(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateMimoEqImplsRespCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "lteFreqErrPerSlotV", string.Empty, false);
        }

        /// <summary>
        /// IQ Offset Per Slot - Setup trace settings
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupIqOffsetPerSlot(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            //// copy from demod eq channel frequency response in trace loader
            SetupMimoEqChFreqRespCore(trace, dataDictionary, bebopParam, ccIndex, "Demod IQ Offset Per Slot1");
        }

        /// <summary>
        /// IQ Offset Per Slot - Update trace data
        /// </summary>
        /// <param name="trace">Trace to be updated</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopOutput">Output BeBop parameters</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void UpdateIqOffsetPerSlot(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            //// copy from demod eq channel frequency response in bebop data gather
            UpdateMimoEqChFreqRespCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "lteIQOffsetPerSlotV", string.Empty, false);
        }

        /// <summary>
        /// In-band emissions - Setup trace settings
        /// </summary>
        /// <param name="trace">Trace to be setup</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input BeBop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        public void SetupInBandEmissions(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            var dd = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // SafeGet is followed directly by .Value, so the DemodLTEUseRelPowerLvls parameter
            // must be present in the per-carrier set.
            bool useRelPowerLvls = dd.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            var confgInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

            var traceState = trace.DataState;

            ////
            // clear unused keys
            ////
            ClearUnusedKeys(traceState);

            int nSubcarriersPerRb = confgInfo.NumSubcarriersPerRB;
            // Integer division drops any partial RB. For example, 1200 / 12 gives 100 RBs.
            int nRbsPerCarrier = confgInfo.SubcarrierOccupied / nSubcarriersPerRb;

            ////
            // setup settings for xaxis
            ////
            double xLeftBandEdge = confgInfo.CenterFreq - (confgInfo.SubcarrierSpacing * (nSubcarriersPerRb * (nRbsPerCarrier - 1) / 2));
            double deltaX = confgInfo.SubcarrierSpacing * nSubcarriersPerRb;

            if (this.IsNBIoTCarriers[ccIndex] == true)
            {
                //// For NB-IoT carriers, we only need one subcarrier occupied (12 * subcarriers in other modes) 
                //// to draw out an in-band emissions trace.
                int nSubcarriersOcc = confgInfo.SubcarrierOccupied;

                // for consistancy with LTE, need to shift delta half of a subcarrier
                xLeftBandEdge = confgInfo.CenterFreq - (confgInfo.SubcarrierSpacing * ((nSubcarriersOcc / 2 - 1)));
                // The NB-IoT start is taken back half a subcarrier and the step is one subcarrier.
                // For 12 subcarriers this is fc - 15 kHz × 5 - 7.5 kHz = fc - 82.5 kHz.
                xLeftBandEdge -= confgInfo.SubcarrierSpacing / 2;
                deltaX = confgInfo.SubcarrierSpacing;
            }

            traceState[NameStringVsa.AliasedData] = false;
            // The resolution bandwidth follows the X step: one subcarrier for NB-IoT, one RB
            // otherwise.
            traceState[NameStringVsa.ResBW] = this.IsNBIoTCarriers[ccIndex] == true ? confgInfo.SubcarrierSpacing : confgInfo.SubcarrierSpacing * nSubcarriersPerRb;
            traceState[NameStringVsa.XDelta] = deltaX;
            traceState[NameStringVsa.XDomain] = (int)Domain.Freq;
            traceState[NameStringVsa.XUnit] = "Hz";
            traceState[NameStringVsa.XStart] = xLeftBandEdge;
            traceState[NameStringVsa.XCenterHackDisable] = true;

            ////
            // Marker Label
            ////
            traceState[NameStringVsa.DemodAttrib] = true;
            traceState[NameStringVsa.Avg2DType] = (int)Average2DType.AvgVectorRows;

            if (this.IsNBIoTCarriers[ccIndex] == false)
            {
                // RB slot traces are enabled only for carriers that are not NB-IoT. The key is
                // removed otherwise so a previous value cannot carry over.
                traceState[NameStringVsa.DemodLTERBSlotTraces] = true;
            }
            else
            {
                traceState.Remove(NameStringVsa.DemodLTERBSlotTraces);
            }

            ////
            // amplitude settings
            ////
            if (useRelPowerLvls == true)
            {
                traceState[NameStringVsa.YUnit] = string.Empty;
                // In relative mode the Y axis has no unit and an upper hint of 100. In absolute
                // mode only the unit is set, so the upper hint is left as it was.
                traceState[NameStringVsa.TraceHintYMax] = 100.0;
                traceState[NameStringVsa.MeasData] = false;
            }
            else
            {
                traceState[NameStringVsa.YUnit] = "V";
            }

            traceState[NameStringVsa.TraceHintYMin] = 0.001;
            traceState[NameStringVsa.TraceHintYCoord] = (int)eCurveCoordinate.ZeroBaseline;
            traceState[NameStringVsa.TraceHintYRefPos] = 0.0;
            traceState.Remove(NameStringVsa.TraceHintYOnlySyms);

            traceState[NameStringVsa.PowerData] = true;
            traceState[NameStringVsa.InputCenter] = confgInfo.CenterFreq;
            traceState[NameStringVsa.InputZoom] = true;

            ////
            //// Setup upper limit first
            ////
            traceState[NameStringVsa.PowerData] = false;
            traceState[NameStringVsa.Lim1_Display] = (int)TestLimit.FailIcon.AbsCross;
            traceState[NameStringVsa.Lim1_Draw] = (int)TestLimit.LineStyle.SolidHA;
            traceState[NameStringVsa.Lim1_Enable] = true;
            traceState[NameStringVsa.Lim1_Fail] = (int)TestLimit.FailWhen.FailIfAbove;
            traceState[NameStringVsa.Lim1_Name] = NameStringLims.Upper;

            traceState[NameStringVsa.Lim1_XDomain] = (int)Points.Type.Scalar;
            traceState[NameStringVsa.Lim1_XRef] = 0;
            traceState[NameStringVsa.Lim1_YFormat] = (int)Points.YForm.ScalarOrImag;

            traceState[NameStringVsa.Lim1_YMargin] = 0.0;
            // With relative levels the limit is drawn as a flat literal Y. Otherwise it follows
            // the current trace, using DemodAvgDataPower as its reference.
            if (useRelPowerLvls == true)
            {
                // LiteralY makes the power limit drawn as a straight line.
                traceState[NameStringVsa.Lim1_YRef] = (int)TestLimit.YRef.LiteralY;
            }
            else
            {
                traceState[NameStringVsa.Lim1_YRef] = (int)TestLimit.YRef.CurrTrace;
            }

            traceState[NameStringVsa.Lim1_YRefUser] = (int)TestLimit.UserRef.FullWidth;

            traceState[NameStringVsa.Lim1_YSide] = (int)YPosition.Outside;
            traceState[NameStringVsa.Lim1_YUnit] = (int)LimUnit.LimPerTrace;
            traceState[NameStringVsa.Lim1_YRefTrace] = "DemodAvgDataPower";

            // update limits after setup
            traceState[NameStringVsa.UpdateLimitsReqd] = true;

            // default test limit count is 1, which is 6 RBs case
            traceState[NameStringVsa.TstLimCount] = 1;

            ////
            // Coded from getSlot1RBLimits
            ////
            string limVisibleStr = null;
            string limFromStr = null;
            // trace.Index is used as a 1-based index, so trace 1 maps to element 0. An index of 0
            // or one beyond the array bounds throws.
            limVisibleStr = NameStringMeas.LimVisibleArray[trace.Index - 1];
            limFromStr = NameStringMeas.LimFromArray[trace.Index - 1];

            traceState[limVisibleStr] = true;
            // The starting value for the limit is copied from the dictionary entry stored under
            // the same key name.
            traceState[limFromStr] = dataDictionary.SafeGetValue<int>(limFromStr);

            ////
            // LteAdv solutions: Touch the label index keys to set up XAxisModeArb and xunits of trace data labels
            ////
            traceState[NameStringVsa.ArbXValuesForTraces] = true;
            traceState[NameStringVsa.XSegmentDraw] = (int)XSegmentDrawSpacing.XSDrawSpacing;
        }

        /// <summary>
        /// Remove unused keys to avoid weired trace plotting behaviour.
        /// </summary>
        /// <param name="state">Data state to remove unused keys</param>
        private static void ClearUnusedKeys(AgtVsaDataLib.IState state)
        {
            // Print out the state keys after getCarrierParametersIB
            // Examine when the default handlers for the keys, the trace is not plotted.
            // Example: defloadTrace - Name (mapping to trace number), InputZoom are not
            // touched in getCarrierParametersIB, so it is not outputting any trace
            // Note: markers in default handler of Name/Inputzoom states - under the control of trace number
            state.Remove(NameStringMeasEx.ArbXValuesForTraces);
            state.Remove(NameStringVsa.XSegmentDraw);
            state.Remove(NameStringVsa.ZeroPadding);

            state.Remove(NameStringVsa.DemodOFDMSubcarStrt);
            state.Remove(NameStringVsa.XSegmentDelta);
            state.Remove(NameStringVsa.XSegmentDomain);
            state.Remove(NameStringVsa.XSegmentLen);
            state.Remove(NameStringVsa.XSegmentStart);
            state.Remove(NameStringVsa.XSegmentUnit);

            state.Remove(NameStringBebop.FreqValidMin);
            state.Remove(NameStringBebop.FreqValidMax);
            state.Remove(NameStringVsa.ZeroPadding);
          
            { 
                // Label index 4 is removed twice in this method. Removing a key that is already
                // gone appears to be harmless here.
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 4); // DataLabel_Idx(4)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 6); // DataLabel_Idx(6)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 7); // DataLabel_Idx(7)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 13); // DataLabel_Idx(13)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 11); // DataLabel_Idx(11)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 5); // DataLabel_Idx(5)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 14); // DataLabel_Idx(14)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 17); // DataLabel_Idx(17)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 9); // DataLabel_Idx(9)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 12); // DataLabel_Idx(12)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 8); // DataLabel_Idx(8)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 4); // DataLabel_Idx(4)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 16); // DataLabel_Idx(16)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 20); // DataLabel_Idx(20)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 21); // DataLabel_Idx(21)
                state.Remove(key);
            }

            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 15); // DataLabel_Idx(15)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 18); // DataLabel_Idx(18)
                state.Remove(key);
            }

            { 
                // Indices 35 and 36 also fall inside the loop below, which removes indices 34
                // through 83.
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 35); // DataLabel_Idx(35)
                state.Remove(key);
            }

            { 
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 36); // DataLabel_Idx(36)
                state.Remove(key);
            }

            // This covers DataLabel indices 34 to 83 inclusive.
            for (int i = 0; i < 50; i++)
            {
                string key = state.get_SubKey(NameStringVsa.DataLabel, NameStringVsaEx.Idx, 34 + i); // DataLabel_Idx(34 + i)
                state.Remove(key);
            }
        }

        /// <summary>
        /// Setup trace settings for RB Power.
        /// </summary>
        /// <param name="trace">Trace to be setup settings</param>
        /// <param name="dataDictionary">Data dictionary</param>
        /// <param name="bebopParam">Input bebop parameters</param>
        /// <param name="ccIndex">Specify the index of component carriers in LTE Adv</param>
        /// <param name="traceName">Trace name is used to distinguish different types of traces</param>
        private void SetupRbPowerCore(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex, string traceName)
        {
            var nonBebopParams = _nonBebopParams[ccIndex];
            var dd = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool useRelPowerLvls = dd.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            bool isDl = IsDownlink(bebopParam);
            var confgInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

            var traceState = trace.DataState;

            ////
            // a few keys need to be removed, otehrwise the trace is not dispayed
            ////
            traceState.Remove(NameStringMeasEx.FreqValidMin);
            traceState.Remove(NameStringMeasEx.FreqValidMax);

            int nSubcarriersPerRb = confgInfo.NumSubcarriersPerRB;
            // Integer division here as well. An RB count of 0 or 1 makes nRbsPerCarrier / 2 equal
            // 0, and in floating point 1.0 / 0 is infinity rather than an exception, so deltaX
            // below becomes infinite.
            int nRbsPerCarrier = confgInfo.SubcarrierOccupied / nSubcarriersPerRb;
            double xLeftBandEdge = 0;
            double deltaX = 0;

            if (IsNBIoTCarriers[ccIndex] == true && nRbsPerCarrier == 1)
            {
                // For NB-IoT carriers with a single RB, the RB power spectrum traces start at 0
                // with a step of 0. All other trace names get a one-subcarrier step from fc -
                // spacing.
                if (string.Compare(traceName, "Layer RB Power Spectrum1") == 0 || string.Compare(traceName, "Demod RB Power Spectrum1") == 0)
                {
                    xLeftBandEdge = 0;
                    deltaX = 0;
                }
                else
                {
                    //// UL NB-IoT carriers
                    xLeftBandEdge = confgInfo.CenterFreq - confgInfo.SubcarrierSpacing;
                    deltaX = confgInfo.SubcarrierSpacing;
                }
            }
            else
            {
                xLeftBandEdge = confgInfo.CenterFreq - (confgInfo.SubcarrierSpacing * ((nSubcarriersPerRb * (nRbsPerCarrier - 1) / 2) + 1));
                // Each step is one RB plus 1/(N/2) of a subcarrier. For example, 100 RBs at 15 kHz
                // give 15 kHz × (12 + 0.02) = 180.3 kHz, starting from fc - 15 kHz × 595.
                deltaX = confgInfo.SubcarrierSpacing * (nSubcarriersPerRb + (1.0 / (nRbsPerCarrier / 2)));
            }

            // For uplink this overrides both branches above, including the NB-IoT case, with a
            // plain RB grid starting at the center of the first RB.
            if (isDl == false)
            {
                xLeftBandEdge = confgInfo.CenterFreq - (confgInfo.SubcarrierSpacing * (nSubcarriersPerRb * (nRbsPerCarrier - 1) / 2));
                deltaX = confgInfo.SubcarrierSpacing * nSubcarriersPerRb;
            }

            traceState.Remove(NameStringVsa.DemodOFDMSubcarStrt);

            ////
            // setup settings for xaxis
            ////
            traceState[NameStringVsa.AliasedData] = false;
            // The RB power spectrum trace names plot frequency along X with time segments. Every
            // other name swaps the two, putting time on X and frequency on the segments.
            if (string.Compare(traceName, "Layer RB Power Spectrum1") == 0 || string.Compare(traceName, "Demod RB Power Spectrum1") == 0)
            {
                traceState[NameStringVsa.ResBW] = confgInfo.SubcarrierSpacing;
                traceState[NameStringVsa.XDomain] = (int)Domain.Freq;
                traceState[NameStringVsa.XUnit] = "Hz";
                traceState[NameStringVsa.XSegmentUnit] = "Sec";
                traceState[NameStringVsa.XSegmentDomain] = (int)Domain.Time;
            }
            else
            {
                ////
                //// LayerMapRsSigRbs
                ////
                traceState[NameStringVsa.XDomain] = (int)Domain.Time;
                traceState[NameStringVsa.XUnit] = "Sec";
                traceState[NameStringVsa.XSegmentUnit] = "Hz";
                traceState[NameStringVsa.XSegmentDomain] = (int)Domain.Freq;
            }

            traceState[NameStringVsa.XDelta] = deltaX;
            traceState[NameStringVsa.XStart] = xLeftBandEdge;
            traceState[NameStringVsa.XCenterHackDisable] = true;
            traceState[NameStringVsa.Avg2DType] = (int)Average2DType.AvgVectorRows;

            traceState.Remove(NameStringVsa.ZeroPadding);

            ////
            // Marker Label
            ////
            traceState[NameStringVsa.DemodAttrib] = true;

            // Change num of symbols per subframe to 1 when computing RB trace details
            traceState[NameStringVsa.DemodOutPtsPerSym] = (long)1;

            traceState[NameStringVsa.DemodLTERBSlotTraces] = true;

            ////
            // amplitude settings
            ////
            if (useRelPowerLvls == true)
            {
                traceState[NameStringVsa.YUnit] = string.Empty;
                traceState[NameStringVsa.TraceHintYMax] = 100.0;
                traceState[NameStringVsa.MeasData] = false;
            }
            else
            {
                // In absolute mode power is shown in V^2. This keeps the unit from falling back to
                // V.
                traceState[NameStringVsa.YUnit] = "V^2"; // It just so happens that VSAMeasLte2 had a bug. 
                // This avoided a bug that caused y-unit to be set to V.
                // Note that power trace data never has y-unit of Volts, so the set should have
                // been done in GPVSA.  The use of %YUnit is used to rescale power data
            }

            traceState[NameStringVsa.TraceHintYMin] = 0.001;
            traceState[NameStringVsa.TraceHintYCoord] = (int)eCurveCoordinate.ZeroBaseline;
            traceState[NameStringVsa.TraceHintYRefPos] = 0.0;
            traceState.Remove(NameStringVsaEx.TraceHintYOnlySyms);

            traceState[NameStringVsa.PowerData] = true;
            traceState[NameStringVsa.InputCenter] = confgInfo.CenterFreq;

            ////
            // Coded from getRbPowerCommon
            ////
            SetupMarkerLabel(dd, isDl, bebopParam, nonBebopParams, traceState, ccIndex, traceName);
        }
    }
}
