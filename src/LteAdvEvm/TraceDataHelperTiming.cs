namespace BriroDor.Measurements.LteAdvEvm
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using Agilent.Common.MemoryManager;
    using BriroDor.Vsa;
    using BriroDor.Measurements.VSA;
    using Keysight.SA.Data;
    using BriroDor.InstConfiguration;

    public partial class TraceDataHelper
    {
        /// <summary>
        /// Setup LTE allocation trace.
        /// </summary>
        /// <param name="trace">Trace will be setup.</param>
        /// <param name="dataDictionary">DataDictionary.</param>
        /// <param name="bebopParam">Parameters from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public void SetupAllocationTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // Reads this carrier's own parameter set; every per-carrier collection below is
            // indexed by the same ccIndex, so it must be in range for all of them.
            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            IDictionary nonBebopParam = this._nonBebopParams[ccIndex];
            bool isDL = IsDownlink(bebopParam);

            // constant info
            // HACK: for use with WiMAX trace viewer and other temporary requirements
            AgtVsaDataLib.IState dataState = trace.DataState;
            dataState["TrcLedBits"] = 32;
            dataState.Remove("FreqValidMin");
            dataState.Remove("FreqValidMax");
            dataState["AliasedData"] = false;

            // manual config
            ComponentCarrierConfgInfo ccConfigInfo = this.ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            int subcarrierOccupied = ccConfigInfo.SubcarrierOccupied;
            // Frequency of the lowest occupied subcarrier, so the occupied band is centred on
            // CenterFreq. Example: 1200 subcarriers at 15 kHz give CenterFreq - 15000 * 1199 / 2 =
            // CenterFreq - 8.9925 MHz.
            double xSegmentStart = ccConfigInfo.CenterFreq - ccConfigInfo.SubcarrierSpacing * (subcarrierOccupied - 1.0) / 2.0;
            dataState["ResBW"] = ccConfigInfo.SubcarrierSpacing;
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
            dataState["XCenterHackDisable"] = true;

            dataState["Avg2DType"] = 1;
            dataState.Remove("ZeroPadding");
            dataState["DemodAttrib"] = true;
            // Removing the key a second time leaves the state unchanged; the key is absent after
            // either call.
            dataState.Remove("ZeroPadding");

            // X-axis subframe traces for PRACH supported for Uplink
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            // Downlink always clears the subframe flag. Uplink sets it only for a non-NB-IoT
            // carrier under PRACH analysis; in any other uplink case it clears the flag.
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

            dataState["DemodOutPtsPerSym"] = 1;
            dataState.Remove("DemodBitsPerSymbol");
            dataState["YUnit"] = "carriers";
            // NB-IoT rounds half the span up to a multiple of ten. Example: 12 subcarriers give
            // ceil(12 / 20) * 10 = 10, so the axis runs from -10 to 10. Otherwise the limit is
            // half the occupied count, e.g. 1200 gives plus or minus 600.
            dataState["TraceHintYMax"] = this.IsNBIoTCarriers[ccIndex] ? ((int)(Math.Ceiling((double)ccConfigInfo.SubcarrierOccupied / 20) * 10)) : (ccConfigInfo.SubcarrierOccupied / 2);
            // Integer division truncates toward zero, so an odd count such as 1201 gives a minimum
            // of -600.
            dataState["TraceHintYMin"] = this.IsNBIoTCarriers[ccIndex] ? (-((int)(Math.Ceiling((double)ccConfigInfo.SubcarrierOccupied / 20) * 10))) : (-ccConfigInfo.SubcarrierOccupied / 2);
            dataState["TraceHintYCoord"] = (short)0; // Pixel
            dataState["MeasData"] = false;
            dataState["TraceHintYRefPos"] = 0.5;
            dataState.Remove("TraceHintYOnlySyms");

            // Both averaging directions exclude the label keys, so the label arrays are not
            // averaged along with the data.
            string axisExclKeys = "DataLabelIdxs" + "," + "DataLabel";
            dataState["Avg2DColExclKeys"] = axisExclKeys;
            dataState["Avg2DRowExclKeys"] = axisExclKeys;

            dataState["XEyeLength"] = 2.0;

            dataState["DemodOFDMSubcarDelt"] = 1;
            // Subcarrier numbering starts at minus half the occupied count and steps by one, so it
            // matches the Y hint range set above.
            dataState["DemodOFDMSubcarStrt"] = -ccConfigInfo.SubcarrierOccupied / 2;
            dataState["DemodType"] = -1; // from cp
            dataState["PowerData"] = false;
            dataState["DataOverload"] = false;
            dataState["DataRealTime"] = true; // with 0 value will extend time of axis till end
            dataState["InputRange"] = 1;

            dataState["DataIgnore"] = true;
            dataState["DemodLTENoVerticalLine"] = true;

            // Formulate the subcarrier type and subcarrier index matrix
            this.SetupMarkerLabel(dataDictionaryLocal, isDL, bebopParam, nonBebopParam, dataState, ccIndex);
        }

        /// <summary>
        /// Update and dispaly LTE allocation trace.
        /// </summary>
        /// <param name="trace">Trace will be updated.</param>
        /// <param name="dataDictionary">DataDictionary</param>
        /// <param name="bebopOutput">Parameters from Bebop.</param>
        /// <param name="bebopParam">Params from Bebop.</param>
        /// <param name="ccIndex">Component carrier index.</param>
        public unsafe void UpdateAllocationTrace(BriroDor.Measurements.VSA.ITraceView trace, BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Collections.IDictionary bebopOutput, System.Collections.IDictionary bebopParam, int ccIndex)
        {
            // The persist flag is false for the data vector reallocation and for both shuffle
            // reads.
            bool persist = false;
            bool isDL = IsDownlink(bebopParam);

            BriroDor.InstInterfaces.IDataDictionary dataDictionaryLocal = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as BriroDor.InstInterfaces.IDataDictionary;
            IDictionary nonBebopParam = this._nonBebopParams[ccIndex];
            // Uses the carrier info cached for this carrier rather than extracting it again, so
            // the setup must already have filled this entry.
            ComponentCarrierConfgInfo ccConfigInfo = this._ccConfigInfos[ccIndex];

            // Declare & fetch bebop parameter
            double timeScaleFactor = dataDictionaryLocal.SafeGet<Keysight.SA.Data.IDoubleParameter>(Signal2Strings.DemodLTETimeScaleFactor).Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            // Handle special case for difference time scale
            double actualSymbolTime;
            bool isNormalCp = DecideIfCpLengthNormal(bebopOutput, dataDictionaryLocal);
            // Also returns the symbol time actually used for the X spacing, which depends on the
            // cyclic prefix length.
            double xStart = this.GetMeasurementStartTime(dataDictionary, isNormalCp, ccIndex, bebopOutput, bebopParam, out actualSymbolTime);

            // get trace from DataState
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;

            // Data Identifier related
            dataState["XDelta"] = actualSymbolTime;
            // Only an uplink NB-IoT carrier under PRACH analysis replaces the symbol-time spacing
            // with the frame duration.
            if (!isDL && this.IsNBIoTCarriers[ccIndex])
            {
                if (isPrachAnalysis)
                {
                    // Overwrite xDelta when NB-IoT PRACH is analysed
                    dataState["XDelta"] = this.GetFrameDuration(dataDictionary, bebopParam, ccIndex);
                }
            }
            dataState["XStart"] = xStart;

            // Formulate the subcarrier type and subcarrier index matrix
            this.SetupMarkerLabel(dataDictionaryLocal, isDL, bebopParam, nonBebopParam, dataState, ccIndex);

            ArraySegmentEx<float> allocLSegment = null;
            // NB-IoT and legacy carriers publish the layer-0 channel type map under different
            // output keys. A missing key gives null, and reading its Length below would then
            // throw.
            if (this.IsNBIoTCarriers[ccIndex])
            {
                allocLSegment = (ArraySegmentEx<float>)bebopOutput["nbiotChanTypeLayer0V"];
            }
            else
            {
                allocLSegment = (ArraySegmentEx<float>)bebopOutput["lteChanTypeLayer0V"];
            }

            // Remove old data
            dataVector.DataSet((short)VectorXYYStndType.VX_TYPE_REAL, allocLSegment.Length, persist);
            dataState["TrcLedBits"] = 32; // For complex signed my data

            // based on subcarrier occupied to determine symbol num
            int symNum = allocLSegment.Length / ccConfigInfo.SubcarrierOccupied;
            int subcarrierOccupied = ccConfigInfo.SubcarrierOccupied;

            // IMPORTANT: Also describe the data shapes to the valuestate
            dataState["XSegmentLen"] = symNum;
            dataState["TraceHintYRefPos"] = 0.5;

            // since alloc trace is complex,one complex subcarrier would be consider as 2 data. So taking 
            // normal Shuffle2DDataRead would covers twice the actual range.So,call Shuffle2DDataReadAllocation 
            // To retreive data
            try
            {
                IntPtr dstPtr = new IntPtr(dataVector.AccessPointer);
                // Writes through a raw pointer, so the vector size set above bounds the write.
                Shuffle2DDataReadAllocation(allocLSegment.Length, (float*)dstPtr.ToPointer(), symNum, subcarrierOccupied);
            }
            catch (COMException comE)
            {
                // An operation-failed COM error is swallowed and leaves the trace with whatever
                // was copied. Any other COM error is rethrown with its code kept.
                if (comE.ErrorCode != (int)VsaError.VSA_E_OPERATION_FAILED)
                {
                    throw new COMException("Error during interop copy", comE.ErrorCode);
                }
            }
            finally
            {
                // The pointer is always released, even after a failure, so the vector is not left
                // locked.
                dataVector.UnaccessPointer();
            }

            // Both label arrays are sized to one short per sample, the same length as the data
            // vector, before their pointers are taken.
            dataState.ItemArrayDataSet("DemodOFDMSubcarType", (short)VectorXYYStndType.VX_TYPE_RS1, allocLSegment.Length);
            dataState.ItemArrayDataSet("DataLabelIdxs", (short)VectorXYYStndType.VX_TYPE_RS1, allocLSegment.Length);

            try
            {
                IntPtr dataTypePtr = new IntPtr(dataState.get_AccessPointer("DemodOFDMSubcarType"));
                IntPtr dataIdxPrt = new IntPtr(dataState.get_AccessPointer("DataLabelIdxs"));
                Shuffle2DDataRead(allocLSegment.Length, (short*)dataTypePtr.ToPointer(), allocLSegment, symNum, subcarrierOccupied, persist);
                // Both arrays are filled from the same channel type map, so the type and label
                // index share identical values.
                Shuffle2DDataRead(allocLSegment.Length, (short*)dataIdxPrt.ToPointer(), allocLSegment, symNum, subcarrierOccupied, persist);
            }
            catch (COMException comE)
            {
                if (comE.ErrorCode != (int)VsaError.VSA_E_OPERATION_FAILED)
                {
                    throw new COMException("Error during interop copy", comE.ErrorCode);
                }
            }
            finally
            {
                dataState.UnaccessPointer("DemodOFDMSubcarType");
                // Both item pointers are released even if the shuffle throws.
                dataState.UnaccessPointer("DataLabelIdxs");
            }
        }
    }
}
