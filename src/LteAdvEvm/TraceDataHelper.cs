/*
 * Prepares trace views for LTE-Advanced and NB-IoT carrier results. Each Setup method fills a
 * trace's state keys and sets a small placeholder data vector, and each Update method writes the
 * data. Per-carrier parameters are read through SafegetBebopParamOutput, whose handling of missing
 * keys depends on IsNBIoTCarriers[ccIndex]. That array is only read here, so it must be assigned
 * before any method that takes a ccIndex. UpdateFrameSummaryTrace passes the frame summary update
 * to an NB-IoT or an LTE variant according to the same flag.
 */
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Windows.Forms; 
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Measurements.VSA;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using AgtVsaDataLib;
using BriroDor.Application.ResourceCatalog;

using static BriroDor.Measurements.LteAdvEvm.LteAdvEvmMeasurement;
using static BriroDor.Measurements.VSA.DataBlkDemodBitsDisplay;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// A helper class that defines trace content using the IDataDictionary and IState interfaces.
    /// </summary>
    public partial class TraceDataHelper
    {
        public const int S_FALSE = 1;
        const float FLOAT_TOL = 1e-09f;
        const double DOUBLE_TOL = 1e-19;

        /// <summary>
        /// One configuration object per component carrier, indexed by carrier; the constructor
        /// fills all five slots, so none is null after construction.
        /// </summary>
        private ComponentCarrierConfgInfo[] _ccConfigInfos;
        private CrossCarrierConfgInfo _crossCCConfig = null;
        private Hashtable[] _nonBebopParams = null;
        public LteAdvEvmMeasurement _meas;

        /// <summary>
        /// Per-carrier NB-IoT flags indexed by ccIndex. They decide which optional parameters may
        /// be missing and which frame summary variant is used.
        /// </summary>
        public bool[] IsNBIoTCarriers { get; set; }


        //<evm quantity name, <the number of resource blocks record section name>>
        private Hashtable _evm2RBTable = new Hashtable() 
        { 
                {"nbiotNpssPower", "nbiotPSCHNumRb" },
                {"nbiotNsssPower", "nbiotSSCHNumRb" },
                {"nbiotNpbchPower", "nbiotPBCHNumRb" },
                {"nbiotNpdcchPower", "nbiotPXCCHNumRb" },
                {"nbiotRSPower", "nbiotRSNumRb" },
                {"nbiotNprachPower", "nbiotPRACHNumRb"}
        };
  
        public TraceDataHelper()
        {
            _ccConfigInfos = new ComponentCarrierConfgInfo[5];
            for (int cc = 0;  cc < 5; cc++)
            {
                _ccConfigInfos[cc] = new ComponentCarrierConfgInfo();
            }

            _crossCCConfig = new CrossCarrierConfgInfo();
        }

        /// <summary>
        /// The fallback applies only when ccIndex is in range and the carrier is flagged NB-IoT:
        /// then a missing key yields default(T), for example false for bool or 0 for int. For any
        /// other carrier the raw entry is cast directly with no fallback, so the key is effectively
        /// required.
        /// </summary>
        private T SafegetBebopParamOutput<T>(IDictionary bebopParamOutput, string key, int ccIndex)
        {
            if (ccIndex >= 0 && ccIndex <= 5 && IsNBIoTCarriers[ccIndex] == true)
            {
                if (bebopParamOutput.Contains(key))
                {
                    return (T)bebopParamOutput[key];
                }
                else
                {
                    return default(T);
                }
            }
            else
            {
                return (T)(bebopParamOutput[key]);
            }
        }

        /// <summary>
        /// Same rule as the overload above, except that an NB-IoT carrier with a missing key gets
        /// the caller's defValue instead of default(T).
        /// </summary>
        private T SafegetBebopParamOutput<T>(IDictionary bebopParamOutput, string key, T defValue,int ccIndex)
        {
            if (ccIndex >= 0 && ccIndex <= 5 && IsNBIoTCarriers[ccIndex] == true)
            {
                if (bebopParamOutput.Contains(key))
                {
                    return (T)bebopParamOutput[key];
                }
                else
                {
                    return defValue;
                }
            }
            else
            {
                return (T)(bebopParamOutput[key]);
            }                
        }

        /// <summary>
        /// Reads the link direction directly with no fallback, so "lteLinkDirection" must be
        /// present for every carrier. Its integer value is compared with the Downlink enum value.
        /// </summary>
        private bool IsDownlink(IDictionary bebopParam)
        {
            return (((int)bebopParam["lteLinkDirection"]) == (int)Keysight.SAPhysics.LinkDirection.Downlink);
        }

        private bool IsPrachAnalysis(IDictionary bebopParam, int ccIndex)
        {
            return SafegetBebopParamOutput<bool>(bebopParam, "ltePRACHActive", ccIndex);
        }

        /// <summary>
        /// NB-IoT carriers report their NRS port count and other carriers their transmit antenna
        /// count. The fallback of 1 only takes effect for NB-IoT carriers with the key missing.
        /// </summary>
        private int NumberOfAntennaPort(IDictionary bebopParam, int ccIndex)
        {
            if (IsNBIoTCarriers[ccIndex] == true)
            {
                return SafegetBebopParamOutput<int>(bebopParam, "nbiotNumNrsPorts", 1, ccIndex);
            }
            else
            {
                return SafegetBebopParamOutput<int>(bebopParam, "lteNumTxAntenna", 1, ccIndex);
            }
        }

        private int MeasureOffsetInSlots(IDictionary bebopParam, int ccIndex)
        {
            return SafegetBebopParamOutput<int>(bebopParam, "lteMeasOffsetInSlots", ccIndex);
        }

        private int MeasureOffsetInSymbols(IDictionary bebopParam,int ccIndex)
        {
            return SafegetBebopParamOutput<int>(bebopParam, "lteMeasOffsetInSymbols", ccIndex);
        }

        /// <summary>
        /// A missing "fofdmSmpFreq" gives 1.0e-6 only for NB-IoT carriers; other carriers must
        /// supply the key.
        /// </summary>
        private double SampleRate(IDictionary bebopParam, int ccIndex)
        {
            return SafegetBebopParamOutput<double>(bebopParam, "fofdmSmpFreq", 1.0e-6, ccIndex);
        }

        /// <summary>
        /// Clears every state key when state exists and detaches input item 0, leaving the trace
        /// with nothing to draw.
        /// </summary>
        public void SetupNoDataTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            IState state = trace.DataState;

            if (state != null)
            {
                state.RemoveAll();
            }

            trace.Step.set_InputItem(0, null);
        }


        /// <summary>
        /// Updates a trace that has no data.
        /// </summary>
        public void UpdateNoDataTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            IDataVector dv = trace.DataVector;

            // Two zero floats with a point count of data.Length / 2 = 1 give a one-point
            // placeholder, so the vector is set but empty of results.
            float[] data = { 0.0f, 0.0f };
            dv.DataSet((short)DataVectorInfo.DataTypeCodeOf(data.GetType().GetElementType()), data.Length / 2, true);
            dv.DataCopy = data;

        }

        public void SetupFrameSummaryTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // The same row count of 15 is used for both the wide and the narrow summary layouts.
            const int num = 15;
            bool hasSymbol = true;

            IDataVector dv = trace.DataVector;
            IState state = trace.DataState;

            // Initialize the state
            state["DemodBitsPerSymbol"] = (ushort)1;
            state["DemodType"] = (short)TrcDemodType.TrcDemodTypeFrameSummaryLte;
            state["PowerData"] = false;
            state["SummaryHasSymbols"] = false;
            state["SummaryRowsWide"] = num;
            state["SummaryRowsNarrow"] = num;
            state["TrcLedBits"] = 32;


            IDataDictionary bebopParamSet = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);


            bool isDownlink = IsDownlink(bebopParam);

            // Column indices start at 1. Each column writes its data width with the current idx
            // and then its attribute with idx++, so both keys of a column share one index before
            // it advances. The label width is 15 for downlink and 25 otherwise.
            int idx = 1;

            state[state.get_SubKey("SummaryValueLblWidth", "Idx", idx)] = (isDownlink) ? 15 : 25; //The channel label is longer
            //1
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 2;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "\u0007\u0010Channel,,0,8,2";
            //2
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 11;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "EVM,,0,11,2";
            //3
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 11;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "Boost,,0,11,2";
            //4
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 11;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "Mod.Fmt.,,0,11,2";
            //5
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 13;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "Num.RB,,0,11,2";

            // When the key is missing the mode falls back to CarriersAndPortGroups. The extra RNTI
            // column is added only for OnlyCarriersAutodetect, so the summary has 5 columns in the
            // default case and 6 in that mode.
            LteAdvEvmMeasurement.LteRbAutoDetectMode autoDetectMode = bebopParam.Contains("lteRbAutoDetectMode") ? (LteAdvEvmMeasurement.LteRbAutoDetectMode)bebopParam["lteRbAutoDetectMode"] : LteAdvEvmMeasurement.LteRbAutoDetectMode.CarriersAndPortGroups;
            if (autoDetectMode == LteAdvEvmMeasurement.LteRbAutoDetectMode.OnlyCarriersAutodetect)
            {
                //6
                state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = 11;
                state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = "RNTI,,0,11,2";
            }

            // The placeholder is the same one-point vector as for a trace with no data, but here
            // the symbol flag is passed as true.
            float[] data = { 0.0f, 0.0f };
            dv.DataSet((short)DataVectorInfo.DataTypeCodeOf(data.GetType().GetElementType()), data.Length / 2, hasSymbol);
            dv.DataCopy = data;
        }

        public void UpdateFrameSummaryTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Picks the variant by the carrier's NB-IoT flag, so IsNBIoTCarriers must cover
            // ccIndex before this is called.
            if (IsNBIoTCarriers[ccIndex] == true)
            {
                UpdateFrameSummaryTraceNBIoT(trace, dataDictionary, bebopOutput, bebopParam, ccIndex);
            }
            else
            {
                UpdateFrameSummaryTraceLte(trace, dataDictionary, bebopOutput, bebopParam, ccIndex);
            }
        }
    }
}
