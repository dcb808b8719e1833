/*
 * Resolves noise-figure measurement settings held in an IDataDictionary into the parameter, key
 * name or number that applies to the current configuration. Many methods read a few enum selectors
 * and switch on them: the frequency context stored under "Context", the frequency mode (Swept,
 * List, Fixed), the DUT type and the LO mode. Because of this, one call can yield RF, LO or IF
 * values depending on state. Top-level getters such as GetCurrentCF and GetCurrentStartFrequency
 * dispatch by mode to the swept, list or fixed helpers, and in List mode they write a derived
 * value into a parameter before returning it. Other methods compute numbers from the
 * "PlatformDatabase" Hashtable or reshape arrays: sweep time rounding, default frequencies, ENR
 * from a hot temperature, and frequency lists built from start and stop. The class keeps no state
 * of its own; everything lives in the dictionary passed to each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using BriroDor.Application;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Utils;
using BriroDor.GPSA;
using BriroDor.Vsa.Measurement;
using Agilent.Vsa.Measurement;
using Agilent.TMFramework;
using Agilent.TMFramework.DataVisualization;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Dsp;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GpsaEngine;
using BriroDor.MAC;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.PlatformDatabase;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;


namespace BriroDor.Measurements.NoiseFigure
{
    static public class NoiseFigureFunctions
    {   
         /// <summary>
         /// Returns the parameter object, not its value, that holds the spot noise source setting.
         /// ENR mode and any unlisted mode value give the ENR parameter, and THot mode gives the
         /// THot parameter. All three parameters are looked up before the switch, whatever the
         /// mode.
         /// </summary>
         static public IParameter GetSpotENRFormattedValue(IDataDictionary dd)
        {
            IEnumParameter spotHowModeParam = dd.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
            IDoubleParameter spotENRParam = dd.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
            IDoubleParameter spotTHotParam = dd.SafeGet<IDoubleParameter>(NameStrings.SpotTHot);

            switch ((NoiseFigureEnums.SpotENRMode)spotHowModeParam.Value)
            {
                case NoiseFigureEnums.SpotENRMode.ENR:
                    {
                        return spotENRParam;
                    }

                case NoiseFigureEnums.SpotENRMode.THot:
                    {
                        return spotTHotParam;
                    }

                default:
                    {
                        return spotENRParam;
                    }
            }

        }

        /// <summary>
        /// Picks the cold temperature that GetENRFromTHot subtracts. The sensor path wins over the
        /// mode: when "SNS Attached" and the SNS TCold mode flag are both true, the SNS value is
        /// returned even if TColdMode is User.
        /// </summary>
        static public double GetTColdValue(IDataDictionary dd)
        {
            IEnumParameter tColdModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            IBooleanParameter snsAttachedParameter = dd.SafeGet<IBooleanParameter>("SNS Attached");
            IBooleanParameter snsTColdModeParameter = dd.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
            ITemperatureParameter TColdParameter;

            if (snsAttachedParameter.Value && snsTColdModeParameter.Value)
            {
                TColdParameter = dd.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
                return TColdParameter.Value;
            }

            // Without the sensor path, User mode returns the user's TCold parameter and every
            // other mode value returns the constant 296.5.
            switch ((NoiseFigureEnums.TColdMode)tColdModeParameter.Value)
            {
                case NoiseFigureEnums.TColdMode.User:
                    {
                        TColdParameter = dd.SafeGet<ITemperatureParameter>(NameStrings.TCold);
                        return TColdParameter.Value;
                    }

                default:
                    {
                        return 296.5;
                    }
            }
        }

        /// <summary>
        /// Maps the frequency context to the name of its center frequency parameter; Input and
        /// unknown context values share the RF key. The Local key is the literal "LOCenterFreq",
        /// the same string GetCurrentCF reads, so renaming it means changing both places.
        /// </summary>
        static public string GetCenterFrequencyKey(IDataDictionary data)
        {
            IEnumParameter frequencyContextParameter = data.SafeGet<IEnumParameter>("Context");
            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return NameStrings.RFCenterFreq;
                    }

                case FrequencyContext.Local:
                    {
                        return "LOCenterFreq";
                    }

                case FrequencyContext.IF:
                    {
                        return NameStrings.IFCenterFreq;
                    }
            }
        }

        /// <summary>
        /// Same context-to-key mapping as GetCenterFrequencyKey, but for span names; it mirrors the
        /// Swept branch of GetCurrentSpan.
        /// </summary>
        static public string GetSpanKey(IDataDictionary data)
        {
            IEnumParameter frequencyContextParameter = data.SafeGet<IEnumParameter>("Context");
            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return NameStrings.RFSpan;
                    }

                case FrequencyContext.Local:
                    {
                        return NameStrings.LOSpan;
                    }

                case FrequencyContext.IF:
                    {
                        return NameStrings.IFSpan;
                    }
            }
        }

        /// <summary>
        /// Resolves the center frequency parameter for the active frequency mode. Swept and unknown
        /// modes pick by context, List mode derives a center from the current user list, and Fixed
        /// mode hands off to GetCurrentFixedFrequency.
        /// </summary>
        static public IFrequencyParameter GetCurrentCF(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            switch ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    {
                        switch ((FrequencyContext)frequencyContextParameter.Value)
                        {
                            case FrequencyContext.Input:
                            default:
                                {
                                    // Just default to RF Center Frequency.
                                    return dd.SafeGet<IFrequencyParameter>(NameStrings.RFCenterFreq);
                                }

                            case FrequencyContext.Local:
                                {
                                    return dd.SafeGet<IFrequencyParameter>("LOCenterFreq");
                                }

                            case FrequencyContext.IF:
                                {
                                    return dd.SafeGet<IFrequencyParameter>(NameStrings.IFCenterFreq);
                                }
                        }
                    }

                // The list center is the midpoint of the first and last entries, not of the
                // minimum and maximum: [1e9, 2e9, 3e9] gives (3e9 + 1e9) / 2 = 2e9. An empty list
                // is replaced by a single 0, so the indexing stays in range and the center becomes
                // 0.
                case NoiseFigureEnums.FreqMode.List:
                    {
                        IListParameter listFreqListParameter = GetCurrentUserFreqList(dd);
                        ListValue freqList;

                        if (listFreqListParameter.Value.Length == 0)
                        {
                            freqList = new ListValue(new double[] { 0 });
                        }
                        else
                        {
                            freqList = listFreqListParameter.Value;
                        }

                        double cfValue = (freqList[freqList.Length - 1] + freqList[0]) / 2;

                        // We will just return this value without hooking up the parameters.
                        IFrequencyParameter centerFreqParameter = dd.SafeGet<IFrequencyParameter>(NameStrings.ListCenter);
                        // Every call overwrites the ListCenter parameter in the dictionary, so
                        // other readers of that parameter see the value from the most recent call.
                        centerFreqParameter.Value = cfValue;
                        return centerFreqParameter;
                    }

                case NoiseFigureEnums.FreqMode.Fixed:
                    {
                        return GetCurrentFixedFrequency(dd);
                    }
            }
        }
        
        /// <summary>
        /// Resolves the span parameter with the same mode and context dispatch that GetCurrentCF
        /// uses for the center.
        /// </summary>
        static public IFrequencyParameter GetCurrentSpan(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            
            switch ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    {
                        switch ((FrequencyContext)frequencyContextParameter.Value)
                        {
                            case FrequencyContext.Input:
                            default:
                                {
                                    return dd.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
                                }

                            case FrequencyContext.Local:
                                {
                                    return dd.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);
                                }

                            case FrequencyContext.IF:
                                {
                                    return dd.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);
                                }
                        }
                    }

                case NoiseFigureEnums.FreqMode.List:
                    {
                        IListParameter listFreqListParameter = GetCurrentUserFreqList(dd);
                        ListValue freqList;

                        if (listFreqListParameter.Value.Length == 0)
                        {
                            freqList = new ListValue(new double[] { 0 });
                        }
                        else
                        {
                            freqList = listFreqListParameter.Value;
                        }

                        // Span is last minus first, so [1e9, 2e9, 3e9] gives 2e9 and an empty list
                        // gives 0. A list stored in descending order gives a negative span.
                        double spanValue = freqList[freqList.Length - 1] - freqList[0];

                        // We will just return this value without hooking up the parameters.
                        IFrequencyParameter spanParameter = dd.SafeGet<IFrequencyParameter>(NameStrings.ListSpan);
                        spanParameter.Value = spanValue;
                        return spanParameter;
                    }

                // In Fixed mode the caller receives the fixed-frequency parameter itself, the same
                // object GetCurrentCF returns in that mode.
                case NoiseFigureEnums.FreqMode.Fixed:
                    {
                        return GetCurrentFixedFrequency(dd);
                    }
            }
        }

        /// <summary>
        /// Chooses the fixed-frequency parameter. In Fixed mode the context decides: RF fixed for
        /// Input and unknown values, LO fixed for Local, IF fixed for IF. In any other frequency
        /// mode the context makes no difference and only the LO frequency mode matters.
        /// </summary>
        static public IFrequencyParameter GetCurrentFixedFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            IEnumParameter extLOModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.LOFreqMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                switch ((FrequencyContext)frequencyContextParameter.Value)
                {
                    case FrequencyContext.Input:
                    default:
                        {
                            return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFixedFreq);
                        }

                    case FrequencyContext.Local:
                        {
                            return GetCurrentLOFixedFreq(dd);
                        }

                    case FrequencyContext.IF:
                        {
                            return GetCurrentIFFixedFreq(dd);
                        }
                }
            }
            else
            {
                // The three cases below are identical: LO mode Auto yields the current LO fixed
                // frequency, and every other LO mode yields the current IF fixed frequency.
                switch ((FrequencyContext)frequencyContextParameter.Value)
                {
                    case FrequencyContext.Input:
                        {
                            if ((ExtLOMode)extLOModeParameter.Value == ExtLOMode.Auto)
                            {
                                return GetCurrentLOFixedFreq(dd);
                            }
                            else
                            {
                                return GetCurrentIFFixedFreq(dd);
                            }
                        }

                    case FrequencyContext.Local:
                        {
                            if ((ExtLOMode)extLOModeParameter.Value == ExtLOMode.Auto)
                            {
                                return GetCurrentLOFixedFreq(dd);
                            }
                            else
                            {
                                return GetCurrentIFFixedFreq(dd);
                            }
                        }


                    default:
                        {
                            if ((ExtLOMode)extLOModeParameter.Value == ExtLOMode.Auto)
                            {
                                return GetCurrentLOFixedFreq(dd);
                            }
                            else
                            {
                                return GetCurrentIFFixedFreq(dd);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Context-to-key mapping for start-frequency names, matching the parameters
        /// GetSweptModeStartFreq returns.
        /// </summary>
        static public string GetCurrentStartFrequencyKey(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return NameStrings.RFFreqStart;
                    }

                case FrequencyContext.Local:
                    {
                        return NameStrings.LOFreqStart;
                    }

                case FrequencyContext.IF:
                    {
                        return NameStrings.IFFreqStart;
                    }
            }
        }

        /// <summary>
        /// Context-to-key mapping for stop-frequency names, matching the parameters
        /// GetSweptModeStopFreq returns.
        /// </summary>
        static public string GetCurrentStopFrequencyKey(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return NameStrings.RFFreqStop;
                    }

                case FrequencyContext.Local:
                    {
                        return NameStrings.LOFreqStop;
                    }

                case FrequencyContext.IF:
                    {
                        return NameStrings.IFFreqStop;
                    }
            }
        }
        
        /// <summary>
        /// Resolves the start frequency parameter by frequency mode. Unlike GetRFStartFrequency,
        /// its List case reads the user list chosen by DUT type and context, not the computed RF
        /// list.
        /// </summary>
        static public IFrequencyParameter GetCurrentStartFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            switch ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    {
                        return GetSweptModeStartFreq(dd);
                    }

                // The first list entry, or 0 for an empty list, is written into ListStartFreq. The
                // entry is taken as stored, so an unsorted list does not give its minimum.
                case NoiseFigureEnums.FreqMode.List:
                    {
                        IListParameter listFreqListParameter = GetCurrentUserFreqList(dd);
                        IFrequencyParameter startFrequencyPara = dd.SafeGet<IFrequencyParameter>(NameStrings.ListStartFreq);
                        ListValue freqList;

                        if (listFreqListParameter.Value.Length == 0)
                        {
                            freqList = new ListValue(new double[] { 0 });
                        }
                        else
                        {
                            freqList = listFreqListParameter.Value;
                        }
                        
                        startFrequencyPara.Value = freqList[0];
                        return startFrequencyPara;
                    }

                // Fixed mode has no range, so start, stop, center and span all resolve to the same
                // fixed-frequency parameter.
                case NoiseFigureEnums.FreqMode.Fixed:
                    {
                        return GetCurrentFixedFrequency(dd);
                    }
            }
        }

        /// <summary>
        /// Returns the start parameter for the context with no regard to frequency mode;
        /// GetCurrentStartFrequency uses it for Swept and unknown modes.
        /// </summary>
        static public IFrequencyParameter GetSweptModeStartFreq(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStart);
                    }

                case FrequencyContext.Local:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStart);
                    }

                case FrequencyContext.IF:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStart);
                    }
            }
        }
        
        /// <summary>
        /// Stop-frequency counterpart of GetCurrentStartFrequency; its list case takes the last
        /// entry instead of the first.
        /// </summary>
        static public IFrequencyParameter GetCurrentStopFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            switch ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    {
                        return GetSweptModeStopFreq(dd);
                    }

                case NoiseFigureEnums.FreqMode.List:
                    {
                        IListParameter listFreqListParameter = GetCurrentUserFreqList(dd);
                        IFrequencyParameter stopFrequencyPara = dd.SafeGet<IFrequencyParameter>(NameStrings.ListStopFreq);
                        ListValue freqList;

                        if (listFreqListParameter.Value.Length == 0)
                        {
                            freqList = new ListValue(new double[] { 0 });
                        }
                        else
                        {
                            freqList = listFreqListParameter.Value;
                        }

                        // The last entry is written into ListStopFreq; with an empty list, the
                        // substituted single 0 makes the stop 0.
                        stopFrequencyPara.Value = freqList[freqList.Length - 1];
                        return stopFrequencyPara;
                    }

                case NoiseFigureEnums.FreqMode.Fixed:
                    {
                        return GetCurrentFixedFrequency(dd);
                    }
            }
        }
        
        /// <summary>
        /// Returns the stop parameter for the context regardless of frequency mode.
        /// </summary>
        static public IFrequencyParameter GetSweptModeStopFreq(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStop);
                    }

                case FrequencyContext.Local:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStop);
                    }

                case FrequencyContext.IF:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStop);
                    }
            }
        }

        /// <summary>
        /// Returns the computed frequency list for the context (RF, LO or IF), not the user-entered
        /// list that GetCurrentUserFreqList returns.
        /// </summary>
        static public IListParameter GetCurrentFrequencyList(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                    }

                case FrequencyContext.Local:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                    }

                case FrequencyContext.IF:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                    }

            }
        }

        /// <summary>
        /// Returns the user-editable list that FillFreqListFromStartStop writes to. Only a Stage
        /// DUT has separate RF, IF and LO user lists, chosen by the SelectedFreqList setting. Every
        /// other DUT type, and any unknown selector value, uses the single UserFrequencyList.
        /// </summary>
        static public IListParameter GetSelectedUserFreqList(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);
            IEnumParameter selectedFreqList = dd.SafeGet<IEnumParameter>(NameStrings.SelectedFreqList);


            if ((DUTTypes)dutType.Value == DUTTypes.Stage)
            {
                switch ((NoiseFigureEnums.SelectedFreqList)selectedFreqList.Value)
                {
                    case NoiseFigureEnums.SelectedFreqList.RF:
                        {
                            return dd.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
                        }
                    case NoiseFigureEnums.SelectedFreqList.IF:
                        {
                            return dd.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
                        }
                    case NoiseFigureEnums.SelectedFreqList.LO:
                        {
                            return dd.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
                        }
                    default:
                        {
                            return dd.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
                        }
                }
            }
            else
            {
                return dd.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            }
            
        }


        /// <summary>
        /// Works like GetSelectedUserFreqList, but for a Stage DUT the choice follows the frequency
        /// context instead of SelectedFreqList. The two methods can therefore return different
        /// lists when those settings disagree. Non-Stage DUTs always get UserFrequencyList.
        /// </summary>
        static public IListParameter GetCurrentUserFreqList(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");

            if ((DUTTypes)dutType.Value != DUTTypes.Stage)
            {
                return dd.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            }

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
                    }

                case FrequencyContext.IF:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
                    }

                case FrequencyContext.Local:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
                    }

                default:
                    {
                        return dd.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
                    }
            }
        }
        
        /// <summary>
        /// Returns the RF start as a number. In List mode it is the first entry of the computed RF
        /// frequency list, or 0 when that list is empty. In every other mode, including Fixed, it
        /// is the RFFreqStart value.
        /// </summary>
        static public double GetRFStartFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter rfFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                double[] rfFreqArrayTemp = (double[])rfFreqListParameter.Value.ToArray();

                if (rfFreqArrayTemp.Length > 0)
                {
                    return rfFreqArrayTemp[0];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStart).Value;
        }
        
        /// <summary>
        /// Returns the RF stop as a number: the last RF list entry in List mode (0 when the list is
        /// empty), otherwise the RFFreqStop value.
        /// </summary>
        static public double GetRFStopFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter rfFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
                double[] rfFreqArrayTemp = (double[])rfFreqListParameter.Value.ToArray();
                int arrayLength = rfFreqArrayTemp.Length;

                if (arrayLength > 0)
                {
                    return rfFreqArrayTemp[arrayLength - 1];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStop).Value;
        }
        
        /// <summary>
        /// Reads the RF fixed frequency value directly, whatever the frequency mode.
        /// </summary>
        static public double GetRFFixedFrequency(IDataDictionary dd)
        {
            return dd.SafeGet<IFrequencyParameter>(NameStrings.RFFixedFreq).Value;
        }

        /// <summary>
        /// LO counterpart of GetRFStartFrequency, reading the LO list and LOFreqStart.
        /// </summary>
        static public double GetLOStartFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter loFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                double[] loFreqArrayTemp = (double[])loFreqListParameter.Value.ToArray();

                if (loFreqArrayTemp.Length > 0)
                {
                    return loFreqArrayTemp[0];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStart).Value;
        }
        
        /// <summary>
        /// LO counterpart of GetRFStopFrequency, reading the LO list and LOFreqStop.
        /// </summary>
        static public double GetLOStopFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter loFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
                double[] loFreqArrayTemp = (double[])loFreqListParameter.Value.ToArray();
                int arrayLength = loFreqArrayTemp.Length;

                if (arrayLength > 0)
                {
                    return loFreqArrayTemp[arrayLength - 1];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStop).Value;
        }

        /// <summary>
        /// IF counterpart of GetRFStartFrequency, reading the IF list and IFFreqStart.
        /// </summary>
        static public double GetIFStartFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter ifFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                double[] ifFreqArrayTemp = (double[])ifFreqListParameter.Value.ToArray();

                if (ifFreqArrayTemp.Length > 0)
                {
                    return ifFreqArrayTemp[0];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStart).Value;
        }
        
        /// <summary>
        /// IF counterpart of GetRFStopFrequency, reading the IF list and IFFreqStop.
        /// </summary>
        static public double GetIFStopFrequency(IDataDictionary dd)
        {
            IEnumParameter frequencyModeParameter = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            if ((NoiseFigureEnums.FreqMode)frequencyModeParameter.Value == NoiseFigureEnums.FreqMode.List)
            {
                IListParameter ifFreqListParameter = dd.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                double[] ifFreqArrayTemp = (double[])ifFreqListParameter.Value.ToArray();
                int arrayLength = ifFreqArrayTemp.Length;

                if (arrayLength > 0)
                {
                    return ifFreqArrayTemp[arrayLength - 1];
                }

                return 0;
            }

            return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStop).Value;
        }

        /// <summary>
        /// Returns the fixed loss-before-DUT value as display text when that loss mode is Fixed,
        /// and an empty string for every other mode.
        /// </summary>
        static public string GetLossCompBeforeValueText(IDataDictionary dd)
        {
            IEnumParameter lossCompModeBefore = dd.SafeGet<IEnumParameter>(NameStrings.LossBeforeDUTMode);
            IRelativeAmplitudeParameter lossCompFixedBefore = dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossBeforeDUTFixedValue);

            if ((LossCompMode)lossCompModeBefore.Value == LossCompMode.Fixed)
            {
                return lossCompFixedBefore.FormattedValue;
            }

            return "";
        }

        /// <summary>
        /// Same as GetLossCompBeforeValueText, but for the loss after the DUT.
        /// </summary>
        static public string GetLossCompAfterValueText(IDataDictionary dd)
        {
            IEnumParameter lossCompModeAfter = dd.SafeGet<IEnumParameter>(NameStrings.LossAfterDUTMode);
            IRelativeAmplitudeParameter lossCompFixedAfter = dd.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossAfterDUTFixedValue);

            if ((LossCompMode)lossCompModeAfter.Value == LossCompMode.Fixed)
            {
                return lossCompFixedAfter.FormattedValue;
            }

            return "";
        }

        /// <summary>
        /// Returns the spot ENR as a number. ENR mode gives the entered ENR value, and every other
        /// mode value, including unknown ones, gives a value computed from THot and TCold.
        /// GetSpotENRFormattedValue differs here: its default case returns the ENR parameter.
        /// </summary>
        static public double GetSpotENR(IDataDictionary dd)
        {
            IEnumParameter spotHowModeParam = dd.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);

            switch ((NoiseFigureEnums.SpotENRMode)spotHowModeParam.Value)
            {
                case NoiseFigureEnums.SpotENRMode.ENR:
                    {
                        IDoubleParameter spotENRParam = dd.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
                        return spotENRParam.Value;
                    }

                default:
                    {
                        return GetENRFromTHot(dd);
                    }
            }

        }

        /// <summary>
        /// Computes ENR in dB as 10·log10((THot − TCold) / 290), with TCold taken from
        /// GetTColdValue. For THot 9460 and the default TCold 296.5, (9460 − 296.5) / 290 ≈ 31.6,
        /// giving about 15.0 dB. When THot equals TCold the result is negative infinity, and when
        /// it is lower the result is NaN.
        /// </summary>
        static public double GetENRFromTHot(IDataDictionary dd)
        {
            ITemperatureParameter spotTHotParam = dd.SafeGet<ITemperatureParameter>(NameStrings.SpotTHot);
            double tCold = GetTColdValue(dd);

            double enrdB = 10 * Math.Log10((spotTHotParam.Value - tCold) / 290);

            return enrdB;
        }

        /// <summary>
        /// Copies the SNS cold temperature into the user TCold parameter, overwriting whatever
        /// value the user entered.
        /// </summary>
        static public void FillUserTColdFromSNS(IDataDictionary dd)
        {
            ITemperatureParameter snsTColdParam = dd.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
            ITemperatureParameter usertColdParam = dd.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            usertColdParam.Value = snsTColdParam.Value;
        }

        /// <summary>
        /// Returns the name of the sideband parameter for the DUT type. Amplifier, Stage and
        /// unknown types return the system downconverter sideband key only when system
        /// downconversion is on; otherwise they return the literal "off". Downconverters return the
        /// literal "DownconvSideband", the same string GetDUTSideband reads.
        /// </summary>
        static public string GetCurrentSidebandKey(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);
            IBooleanParameter sysDownConv = dd.SafeGet<IBooleanParameter>(NameStrings.SysDownConv);

            switch ((DUTTypes)dutType.Value)
            {
                case DUTTypes.Amplifier:
                default:
                    {
                        if (sysDownConv.Value == true)
                        {
                            return NameStrings.SystDownConvSideband;
                        }
                        else
                        {
                            return "off";
                        }
                    }

                case DUTTypes.DownConverter:
                    {
                        return "DownconvSideband";
                    }

                case DUTTypes.UpConverter:
                    {
                        return NameStrings.UpConvSideband;
                    }
            }
        }
        
        /// <summary>
        /// Returns the system downconverter sideband parameter, without checking the DUT type or
        /// whether system downconversion is on.
        /// </summary>
        static public IEnumParameter GetSysDownconvSideband(IDataDictionary dd)
        {
            
            return dd.SafeGet<IEnumParameter>(NameStrings.SystDownConvSideband);
        }

        /// <summary>
        /// Returns a sideband parameter only for downconverter and upconverter DUTs, and null for
        /// every other type. Callers must therefore check for null unless they already know the DUT
        /// is a converter, as GetEnrFreq does.
        /// </summary>
        static public IEnumParameter GetDUTSideband(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);

            switch ((DUTTypes)dutType.Value)
            {
                case DUTTypes.Amplifier:
                    {
                        return null;
                    }

                case DUTTypes.DownConverter:
                    {
                        return dd.SafeGet<IEnumParameter>("DownconvSideband");
                    }

                case DUTTypes.UpConverter:
                    {
                        return dd.SafeGet<IEnumParameter>(NameStrings.UpConvSideband);
                    }

                case DUTTypes.Stage:
                    {
                        return null;
                    }

                default:
                    {
                        return null;
                    }
            }
        }
        
        /// <summary>
        /// Returns the LO fixed frequency key by DUT type. It ignores the system downconversion
        /// flag and sends Stage to the default case. As a result, for Stage or for an amplifier
        /// without system downconversion it names a different parameter than GetCurrentLOFixedFreq
        /// returns.
        /// </summary>
        static public string GetCurrentLOFixedFreqKey(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);

            switch ((DUTTypes)dutType.Value)
            {

                case DUTTypes.Amplifier:
                default:
                    {
                        return NameStrings.LOFixedFreqSystDownConv;


                    }

                case DUTTypes.DownConverter:
                    {
                        return NameStrings.LOFixedFreqDownConv;

                    }

                case DUTTypes.UpConverter:
                    {
                        return NameStrings.LOFixedFreqUpConv;


                    }
            }

        }

        /// <summary>
        /// Returns the LO fixed frequency parameter for the DUT type. An amplifier or unknown type
        /// uses the system downconverter LO only when system downconversion is on, and otherwise
        /// the parameter under Names.NoiseFigureLOFixedFreqFake. Stage has its own multi-stage
        /// parameter.
        /// </summary>
        static public IFrequencyParameter GetCurrentLOFixedFreq(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);
            IBooleanParameter sysDownConv = dd.SafeGet<IBooleanParameter>(NameStrings.SysDownConv);

            switch ((DUTTypes)dutType.Value)
            {

                case DUTTypes.Amplifier:
                default:
                    {
                        if (sysDownConv.Value == true)
                        {
                            return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFixedFreqSystDownConv);
                        }
                        else
                        {
                            return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqFake);
                        }

                    }

                case DUTTypes.DownConverter:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFixedFreqDownConv);

                    }

                case DUTTypes.UpConverter:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.LOFixedFreqUpConv);


                    }

                case DUTTypes.Stage:
                    {
                        return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqMultiStage);

                    }
            }

        }

        /// <summary>
        /// Returns the IF fixed frequency parameter for the DUT type. Unknown types share the
        /// amplifier parameter, and the system downconversion flag is not consulted.
        /// </summary>
        static public IFrequencyParameter GetCurrentIFFixedFreq(IDataDictionary dd)
        {
            IEnumParameter dutType = dd.SafeGet<IEnumParameter>(NameStrings.DUT);

            switch ((DUTTypes)dutType.Value)
            {

                case DUTTypes.Amplifier:
                default:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFixedFreqAmplifier);


                    }

                case DUTTypes.DownConverter:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFixedFreqDownConv);

                    }

                case DUTTypes.UpConverter:
                    {
                        return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFixedFreqUpConv);


                    }

                case DUTTypes.Stage:
                    {
                        return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureIFFixedFreqMultiStage);

                    }
            }

        }
        /// <summary>
        /// Returns the system downconverter IF fixed frequency parameter, with no DUT type check.
        /// </summary>
        static public IFrequencyParameter GetSysIFFixedFreq(IDataDictionary dd)
        {
            return dd.SafeGet<IFrequencyParameter>(NameStrings.IFFixedFreqSystDownConv);

        }
        
        /// <summary>
        /// Converts the selected trace enum into a zero-based index by subtracting 1, so an enum
        /// value of 1 maps to index 0.
        /// </summary>
        static public int GetSelectedTraceIndex(IDataDictionary dd)
        {
            IEnumParameter selectedTraceParameter = dd.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);

            return (int)(selectedTraceParameter.Value) - 1;
        }
        
        /// <summary>
        /// Turns every trace on and marks it for update, then sets every view blank selection to
        /// TraceOn. The first loop indexes the update array with the display array's size, so both
        /// arrays must hold at least that many entries.
        /// </summary>
        static public void AllTracesOn(IDataDictionary dd)
        {
            IBooleanParameterArray traceOn = dd.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            IBooleanParameterArray traceUpdate = dd.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            int size = traceOn.Size;

            for (int i = 0; i < size; i++)
            {
                traceOn[i].Value = true;
                traceUpdate[i].Value = true;
            }

            IEnumParameterArray ViewBlankSelections = dd.SafeGet<IEnumParameterArray>(NameStrings.ViewBlankSelection);
            for (int i = 0; i < (int)ViewBlankSelections.Value.Count; i++)
            {

                ViewBlankSelections[i].Value = NoiseFigureEnums.ViewBlankSelections.TraceOn;
            }
        }
        
        /// <summary>
        /// Converts a dBm level to milliwatts as 10^(value/10): 0 dBm gives 1 mW, 10 dBm gives 10
        /// mW, and 3 dBm gives about 1.995 mW.
        /// </summary>
        static public double DbmToMWatt(double value)
        {
            return (Math.Pow(10.0, value / 10.0));
        }
        
        /// <summary>
        /// Extracts one column from a table with one row per measurement point. The column index is
        /// the data type's numeric value, and uncorrected results sit 7 columns further on. For
        /// example, a type whose value is 2 reads column 2 when corrected and column 9 when
        /// uncorrected. Every row must be long enough for the chosen index.
        /// </summary>
        static public double[] GetResultArrayByDataType(double[][] resultArray, NFTraceDataType type, bool corrected)
        {
            double[] rMeasure = new double[resultArray.Length];
            int traceIndex = (int)type;
            if (!corrected)
            {
                traceIndex += 7;
            }

            for (int i = 0; i < rMeasure.Length; i++)
            {
                rMeasure[i] = resultArray[i][traceIndex];
            }

            return rMeasure;
        }
        
        /// <summary>
        /// Trace 1 reads Trace1DataType; any other trace number, not only 2, reads Trace2DataType.
        /// </summary>
        static public string GetUnitsFromDataType(IDataDictionary data, int trace)
        {
            IEnumParameter traceDataTypeParameter;
            if (trace == 1)
            {
                traceDataTypeParameter = data.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            }
            else
            {
                traceDataTypeParameter = data.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            }

            return GetUnitsFromDataType((NFTraceDataType)traceDataTypeParameter.Value);
        }
        
        /// <summary>
        /// Maps a trace data type to its unit label: "K" for Th, an empty string for NFNU, and "dB"
        /// for the listed types and any other value.
        /// </summary>
        static public string GetUnitsFromDataType(NFTraceDataType traceDataType)
        {
            switch (traceDataType)
            {
                case NFTraceDataType.NF:
                case NFTraceDataType.YFactor:
                case NFTraceDataType.Gain:
                case NFTraceDataType.ENR:
                default:
                    {
                        return "dB";
                    }
                    
                case NFTraceDataType.NFNU:
                    {
                        return "";
                    }

                case NFTraceDataType.Th:
                    {
                        return "K";
                    }
            }
        }
        
        /// <summary>
        /// Builds the selected user frequency list from the current context's start and stop
        /// parameters and the "Sweep Points" count. The default case also covers Input, which
        /// guarantees both locals are assigned before use.
        /// </summary>
        static public void FillFreqListFromStartStop(IDataDictionary dd)
        {
            IEnumParameter frequencyContextParameter = dd.SafeGet<IEnumParameter>("Context");
            IFrequencyParameter startFreq, stopFreq;

            switch ((FrequencyContext)frequencyContextParameter.Value)
            {
                case FrequencyContext.Input:
                default:
                    {
                        startFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStart);
                        stopFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStop);
                        break;
                    }

                case FrequencyContext.Local:
                    {
                        startFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStart);
                        stopFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStop);
                        break;
                    }

                case FrequencyContext.IF:
                    {
                        startFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStart);
                        stopFreq = dd.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStop);
                        break;
                    }
            }

            // The "Sweep Points" literal is also read by GetNumberSweepPoints; both places must
            // use the same name.
            int points = dd.SafeGet<IIntParameter>("Sweep Points").Value;

            FillFreqListFromStartStop(dd, startFreq.Value, stopFreq.Value, points);
        }
        
        /// <summary>
        /// Fills the list with evenly spaced points by adding a constant step to the previous
        /// value. Start 1e9, stop 2e9 and 5 points give a step of 2.5e8 and the list 1e9, 1.25e9,
        /// 1.5e9, 1.75e9, 2e9. With one point the step divides by zero, but the loop never runs, so
        /// the list is just start. With zero points the first assignment throws
        /// IndexOutOfRangeException.
        /// </summary>
        static public void FillFreqListFromStartStop(IDataDictionary dd, double start, double stop, int points)
        {
            double step = (stop - start) / (points - 1);
            double[] freqArray = new double[points];

            freqArray[0] = start;
            for (int i = 1; i < freqArray.Length; i++)
            {
                freqArray[i] = freqArray[i - 1] + step;
            }

            // The target list comes from GetSelectedUserFreqList, so for a Stage DUT it follows
            // SelectedFreqList, not the context that supplied start and stop.
            IListParameter ctlListParameter = GetSelectedUserFreqList(dd);

            ctlListParameter.Value = new ListValue(freqArray);
        }
        
        /// <summary>
        /// Empties the given list parameter by assigning it a new ListValue with no entries.
        /// </summary>
        static public void ClearTable(IDataDictionary state, IListParameter listParameter)
        {
            listParameter.Value = new ListValue(new double[] { });
        }

        /// <summary>
        /// Estimates a sweep time as 64000 divided by the RBW value, then may round it up. No
        /// rounding happens when the instrument reports an RF preselector or when RF input power
        /// ranging is available.
        /// </summary>
        static public double GetSweepTime(IFrequencyParameter rbw, IDataDictionary data)
        {
            double sweepTime = 64000 / rbw.Value;

            Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The direct cast throws InvalidCastException if the entry holds another type. A
            // missing entry gives null, which fails both type tests below and leaves the time
            // unrounded.
            InstrumentNoiseFigureDatabase nfDatabase = (InstrumentNoiseFigureDatabase)hashInstrumentDatabase[InstrumentPlatformDatabaseKey.InstrumentNoiseFigureData];

            if ((IsRFPreselExist(data))||(IoUtils.RFInputPowerRangingAvailable == true))
            {
                return sweepTime;
            }

            // For an Exa or Exa50GHz database that is not also an Mxa50GHz database, times below
            // 92 ms are rounded up to a multiple of 18.26 ms and longer times to a multiple of 100
            // ms. For example, RBW 4e6 gives 0.016 s, rounded to 0.01826 s, and RBW 5e5 gives
            // 0.128 s, rounded to 0.2 s.
            if ((nfDatabase is ExaInstNFDatabase) || (nfDatabase is Exa50GHzInstNFDatabase))
            {
                if (nfDatabase is Mxa50GHzInstNFDatabase)
                {
                    // leave it unchanged;
                }
                else
                {
                    if (sweepTime < 92.0 / 1000)
                    {
                        sweepTime = 18.26 / 1000 * Math.Ceiling(sweepTime / (18.26 / 1000));
                    }
                    else
                    {
                        sweepTime = 100.0 / 1000 * Math.Ceiling(sweepTime / (100.0 / 1000));
                    }
                }

            }


            return sweepTime;
        }

        /// <summary>
        /// Returns the point count for the frequency mode: "Sweep Points" for Swept and unknown
        /// modes, the length of the current user list in List mode, and 1 in Fixed mode. An empty
        /// user list gives 0 here, whereas the CF, span, start and stop getters substitute a single
        /// 0 entry.
        /// </summary>
        static public int GetNumberSweepPoints(IDataDictionary data)
        {
            IEnumParameter freqMode = data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            int nSweepPoints = 0;

            switch ((NoiseFigureEnums.FreqMode)freqMode.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                default:
                    {
                        IIntParameter sweepPointsPara = data.SafeGet<IIntParameter>("Sweep Points");
                        nSweepPoints = sweepPointsPara.Value;
                        break;
                    }

                case NoiseFigureEnums.FreqMode.List:
                    {
                        IListParameter frequencyListParameter = GetCurrentUserFreqList(data);
                        nSweepPoints = frequencyListParameter.Value.Length;


                        break;
                    }

                case NoiseFigureEnums.FreqMode.Fixed:
                    {
                        nSweepPoints = 1;

                        break;
                    }
            }

            return nSweepPoints;
        }
        
        /// <summary>
        /// Splits a flat ListValue of alternating x, y values into two column parameters. Reading
        /// stops at the first NaN in either position of a pair. An odd trailing value is dropped
        /// because the loop needs j + 1 to be in range. For [1, 10, 2, 20, NaN, 5] the columns
        /// become [1, 2] and [10, 20].
        /// </summary>
        static public void FillTableFromListValue(ListValue lv,     
                                                        IListParameter col1, 
                                                        IListParameter col2,
                                                        bool sorted)
        {
            ArraySorting sort = new ArraySorting();
            XYList xyPair = new XYList(0.0);
            double[] tableArray = (double[])lv.ToArray();
            
            for (int j = 0; j < (tableArray.Length - 1); j = j + 2)
            {
                if (double.IsNaN(tableArray[j]))
                {
                    // Leaving the loop here still runs the column writes below with the pairs
                    // read so far.
                    break;
                }

                if (double.IsNaN(tableArray[j + 1]))
                {
                    break;
                }

                xyPair.Add(new XYPair(tableArray[j], tableArray[j + 1]));
            }

            // The column arrays are sized from the pairs actually kept, so nothing after a NaN
            // reaches the columns.
            double[] col1Array = new double[xyPair.Length];
            double[] col2Array = new double[xyPair.Length];
            
            for (int j = 0; j < xyPair.Length; j++)
            {
                col1Array[j] = xyPair[j].X;	
                col2Array[j] = xyPair[j].Y;	
            }

            // When sorted is true, both arrays are passed to ArraySorting.StableIncremental
            // together before they are written.
            if (sorted == true)
            {
                sort.StableIncremental(col1Array, col2Array);	
            }

            col1.Value = new ListValue(col1Array);
            col2.Value = new ListValue(col2Array);
        }

        /// <summary>
        /// Reverses FillTableFromListValue by interleaving the two columns as x0, y0, x1, y1 and so
        /// on. The row count comes from col1 alone, so col2 must hold at least as many entries.
        /// </summary>
        static public ListValue CreateListValueFromTable(IListParameter col1, IListParameter col2)
        {
            int numOfRows = col1.Value.Length;
            double[] resultArray = new double[numOfRows * 2];

            for (int i = 0, j = 0; i < numOfRows; i++, j += 2)
            {
                resultArray[j] = col1.Value[i];
                resultArray[j + 1] = col2.Value[i];
            }

            return new ListValue(resultArray);
        }
        
        /// <summary>
        /// Evaluates the straight line through (x1, y1) and (x2, y2) at xNew, extrapolating outside
        /// the interval as well. For (1, 10), (3, 30) and xNew 2: m = 10, t = 30 − 30 = 0, and the
        /// result is 20. Equal x1 and x2 divide by zero and give an infinite or NaN slope.
        /// </summary>
        static public double Interpolate(double x1, double y1, double x2, double y2, double xNew)
        {
            double m = (y2 - y1) / (x2 - x1);
            double t = y2 - m * x2;

            return m * xNew + t;
        }
        
        /// <summary>
        /// Returns true only when the DUT is an amplifier and the system downconversion flag is
        /// set; for converter and Stage DUTs the flag is ignored.
        /// </summary>
        static public bool IsSystemDownConvertor(IDataDictionary data)
        {
            IEnumParameter dutType = data.SafeGet<IEnumParameter>(NameStrings.DUT);
            DUTTypes aType = (DUTTypes)dutType.Value;
            bool systemDownConvertor = data.SafeGet<IBooleanParameter>(NameStrings.SysDownConv).Value;
            if ((aType == DUTTypes.Amplifier) && (systemDownConvertor == true))
            {
                return true;
            }


            return false;
        }
        
        /// <summary>
        /// Returns true when the nominal default stop minus the preamp maximum frequency is under
        /// 1e9. Missing entries count as 0, so a database with neither entry yields true. A stop of
        /// 26.5e9 with a preamp maximum of 26.5e9 gives 0 and true; 50e9 with 3.6e9 gives 46.4e9
        /// and false.
        /// </summary>
        static public bool IsPreampFullRange(IDataDictionary data)
        {
            bool isPreampFullRange = false;

            Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            double preampMaxFreq = 0;
            if (hashInstrumentDatabase[InstrumentPlatformDatabaseKey.PreampMaxFreq] != null)
            {
                preampMaxFreq = (double)hashInstrumentDatabase[InstrumentPlatformDatabaseKey.PreampMaxFreq];
            }
            else
            {
                preampMaxFreq = 0;
            }

            double stopDefaultNominalMax = 0;
            if (hashInstrumentDatabase[InstrumentPlatformDatabaseKey.StopDefaultNominal] != null)
            {
                stopDefaultNominalMax = (double)hashInstrumentDatabase[InstrumentPlatformDatabaseKey.StopDefaultNominal];
            }
            else
            {
                stopDefaultNominalMax = 0;
            }

           if ((stopDefaultNominalMax - preampMaxFreq) < 1e9)
           {
               isPreampFullRange = true;
           }


          return isPreampFullRange;
        }

        /// <summary>
        /// Returns true when the preamp maximum frequency is above 0. Unlike IsPreampFullRange
        /// there is no null check, so a missing entry makes the unboxing cast throw
        /// NullReferenceException.
        /// </summary>
        static public bool IsPreampExist(IDataDictionary data)
        {
           Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
           double preampMaxFreq = (double)hashInstrumentDatabase[InstrumentPlatformDatabaseKey.PreampMaxFreq];

           return preampMaxFreq > 0;
        }

        /// <summary>
        /// The key is checked before unboxing, so a missing "RF Preselector Avail" entry gives
        /// false rather than an exception.
        /// </summary>
        static public bool IsRFPreselExist(IDataDictionary data)
        {
            Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            return ((hashInstrumentDatabase.Contains("RF Preselector Avail"))&&((bool)hashInstrumentDatabase["RF Preselector Avail"]));
            
        }

        /// <summary>
        /// Returns false whenever RF input power ranging is available, regardless of the flags.
        /// Otherwise it returns true if either the NFEValid flag or the "External Usb Preamp
        /// Connected" flag is set.
        /// </summary>
        static public bool IsInternalCalValid(IDataDictionary data)
        {
            if (IoUtils.RFInputPowerRangingAvailable == true )
            {
                return false;
            }

            // Indexing the dictionary and unboxing requires the NFEValid entry to hold a bool.
            bool nfEValid = (bool)data[NameStrings.NFEValid];
            IBooleanParameter externalUsbPresntConnected = data.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            bool extUsbNoiseCalValid = externalUsbPresntConnected.Value;
            return nfEValid || extUsbNoiseCalValid;

        }

        /// <summary>
        /// Reads the LO mapping object from the platform database and converts its answer for one
        /// fixed set of arguments into the MAC LO mode enum. If the entry is missing or is not an
        /// ILoMapping, the as cast yields null and the Mapping call throws NullReferenceException.
        /// </summary>
        static public PhysicsEnums.LOMode GetLOModeFromPlatformDb(Hashtable platformDb)
        {

            ILoMapping aHashLOMapping = platformDb[InstrumentPlatformDatabaseKey.LOMapping] as ILoMapping;
            PhysicsEnums.LOMode loMode = MacEnumConverter.ToMacEnum(aHashLOMapping.Mapping(3, AcquisitionTech.Tradit, 0.0, double.NaN, PNOMappingTable.Scalar));
            return loMode;

        }

        /// <summary>
        /// Detects if current presentation is WPF presentation (as opposed to C# based).
        /// </summary>
        /// <returns>True if current presentation is WPF (as opposed to C# based).</returns>
        static public bool IsWpfPresentation()
        {
            bool isWpf = false;
            // When no presentation service is registered the method returns false, as it does for
            // any UI type other than Wpf.
            IPresentation presentation = InstrumentServiceProvider.GetService<IPresentation>();

            if (presentation != null)
            {
                switch (presentation.CurrentPresentation)
                {
                    case UiType.Wpf:
                        isWpf = true;
                        break;
                }
            }

            return isWpf;
        }
        
        /// <summary>
        /// Previews the RBW that the auto setting would choose, without changing the parameter. For
        /// frequencies from 1e4 up to but not including 9.9e6 the candidate is freq / 5; otherwise
        /// it is 4e6. The parameter's entry quantizer then adjusts the candidate, so 5e6 yields an
        /// adjusted 1e6 and 1e8 an adjusted 4e6. With auto off, the current RBW value is returned.
        /// </summary>
        static public double PreviewRbw(bool autoRbw, IFrequencyParameter rbw, double freq)
        {
            if (autoRbw)
            {
                bool useDefaultRBW = ((freq >= 1e4) && (freq < 9.9e6)) ? true : false;
                double rbwValue = useDefaultRBW ? (freq / 5) : 4e6;
                return rbw.EntryQuantizer.AdjustValue(rbwValue);
            }
            else
            {
                return rbw.Value;
            }
        }
        
        /// <summary>
        /// Picks the frequency at which ENR is looked up for point counter. Each branch reads an
        /// array entry only when the index is in range and otherwise leaves 0, so an out-of-range
        /// counter returns 0 rather than throwing. isCalEnr affects only converter and Stage DUTs.
        /// </summary>
        static public double GetEnrFreq(IDataDictionary data, int counter, bool isCalEnr)
        {
            double measFreq = 0;
            IEnumParameter dutType = data.SafeGet<IEnumParameter>(NameStrings.DUT);
            IBooleanParameter sysDownConv = data.SafeGet<IBooleanParameter>(NameStrings.SysDownConv);
            IEnumParameter extLOModeEnum = data.SafeGet<IEnumParameter>(Names.NFSysLOFreqMode);
            IEnumParameter loModeEnum = data.SafeGet<IEnumParameter>(NameStrings.LOFreqMode);
            double[] measFreqDoubleArray = (double[])data.SafeGet<IListParameter>(NameStrings.MeasFreqList).Value.ToArray();
            double[] rfFreqDoubleArray = (double[])data.SafeGet<IListParameter>(NameStrings.RFFrequencyList).Value.ToArray();
            double[] ifFreqDoubleArray = (double[])data.SafeGet<IListParameter>(NameStrings.IFFrequencyList).Value.ToArray();
            double[] lOFreqDoubleArray = (double[])data.SafeGet<IListParameter>(NameStrings.LOFrequencyList).Value.ToArray();

            switch ((DUTTypes)dutType.Value)
            {
                // An amplifier without system downconversion uses the measurement frequency list.
                // With system downconversion, an upper sideband uses the system LO: the fixed
                // value when NFSysLOFreqMode is Auto, otherwise the LO list entry. Any other
                // sideband uses the RF list entry.
                case DUTTypes.Amplifier:
                    {
                        if (sysDownConv.Value == true)
                        {
                            if ((SideBandTypes)GetSysDownconvSideband(data).Value == SideBandTypes.Upper)
                            {
                                // This branch reads the system LO mode (Names.NFSysLOFreqMode),
                                // while the converter branches below read the DUT LO mode
                                // (LOFreqMode).
                                if ((ExtLOMode)extLOModeEnum.Value == ExtLOMode.Auto)
                                {

                                    measFreq = data.SafeGet<IFrequencyParameter>(NameStrings.LOFixedFreqSystDownConv).Value;
                                }
                                else
                                {

                                    if (lOFreqDoubleArray.Length > counter)
                                    {
                                        measFreq = lOFreqDoubleArray[counter];
                                    }
                                }

                            }
                            else
                            {
                                if (rfFreqDoubleArray.Length > counter)
                                {
                                    measFreq = rfFreqDoubleArray[counter];
                                }
                            }

                        }
                        else
                        {
                            if (measFreqDoubleArray.Length > counter)
                            {
                                measFreq = measFreqDoubleArray[counter];
                            }
                        }

                        break;
                    }

                // During ENR calibration a downconverter uses the IF list. Otherwise an upper
                // sideband uses the LO: the value from GetCurrentLOFixedFreq in Auto LO mode, or
                // the LO list entry otherwise. Any other sideband uses the RF list. GetDUTSideband
                // returns a parameter here because the DUT is a downconverter.
                case DUTTypes.DownConverter:
                    {

                       if (isCalEnr == true)
                        {
                            if (ifFreqDoubleArray.Length > counter)
                            {
                                measFreq = ifFreqDoubleArray[counter];

                            }
                        }
                        else
                        {
                            if ((SideBandTypes)GetDUTSideband(data).Value == SideBandTypes.Upper)
                            {
                                if ((ExtLOMode)loModeEnum.Value == ExtLOMode.Auto)
                                {
                                    measFreq = GetCurrentLOFixedFreq(data).Value;
                                }
                                else
                                {

                                    if (lOFreqDoubleArray.Length > counter)
                                    {
                                        measFreq = lOFreqDoubleArray[counter];
                                    }
                                }

                            }
                            else
                            {

                                if (rfFreqDoubleArray.Length > counter)
                                {
                                    measFreq = rfFreqDoubleArray[counter];
                                }



                            }
                        }

                        break;
                    }
                // Makes the same selection as the downconverter branch, reading the upconverter
                // sideband parameter through GetDUTSideband.
                case DUTTypes.UpConverter:
                    {
                       if (isCalEnr == true)
                        {
                            if (ifFreqDoubleArray.Length > counter)
                            {
                                measFreq = ifFreqDoubleArray[counter];
                            }
                        }
                        else
                        {
                            if ((SideBandTypes)GetDUTSideband(data).Value == SideBandTypes.Upper)
                            {
                                if ((ExtLOMode)loModeEnum.Value == ExtLOMode.Auto)
                                {
                                    measFreq = GetCurrentLOFixedFreq(data).Value;

                                }
                                else
                                {
                                    if (lOFreqDoubleArray.Length > counter)
                                    {
                                        measFreq = lOFreqDoubleArray[counter];
                                    }
                                }
                            }
                            else
                            {

                                if (rfFreqDoubleArray.Length > counter)
                                {
                                    measFreq = rfFreqDoubleArray[counter];

                                }


                            }
                        }

                        break;
                    }

                // Stage and unknown DUT types use the IF list during calibration and the RF list
                // otherwise, with no sideband or LO check.
                case DUTTypes.Stage:
                default:
                    {
                       if (isCalEnr == true)
                        {
                            if (ifFreqDoubleArray.Length > counter)
                            {
                                measFreq = ifFreqDoubleArray[counter];

                            }
                        }
                        else
                        {
                            if (rfFreqDoubleArray.Length > counter)
                            {
                                measFreq = rfFreqDoubleArray[counter];
                            }
                        }

                        break;
                    }
            }

            return measFreq;

        }

        /// <summary>
        /// Returns 4 only when three conditions hold: the database holds a MechAttenStepSize entry,
        /// the attenuator is not single limited, and the entry equals the double 2.0. Every other
        /// case returns 10. The 2.0.Equals check is false for a boxed int 2 or a float, so the
        /// entry must be stored as a double.
        /// </summary>
        static public int GetAttenuationStepSize(IDataDictionary data)
        {
            Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            object atteunateionStepData = hashInstrumentDatabase["MechAttenStepSize"];

            if(atteunateionStepData == null)
            {
                return 10;
            }
            
            if (InputOutputUtility.IsSingleLimitedAttenuator(data))
            {
                return 10;
            }

            if(! 2.0.Equals(atteunateionStepData))
            {
                return 10;
            }

            return 4;
        }

        /// <summary>
        /// Non-NFA instruments get a fixed default stop of 3e9. NFA instruments use the nominal
        /// default stop from the database, capped at 4e10, so 5e10 becomes 4e10 while 2.65e10
        /// stays. The nominal entry is unboxed only on the NFA path, so it must exist there.
        /// </summary>
        static public double GetDefaultStopFreq(IDataDictionary data)
        {
            Hashtable hashInstrumentDatabase = (Hashtable)data["PlatformDatabase"];
            const double maximumAcceptedDefaultStopFrequency = 4e10;
            const double defaultMaxSpecNAUStopFreq = 3e9;

            if(IsNfa(data) == false)
            {
                return defaultMaxSpecNAUStopFreq;
            }
            else
            {
                double nominalStopFrequency = (double)hashInstrumentDatabase[InstrumentPlatformDatabaseKey.StopDefaultNominal];

                return Math.Min(nominalStopFrequency, maximumAcceptedDefaultStopFrequency);
            }
        }

        /// <summary>
        /// The default center is the midpoint between a fixed 1e7 start and GetDefaultStopFreq.
        /// With the non-NFA stop of 3e9 it is (1e7 + 3e9) / 2 = 1.505e9.
        /// </summary>
        static public double GetyDefaultCF(IDataDictionary data)
        {
            double defaultCF;
            double flo = GetDefaultStopFreq(data);
            double fStart = 1e7;

            defaultCF = (fStart + flo) / 2;
            return defaultCF;
        }

        /// <summary>
        /// The default span is GetDefaultStopFreq minus the fixed 1e7 start, so 3e9 − 1e7 = 2.99e9;
        /// this is the same range that GetyDefaultCF centers on.
        /// </summary>
        static public double GetDefaultSpan(IDataDictionary data)
        {
            double defaultSpan;
            double defaultStopFreq = GetDefaultStopFreq(data);
            double defaultStartFreq = 1e7;

            defaultSpan = defaultStopFreq - defaultStartFreq;
            return defaultSpan;
        }

        /// <summary>
        /// Returns 44e9 when the default stop is above 2.65e10 and 30e9 otherwise. A stop of
        /// exactly 2.65e10 gives 30e9, and non-NFA instruments, with their 3e9 stop, always get
        /// 30e9.
        /// </summary>
        static public double GetDefaultLOFixedFreq(IDataDictionary data)
        {
            double defaultLOFixedFrequency;
            double defaultStopFreq = GetDefaultStopFreq(data);
            const double threshold = 2.65e10;
            if (defaultStopFreq > threshold)
            {
                defaultLOFixedFrequency = 44000000000; //44e9
            }
            else
            {
                defaultLOFixedFrequency = 30000000000; //30e9
            }
            return defaultLOFixedFrequency;
        }

        /// <summary>
        /// ContainsKey guards the unboxing, so a database without the NFA flag counts as not NFA;
        /// when present, the entry must be a bool.
        /// </summary>
        static public bool IsNfa(IDataDictionary data)
        {
            Hashtable hashInstrumentDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            return (hashInstrumentDatabase.ContainsKey(NameStrings.IsNFA) && ((bool)hashInstrumentDatabase[NameStrings.IsNFA]));
        }
    }

}
