namespace BriroDor.Measurements.LteAdvEvm
{
    using System;
    using System.Collections;
    using Agilent.Common.MemoryManager;
    using BriroDor.Vsa;
    using BriroDor.Measurements.VSA;
    using Keysight.SA.Data;
    using BriroDor.InstConfiguration;

    public partial class TraceDataHelper
    {
        /// <summary>
        /// Setup error vector time trace.
        /// </summary>
        /// <param name="trace">Time trace will be setup.</param>
        /// <param name="dataDictionary">DataDictionary.</param>
        /// <param name="bebopParam">Parameters from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void SetupErrorVectorTimeTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            Keysight.SA.Data.IIntParameter linkDirectionParam = dataDictionaryLocal.SafeGet<IIntParameter>(Signal2Strings.DemodLTE_DL_Count);
            bool isDL = IsDownlink(bebopParam);
            // Relative levels switch the Y axis to percent; absolute levels use volts.
            bool isRelativeLevels = ((Keysight.SA.Data.IParameter<bool>)dataDictionaryLocal.SafeGet<Keysight.SA.Data.IBooleanParameter>(Signal2Strings.DemodLTEUseRelPowerLvls)).Value;

            // constant info
            // HACK: for use with WiMAX trace viewer and other temporary requirements

            // manual config
            ComponentCarrierConfgInfo ccConfigInfo = this.ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            int subcarrierOccupied = ccConfigInfo.SubcarrierOccupied;
            // Left edge of the occupied band, so the band is centred on the carrier frequency. See
            // the example in the allocation setup.
            double xSegmentStart = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (subcarrierOccupied - 1.0) / 2.0;

            // get trace from DataState
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;
            dataState["TrcLedBits"] = 32;
            dataState.Remove("FreqValidMin");
            dataState.Remove("FreqValidMax");
            dataState["AliasedData"] = false;

            dataState["ResBW"] = ccConfigInfo.SubcarrierSpacing;
            dataState["XCenterHackDisable"] = true;

            // manual config
            dataState["XDelta"] = ccConfigInfo.SymbolTime;
            dataState["XDomain"] = 2;
            dataState["XUnit"] = "Sec";
            dataState["YUnit"] = string.Empty;
            // HACK: for use with vector types
            dataState["XStart"] = 0.01;
            dataState["XSegmentDelta"] = ccConfigInfo.SubcarrierSpacing;
            dataState["XSegmentDomain"] = 1;
            dataState["XSegmentStart"] = xSegmentStart;
            dataState["XSegmentLen"] = ccConfigInfo.SymbolNumber;
            dataState["XSegmentUnit"] = "Hz";

            // display explicitly how much of our input data we intend to display since after
            // windowing and ffting, we're junking some of it
            dataState["Avg2DType"] = 1;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses
            dataState["DemodAttrib"] = true;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses

