using System;
using System.Collections.Generic;
using System.Web;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Measurements;
using System.Text.RegularExpressions;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.VSA;
using YUnitType = BriroDor.Types.YUnitType;


namespace BriroDor.Measurements
{
    /// <summary>
    /// EMI Utility methods
    /// </summary>
    static public class EmiUtilities
    {
        /// <summary>
        /// Check if specified unit is one of Antenna-specific unit
        /// </summary>
        /// <param name="unit">amplitude unit to check</param>
        /// <returns>retun true if specified unit is Antenna unit. Otherwise false</returns>
        public static bool IsAntennaUnit(IAmplitudeUnitParameter unit)
        {
            return IsAntennaUnit(unit.Value);
        }

        /// <summary>
        /// Check if specified unit is one of Antenna-specific unit
        /// </summary>
        /// <param name="unit">amplitude unit to check</param>
        /// <returns>retun true if specified unit is Antenna unit. Otherwise false</returns>
        public static bool IsAntennaUnit(AntennaAmplitudeUnit unit)
        {
            // Only field-strength, power-density and magnetic units count, with or without /MHz.
            // Voltage, current and power units return false.
            return unit.Equals(AntennaAmplitudeUnit.DecibelMicrovoltPerMeter) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelMicroamperePerMeter) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelMicrowattPerMeter2) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelPicotesla) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelGauss) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelMicrovoltPerMeterPerMHz) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelMicroamperePerMeterPerMHz) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelMicrowattPerMeter2PerMHz) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelPicoteslaPerMHz) ||
                unit.Equals(AntennaAmplitudeUnit.DecibelGaussPerMHz);
        }

        /// <summary>
        /// Get YUnitType by YUnit
        /// </summary>
        /// <param name="YUnit">YUnit type</param>
        /// <returns>YUnitType</returns>
        public static YUnitType GetYUnitType(IAmplitudeUnitParameter YUnit)
        {
            // Each per-MHz unit maps to the same YUnitType as its plain unit. Units not listed,
            // such as Decibel, fall back to LogDBM.
            switch (YUnit.Value)
            {
                case AntennaAmplitudeUnit.DecibelMilliwatt: return YUnitType.LogDBM;
                case AntennaAmplitudeUnit.Volt: return YUnitType.LinearVolt;
                case AntennaAmplitudeUnit.Ampere: return YUnitType.LinearAmpere;
                case AntennaAmplitudeUnit.DecibelGauss:
                case AntennaAmplitudeUnit.DecibelGaussPerMHz: return YUnitType.LogDBG;
                case AntennaAmplitudeUnit.DecibelMicroampere:
                case AntennaAmplitudeUnit.DecibelMicroamperePerMHz: return YUnitType.LogDBUA;
                case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
                case AntennaAmplitudeUnit.DecibelMicroamperePerMeterPerMHz: return YUnitType.LogDBUAM;
                case AntennaAmplitudeUnit.DecibelMicrovolt:
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMHz: return YUnitType.LogDBUV;
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter:
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeterPerMHz: return YUnitType.LogDBUVM;
                case AntennaAmplitudeUnit.DecibelMillivolt:
                case AntennaAmplitudeUnit.DecibelMillivoltPerMHz: return YUnitType.LogDBMV;
                case AntennaAmplitudeUnit.DecibelMilliampere:
                case AntennaAmplitudeUnit.DecibelMilliamperePerMHz: return YUnitType.LogDBMA;
                case AntennaAmplitudeUnit.Watt: return YUnitType.LinearWatt;
                case AntennaAmplitudeUnit.DecibelPicowatt:
                case AntennaAmplitudeUnit.DecibelPicowattPerMHz: return YUnitType.LogDBPW;
                case AntennaAmplitudeUnit.DecibelPicotesla:
                case AntennaAmplitudeUnit.DecibelPicoteslaPerMHz: return YUnitType.LogDBPT;
                case AntennaAmplitudeUnit.DecibelMicrowattPerMeter2:
                case AntennaAmplitudeUnit.DecibelMicrowattPerMeter2PerMHz: return YUnitType.LogDBUWM2;
                default: return YUnitType.LogDBM;
            }
        }
        
        /// <summary>
        /// To display a maximum of 5 characters 
        /// </summary>
        public static string TruncateYLogUnit(string temp)
        {
            // IndexOf returns -1 when there is no space. Together with length > 0, this means text
            // with no space, or with a leading space, is returned unchanged.
            int length = temp.IndexOf(' ');

            if (length < temp.Length && length > 0)
            {
                if (length > 5)
                {
                    length = 5;
                    // In this pattern '.' matches any character. For example, "0.0012 dBm" has a
                    // first five characters of "0.001", which match, so the result is "0.00".
                    Regex valueExp = new Regex("0.00");
                    if (valueExp.IsMatch(temp.Substring(0, length)))
                        
                        temp = "0.00";
                      else
                        temp = temp.Substring(0, length);
                 }
                else
                    temp = temp.Substring(0, length);
            }

            return temp;
        }

        /// <summary>
        /// Method returns a new dlbCenterOfBucket, using a beta angle for the upper and lower overlapping measurements 
        /// It returns the original dblCenterOfBucket if the calculation is erroneous.
        /// </summary>
        /// <param name="dblCenterOfBucket">inherited from original method's dblCenterOfBucket</param>
        /// <param name="dblBucketWidthLower">lower bucket width parameter</param>
        /// <param name="rbwxLower">lower Rbws in Hz</param>
        /// <param name="dblDeltaALower">the value of (A -  Afilter_x) in dB i.e. A - (Aref_x -A(Origin_x))</param>
        /// <param name="dblBucketWidthUpper">upper bucket width parameter</param>
        /// <param name="rbwxUpper">upper Rbws in Hz</param>
        /// <param name="dblDeltaAUpper">the value of (A - Afilter_x) in dB</param>
        /// <returns>Adjusted new dblCenterOfBucket according to the value of beta angle. </returns>
 
        public static double PerformZoom(
            double dblCenterOfBucket,

            double dblBucketWidthLower,
            double rbwxLower,
            double dblDeltaALower,

            double dblBucketWidthUpper,
            double rbwxUpper,
            double dblDeltaAUpper)
        {
            // The lower part...
            double inDB = dblDeltaALower / 3.0;    // Rbw-specific constant: dblDeltaA is in dB. Divided by n dB

            // The lower edge starts at center minus half the lower bucket and moves up by half an
            // RBW times sqrt(|ΔA|/3). For example, center 1e6, width 1e5, RBW 9e3 and ΔA 12 give
            // sqrt(4)=2, so the edge is 1e6-5e4+9e3 = 959000. The sign of ΔA is dropped by
            // Math.Abs.
            double dblLowerZoomed = dblCenterOfBucket - 0.5 * dblBucketWidthLower + 0.5 * rbwxLower * Math.Sqrt(Math.Abs(inDB));

            // The upper part...
            inDB = dblDeltaAUpper / 3.0;

            // Cisipr(US)- if Elementary and Reference Pt Rbw not same, inDB = 0. Note, no zoomening required for x = {2} (As Cisipr(US)- Elementary and Reference Pt Rbw are same only for x = {2})
            double dblUpperZoomed = dblCenterOfBucket + 0.5 * dblBucketWidthUpper - 0.5 * rbwxUpper * Math.Sqrt(Math.Abs(inDB));


            // Abs makes the width independent of which zoomed edge ends up higher, even when the
            // edges cross.
            double dblZoomedWidth = Math.Abs(dblLowerZoomed - dblUpperZoomed) ;

            // The threshold is 10% of the geometric mean of the two RBWs. For example, 9 kHz and
            // 120 kHz give sqrt(1.08e9) ≈ 32863, so the threshold is about 3286 Hz. With the
            // numbers above, the width is 82000, so the original center is kept.
            if (dblZoomedWidth < 0.1 * (Math.Sqrt(rbwxLower * rbwxUpper)))
            {
                // The midpoint replaces the center only when the edges are this close and at least
                // one ΔA is positive. With both ΔA at zero or below, the input center is always
                // returned.
                if (dblDeltaALower > 0.0 || dblDeltaAUpper > 0.0)   // Override with new dblCenterOfBucket. 
                {
                    return 0.5 * (dblLowerZoomed + dblUpperZoomed) ;
                }
            }

            return dblCenterOfBucket;
        }

        /// <summary>
        /// Get the default sweep point for Speed More
        /// </summary>
        /// <param name="maxFreq">The frequency limit</param>
        public static int GetCisprEorMILStd_More1GHzDefaultSweepPoint(double maxFreq)
        {
            // Bounds are inclusive at the top. For example, exactly 3 GHz gives 4001 and 3.0000001
            // GHz gives 5201. Anything above 13.2 GHz gives 34001.
            if (maxFreq <= 3e9)
            {
                return 4001;
            }
            else if (maxFreq <= 3.6e9)   // 3.0 - 3.6
            {
                return 5201;
            }
            else if (maxFreq <= 7.0e9)   // 3.6 - 7.0
            {
                return 12001;
            }
            else if (maxFreq <= 7.5e9)   // 7.0 - 7.5
            {
                return 13001;
            }
            else if (maxFreq <= 8.4e9)   // 7.5 - 8.4
            {
                return 14801;
            }
            else if (maxFreq <= 13.2e9)  // 8.4 - 13.2
            {
                return 24401;
            }
            return 34001;  // 13.2 - 26.
        }

        /// <summary>
        /// Remove special char
        /// </summary>
        /// <param name="input">string</param>
        /// <returns>string</returns>
        public static string RemoveSpecialChar(string input)
        {
            // Two different code points are handled: the micro sign and the Greek small mu. Only
            // the first one found is replaced, so text holding both keeps the Greek mu.
            if (input.Contains("µ"))
            {
                return input.Replace("µ", "u");
            }
            else if (input.Contains("μ"))
            {
                return input.Replace("μ", "u");
            }

            return input;
        }
           

        /// <summary>
        /// Checks for any change in the status bits and take necessary action
        /// </summary>
        public static void ProcessStatusBits(System.Collections.Hashtable statusbits, IMeasurementStatusBitsManager _statusBitsManager)
         {
             // A null table returns before the message service is looked up.
             if (statusbits == null)
             {
                 return;
             }
             IMessageService msgServ = InstrumentServiceProvider.GetService<IMessageService>();
             // When both overloads are reported, the ADC bit is dropped from the table so that
             // only the preselector overload is raised by SetStatusBits below.
             if (statusbits.Contains(StatusQuestionableIntegrity.RFPreselectorOverRange) && statusbits.Contains(StatusQuestionableIntegrity.ADCOverRange))
             {
                 statusbits.Remove(StatusQuestionableIntegrity.ADCOverRange);
                 // this is to clear the ADCOverRange bit in the stausbits collection for the ADC Overload Question that
                 //is being displayed in the Softpanel. If this is not done (and the question is being viewed) the
                 //MMEM:LOAD commands that execute in the MOdifyStatusBits call will result in ADC overranges being falsly reported
                 //in the Softpanel regardless of the actual state of that bit.
                 if (_statusBitsManager.AdcOverloadState)
                 {
                     _statusBitsManager.AdcOverloadState = false;
                     msgServ.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                 }
             }
             else if (!statusbits.Contains(StatusQuestionableIntegrity.RFPreselectorOverRange) && statusbits.Contains(StatusQuestionableIntegrity.ADCOverRange))
             {
                 // With only the ADC overload present, any preselector overload still latched from
                 // an earlier call is cleared.
                 if (_statusBitsManager.RfPreselOverloadedStatusBit)
                 {
                     _statusBitsManager.RfPreselOverloadedStatusBit = false;
                     msgServ.ClearStatusBit(StatusQuestionableIntegrity.RFPreselectorOverRange);
                 }
             }
             else if (statusbits.Contains(StatusQuestionableIntegrity.RFPreselectorOverRange) && !statusbits.Contains(StatusQuestionableIntegrity.ADCOverRange))
             {
                 // With only the preselector overload present, any latched ADC overload is
                 // cleared.
                 if (_statusBitsManager.AdcOverloadState)
                 {
                     _statusBitsManager.AdcOverloadState = false;
                     msgServ.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                 }
             }
             ((IStatusBitsManager)_statusBitsManager).SetStatusBits(statusbits);
                
         }

        public enum AmplitudeUnitPowerWithPMHz
        {
            [GuiName("dBm"),
            ScpiName("DBMw"),
            PrefixNotAllowed]
            DecibelMilliwatt,
            /// <summary>
            /// Members without GuiName or ScpiName attributes still take up an enum value.
            /// </summary>
            Decibel, // NOT SUPPORTED
            [GuiName("W"),
            ScpiName("W")]
            Watt, // NOT SUPPORTED
            [GuiName("V"),
            ScpiName("V")]
            Volt, // NOT SUPPORTED
            [GuiName("A"),                            // indeed should be "A"
            ScpiName("A")]                            // indeed should be "AMP"
            Ampere, // NOT SUPPORTED
            [GuiName("dBmV"),
            ScpiName("DBMV"),
            PrefixNotAllowed]
            DecibelMillivolt,
            [GuiName("dBµV"),
            ScpiName("DBUV"),
            PrefixNotAllowed]
            DecibelMicrovolt,
            [GuiName("dBmA"),
            ScpiName("DBMA"),
            PrefixNotAllowed]
            DecibelMilliampere,    // dBmA
            [GuiName("dBµA"),
            ScpiName("DBUA"),
            PrefixNotAllowed]
            DecibelMicroampere,    // dBµA
            DecibelMicrowatt,// NOT SUPPORTED
            [GuiName("dBpW"),
            ScpiName("DBPW"),
            PrefixNotAllowed]
            DecibelPicowatt,
            [GuiName("dBµV/m"),
            ScpiName("DBUVM"),
            PrefixNotAllowed]
            DecibelMicrovoltPerMeter, // NOT SUPPORTED  dB uV/m
            [GuiName("dBµA/m"),
            ScpiName("DBUAM"),
            PrefixNotAllowed]
            DecibelMicroamperePerMeter,  // dB uA/m
            [GuiName("dBpT"),
            ScpiName("DBPT"),
            PrefixNotAllowed]
            DecibelPicotesla,    // dB pT
            [GuiName("dBG"),
            ScpiName("DBG"),
            PrefixNotAllowed]
            DecibelGauss,      // dB G


            [GuiName("dBmV/MHz"),
            ScpiName("DBMV_MHZ"),
            PrefixNotAllowed]
            DecibelMillivoltPerMHz = 16,    // dBmV/MHz
            [GuiName("dBmA/MHz"),
            ScpiName("DBMA_MHZ"),
            PrefixNotAllowed]
            DecibelMilliamperePerMHz,    // dBmA/MHz
            [GuiName("dBµV/MHz"),
            ScpiName("DBUV_MHZ"),
            PrefixNotAllowed]
            DecibelMicrovoltPerMHz,    // dBuV/MHz
            [GuiName("dBµA/MHz"),
            ScpiName("DBUA_MHZ"),
            PrefixNotAllowed]
            DecibelMicroamperePerMHz,    // dBuA/MHz
            [GuiName("dBpW/MHz"),
            ScpiName("DBPW_MHZ"),
            PrefixNotAllowed]
            DecibelPicowattPerMHz,
            [GuiName("dBµV/m/MHz"),
            ScpiName("DBUV_MMHZ"),
            PrefixNotAllowed]
            DecibelMicrovoltPerMeterPerMHz, // NOT SUPPORTED  dB uV/m
            [GuiName("dBµA/m/MHz"),
            ScpiName("DBUA_MMHZ"),
            PrefixNotAllowed]
            DecibelMicroamperePerMeterPerMHz,  // dB uA/m
            [GuiName("dBpT/MHz"),
            ScpiName("DBPT_MHZ"),
            PrefixNotAllowed]
            DecibelPicoteslaPerMHz,    // dB pT
            [GuiName("dBG/MHz"),
            ScpiName("DBG_MHZ"),
            PrefixNotAllowed]
            DecibelGaussPerMHz,      // dB G
        }

        /// <summary>
        /// Get the signal list EMC standard description
        /// </summary>
        /// <param name="type">The SignalListEMCStd</param>
        /// <returns>String</returns>
        public static string GetSigListEmcStdDesc(SignalListEMCStd type)
        {
            switch (type)
            {
                case SignalListEMCStd.ThreedB:
                    return "-3 dB";
                case SignalListEMCStd.SixdB:
                    return "-6 dB";
                case SignalListEMCStd.Noise:
                    return "Noise";
                case SignalListEMCStd.Impulse:
                    return "Impulse";
                case SignalListEMCStd.MIL:
                    return "MIL";
                default:
                    return "CISPR";
            }
        }

        /// <summary>
        /// Get signal list EMC standard from description
        /// </summary>
        /// <param name="desc">The signal list EMC standard description</param>
        /// <returns>The Sigal List EMC standard</returns>
        public static SignalListEMCStd GetSigListEmcStdFromDesc(string desc)
        {
            // Matches are exact, case-sensitive strings. "None" is read as -3 dB, and any unknown
            // text, including null, gives CISPR. The strings from GetSigListEmcStdDesc, such as
            // "-3 dB", only match where listed here.
            switch (desc)
            {
                default:
                    return SignalListEMCStd.CISPR;
                case @"MIL":
                    return SignalListEMCStd.MIL;
                case @"-3":
                case @"None":
                    return SignalListEMCStd.ThreedB;
                case @"-6":
                    return SignalListEMCStd.SixdB;
                case @"Noise":
                    return SignalListEMCStd.Noise;
                case @"Impulse":
                    return SignalListEMCStd.Impulse;
            }
        }

        /// <summary>
        /// Get the signal list EMC standard
        /// </summary>
        /// <param name="emcStandard">The EMC standard</param>
        /// <param name="rbwFilterBw">The rbw filter BW</param>
        /// <returns>The signal list EMC Standard</returns>
        public static SignalListEMCStd GetSigListEmcStd(EmcStandard emcStandard, RbwFilterBw rbwFilterBw)
        {
            switch (emcStandard)
            {
                case EmcStandard.CISPR:
                    // An RBW filter type not listed under CISPR falls back to -3 dB.
                    switch (rbwFilterBw)
                    {
                        case RbwFilterBw.Bw3db:
                        default:
                            return SignalListEMCStd.ThreedB;
                        case RbwFilterBw.Bw6db:
                            return SignalListEMCStd.SixdB;
                        case RbwFilterBw.BwNoise:
                            return SignalListEMCStd.Noise;
                        case RbwFilterBw.BwImpulse:
                            return SignalListEMCStd.Impulse;
                    }
                case EmcStandard.Mil:
                    return SignalListEMCStd.MIL;
                // Standards other than CISPR and MIL are reported as CISPR.
                default:
                    return SignalListEMCStd.CISPR;
            }
        }

        /// <summary>
        /// Adds the LISN dependents
        /// </summary>
        /// <param name="meas">The measurment</param>
        /// <param name="dependencyResolver">The dependency resolver</param>
        public static void AddLISNDepInfos(IMeasurement meas, DependencyResolver dependencyResolver)
        {
            // The four LISN dependency infos are always added. The eight data tables are wired
            // only when the license is present.
            bool licensed = LicenseUtil.IsFeatureLicensed("LISNLicense");
            // get data dictionary
            IDataDictionary data = ((IDataContainer)meas).DataDictionary;

            // setting dependency on LISN parameters
            dependencyResolver.Add(new LISNTypeDepInfo(data));
            dependencyResolver.Add(new LISNUserPortLineDepInfo(data));
            dependencyResolver.Add(new LISNPEDepInfo(data));
            dependencyResolver.Add(new LISNHighPassDepInfo(data));

            if (licensed)
            {
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 0", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 1", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 2", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 3", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 4", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 5", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 6", false));
                dependencyResolver.Add(new PureSuperiorDepInfo(data, "LISN Data 7", false));
            }
        }

        /// <summary>
        /// Adds the Dependency Infos
        /// </summary>
        /// <param name="resolver">The resolver</param>
        /// <param name="data">The Idata Dictionary</param>
        /// <param name="meas">The Meas</param>
        public static void AddDependencyInfo(DependencyResolver resolver, IDataDictionary data, IMeasurement meas)
        {
            // The order of addition is the order these are handed to the resolver.
            resolver.Add(new ESUGainStateDepInfo(data));
            resolver.Add(new EMCStdDepInfo(data));
            resolver.Add(new MeterStateDepInfo(meas));
            resolver.Add(new MeterDetectorDepInfo(meas));
            resolver.Add(new MeasTimeDepInfo(data));
        }

        /// <summary>
        /// Gets the Band Break Frequency
        /// </summary>
        /// <param name="bandIndex">The 0 based band index</param>
        /// <param name="start">The Start Frequency</param>
        /// <param name="stop">The Stop Frequency</param>
        /// <param name="numOfBand">The number of bands</param>
        /// <param name="scaleType">The frequency scale type</param>
        public static double GetBandBreakFreq(double bandIndex, double start, double stop, int numOfBand, ScaleType scaleType)
        {
            // Perform Log
            if (scaleType == ScaleType.Log)
            {
                // In log scale the span is split evenly in decades, not in hertz. The +1 makes
                // band 0 end one band width above start, so index numOfBand-1 returns stop. For
                // example, start 1e6, stop 1e9, 3 bands, index 0 gives 10^7. This needs start and
                // stop above zero.
                double y = (bandIndex + 1) * ((Math.Log(stop, 10) - Math.Log(start, 10)) / numOfBand) + (Math.Log(start, 10)); // +1 to avoid band break at span min
                return Math.Pow(10, y);
            }
            else // Perform Linear scale
            {
                // With a linear scale, start 0, stop 100, 4 bands and index 0 give 25, and index 3
                // gives 100.
                return (bandIndex + 1) * ((stop - start) / numOfBand) + start; // +1 to avoid band break at span min
            }
        }

        /// <summary>
        /// For use with the EMCNumMetersGroup.  Makes certain meters that are updated
        /// via a limit trace update are enabled.  As the trace is replaced, the meters
        /// must be updated.
        /// </summary>
        /// <param name="meas">The EMI Measurement</param>
        /// <param name="data">The IDataDictionary</param>
        /// <param name="limitNum">The limit number</param>
        public static void UpdateMetersLimit(IDataDictionary data, int limitNum, IEMIMeasurement meas)
        {
            IFrequencyParameter center = data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            IBooleanParameterArray limitDisplayList = data.SafeGet<IBooleanParameterArray>(Names.BargraphLimitDisplay);
            IAmplitudeParameterArray limitAmplitudeList = data.SafeGet<IAmplitudeParameterArray>(Names.BargraphLimitAmplitude);
            IEnumParameterArray useLimitLineList = data.SafeGet<IEnumParameterArray>(Names.UseLimitLine);

            for (int i = 0; i < limitDisplayList.Size; i++)
            {
                // UseLimitLine values are offset by one from limit numbers, so value k selects
                // limit k-1. The loop runs to the display array size, so the other two arrays must
                // be at least as long.
                if ((int)useLimitLineList[i].Value - 1 == limitNum)
                {
                    // The bar graph limit is the limit's Y value at the current center frequency.
                    limitAmplitudeList[i].Value = meas.GetLimitYAtFreq(limitNum, center.Value);
                }
            }
        }

        /// <summary>
        /// Calculate the region for display, referring to the dependent limits
        /// </summary>
        public static int[] CalculateDisplayRegion(IEMIMeasurement meas, int limitNum)
        {
            int traceNum = meas.GetTraceNum(limitNum);
            // The length is taken before any breaks are appended, so j walks only the original
            // start/end pairs. Entries added by AddDepLimitBreak land at the end of the list and
            // are not treated as pairs in this pass.
            int parentRegionLength = meas.GetDisplayRegion(limitNum).Count;
            List<int> parentDRegion = new List<int>(meas.GetDisplayRegion(limitNum));

            //search the parent limit first
            for (int i = limitNum - 1; i >= 0; i--)
            {
                if (traceNum == meas.GetTraceNum(i) && meas.GetLimitOn(i)) //search active limit with the same trace
                {
                    //start of this child limit is smaller than start of curr limit, and end of this child limit is smaller than end of curr limit
                    for (int j = 0; j < parentRegionLength; j += 2)
                    {
                        AddDepLimitBreak(parentDRegion, meas.GetDisplayRegion(i), j);
                    }
                }
            }

            // Breaks are appended out of order, so the list is sorted before it is returned as
            // ascending region bounds.
            parentDRegion.Sort();
            int[] output = new int[parentDRegion.Count];
            for (int i = 0; i < parentDRegion.Count; i++)
            {
                output[i] = parentDRegion[i];
            }

            return output;
        }

        /// <summary>
        /// Adds the dependent limit breaks
        /// </summary>
        /// <param name="parentLimDRegion">The Parent Limit Dependent Region</param>
        /// <param name="depLimDRegion">The Dependent Limit Dependent Region</param>
        /// <param name="index">The index</param>
        public static void AddDepLimitBreak(List<int> parentLimDRegion, List<int> depLimDRegion, int index)
        {
            int parentRegionStart = parentLimDRegion[index];
            int parentRegionEnd = parentLimDRegion[index + 1];

            //find break point that is in the dependent limit range
            for (int k = 0; k < depLimDRegion.Count; k++)
            {
                int depPoint = depLimDRegion[k];
                // Zero entries in the dependent region are skipped and add no break.
                if (depPoint == 0) //region breaks only on every 2 limit frequencies
                {
                    continue;
                }
                else if (depPoint > parentRegionStart && depPoint < parentRegionEnd)
                {
                    // Even k is the start of a dependent segment. The parent segment is closed one
                    // point before it (depPoint-1), and depPoint is added once. depPoint-1 is not
                    // checked for duplicates.
                    if (k % 2 == 0) //odd break point
                    {
                        parentLimDRegion.Add(depPoint - 1); //break at once less
                        if (!parentLimDRegion.Contains(depPoint))
                        {
                            parentLimDRegion.Add(depPoint);
                        }
                    }
                    else //even break point
                    {
                        if (!parentLimDRegion.Contains(depPoint))
                        {
                            parentLimDRegion.Add(depPoint);
                        }
                        // Odd k is the end of a dependent segment. The parent resumes one point
                        // after it.
                        parentLimDRegion.Add(depPoint + 1);
                    }
                }
                else if (depPoint == parentRegionStart) //if matches, make sure the intersected limit segment is gone
                {
                    // The parent segment start is moved in place, so the segment starts one
                    // point later instead.
                    parentLimDRegion[index] = depPoint + 1; //break at this point as child limit begins at once greater
                }
                else if (depPoint > parentRegionEnd) //both points already passed, should be no need to check anymore
                {
                    // Once a dependent point passes the parent end, the rest are skipped. This
                    // assumes the dependent region is in ascending order.
                    break;
                }
            }
        }

        /// <summary>
        /// Post a warning value clipped to minimum
        /// </summary>
        public static void PostWarningValueClippedToMin(double originalValue, double minValue)
        {
            IMessageService msgServ = InstrumentServiceProvider.GetService<IMessageService>();
            // The warning is skipped when no message service is registered. The values are
            // formatted with the current culture.
            if (msgServ != null)
            {
                string warningMessage = string.Format(ApplicationResourceHelper.GetMessage(CommonResources.ValueIsClipped_LL), originalValue.ToString(), minValue.ToString());
                msgServ.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, warningMessage);
            }
        }


        /// <summary>
        /// Post a warning value clipped to max
        /// </summary>
        public static void PostWarningValueClippedToMax(double originalValue, double maxValue)
        {
            IMessageService msgServ = InstrumentServiceProvider.GetService<IMessageService>();
            // The warning is skipped when no message service is registered, as for the minimum
            // case.
            if (msgServ != null)
            {
                string warningMessage = string.Format(ApplicationResourceHelper.GetMessage(CommonResources.ValueIsClipped_UL), originalValue.ToString(), maxValue.ToString());
                msgServ.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, warningMessage);
            }
        }

        /// <summary>
        /// Get a string for a band in list
        /// </summary>
        /// <param name="rowIndex">The row Index</param>
        /// <param name="rbwList">The RBW List</param>
        /// <param name="rbwTypeList">The RBW type list</param>
        /// <returns>The string for displaying rbw in list</returns>
        public static string GetRbw(int rowIndex, SAListParameter<double> rbwList, SAListParameter<SignalListEMCStd> rbwTypeList)
        {
            // The format string is set on the shared list value each call, before any value is
            // read.
            rbwList.Value.FormatString = "{0:A3}Hz";

            // A NaN bandwidth marks a row with no RBW and shows "---".
            if (Double.IsNaN(rbwList.Value[rowIndex]))
            {
                return "---";
            }
            if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.ThreedB)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (-3dB)";
            }
            else if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.SixdB)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (-6dB)";
            }
            else if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.Noise)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (Noise)";
            }
            else if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.Impulse)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (Impulse)";
            }
            else if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.CISPR
                     && rbwList.Value[rowIndex] != 200
                     && rbwList.Value[rowIndex] != 9000
                     && rbwList.Value[rowIndex] != 120000
                     && rbwList.Value[rowIndex] != 1e6)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (-6dB)";
            }
            else if (rbwTypeList.Value[rowIndex] == SignalListEMCStd.MIL
                     && rbwList.Value[rowIndex] != 10
                     && rbwList.Value[rowIndex] != 100
                     && rbwList.Value[rowIndex] != 1000
                     && rbwList.Value[rowIndex] != 10000
                     && rbwList.Value[rowIndex] != 100000
                     && rbwList.Value[rowIndex] != 1e6)
            {
                return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (Impulse)";
            }
            
            // The suffix here is the enum member name, not a localized string.
            return rbwList.Value.GetFormattedValue(typeof(IFrequencyParameter), rowIndex, 0, false) + " (" + rbwTypeList.Value[rowIndex].ToString() + ")";
        }

        /// <summary>
        /// Get the Detector localized header name for the Detector column in the meters page
        /// </summary>
        /// <param name="detType">The detector type</param>
        /// <returns>The string for use in the Meters table</returns>
        public static string GetDetColumnHeader(IEnumParameter detType)
        {
            // The detector value is cast to DetectorMAM. Values not listed here, including Off,
            // give an empty header.
            switch ((DetectorMAM)((IDataObject)detType).Value)
            {
                case DetectorMAM.Peak:
                    return SoftpanelResources.Methods.Peak();
                case DetectorMAM.Sample:
                    return SoftpanelResources.Methods.Samp();
                case DetectorMAM.Negative:
                    return SoftpanelResources.Methods.Neg();
                case DetectorMAM.Average:
                    return SoftpanelResources.Methods.Avg();
                case DetectorMAM.Qpd:
                    return SoftpanelResources.Methods.QpdCaps();
                case DetectorMAM.Eav:
                    return SoftpanelResources.Methods.EAvg();
                case DetectorMAM.Rav:
                    return SoftpanelResources.Methods.RAvg();
            }

            return "";
        }

        /// <summary>
        /// Retrieves a localized string represent parameters of a specific meter. Ex. Peak Amptd, Off
        /// </summary>
        /// <param name="index">The Meter's Index</param>
        /// <param name="mamDetType">list of localized string </param>
        /// <returns>a localized string represent a specific meter parameter</returns>
        public static string GetDetLabel(int index, IEnumParameterArray mamDetType)
        {
            // A meter whose detector is Off shows only the Off text, with no Amptd suffix.
            if ((DetectorMAM)((IDataObject)mamDetType.Value[index]).Value == DetectorMAM.Off)
            {
                return SoftpanelResources.Methods.Off();
            }

            return GetDetColumnHeader((IEnumParameter)mamDetType.Value[index]) + " " + SoftpanelResources.Methods.Amptd();
        }

        /// <summary>
        /// Retrieves a localized string represent parameters of a specific meter. Ex. Peak LL1 Δ, Off, Peak LL2
        /// </summary>
        /// <returns>A localized string represents a specific meter parameter</returns>
        public static string GetDetDeltaLabel(int index, IEnumParameterArray mamDetType, IIntParameterArray detLLineList)
        {
            if ((DetectorMAM)((IDataObject)mamDetType.Value[index]).Value == DetectorMAM.Off)
            {
                return SoftpanelResources.Methods.Off();
            }

            // The limit line number is appended right after the LL text, with no separator.
            return GetDetColumnHeader((IEnumParameter)mamDetType.Value[index]) + " " + SoftpanelResources.Methods.LL() + detLLineList[index] + " Δ";
        }

        /// <summary>
        /// Formats the Dependent Delta string for the Emi Meters table for correct Y axis unit
        /// </summary>
        /// <param name="deltaIndB">The deltaIndB</param>
        /// <param name="yAxisUnit">The YAxisUnit</param>
        /// <param name="noConversion">The bool</param>
        /// <returns>The string</returns>
        public static string GetLDeltaOrAmcorString(double deltaIndB, AntennaAmplitudeUnit yAxisUnit, bool noConversion = false)
        {
            // noConversion always gives dB, whatever the unit.
            if (noConversion)
                return deltaIndB.ToString("0.000") + " dB";
            switch (yAxisUnit)
            {
                // Voltage and current ratios use 20·log. For example, 6 dB gives 10^(6/20) ≈ 1.995
                // V/V. Ampere is labeled V/V as well.
                case AntennaAmplitudeUnit.Volt: // deliberate fall-through
                case AntennaAmplitudeUnit.Ampere://AmCorr
                    return (Math.Pow(10, deltaIndB / 20)).ToString("0.000") + " V/V";
                // Power ratios use 10·log. For example, 6 dB gives ≈ 3.981 W/W.
                case AntennaAmplitudeUnit.Watt:
                    return (Math.Pow(10, deltaIndB / 10)).ToString("0.000") + " W/W"; //LDelta
                // All log units show the delta as dB without conversion. ToString uses the current
                // culture's decimal separator.
                default:
                    return deltaIndB.ToString("0.000") + " dB";
            }
        }
    }
}
