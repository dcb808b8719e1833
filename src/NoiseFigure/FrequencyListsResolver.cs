/*
 * Builds the RF, IF, LO, measurement and display frequency lists of a noise figure measurement in
 * the shared data dictionary, choosing how by frequency mode (fixed, list or swept), DUT type and
 * LO mode. The constructor caches parameter handles once, and Resolve then overwrites the lists in
 * place. In list mode, GenerateFreqList derives one port's list from another, point by point,
 * through FrequencyResolveUtil. In swept mode, GenListFromStartStopFreq builds linear ramps that
 * all share the "Sweep Points" count. Every mode ends by writing lo1List to the measurement list
 * and the user-facing frequencies to the display list.
 */
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Summary description for FrequencyListsResolver. This class resolves the various combinations of input frequency modes and LO output modes.
    /// the frequency outputs include RFFrequencyList,IFFrequencyList,LOFrequencyList,MeasFreqList and DisplayFrequencyList
    /// </summary>
    public class FrequencyListsResolver
    {
        #region Data Members
        /// <summary>
        /// User-entered list that, in list mode for non-ABSOLUTEGO DUTs, is copied into the current
        /// frequency list before the other ports are derived from it.
        /// </summary>
        private IListParameter m_UserFrequencyList;
        private IListParameter m_RFFrequencyList;
        private IListParameter m_LOFrequencyList;
        private IListParameter m_IFFrequencyList;
        /// <summary>
        /// Per-port user lists, used only when the DUT is ABSOLUTEGO in list mode, where they are
        /// copied straight to the RF, IF and LO lists with nothing derived.
        /// </summary>
        private IListParameter m_RFUserFreqList;
        private IListParameter m_IFUserFreqList;
        private IListParameter m_LOUserFreqList;
        private IListParameter m_MeasFreqList;
        private IListParameter m_DisplayFrequencyList;
        /// <summary>
        /// RF value written as the single RF point in fixed mode.
        /// </summary>
        private IFrequencyParameter m_RFFixedFrequency;
        private IEnumParameter m_DUT;
        private IEnumParameter m_LOFreqMode;
        private IEnumParameter m_FrequencyContext;
        /// <summary>
        /// Kept so that later methods can look up parameters that are not cached in fields.
        /// </summary>
        private IDataDictionary m_Data;
        #endregion
        #region Constructors
        public FrequencyListsResolver(IDataDictionary data)
        {
            IntializeDataObjects(data);
        }
        #endregion
        #region private methods

        /// <summary>
        /// Each handle is looked up by name once here, so Resolve works on these same parameter
        /// objects for the lifetime of this instance.
        /// </summary>
        private void IntializeDataObjects(IDataDictionary data)
        {
            m_Data = data;
            m_UserFrequencyList = m_Data.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            m_RFFrequencyList = m_Data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
            m_LOFrequencyList = m_Data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
            m_IFFrequencyList = m_Data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            m_DUT = m_Data.SafeGet<IEnumParameter>("DUT");
            m_LOFreqMode = m_Data.SafeGet<IEnumParameter>("LOFreqMode");
            m_MeasFreqList = m_Data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            m_DisplayFrequencyList = m_Data.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_RFFixedFrequency = m_Data.SafeGet<IFrequencyParameter>("RFFixedFreq");
            m_FrequencyContext = m_Data.SafeGet<IEnumParameter>("Context");
            m_RFUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
            m_IFUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
            m_LOUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
        }

        /// <summary>
        /// In list mode this fills one target list by resolving every point of a source list
        /// against a fixed frequency, using the DUT's rule. ABSOLUTEGO returns first, because its
        /// lists come straight from the user lists and GetFreqRule has no rule for it.
        /// </summary>
        private void GenerateFreqList()
        {
            //if it is abs go, exit
            if ((DUTTypes)m_DUT.Value == DUTTypes.ABSOLUTEGO)
                return;

            //to compute the list, we need one list and a fixed frequency
            IListParameter nFreqList;
            IListParameter cFreqList;
            IFrequencyParameter fixedFreq;
            // LOSide: LO list to RF list, with the IF fixed frequency. IFSide: IF list to RF list,
            // with the LO fixed frequency. RFSide and any other value: the RF list is the source,
            // and the target is the IF list with the LO fixed frequency under FIXEDLO, otherwise
            // the LO list with the IF fixed frequency.
            switch ((FrequencyContext)m_FrequencyContext.Value)
            {
                case FrequencyContext.LOSide:
                    nFreqList = m_Data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                    cFreqList = m_Data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                    fixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
                    break;
                case FrequencyContext.IFSide:
                    nFreqList = m_Data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                    cFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                    fixedFreq = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
                    break;
                case FrequencyContext.RFSide:
                default:
                    if ((ExtLOMode)m_LOFreqMode.Value == ExtLOMode.FIXEDLO)
                    {
                        nFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                        fixedFreq = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
                    }
                    else
                    {
                        nFreqList = m_Data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                        fixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
                    }
                    cFreqList = m_Data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                    break;
            }

            //generate the list, but we have to resolve each points in the list first
            double[] pointList = (double[])cFreqList.Value.ToArray();
            double[] pList = new double[pointList.Length];
            for (int i = 0; i < pointList.Length; i++)
            {
                pList[i] = FrequencyResolveUtil.Resolve(m_Data, pointList[i], fixedFreq.Value);
            }
            nFreqList.Value = new Keysight.Ccl.Api.UI.ListValue(pList);
            
        }

        #endregion

        #region public methods
        /// <summary>
        /// Call after any change to frequency mode, DUT, LO mode or the user lists, since every
        /// list is recomputed from the current parameter values. Fixed mode leaves the LO list
        /// untouched and swept mode changes it only in one case.
        /// </summary>
        public void Resolve()
        {
            double[] lo1List;
            double[] rfList;
            double[] displayFreqList;
            double start, stop;
            int sweepPoints;
            IEnumParameter freqModeParam = m_Data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            NoiseFigureEnums.FreqMode mode = (NoiseFigureEnums.FreqMode)freqModeParam.Value;
            switch (mode)
            {
                case NoiseFigureEnums.FreqMode.Fixed:
                    lo1List = new double[1];
                    rfList = new double[1];
                    displayFreqList = new double[1];
                    // In fixed mode, lo1List, and so the measurement list, is the single IF fixed
                    // frequency, while the display shows the context's current fixed frequency.
                    lo1List[0] = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Value;
                    displayFreqList[0] = NoiseFigureFunctions.GetCurrentFixedFrequency(m_Data).Value;
                    rfList[0] = m_RFFixedFrequency.Value;
                    m_RFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(rfList);
                    m_IFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(lo1List[0]);
                    break;
                case NoiseFigureEnums.FreqMode.List:
                    // This is the active context's list, and its values become the display list
                    // for list mode.
                    IListParameter freqListSweep = NoiseFigureFunctions.GetCurrentFrequencyList(m_Data);
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ABSOLUTEGO)
                    {
                        m_RFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(m_RFUserFreqList.Value.ToArray());
                        m_IFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(m_IFUserFreqList.Value.ToArray());
                        m_LOFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(m_LOUserFreqList.Value.ToArray());
                    }
                    else
                    {
                        // The user list goes into the current list first, so that
                        // GenerateFreqList, which reads lists by name from the dictionary, sees
                        // the new points.
                        freqListSweep.Value = new Keysight.Ccl.Api.UI.ListValue(m_UserFrequencyList.Value.ToArray());
                        GenerateFreqList();
                    }
                    // With OUTPUTLO and a non-ABSOLUTEGO DUT, the IF list is the IF fixed
                    // frequency repeated once per point; for example, 3 points at 10e6 give {10e6,
                    // 10e6, 10e6}. This overwrites any IF list written above.
                    if ((ExtLOMode)m_LOFreqMode.Value == ExtLOMode.OUTPUTLO)
                    {
                        if ((DUTTypes)m_DUT.Value == DUTTypes.ABSOLUTEGO)
                        {
                            lo1List = (double[])m_IFFrequencyList.Value.ToArray();
                        }
                        else
                        {
                            int length = freqListSweep.Value.Length;
                            lo1List = new double[length];
                            double fixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Value;
                            for (int i = 0; i < length; i++)
                            {
                                lo1List[i] = fixedFreq;
                            }
                            m_IFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(lo1List);
                        }
                    }
                    else
                    {
                        // Otherwise the measurement list takes the IF list as it stands after the
                        // copy or derivation above.
                        lo1List = (double[])m_IFFrequencyList.Value.ToArray();
                    }
                    displayFreqList = (double[])freqListSweep.Value.ToArray();
                    break;
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    // One point count is shared by the IF, RF, LO and display ramps, so all swept
                    // lists have the same length.
                    sweepPoints = m_Data.SafeGet<IIntParameter>("Sweep Points").Value;
                    // An enabled IF fixed frequency gives a flat IF list (start equals stop);
                    // otherwise IF ramps from IFFreqStart to IFFreqStop.
                    if (NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Enabled)
                    {
                        start = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Value;
                        stop = start;
                    }
                    else
                    {
                        start = m_Data.SafeGet<IFrequencyParameter>("IFFreqStart").Value;
                        stop = m_Data.SafeGet<IFrequencyParameter>("IFFreqStop").Value;
                    }
                    // ABSOLUTEGO always ramps IF from IFFreqStart to IFFreqStop, even when the IF
                    // fixed frequency is enabled.
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ABSOLUTEGO)
                    {
                        start = m_Data.SafeGet<IFrequencyParameter>("IFFreqStart").Value;
                        stop = m_Data.SafeGet<IFrequencyParameter>("IFFreqStop").Value;
                    }
                    lo1List = GenListFromStartStopFreq(start, stop, sweepPoints);
                    m_IFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(lo1List);
                    double rfStart = m_Data.SafeGet<IFrequencyParameter>("RFFreqStart").Value;
                    double rfStop = m_Data.SafeGet<IFrequencyParameter>("RFFreqStop").Value;
                    rfList = GenListFromStartStopFreq(rfStart, rfStop, sweepPoints);
                    m_RFFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(rfList);
                    // The LO ramp is rebuilt only for a system downconverter, an up- or
                    // downconverter or ABSOLUTEGO with OUTPUTLO; in every other case the LO list
                    // keeps its earlier contents.
                    if (NoiseFigureFunctions.IsSystemDownConvertor(m_Data) ||
                            (DUTTypes)m_DUT.Value == DUTTypes.UPCONVERTOR ||
                            (DUTTypes)m_DUT.Value == DUTTypes.DOWNCONVERTOR ||
                            (DUTTypes)m_DUT.Value == DUTTypes.ABSOLUTEGO)
                    {
                        if ((ExtLOMode)m_LOFreqMode.Value == ExtLOMode.OUTPUTLO)
                        {
                            // In the LO port is getting set from RF fiexd, IF sweep mode. In this situation, 
                            // the RF fixed frequency should be the LO fixed frequency. When you switch to swept mode, the fixed is removed
                            // Try to set the LO freq list to a ramp across the appropriate range to accomplish this
                            double LOCF, LOSpan;
                            // LOCF and LOSpan hold the LOFreqStart and LOFreqStop values, so the
                            // LO list is a start-to-stop ramp.
                            LOCF = m_Data.SafeGet<IFrequencyParameter>("LOFreqStart").Value;
                            LOSpan = m_Data.SafeGet<IFrequencyParameter>("LOFreqStop").Value;
                            double[] lo = GenListFromStartStopFreq(LOCF, LOSpan, sweepPoints);
                            m_LOFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(lo);  
                        }
                    }
                    // The display ramp uses the active context's start and stop, which may differ
                    // from the IF ramp written to the measurement list.
                    start = NoiseFigureFunctions.GetCurrentStartFrequency(m_Data).Value;
                    stop = NoiseFigureFunctions.GetCurrentStopFrequency(m_Data).Value;
                    displayFreqList = GenListFromStartStopFreq(start, stop, sweepPoints);
                    break;
            }
            m_MeasFreqList.Value = new Keysight.Ccl.Api.UI.ListValue(lo1List);
            m_DisplayFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(displayFreqList);
        }

        /// <summary>
        /// The step is (stop - start) / (points - 1), and the last element is set to stop directly,
        /// so the end point is exact. For example, start 1e9, stop 2e9 and 5 points give {1e9,
        /// 1.25e9, 1.5e9, 1.75e9, 2e9}. One point gives {stop}, because the loop does not run. Zero
        /// points makes the final assignment index -1 and throw IndexOutOfRangeException.
        /// </summary>
        private double[] GenListFromStartStopFreq(double start, double stop, int points)
        {
            double[] finalFreqList = new double[points];
            double freqSpan = stop - start;
            double step = freqSpan / ((double)points - 1.0);
            for(int i = 0; i < points - 1; i ++)
            {
                finalFreqList[i] = start + step * i;                
            }
            finalFreqList[points - 1] = stop;
           
            return finalFreqList;
        }


        #endregion
    };
}