            // X-axis subframe traces for PRACH supported for Uplink
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            // The subframe X-axis flag follows the same rule as the allocation trace. Uplink cases
            // other than non-NB-IoT PRACH clear it.
            if (isDL)
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }
            else if (!this.IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
            {
                dataState["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }

            // HACK: backdoor trick to get LTE UpdateHooks to do our Shuffle2DDataReadAllocation, which takes twice the number
            //       of spectra per tones as there are tones.  We do this, in addition to setting the data type and
            //       carrier index information, because the Shuffle2DDataRead will re-set the subcarrier type to RS1
            //       when TrcCplxDataLMode != 0, which we need for subcarrier plotting.
            dataState["DemodBitsPerSymbol"] = 0;
            dataState["DemodOutPtsPerSym"] = 1;
            dataState["XEyeLength"] = 2.0;

            dataState["DemodOFDMSubcarDelt"] = 1;
            dataState["DemodOFDMSubcarStrt"] = -ccConfigInfo.SubcarrierOccupied / 2;
            dataState["DemodType"] = -1; // determined by cp
            dataState["PowerData"] = false;
            dataState["DataOverload"] = false;
            // Unlike the RMS traces, this time trace keeps real-time data enabled.
            dataState["DataRealTime"] = true; // with 0 value will extend time of axis till end
            dataState["InputRange"] = 1;

            // HACK: clear this so UpdateHooks will update the data
            dataState.Remove("DemodLTENoVerticalLine");
            dataState.Remove("DemodBitsPerSymbol");

            // Only the relative branch fixes the Y range at 0 to 5 percent and clears MeasData.
            // The volts branch leaves any earlier range hints in place.
            if (isRelativeLevels)
            {
                dataState["YUnit"] = "%";
                dataState["TraceHintYMax"] = 5.0;
                dataState["TraceHintYMin"] = 0;
                dataState["MeasData"] = false;
            }
            else
            {
                dataState["YUnit"] = "V";
            }

            // Reference position is 0 on the reference-level coordinate, unlike the allocation
            // map, which centres on a pixel coordinate.
            dataState["TraceHintYRefPos"] = 0.0;
            dataState["TraceHintYCoord"] = (short)2; // ReferenceLevel
            dataState.Remove("TraceHintYOnlySyms");
            string axisExclKeys = "DataLabelIdxs" + "," + "DataLabel";
            dataState["Avg2DColExclKeys"] = axisExclKeys;
            dataState["Avg2DRowExclKeys"] = axisExclKeys;
        }

        /// <summary>
        /// Update error vector time trace.
        /// </summary>
        /// <param name="trace">Time trace will be updated.</param>
        /// <param name="dataDictionary">DataDictionary</param>
        /// <param name="bebopOutput">Parameters from Bebop.</param>
        /// <param name="bebopParam">Params from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void UpdateErrorVectorTimeTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopOutput, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Get data from bebop outputs
            ArraySegmentEx<float> efvmSegment = (ArraySegmentEx<float>)bebopOutput["fofdmErrVectV"];

            // Empty or missing output clears the trace instead of drawing stale or zero-length
            // data.
            if (efvmSegment == null || efvmSegment.Length < 1)
            {
                this.ClearTrace(trace);
            }
            else
            {
                // The false argument selects the plain variant of the shared time-trace update;
                // the RMS time trace passes true.
                this.UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, efvmSegment, false, "fofdmErrVectV");
            }
        }

        /// <summary>
        /// Setup error vector time rms trace.
        /// </summary>
        /// <param name="trace">Rms trace will be setup.</param>
        /// <param name="dataDictionary">DataDictionary.</param>
        /// <param name="bebopParam">Parameters from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void SetupErrorVectorTimeRmsTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            Keysight.SA.Data.IIntParameter linkDirectionParam = dataDictionaryLocal.SafeGet<IIntParameter>(Signal2Strings.DemodLTE_DL_Count);
            bool isDL = IsDownlink(bebopParam);
            bool isRelativeLevels = ((Keysight.SA.Data.IParameter<bool>)dataDictionaryLocal.SafeGet<Keysight.SA.Data.IBooleanParameter>(Signal2Strings.DemodLTEUseRelPowerLvls)).Value;
            IDictionary nonBebopParam = this._nonBebopParams[ccIndex];

            // constant info
            // HACK: for use with WiMAX trace viewer and other temporary requirements

            // manual config
            ComponentCarrierConfgInfo ccConfigInfo = this.ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            int subcarrierOccupied = ccConfigInfo.SubcarrierOccupied;
            // Computed here but not written to the state. This RMS time trace sets no X segment
            // keys.
            double xSegmentStart = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (subcarrierOccupied - 1.0) / 2.0;

            // get trace from DataState
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;
            dataState["TrcLedBits"] = 32;
            dataState.Remove("FreqValidMin");
            dataState.Remove("FreqValidMax");

            dataState["ResBW"] = ccConfigInfo.SubcarrierSpacing;
            dataState["XCenterHackDisable"] = true;

            // manual config
            dataState["XDelta"] = ccConfigInfo.SymbolTime;
            dataState["XDomain"] = 2;
            dataState["XUnit"] = "Sec";
            dataState["YUnit"] = string.Empty;
            // HACK: for use with vector types
            dataState["XStart"] = 0.01;

            // display explicitly how much of our input data we intend to display since after
            // windowing and ffting, we're junking some of it
            dataState["Avg2DType"] = 1;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses
            dataState["DemodAttrib"] = true;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses

