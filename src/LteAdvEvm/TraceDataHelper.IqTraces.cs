/*
 * Fills per-carrier IQ measurement and reference traces for frequency-domain and time-domain
 * display from a demodulation result dictionary (bebopOutput). Each public Update entry point
 * chooses a source array by link direction, the NB-IoT flag and PRACH analysis. It clears the
 * trace when that array is missing or empty, and otherwise hands it to one of two core routines.
 * UpdateIqMeasTraceCore copies samples linearly; UpdateIqMeasTimeTraceCore reorders them into
 * segments sized from the channel-type array. Both cores scale by fofdmNormFactor unless relative
 * power levels are on, set X-axis and marker state, and write DemodStatePos plus the
 * subcarrier-type and label-index arrays. Each pointer they access is released in a finally block,
 * and per-carrier data is read from _nonBebopParams, IsNBIoTCarriers and _ccConfigInfos by
 * ccIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using BriroDor.Measurements.Lte;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Vsa.Assets;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Agilent.Vsa.Util;
using BriroDor.Vsa.Interfaces;
using TallalorVsaDataLib;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;

namespace BriroDor.Measurements.LteAdvEvm
{
	public partial class TraceDataHelper
	{
        /// <summary>
        /// Common update setup for IQ trace and IQ Ref trace
        /// </summary>
        public unsafe void UpdateIqMeasTraceCore(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput,
            IDictionary bebopParam, int ccIndex, ArraySegmentEx<float> iqMeas, string traceName = "")
        
        {
            // Passed to DataSet as the complex flag, so the vector holds iqMeas.Length / 2 IQ
            // points; the spectrum RMS trace instead uses a real vector of iqMeas.Length points.
            bool isReIm = true;
            bool isDownLink = IsDownlink(bebopParam);
            // The 'as' cast yields null when the entry for this carrier is not an IDataDictionary;
            // the settings read below all come from this per-carrier dictionary.
            IDataDictionary perCcDict = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            // When true, the scale factor is forced to 1 and the per-sample transform returns
            // samples unchanged; this flag also decides whether this method writes DemodStatePos
            // at all.
            bool isIsUseRelPowerLevels = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodLTEUseRelPowerLvls).Value;

            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            double fofdmNormFactor = 0;

            double xDelta = 0;

            // Uses the CP length reported in bebopOutput when one is available and falls back to
            // the configured mode otherwise; see DecideIfCpLengthNormal.
            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, perCcDict);

            // Unboxing cast: the stored object must be a boxed double, or an InvalidCastException
            // is thrown; a missing key yields null, which also fails to unbox.
            fofdmNormFactor = (double)bebopOutput["fofdmNormFactor"];

            // if fofdmNormFactor is invalid then just use 1.0
            if (isIsUseRelPowerLevels == true)
                fofdmNormFactor = 1.0;

            else if (MathUtil.IsDoubleEqual(fofdmNormFactor, 0.0))
                fofdmNormFactor = 1.0;

            // Applied by DataRead to each float as it is copied. Example with factor 2.0 and
            // sample 0.5: an ordinary trace gets 1.0, while FofdmErrVectVTrace or
            // FofdmErrVectVSpectrumRmsTrace gets 0.5 * 2.0 / 100 = 0.01. With relative power
            // levels the sample passes through unchanged.
            Func<float, float> sumTraceDataChanges = delegate(float fIn)
            {
                if (isIsUseRelPowerLevels == false)
                {
                    if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTrace, true) != 0
                        && String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) != 0)
                        return fIn * (float)fofdmNormFactor;
                    else
                        return (float)(fIn * (float)fofdmNormFactor / 100.0);
                }
                else
                    return fIn;
            };

            // The return value becomes the segment start and the out value xDelta becomes the
            // segment spacing below; both depend on the CP length decided above.
            double measurementStartTime = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out xDelta);

            IDataVector iQMeasVect = trace.DataVector;
            IState iQMeasState = trace.DataState;

            // The case-insensitive compare keeps the spectrum RMS trace's existing segment axis
            // untouched; every other trace gets its segment start and delta set here.
            if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) != 0)
            {
                iQMeasState.set_Item(StateKeys.XSegmentDelta, xDelta);

                //fix the sampling frequency in idft for prach in uplink
                if (isDownLink == false && !IsNBIoTCarriers[ccIndex]
                    && isPrachAnalysis)
                {
                    // Replaces the xDelta written just above: for uplink LTE PRACH analysis the
                    // segment delta is the frame duration instead.
                    iQMeasState.set_Item(StateKeys.XSegmentDelta, GetFrameDuration(dataDictionary, bebopParam, ccIndex));
                }

                iQMeasState.set_Item(StateKeys.XSegmentStart, measurementStartTime);
            }

            // The empty suffix is passed through to SetupMarkerLabel, which fills the marker label
            // state for this carrier.
            SetupMarkerLabel(perCcDict, isDownLink, bebopParam, nonBebopParam, iQMeasState, ccIndex, "");


            // The channel-type array is chosen by the NB-IoT flag only. Its Length is read below
            // without a null check, so the chosen key must hold a non-null array.
            ArraySegmentEx<float> chanTypeArray = null;
            if (IsNBIoTCarriers[ccIndex] == true)
                chanTypeArray = (ArraySegmentEx<float>)bebopOutput["nbiotChanTypeLayer0V"];
            else
                chanTypeArray = (ArraySegmentEx<float>)bebopOutput["lteChanTypeLayer0V"];

            // The two flags are combined with a bitwise OR into one integer state value.
            iQMeasState.set_Item(StateKeys.TraceLedBits, (int)BitFields.DemodQualityTrace | (int)BitFields.ScaleParameters);

            if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) == 0)
            {
                // DataSet must run before AccessPointer so the native buffer has the right size.
                // Example: 200 floats become 200 real points here, or 100 complex points in the
                // else branch.
                iQMeasVect.DataSet((short)FormatType.dataFormatSingle, iqMeas.Length, false);
            }
            else
            {
                iQMeasVect.DataSet((short)FormatType.dataFormatSingle, iqMeas.Length / 2, isReIm);
            }

            try
            {
                // Exposes the vector's native buffer as a raw address. It must be paired with the
                // UnaccessPointer call in finally, which runs even when the copy throws.
                IntPtr iqMeasPtr = new IntPtr(iQMeasVect.AccessPointer);
                // Copies all iqMeas.Length floats through sumTraceDataChanges into the buffer
                // sized by DataSet above.
                DataRead(iqMeas.Length, (float*)iqMeasPtr.ToPointer(), iqMeas, sumTraceDataChanges);  // Write data into iqMeas trace
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // HRESULT = 0x80070001 (Incorrect function.) the call by the caller is incorrect
                if ((uint)e.ErrorCode != 0x80070001)
                {
                    // Any other HRESULT is rethrown as a new COMException that keeps the same
                    // error code; the incorrect-function code is swallowed and the update
                    // continues to the state arrays.
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                iQMeasVect.UnaccessPointer();
            }

            // squash the DemodStatePos output when the values are zero
            if (isIsUseRelPowerLevels == true)
            {
                // Only the two derotated trace names read NB-IoT derotated state positions; every
                // other trace name reads fofdmStatePosV.
                ArraySegmentEx<float> dStatePos = 
                    (traceName == LteAdvEvmNameStrings.DemodDerotatedMeasTrace1 || traceName == LteAdvEvmNameStrings.DemodDerotatedRefTrace1) ?
                      (ArraySegmentEx<float>)bebopOutput["nbiotDerotatedStatePosV"]
                    : (ArraySegmentEx<float>)bebopOutput["fofdmStatePosV"];
                // A null array here leaves whatever DemodStatePos the state already held, because
                // the removal in the outer else branch applies only when relative power levels are
                // off.
                if (dStatePos != null)
                {
                    bool allZeros = true;
                    // Copies into a managed array while scanning for any magnitude above 1e-9.
                    // Example: [0, 1e-12, 0] counts as all zeros and the parameter is removed,
                    // while [0, 0.3] is stored.
                    float[] vals = new float[dStatePos.Length];
                    for (int ii = 0; ii < dStatePos.Length; ++ii)
                    {
                        vals[ii] = dStatePos[ii];
                        if (allZeros == true && Math.Abs(vals[ii]) > 1e-9)    // non-zero found?
                            allZeros = false;
                    }
                    if (allZeros == true)
                        iQMeasState.Remove(TraceNameStrings.DemodStatePosParameterName);
                    else
                        iQMeasState.set_Item("DemodStatePos", vals);
                }
            }
            else
                iQMeasState.Remove(TraceNameStrings.DemodStatePosParameterName);

            // Write DemodOFDMSubcarType for board use
            iQMeasState.ItemArrayDataSet(
                TraceNameStrings.DemodOFDMSubcarTypeParameterName,
                (short)FormatType.dataFormatIntArray, chanTypeArray.Length);

            // Skip for ErrVectVSpectrumRms trace..
            if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) != 0)
            {
                // Allocates the label-index array with one int per channel-type entry, under the
                // same traceName condition used when it is accessed and released below.
                iQMeasState.ItemArrayDataSet(
                    TraceNameStrings.DataLabelIdxsParameterName,
                    (short)FormatType.dataFormatIntArray, chanTypeArray.Length);
            }

            try
            {
                // Fills DemodOFDMSubcarType from chanTypeArray through the short* overload of
                // DataRead, one value per entry.
                IntPtr typePtr = new IntPtr(iQMeasState.get_AccessPointer(TraceNameStrings.DemodOFDMSubcarTypeParameterName));
                DataRead(chanTypeArray.Length, (short*)typePtr.ToPointer(), chanTypeArray);


                // Skip for ErrVectVSpectrumRms trace..
                if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) != 0)
                {
                    IntPtr labelPtr = new IntPtr(iQMeasState.get_AccessPointer(TraceNameStrings.DataLabelIdxsParameterName));
                    // The label indices are filled from the same channel-type array as the
                    // subcarrier types.
                    DataRead(chanTypeArray.Length, (short*)labelPtr.ToPointer(), chanTypeArray);
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // HRESULT = 0x80070001 (Incorrect function.) the call by the caller is incorrect
                if ((uint)e.ErrorCode != 0x80070001)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                // Releases each pointer taken in the try block. The label pointer is released
                // under the same spectrum-RMS check that governed its allocation, so the state
                // array is never released when it was not set up.
                iQMeasState.UnaccessPointer(TraceNameStrings.DemodOFDMSubcarTypeParameterName);

                // Skip for ErrVectVSpectrumRms trace..
                if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) != 0)
                {
                    iQMeasState.UnaccessPointer(TraceNameStrings.DataLabelIdxsParameterName);
                }
            }
        }

        /// <summary>
        /// Returns if Cp length is normal.
        /// if we are able to extract information from the board, we use that as the
        /// determination. Otherwise, we will use the DataDictionary, where only the
        /// extended cp length setting indicates non-normal cp length.
        /// </summary>
        public static bool DecideIfCpLengthNormal(IDictionary bebopOutput, IDataDictionary dataDictionaryCC)
        {
            // Example: if no CP length is available from bebopOutput and the configured mode is
            // Extended, the result is false; for any other mode it is true.
            bool isCpLengthNormal = true;

            // The configured mode is always read, even when the value from bebopOutput later takes
            // precedence.
            LteCpLengthMode cpMode = (LteCpLengthMode)dataDictionaryCC
                .SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTECpLengthMode).Value;
            bool isCpLengthNormalInRealtime = true;
            // The return value says whether bebopOutput held a CP length; the out value carries
            // the length itself and is used only when the return value is true.
            bool getCpLengthNormal = CheckIfCpLengthNormal(bebopOutput, out isCpLengthNormalInRealtime); //check on Cp length from board if we can get it
            if (getCpLengthNormal) //If we can get the Cp length information from board
            {
                isCpLengthNormal = isCpLengthNormalInRealtime;
            }
            else
            {
                isCpLengthNormal = !(cpMode == LteCpLengthMode.Extended);
            }

            return isCpLengthNormal;
        }


        /// <summary>
        /// Update error vector trace in the form of fOFDM Reference signal.
        /// </summary>
        public unsafe void UpdateIqRefTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Feeds a reference array into the frequency-domain core with no trace name, so
            // samples are scaled by the ordinary factor rule.
            ArraySegmentEx<float> iqRef = null;
            bool isPrachAnalysis = false;

            bool isDownLink = IsDownlink(bebopParam);
            //iq ref trace is lte ref data
            if (IsNBIoTCarriers[ccIndex])
            {
                IDataDictionary perCcDict = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;

                // For NB-IoT carriers, PRACH activity comes from the per-carrier setting; LTE
                // carriers use IsPrachAnalysis instead.
                isPrachAnalysis = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodNBIoT_PRACH_Active).Value;
                bool nPuschAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
                // Uplink without PRACH uses the IDFT reference layer; downlink or NB-IoT PRACH
                // uses nbiotRefV.
                iqRef = (!isDownLink && !isPrachAnalysis) ? (ArraySegmentEx<float>)bebopOutput["nbiotRefIdftLayer0V"] : (ArraySegmentEx<float>)bebopOutput["nbiotRefV"];
            }
            else
            {
                isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
                // Uplink LTE without PRACH uses lteRefIdftV; every other LTE case uses fofdmRefV.
                iqRef = (!isDownLink && !isPrachAnalysis) ? (ArraySegmentEx<float>)bebopOutput["lteRefIdftV"] : (ArraySegmentEx<float>)bebopOutput["fofdmRefV"];
            }
            // A missing or empty array clears the trace and returns before any trace state is
            // changed.
            if (iqRef == null || iqRef.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // fofdm Ref trace is setup in fofdm meas trace ..
            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqRef);
        }

        /// <summary>
        /// Update derotated Iq ref trace
        /// </summary>
        public unsafe void UpdateDerotatedIqRefTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            ArraySegmentEx<float> iqRef = null;
            bool isDownLink = IsDownlink(bebopParam);

            // Derotated traces exist only for NB-IoT uplink; any other carrier or direction clears
            // the trace.
            if (IsNBIoTCarriers[ccIndex] == false || isDownLink == true)
            {
                ClearTrace(trace);
                return;
            }

            iqRef = (ArraySegmentEx<float>)bebopOutput["nbiotRefDeRotIdftLayer0V"];

            // Same guard as the other entry points: a null or empty array clears the trace and
            // stops here.
            if (iqRef == null || iqRef.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // Passing DemodDerotatedRefTrace1 makes the core read nbiotDerotatedStatePosV, but
            // only when relative power levels are on.
            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqRef, LteAdvEvmNameStrings.DemodDerotatedRefTrace1);
        }

        #region
        /// <summary>
        /// Writes fixed axis, display and demod state for the time-domain IQ trace without copying
        /// any samples. Segment start and delta are later overwritten per update by
        /// UpdateIqMeasTimeTraceCore.
        /// </summary>
        public void SetupIqMeasTimeTrace(ITraceView trace, IDataDictionary dataDictionary,
                                        IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary perCcDict = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            IIntParameter scNumParam = perCcDict.SafeGet<IIntParameter>(LteAdvEvmNameStrings.DemodLTE_DL_Count);

            bool isDownLink = IsDownlink(bebopParam);
            bool isIsUseRelPowerLevels = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodLTEUseRelPowerLvls).Value;

            // Carrier values are computed fresh here, while the time core reads them from the
            // cached _ccConfigInfos.
            ComponentCarrierConfgInfo cciInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

            int numOfOccupiedCarriers = cciInfo.SubcarrierOccupied;
            // Frequency of the lowest occupied subcarrier. Example: center 1e9 Hz, spacing 15e3 Hz
            // and 1200 occupied give 1e9 - 15e3 * 1199 / 2 = 991,007,500 Hz.
            double xStart = cciInfo.CenterFreq - cciInfo.SubcarrierSpacing * (numOfOccupiedCarriers - 1) / 2.0;

            IDataVector iQMeasVect = trace.DataVector;
            IState iQMeasState = trace.DataState;

            iQMeasState.set_Item(StateKeys.TraceLedBits, (int)BitFields.DemodQualityTrace | (int)BitFields.ScaleParameters);
            iQMeasState.Remove(StateKeys.FreqValidMin);
            iQMeasState.Remove(StateKeys.FreqValidMax);
            iQMeasState.set_Item(StateKeys.AliasedData, false);
            iQMeasState.set_Item(StateKeys.ResBW, cciInfo.SubcarrierSpacing);
            iQMeasState.set_Item(StateKeys.XCenterHackDisable, true);
            iQMeasState.set_Item(StateKeys.XDelta, cciInfo.SymbolTime);
            iQMeasState.set_Item(StateKeys.XDomain, (int)XDomainType.dmmXTime);
            iQMeasState.set_Item(StateKeys.XUnit, BriroDor.UIControlFramework.Presentation.XUnitBase.TIME_UNITS);
            iQMeasState.set_Item(StateKeys.YUnit, "");
            // The existing comment on the next line already states why XStart is 0.01.
            iQMeasState.set_Item(StateKeys.XStart, 0.01);					// Start the trace slightly to the right of zero..
            iQMeasState.set_Item(StateKeys.XSegmentDelta, cciInfo.SubcarrierSpacing);
            iQMeasState.set_Item(StateKeys.XSegmentDomain, (int)XDomainType.dmmXFrequency);
            iQMeasState.set_Item(StateKeys.XSegmentStart, xStart);
            // The segment axis is in frequency, with one segment per symbol; the time core later
            // overwrites XSegmentLen with a length derived from the channel-type array.
            iQMeasState.set_Item(StateKeys.XSegmentLen, cciInfo.SymbolNumber);
            iQMeasState.set_Item(StateKeys.XSegmentUnit, BriroDor.UIControlFramework.Presentation.XUnitBase.FREQUENCY_UNITS);
            iQMeasState.set_Item(StateKeys.Avg2DType, (int)Avg2DType.avg2DTypeRms);
            iQMeasState.Remove(StateKeys.ZeroPadding);
            iQMeasState.set_Item(StateKeys.DemodAttrib, true);
            iQMeasState.Remove(StateKeys.ZeroPadding);


            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            // Downlink removes the subframe axis flag and uplink LTE PRACH sets it; any other
            // uplink case leaves the existing value unchanged.
            if (isDownLink == true)
            {
                iQMeasState.Remove(StateKeys.DemodLTEXAxisSubframeTraces);
            }
            else if (IsNBIoTCarriers[ccIndex] == false
                && isPrachAnalysis == true)
            {
                iQMeasState.set_Item(StateKeys.DemodLTEXAxisSubframeTraces, true);

            }

            iQMeasState.set_Item(StateKeys.DemodBitsPerSymbol, 0);
            iQMeasState.set_Item(StateKeys.DemodOutPtsPerSym, 1);
            iQMeasState.set_Item(StateKeys.XEyeLength, 2.0);
            iQMeasState.set_Item(StateKeys.DemodOFDMSubcarDelt, 1);
            // Integer division truncates toward zero. Example: 1200 occupied gives -600, and 1201
            // also gives -600.
            iQMeasState.set_Item(StateKeys.DemodOFDMSubcarStrt, -cciInfo.SubcarrierOccupied / 2);
            iQMeasState.set_Item(StateKeys.DemodType, (int)DemodType.demodTypeLteUplink);
            iQMeasState.set_Item(StateKeys.PowerData, false);
            iQMeasState.set_Item(StateKeys.DataOverload, false);
            iQMeasState.set_Item(StateKeys.DataRealTime, true);
            iQMeasState.set_Item(StateKeys.InputRange, (int)Input_Range.input_Range_Dynamic); //Maximize Dynamic Range
            // Replaces the empty unit set earlier: absolute levels are shown in volts and relative
            // levels have no unit.
            if (isIsUseRelPowerLevels == true)
            {
                iQMeasState.set_Item(StateKeys.YUnit, "");
            }
            else
            {
                iQMeasState.set_Item(StateKeys.YUnit, "V");
            }
            iQMeasState.set_Item(StateKeys.TraceHintYMax, 1.5);
            iQMeasState.set_Item(StateKeys.TraceHintYMin, -1.5);
            iQMeasState.set_Item(StateKeys.MeasData, false);
            iQMeasState.set_Item(StateKeys.TraceHintYCoord, (short)YCoordType.ycAuto);
            iQMeasState.set_Item(StateKeys.TraceHintYRefPos, 0.5);
            iQMeasState.set_Item(StateKeys.TraceHintYOnlySyms, true);
            iQMeasState.Remove(StateKeys.NoVerticalLine);

            //Setup additional three data states (if exist) for XZoomGraph marker..
            SetupMarkerLabel(perCcDict, isDownLink, bebopParam, nonBebopParam, iQMeasState, ccIndex, "");
        }

        /// <summary>
        /// The initial fofdmMeasV read is replaced in every branch below, so only the branch choice
        /// decides the source.
        /// </summary>
        public void UpdateIqMeasTimeTrace(ITraceView trace, IDataDictionary dataDictionary,
                                            IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            bool isDownLink = IsDownlink(bebopParam);
            ArraySegmentEx<float> iqMeas = (ArraySegmentEx<float>)bebopOutput["fofdmMeasV"];

            if (isDownLink)
            {
                if (IsNBIoTCarriers[ccIndex])
                {
                    iqMeas = (ArraySegmentEx<float>)bebopOutput["nbiotMeasLayer0V"];
                }
                else
                {
                    iqMeas = (ArraySegmentEx<float>)bebopOutput["fofdmMeasV"];
                }
            }
            else
            {
                if (IsNBIoTCarriers[ccIndex])
                {
                    IDataDictionary perCcDict = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
                    bool isPrachAnalysis = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodNBIoT_PRACH_Active).Value;

                    // For NB-IoT uplink, PRACH uses the plain layer vector and every other case
                    // uses the IDFT layer.
                    iqMeas = (isPrachAnalysis == true) ? (ArraySegmentEx<float>)bebopOutput["nbiotMeasLayer0V"] : (ArraySegmentEx<float>)bebopOutput["nbiotMeasIdftLayer0V"];
                }
                else
                {
                    iqMeas = (ArraySegmentEx<float>)bebopOutput["lteMeasIdftLayer0V"];
                }
            }

            if (iqMeas == null || iqMeas.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // The "fofdmMeasV" trace name sends the core down the scaled, reordering copy path
            // with isRMS false.
            UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqMeas, false, "fofdmMeasV");
        }

        public void UpdateDerotatedIqMeasTimeTrace(ITraceView trace, IDataDictionary dataDictionary,
                                            IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            bool isDownLink = IsDownlink(bebopParam);
            ArraySegmentEx<float> iqMeas = null;

            // Like the derotated reference trace, this applies only to NB-IoT uplink; anything
            // else clears the trace.
            if (IsNBIoTCarriers[ccIndex] == false || isDownLink == true)
            {
                ClearTrace(trace);
                return;
            }

            iqMeas = (ArraySegmentEx<float>)bebopOutput["nbiotMeasDeRotIdftLayer0V"];

            if (iqMeas == null || iqMeas.Length < 1)
            {
                ClearTrace(trace);
                return;
            }
            // The passed name decides, in the core, which copy path is taken and which
            // state-position array is read.
            UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqMeas, false, LteAdvEvmNameStrings.NbiotMeasDeRotIdftLayer0VTrace);
        }

        /// <summary>
        /// Time-domain counterpart of UpdateIqMeasTraceCore. It splits the channel-type array into
        /// xSegmentLen rows of avg2DCount subcarriers and reorders samples with Shuffle2DDataRead,
        /// except in the RMS case, which copies linearly into xSegmentLen real points.
        /// </summary>
        public unsafe void UpdateIqMeasTimeTraceCore(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput,
                                        IDictionary bebopParam, int ccIndex, ArraySegmentEx<float> iqMeas, bool isRMS = false, string traceName = "")
        {
            bool isReIm = true;
            bool isDownLink = IsDownlink(bebopParam);
            IDataDictionary perCcDict = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            bool isIsUseRelPowerLevels = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodLTEUseRelPowerLvls).Value;
            IIntParameter scNumParam = perCcDict.SafeGet<IIntParameter>(LteAdvEvmNameStrings.DemodLTE_DL_Count);

            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);


            // Reads cached carrier info, so _ccConfigInfos must already hold an entry for ccIndex.
            ComponentCarrierConfgInfo cciInfo = _ccConfigInfos[ccIndex];

            double fofdmNormFactor = 0;

            double xDelta = 0;

            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, perCcDict);

            double measurementStartTime = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out xDelta);



            IDataVector iQMeasVect = trace.DataVector;
            IState iQMeasState = trace.DataState;

            //Always set before calling update trace for downlink
            iQMeasState.set_Item(StateKeys.XDelta, xDelta);

            //fix the sampling frequency in idft for prach in uplink
            if (isDownLink == false && !IsNBIoTCarriers[ccIndex]
                && isPrachAnalysis)
            {
                // Replaces the xDelta just written: uplink LTE PRACH uses the frame duration as
                // the point spacing.
                iQMeasState.set_Item(StateKeys.XDelta, GetFrameDuration(dataDictionary, bebopParam, ccIndex));
            }

            iQMeasState.set_Item(StateKeys.XStart, measurementStartTime);
            SetupMarkerLabel(perCcDict, isDownLink, bebopParam, nonBebopParam, iQMeasState, ccIndex, "");
            ArraySegmentEx<float> chanTypeArray = null;
            if (IsNBIoTCarriers[ccIndex] == true)
                chanTypeArray = (ArraySegmentEx<float>)bebopOutput["nbiotChanTypeLayer0V"];
            else
                chanTypeArray = (ArraySegmentEx<float>)bebopOutput["lteChanTypeLayer0V"];

            // Integer division gives the number of rows. Example: 16800 channel-type entries with
            // 1200 occupied subcarriers gives 14; any remainder is dropped.
            int xSegmentLen = chanTypeArray.Length / cciInfo.SubcarrierOccupied;
            int avg2DCount = cciInfo.SubcarrierOccupied;

            if (isRMS == false)
            {
                // The segment length is written only for non-RMS traces; the RMS trace sets
                // Avg2DCount below instead.
                iQMeasState.set_Item(StateKeys.XSegmentLen, xSegmentLen);
            }

            iQMeasState.set_Item(StateKeys.TraceLedBits, (int)BitFields.DemodQualityTrace | (int)BitFields.ScaleParameters);

            if (isRMS == true)
            {
                // Stored as one less than the subcarrier count. Example: 1200 occupied subcarriers
                // gives 1199.
                iQMeasState.set_Item(StateKeys.Avg2DCount, (avg2DCount - 1));
            }

            fofdmNormFactor = (double)bebopOutput["fofdmNormFactor"];

            // if fofdmNormFactor is invalid then just use 1.0
            if (isIsUseRelPowerLevels == true)
                fofdmNormFactor = 1.0;

            else if (MathUtil.IsDoubleEqual(fofdmNormFactor, 0.0))
                fofdmNormFactor = 1.0;

            // Unlike the frequency core, the divide-by-100 branch here is keyed to
            // FofdmErrVectVTimeRmsTrace rather than the spectrum RMS trace.
            Func<float, float> sumTraceDataChanges = delegate(float fIn)
            {
                if (isIsUseRelPowerLevels == false)
                {
                    if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTrace, true) != 0
                        && String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTimeRmsTrace, true) != 0)
                        return fIn * (float)fofdmNormFactor;
                    else
                        return (float)(fIn * (float)fofdmNormFactor / 100.0);
                }
                else
                    return fIn;
            };

            if (isRMS == false)
            {
                iQMeasVect.DataSet((short)FormatType.dataFormatSingle, iqMeas.Length / 2, isReIm);
            }
            else
            {
                // The RMS trace holds one real value per row, so the vector has xSegmentLen
                // points.
                iQMeasVect.DataSet((short)FormatType.dataFormatSingle, xSegmentLen, false);
            }

            // Replace power averges with 0s while blank for error vector rms trace
            if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTimeRmsTrace, true) == 0)
            {
                // For each row i, scans its avg2DCount channel-type entries and zeroes iqMeas[i]
                // when all of them are zero. Example: avg2DCount 3 with entries 3..5 all 0 sets
                // iqMeas[1] to 0.
                for (int i = 0; i < xSegmentLen; ++i)
                {
                    bool blank = true;
                    for (int j = 0; j < avg2DCount; ++j)
                    {
                        bool zeroSC = chanTypeArray[i*avg2DCount + j] != 0.0f;
                        if (zeroSC)
                        {
                            blank = false;
                            break;
                        }
                    }
                    if (blank)
                        iqMeas[i] = 0.0f;
                }
            }

            try
            {
                IntPtr iqMeasPtr = new IntPtr(iQMeasVect.AccessPointer);

                //error vector trace has averaged iq values..
                if (String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTrace, true) == 0
                    || String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVSpectrumRmsTrace, true) == 0
                    || String.Compare(traceName, LteAdvEvmNameStrings.FofdmErrVectVTimeRmsTrace, true) == 0
                    || String.Compare(traceName, "fofdmMeasV", true) == 0)
                {
                    if (isRMS == false)
                    {
                        // Reorders the 2D data by rows and subcarriers while applying
                        // sumTraceDataChanges to each float.
                        Shuffle2DDataRead(iqMeas.Length, (float*)iqMeasPtr.ToPointer(), iqMeas, xSegmentLen, avg2DCount, isReIm, sumTraceDataChanges);  // Write data into iqMeas trace
                    }
                    else
                    {
                        // The RMS trace is copied in plain order with scaling, since it has one
                        // value per row.
                        DataRead(iqMeas.Length, (float*)iqMeasPtr.ToPointer(), iqMeas, sumTraceDataChanges);
                    }
                }
                else
                {
                    // No transform is passed here, so fofdmNormFactor does not affect these
                    // traces.
                    Shuffle2DDataRead(iqMeas.Length, (float*)iqMeasPtr.ToPointer(), iqMeas, xSegmentLen, avg2DCount, isReIm);  // Write data into iqMeas trace
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // HRESULT = 0x80070001 (Incorrect function.) the call by the caller is incorrect
                if ((uint)e.ErrorCode != 0x80070001)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                iQMeasVect.UnaccessPointer();
            }

            // squash the DemodStatePos output when the values are zero
            ArraySegmentEx<float> dStatePos =
                (traceName == LteAdvEvmNameStrings.DemodDerotatedMeasTrace1 || traceName == LteAdvEvmNameStrings.DemodDerotatedRefTrace1) ?
                  (ArraySegmentEx<float>)bebopOutput["nbiotDerotatedStatePosV"] 
                : (ArraySegmentEx<float>)bebopOutput["fofdmStatePosV"];
            if (dStatePos != null)
            {
                bool allZeros = true;
                // Same scan as the frequency core: any magnitude above 1e-9 keeps the values,
                // otherwise the parameter is removed.
                float[] vals = new float[dStatePos.Length];
                for (int ii = 0; ii < dStatePos.Length; ++ii)
                {
                    vals[ii] = dStatePos[ii];
                    if (allZeros == true && Math.Abs(vals[ii]) > 1e-9)    // non-zero found?
                        allZeros = false;
                }
                if (allZeros == true)
                    iQMeasState.Remove(TraceNameStrings.DemodStatePosParameterName);
                else
                    iQMeasState.set_Item("DemodStatePos", vals);
            }
            else
                iQMeasState.Remove(TraceNameStrings.DemodStatePosParameterName);

            // Write DemodOFDMSubcarType for board use
            iQMeasState.ItemArrayDataSet(
                TraceNameStrings.DemodOFDMSubcarTypeParameterName,
                (short)FormatType.dataFormatIntArray, chanTypeArray.Length);

            if (isRMS == false)
            {
                // Label indices are allocated only for non-RMS traces, and both the access and the
                // release below use the same isRMS check.
                iQMeasState.ItemArrayDataSet(
                    TraceNameStrings.DataLabelIdxsParameterName,
                    (short)FormatType.dataFormatIntArray, chanTypeArray.Length);
            }

            try
            {
                IntPtr typePtr = new IntPtr(iQMeasState.get_AccessPointer(TraceNameStrings.DemodOFDMSubcarTypeParameterName));
                // Subcarrier types are reordered with the same row and column counts as the
                // samples, so each type lines up with its point; false selects one value per
                // entry.
                Shuffle2DDataRead(chanTypeArray.Length, (short*)typePtr.ToPointer(), chanTypeArray, xSegmentLen, avg2DCount, false);



                if (isRMS == false)
                {
                    IntPtr labelPtr = new IntPtr(iQMeasState.get_AccessPointer(TraceNameStrings.DataLabelIdxsParameterName));
                    Shuffle2DDataRead(chanTypeArray.Length, (short*)labelPtr.ToPointer(), chanTypeArray, xSegmentLen, avg2DCount, false);
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // HRESULT = 0x80070001 (Incorrect function.) the call by the caller is incorrect
                if ((uint)e.ErrorCode != 0x80070001)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                // Releases the subcarrier-type pointer on every path, and the label pointer only
                // when it was allocated.
                iQMeasState.UnaccessPointer(TraceNameStrings.DemodOFDMSubcarTypeParameterName);

                if (isRMS == false)
                {
                    iQMeasState.UnaccessPointer(TraceNameStrings.DataLabelIdxsParameterName);
                }
            }
        }

        /// <summary>
        /// Update time domain error vector trace in the form of fOFDM Reference signal.
        /// </summary>
        public unsafe void UpdateIqRefTimeTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Feeds a reference array into the time core with no trace name, so samples take the
            // unscaled reorder path.
            bool isDownLink = IsDownlink(bebopParam);
            ArraySegmentEx<float> iqRef = null;
            //iq ref trace is lte ref data
            if (isDownLink == true)
            {
                // Downlink uses the plain reference vector for NB-IoT or LTE.
                iqRef = (IsNBIoTCarriers[ccIndex] == true) ? (ArraySegmentEx<float>)bebopOutput["nbiotRefV"] : (ArraySegmentEx<float>)bebopOutput["fofdmRefV"];
            }
            else
            {
                if (IsNBIoTCarriers[ccIndex] == true)
                {
                    IDataDictionary perCcDict = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
                    bool isPrachAnalysis = perCcDict.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodNBIoT_PRACH_Active).Value;

                    // NB-IoT uplink PRACH uses nbiotRefV and every other case uses the IDFT layer,
                    // mirroring the measurement selection.
                    iqRef = (isPrachAnalysis == true) ? (ArraySegmentEx<float>)bebopOutput["nbiotRefV"] : (ArraySegmentEx<float>)bebopOutput["nbiotRefIdftLayer0V"];
                }
                else
                {
                    iqRef = (ArraySegmentEx<float>)bebopOutput["lteRefIdftV"];
                }
            }

            // A null or empty reference array clears the trace instead of updating it.
            if (iqRef == null || iqRef.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // ref time trace is setup in meas time trace ..
            UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqRef);
        }

        public unsafe void UpdateDerotatedIqRefTimeTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            bool isDownLink = IsDownlink(bebopParam);
            ArraySegmentEx<float> iqRef = null;

            // Derotated reference time trace: NB-IoT uplink only; anything else clears the trace.
            if (IsNBIoTCarriers[ccIndex] == false || isDownLink == true)
            {
                ClearTrace(trace);
                return;
            }

            iqRef = (ArraySegmentEx<float>)bebopOutput["nbiotRefDeRotIdftLayer0V"];

            if (iqRef == null || iqRef.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // With no trace name, the core reads fofdmStatePosV and copies the samples without
            // scaling.
            UpdateIqMeasTimeTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqRef, false);
        }
        #endregion
        
        /// <summary>
        /// Frequency-domain measurement trace for uplink only; downlink clears it at once.
        /// </summary>
        public void UpdateIqFreqMeasTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            bool isDownLink = IsDownlink(bebopParam);

            if (isDownLink)
            {
                ClearTrace(trace);
                return;
            }

            // NB-IoT uses the layer-0 measurement vector and LTE uses fofdmMeasV.
            ArraySegmentEx<float> iqMeas = (IsNBIoTCarriers[ccIndex]) ? ((ArraySegmentEx<float>)bebopOutput["nbiotMeasLayer0V"]) : ((ArraySegmentEx<float>)bebopOutput["fofdmMeasV"]);

            if (iqMeas == null || iqMeas.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // fofdm Ref trace is setup in fofdm meas trace ..
            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqMeas);
        }

        /// <summary>
        /// Uplink-only reference counterpart of UpdateIqFreqMeasTrace, using the same frequency
        /// core.
        /// </summary>
        public void UpdateIqFreqRefTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            bool isDownLink = IsDownlink(bebopParam);

            if (isDownLink)
            {
                ClearTrace(trace);
                return;
            }

            // NB-IoT uses nbiotRefV and LTE uses fofdmRefV, matching the downlink choices in
            // UpdateIqRefTimeTrace.
            ArraySegmentEx<float> iqRef = (IsNBIoTCarriers[ccIndex]) ? ((ArraySegmentEx<float>)bebopOutput["nbiotRefV"]) : ((ArraySegmentEx<float>)bebopOutput["fofdmRefV"]);

            if (iqRef == null || iqRef.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            // fofdm Ref trace is setup in fofdm meas trace ..
            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqRef);
        }

    }
}