            // X-axis subframe traces for PRACH supported for Uplink
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            if (isDL)
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }
            else if (!this.IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
            {
                dataState["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }

            dataState["DemodBitsPerSymbol"] = 0;
            dataState["DemodOutPtsPerSym"] = 1;

            dataState["DemodOFDMSubcarDelt"] = 1;
            dataState["DemodOFDMSubcarStrt"] = -ccConfigInfo.SubcarrierOccupied / 2;
            dataState["PowerData"] = false;
            dataState["DataOverload"] = false;
            // The RMS traces turn real-time data off and pin ChannelNum to 1, unlike the plain
            // time trace.
            dataState["DataRealTime"] = false;
            dataState["InputRange"] = 1;
            dataState["ChannelNum"] = 1;

            // HACK: clear this so UpdateHooks will update the data
            dataState.Remove("DemodLTENoVerticalLine");
            // Formulate the subcarrier type and subcarrier index matrix
            this.SetupMarkerLabel(dataDictionaryLocal, isDL, bebopParam, nonBebopParam, dataState, ccIndex);

            dataState.Remove("DemodBitsPerSymbol");

            if (isRelativeLevels)
            {
                dataState["YUnit"] = "%";
                dataState["TraceHintYMax"] = 5.0;
                dataState["TraceHintYMin"] = 0;
                dataState["MeasData"] = false;
            }
            else
            {
                dataState["YUnit"] = "V";
            }

            dataState["TraceHintYRefPos"] = 0.0;
            dataState["TraceHintYCoord"] = (short)2; // ReferenceLevel
            dataState.Remove("TraceHintYOnlySyms");
            string axisExclKeys = "DataLabelIdxs" + "," + "DataLabel";
            dataState["Avg2DColExclKeys"] = axisExclKeys;
            dataState["Avg2DRowExclKeys"] = axisExclKeys;
        }

        /// <summary>
        /// Update error vector time rms trace.
        /// </summary>
        /// <param name="trace">Time rms trace will be updated.</param>
        /// <param name="dataDictionary">DataDictionary</param>
        /// <param name="bebopOutput">Parameters from Bebop.</param>
        /// <param name="bebopParam">Params from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void UpdateErrorVectorTimeRmsTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopOutput, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Get data from bebop outputs
            ArraySegmentEx<float> efvmSegment = (ArraySegmentEx<float>)bebopOutput["fofdmErrVectVTimeRms"];

            // The RMS time output has its own key; when it is empty the trace is cleared, as for
            // the plain trace.
            if (efvmSegment == null || efvmSegment.Length < 1)
            {
                this.ClearTrace(trace);
            }
            else
            {
                // The true argument selects the RMS variant of the shared time-trace update.
                this.UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, efvmSegment, true, "fofdmErrVectVTimeRms");
            }
        }

        /// <summary>
        /// Setup error vector spectrum trace.
        /// </summary>
        /// <param name="trace">Spectrum trace will be setup.</param>
        /// <param name="dataDictionary">DataDictionary.</param>
        /// <param name="bebopParam">Parameters from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void SetupErrorVectorSpectrumTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Call common setup for IQ measurements
            this.SetupIqMeasTrace(trace, dataDictionary, bebopParam, ccIndex);

            // Setup unique axis labels based on phase noise
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isRelativeLevels = ((Keysight.SA.Data.IParameter<bool>)dataDictionaryLocal.SafeGet<Keysight.SA.Data.IBooleanParameter>(Signal2Strings.DemodLTEUseRelPowerLvls)).Value;

            AgtVsaDataLib.IState dataState = trace.DataState;
            dataState.Remove("DemodBitsPerSymbol");

            if (isRelativeLevels)
            {
                dataState["YUnit"] = "%";
                dataState["TraceHintYMax"] = 5.0;
                dataState["TraceHintYMin"] = 0;
                dataState["MeasData"] = false;
            }
            else
            {
                dataState["YUnit"] = "V";
            }

            dataState["TraceHintYRefPos"] = 0.0;
            dataState["TraceHintYCoord"] = (short)2; // ReferenceLevel
            dataState.Remove("TraceHintYOnlySyms");

            string axisExclKeys = "DataLabelIdxs" + "," + "DataLabel";
            dataState["Avg2DColExclKeys"] = axisExclKeys;
            dataState["Avg2DRowExclKeys"] = axisExclKeys;
        }

        /// <summary>
        /// Update error vector spectrum trace.
        /// </summary>
        /// <param name="trace">Spectrum trace will be updated.</param>
        /// <param name="dataDictionary">DataDictionary</param>
        /// <param name="bebopOutput">Parameters from Bebop.</param>
        /// <param name="bebopParam">Params from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void UpdateErrorVectorSpectrumTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopOutput, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Get data from bebop outputs
            ArraySegmentEx<float> efvmSegment = (ArraySegmentEx<float>)bebopOutput["fofdmErrVectV"];

            // The spectrum trace reads the same error vector output as the plain time trace; only
            // the update path differs.
            if (efvmSegment == null || efvmSegment.Length < 1)
            {
                this.ClearTrace(trace);
            }
            else
            {
                this.UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, efvmSegment, "fofdmErrVectV");
            }
        }

        /// <summary>
        /// Setup error vector spectrum rms trace.
        /// </summary>
        /// <param name="trace">Rms trace will be setup.</param>
        /// <param name="dataDictionary">DataDictionary.</param>
        /// <param name="bebopParam">Parameters from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void SetupErrorVectorSpectrumRmsTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDL = IsDownlink(bebopParam);
            bool isRelativeLevels = ((Keysight.SA.Data.IParameter<bool>)dataDictionaryLocal.SafeGet<Keysight.SA.Data.IBooleanParameter>(Signal2Strings.DemodLTEUseRelPowerLvls)).Value;
            IDictionary nonBebopParam = this._nonBebopParams[ccIndex];

            // Get ccInfo from Bebop param
            ComponentCarrierConfgInfo ccConfigInfo = this.ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            int subcarrierOccupied = ccConfigInfo.SubcarrierOccupied;
            // In this frequency-domain trace the lowest-subcarrier frequency becomes XStart
            // itself, with subcarrier spacing as XDelta.
            double xSegmentStart = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (subcarrierOccupied - 1.0) / 2.0;

            // get trace from DataState
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;

            dataState["TrcLedBits"] = 32;
            dataState.Remove("FreqValidMin");
            dataState.Remove("FreqValidMax");
            dataState["AliasedData"] = false;

            // manual config
            dataState["ResBW"] = ccConfigInfo.SubcarrierSpacing;
            dataState["XDelta"] = ccConfigInfo.SubcarrierSpacing;
            // Frequency domain, whereas the time traces use domain 2 with segment axes in Hz.
            dataState["XDomain"] = 1; // Freq
            dataState["XUnit"] = "Hz";
            dataState["YUnit"] = string.Empty;
            // HACK: for use with vector types
            dataState["XStart"] = xSegmentStart;
            dataState["XCenterHackDisable"] = true;

            // display explicitly how much of our input data we intend to display since after
            // windowing and ffting, we're junking some of it
            dataState["Avg2DType"] = 1;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses
            dataState["DemodAttrib"] = true;
            dataState.Remove("ZeroPadding"); // no longer required for downlink analyses

            // X-axis subframe traces for PRACH supported for Uplink
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            if (isDL)
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }
            else if (!this.IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
            {
                dataState["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {
                dataState.Remove("DemodLTEXAxisSubframeTraces");
            }

            dataState["DemodBitsPerSymbol"] = 0;
            dataState["DemodOutPtsPerSym"] = 1;

            dataState["DemodOFDMSubcarDelt"] = 1;
            dataState["DemodOFDMSubcarStrt"] = -ccConfigInfo.SubcarrierOccupied / 2;
            dataState["DemodType"] = -1; // determined by cp
            dataState["PowerData"] = false;
            dataState["DataOverload"] = false;
            dataState["DataRealTime"] = false;
            dataState["InputRange"] = 1;
            dataState["ChannelNum"] = 1;

            // HACK: clear this so UpdateHooks will update the data
            dataState.Remove("DemodLTENoVerticalLine");

            // Formulate the subcarrier type and subcarrier index matrix
            this.SetupMarkerLabel(dataDictionaryLocal, isDL, bebopParam, nonBebopParam, dataState, ccIndex);

            if (isRelativeLevels)
            {
                dataState["YUnit"] = "%";
                dataState["TraceHintYMax"] = 5.0;
                dataState["TraceHintYMin"] = 0;
                dataState["MeasData"] = false;
            }
            else
            {
                dataState["YUnit"] = "V";
            }

            // Reference position 5.0 differs from the 0.0 that the other error vector traces use.
            dataState["TraceHintYRefPos"] = 5.0;
            dataState["TraceHintYCoord"] = (short)2; // ReferenceLevel
            dataState.Remove("TraceHintYOnlySyms");

            string axisExclKeys = "DataLabelIdxs" + "," + "DataLabel";
            dataState["Avg2DColExclKeys"] = axisExclKeys;
            dataState["Avg2DRowExclKeys"] = axisExclKeys;
        }

        /// <summary>
        /// Update error vector spectrum rms trace.
        /// </summary>
        /// <param name="trace">Rms spectrum trace will be updated.</param>
        /// <param name="dataDictionary">DataDictionary</param>
        /// <param name="bebopOutput">Parameters from Bebop.</param>
        /// <param name="bebopParam">Params from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void UpdateErrorVectorSpectrumRmsTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopOutput, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Get data from bebop outputs
            ArraySegmentEx<float> efvmSegment = (ArraySegmentEx<float>)bebopOutput["fofdmErrVectVSpectrumRms"];

            if (efvmSegment == null || efvmSegment.Length < 1)
            {
                this.ClearTrace(trace);
            }
            else
            {
                this.UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, efvmSegment, "fofdmErrVectVSpectrumRms");
            }
        }

        /// <summary>
        /// Builds the MIMO info summary layout: a metric label row followed by one reference-signal
        /// row per antenna port, for a single receiver column.
        /// </summary>
        public void SetupMimoInfoTable(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;
            dataState["DemodBitsPerSymbol"] = 1;
            dataState["DemodType"] = (short)VsaParserOutputData.VPODatTpCodedWord;
            dataState["PowerData"] = false;

            dataState["SummaryHasSymbols"] = false; // do not show subchannel info
            dataState["SummaryRowsWide"] = 12; // don't show symbol info
            dataState["SummaryRowsNarrow"] = 12;

            dataState["TrcLedBits"] = 32; // For complex signed my data            
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDL = IsDownlink(bebopParam);

            int valueIdx = 1;
            // The count returned by NumberOfAntennaPort is used as an exponent, e.g. 3 gives 2^2 =
            // 4 port rows. A value of 0 gives 2^-1, which truncates to 0 rows.
            int portNum = NumberOfAntennaPort(bebopParam, ccIndex);
            // Number of antenna ports is 2 raised to the power of portNum - 1
            portNum = (int)Math.Pow(2, (portNum - 1));

            // Mimo tables supported only for 1 column
            int columnNum = 1;

            // Metric row
            dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueLblWidth, "Idx", valueIdx)] = isDL ? 15 : 25;
            dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueDataWidth, "Idx", valueIdx)] = 2;
            // The post-increment moves valueIdx to 2, so the port rows start at index 2 and follow
            // without gaps.
            dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueAttrib, "Idx", valueIdx++)] = "\u0007\u0010Metric,,0,8,2";

            for (int rxIdx = 0; rxIdx < columnNum; rxIdx++)
            {
                for (int portIdx = 0; portIdx < portNum; portIdx++)
                {
                    dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueDataWidth, "Idx", valueIdx)] = 11;
                    // NB-IoT carriers label rows as NRS ports; other carriers use C-RS, e.g.
                    // "C-RS0/Rx0".
                    if (this.IsNBIoTCarriers[ccIndex])
                    {
                        dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueAttrib, "Idx", valueIdx++)] = "NRS" + portIdx + "/Rx" + rxIdx + ",,0,11,2";
                    }
                    else
                    {
                        dataState[dataState.get_SubKey(Lte2DMeasStrings.SummaryValueAttrib, "Idx", valueIdx++)] = "C-RS" + portIdx + "/Rx" + rxIdx + ",,0,11,2";
                    }
                }
            }
        }
    }
}
