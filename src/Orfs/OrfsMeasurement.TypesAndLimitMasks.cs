/*
 * Defines the value types, enums and delegates the ORFS measurement uses, and fills limit-mask
 * traces point by point around intermodulation and exception frequencies. The two BTS-class mask
 * setters pick a limit for one trace index from the absolute offset, the band checks against the
 * intermodulation frequency lists, and the reference power swept for the carrier given by
 * m_actualRefCarrier. The exception setters then apply per-band modes through OrfsUtil. A running
 * flag for a sub-thread is shared under m_abortLock by a claim, release and wait trio. The
 * remaining members map the measurement mode to an index, pass a file folder on to m_macMeas, and
 * refresh microwave path settings when the measurement is swapped in.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Threading;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.Interfaces;
using BriroDor.InternalSource;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using InstConfiguration;

namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement : MeasurementBase
    {
        public struct RelAbsLimitStruct
        {
            public RelAbsLimitStruct(double rel, double abs)
            {
                RelLimit = rel;
                AbsLimit = abs;
            }

            public double RelLimit;
            public double AbsLimit;
        }

        public struct FreqExcepModeStruct
        {
            public FreqExcepModeStruct(double offsetFreq, int excepMode,
                bool isInner, double deltaPower)
            {
                OffsetFreq = offsetFreq;
                ExcepMode = excepMode;
                IsInner = isInner;
                DeltaPower = deltaPower;
            }

            public double OffsetFreq;
            public int ExcepMode;
            public bool IsInner;
            public double DeltaPower;
        }

        public struct BandExcepModeStruct
        {
            public BandExcepModeStruct(double absFreq, double ofstFreq,
                bool isInner, double deltaBefore, double deltaAfter, bool
                failed, int excepMode)
            {
                AbsFreq = absFreq;
                OfstFreq = ofstFreq;
                IsInner = isInner;
                DeltaBefore = deltaBefore;
                DeltaAfter = deltaAfter;
                Failed = failed;
                ExcepMode = excepMode;
            }
            public double AbsFreq;
            public double OfstFreq;
            public bool IsInner;
            public double DeltaBefore;
            public double DeltaAfter;
            public bool Failed;
            public int ExcepMode;
        }

        /// <summary>
        /// Numbering starts at 1, so no member has the value 0.
        /// </summary>
        public enum ResultWindow
        {
            MultiOffsetMetrics = 1,
            SingleOffsetGraph = 2,
            SingleOffsetMetrics = 3,
            SweptGraph = 4,
            SweptMetrics = 5,
            CarrierMetrics = 6
        };

        public enum MarkerTrace
        {
            [ScpiName("RFEMod")]
            [EnumGuiName(UIUsage.Softkey, "RFEnvModShort", UIUsage.ShortLabel, "RFEnvModShort", UIUsage.LongLabel, "RFEnvModLong")]
            RfEnvMod = 1,

            [ScpiName("RFESwitching")]
            [EnumGuiName(UIUsage.Softkey, "RFEnvSwShort", UIUsage.ShortLabel, "RFEnvSwShort", UIUsage.LongLabel, "RFEnvSwLong")]
            RfEnvSw = 2,

            [ScpiName("SPEMod")]
            [EnumGuiName(UIUsage.Softkey, "SweptSpectrumShort", UIUsage.ShortLabel, "SweptSpectrumShort", UIUsage.LongLabel, "SweptSpectrumLong")]
            SwpSpecMod = 3,

            [ScpiName("LIMMod")]
            [EnumGuiName("Limit")]
            LimitMod = 4,
            /// <summary>
            /// Members without an explicit value continue from LimitMod, so Spectrum is 5 and
            /// Minimum is 15; none of them carries a ScpiName attribute.
            /// </summary>
            Spectrum,
            Limit1,
            Limit2,
            Beam1,
            Beam2,
            Timing,
            BeamTrace,
            Original,
            Average,
            Maximum,
            Minimum
        };

        public enum ApplyLevelOffset
        {
            [ScpiName("RELative")]
            Rel,

            [ScpiName("BOTH")]
            Both,

            [ScpiName("ABSolute")]
            Abs,
        }

        internal enum ViewSelection
        {
            /// <summary>
            /// ModulationPower is 1 and each later member counts up by one; ORFSR1 onwards have no
            /// ScpiName, so they take values 13 to 18.
            /// </summary>
            [ScpiName("MPOWer")]
            ModulationPower = 1,

            [ScpiName("MLIMit")]
            ModulationLimit,

            [ScpiName("SPOWer")]
            SwitchingPower,

            [ScpiName("SLIMit")]
            SwitchingLimit,

            [ScpiName("RSUMmary")]
            ResultSummary,

            [ScpiName("CINFormation")]
            CarrierInfo,

            [ScpiName("MORSummary")]
            MultiOfstResult,

            [ScpiName("SORSummary")]
            SingleOfstResult,

            [ScpiName("SRSummary")]
            SweptResult,

            [ScpiName("MOCinfo")]
            MultiOfstCarrInfo,

            [ScpiName("SOCinfo")]
            SingleOfstCarrInfo,

            [ScpiName("SCINfo")]
            SweptCarrInfo,
            ORFSR1,
            ORFSR2,
            OrfsAbsSpectrum,
            OrfsAbsSlotPower,
            OrfsRelSpectrum,
            OrfsRelSlotPower
        }

        // keep this same order as the remote command's
        private enum LimitTableDeviceType
        {
            BtsNormal,
            BtsMicro1,
            BtsMicro2,
            BtsMicro3,
            BtsPico,
            Mobile
        }

        // keep this same order as the remote command's
        private enum LimitTableStandard
        {
            GSM900,
            DCS1800,
            PCS1900
        }

        // keep this same order as the remote command's
        private enum LimitTableValueType
        {
            Relative,
            Absolute
        }

        // keep this same order as the remote command's
        internal enum LimitTableMeasType
        {
            Modulation,
            Transient
        }

        internal enum XRefPosition
        {
            [ScpiName("LEFT")]
            Left,
            [ScpiName("CENTer")]
            Center,
            [ScpiName("RIGHt")]
            Right
        }

        internal enum ModulationMethod
        {
            [ScpiName("DISCrete")]
            Discrete,
            [ScpiName("SWEep")]
            Sweep
        }

        internal enum T0Detect    // keep this same order as the remote command's
        {
            [ScpiName("WMREstart")]
            WhenMeasRestart,    // When meas restart
            [ScpiName("EMCYcle")]
            EveryMeasCycle,      // Every measurement cycle
        }

        internal delegate double GetAbsLimitDelegate(LimitTableMeasType measType, double offset);

        internal delegate double GetRelLimitDelegate(LimitTableMeasType measType, double offset);

        private void SetLimitMaskForBtsClass1(int index,
        ArraySegmentEx<double> limitMaskTrace, double refPower, double adjustedLimit,
            double pointFrequency, double offsetFreq,
            LimitTableMeasType limitTableMeasType, double[] intermodulationFreqList)
        {
            // Only the magnitude is compared, so a negative offset is treated like the positive
            // one. An offset below CLOSE_FAR_BOUNDARY matches neither branch and leaves
            // limitMaskTrace[index] unchanged.
            double offsetFreqAbs = Math.Abs(offsetFreq);
            if (offsetFreqAbs > CLOSE_FAR2_BOUNDARY)
            {
                // Points within the 600e3 band around an entry of the caller's list are either
                // relaxed near intermodulation or given no limit at all.
                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600e3,
                    intermodulationFreqList))
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 300e3,
                        m_interModFreqList))
                    {
                        // m_actualRefCarrier is used as a one-based carrier number, so a value of
                        // 1 reads element 0. For example, a reference power of -10 gives a
                        // relative limit of -80, which GetLessStringentLimit then compares with
                        // the absolute limit and adjustedLimit.
                        limitMaskTrace[index] = GetLessStringentLimit(
                            m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value - 70.0,
                            adjustedLimit, pointFrequency, limitTableMeasType);
                    }
                    else
                    {
                        limitMaskTrace[index] = NO_LIMIT;
                    }
                }
                else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700e3,
                    m_interModFreqList))
                {
                    limitMaskTrace[index] = NO_LIMIT;
                }
                else
                {
                    limitMaskTrace[index] = adjustedLimit;
                }
            }
            else if (offsetFreqAbs >= CLOSE_FAR_BOUNDARY)
            {
                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600e3,
                    intermodulationFreqList))
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 500e3,
                        m_interModFreqList))
                    {
                        limitMaskTrace[index] = GetLessStringentLimit(
                            m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value - 70.0,
                            adjustedLimit, pointFrequency, limitTableMeasType);
                    }
                    else
                    {
                        limitMaskTrace[index] = NO_LIMIT;
                    }
                }
                else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700e3,
                    m_interModFreqList))
                {
                    limitMaskTrace[index] = NO_LIMIT;
                }
                else
                {
                    limitMaskTrace[index] = adjustedLimit;
                }
            }
        }

        private void SetLimitMaskForBtsClass2(int index,
            ArraySegmentEx<double> limitMaskTrace, double refPower, double adjustedLimit,
            double pointFrequency, double offsetFreq,
            LimitTableMeasType limitTableMeasType, double[] intermodulationFreqList, double[] freqList)
        {
            bool isPresentInBand = false;
            // A null freqList counts as "not in band", so the point falls through to the Class-1
            // rules.
            if (freqList != null)
            {
                isPresentInBand = OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600e3, freqList);
            }
            if (isPresentInBand)
            {
                // Inside the band, the relative margin is 60 dB below the reference power instead
                // of 70, and there is no 700e3 unlimited branch. As in Class 1, offsets under
                // CLOSE_FAR_BOUNDARY leave the trace point untouched.
                double offsetFreqAbs = Math.Abs(offsetFreq);
                if (offsetFreqAbs > CLOSE_FAR2_BOUNDARY)
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 300e3,
                        m_interModFreqList))
                    {
                        limitMaskTrace[index] = GetLessStringentLimit(
                            m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value - 60.0,
                            adjustedLimit, pointFrequency, limitTableMeasType);
                    }
                    else
                    {
                        limitMaskTrace[index] = NO_LIMIT;
                    }
                }
                else if (offsetFreqAbs >= CLOSE_FAR_BOUNDARY)
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 500e3,
                        m_interModFreqList))
                    {
                        limitMaskTrace[index] = GetLessStringentLimit(
                            m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value - 60.0,
                            adjustedLimit, pointFrequency, limitTableMeasType);
                    }
                    else
                    {
                        limitMaskTrace[index] = NO_LIMIT;
                    }
                }
            }
            else
            {
                // Action is same as that of Class-1 BTS.
                SetLimitMaskForBtsClass1(index, limitMaskTrace, refPower,
                    adjustedLimit, pointFrequency, offsetFreq,
                    limitTableMeasType, intermodulationFreqList);
            }
        }

        private double GetLessStringentLimit(double relLimit, double adjustedLimit, double pointFrequency, LimitTableMeasType limitTableMeasType)
        {
            // Returns the largest of the three values, so the loosest (highest) level wins. For
            // example, relLimit -80, an absolute limit of -36 and adjustedLimit -60 yield -36.
            double lessStringentLimit = relLimit;
            double absLimitAroundIm = GetAbsLimitAroundImForWideband(limitTableMeasType, pointFrequency);
            double tempLess1 = Math.Max(lessStringentLimit, absLimitAroundIm);
            return Math.Max(adjustedLimit, tempLess1);
        }

        private void SetLimitMaskForException(int index,
            ArraySegmentEx<double> limitMaskTrace, double refPower,
            double offsetFreq, IFrequencyParameterArray exceptionFreqArray,
            IIntParameterArray exceptionFreqBandModeArray)
        {
            // The BTS class is read from the data dictionary on each call and passed through to
            // OrfsUtil along with the band mode.
            GsmMultiCarrierBtsClass multiBtsClass =
                (GsmMultiCarrierBtsClass)m_data.SafeGet<IEnumParameter>(
                "ActualMCBtsClass").Value;
            // Exception entries are scanned in order, and the first whose ±100 kHz window
            // (inclusive) contains offsetFreq wins; the return stops any later overlapping entry
            // from being applied. For example, an entry at 1.8e6 matches offsets from 1.7e6 to
            // 1.9e6. With no match, the trace point is left as it was.
            for (int i = 0; i < exceptionFreqArray.Size; i++)
            {
                if (offsetFreq >= exceptionFreqArray[i].Value - 100e3 &&
                    offsetFreq <= exceptionFreqArray[i].Value + 100e3)
                {
                    OrfsUtil.SetLimitMaskTraceForException(limitMaskTrace,
                        refPower, index, exceptionFreqBandModeArray[i].Value,
                        multiBtsClass);
                    return;
                }
            }
        }

        private void SetLimitMaskForException(ArraySegmentEx<double> limitMaskTrace, double refPower,
            IIntParameter numOfPoints, IIntParameterArray startPt, IIntParameterArray stopPt,
            IIntParameterArray bandMode)
        {
            GsmMultiCarrierBtsClass multiBtsClass =
                (GsmMultiCarrierBtsClass)m_data.SafeGet<IEnumParameter>(
                "ActualMCBtsClass").Value;
            // Each of the first numOfPoints bands covers trace indices startPt through stopPt
            // inclusive, so startPt[i] == stopPt[i] touches one point and stopPt[i] < startPt[i]
            // touches none. The bands are applied in array order.
            for (int i = 0; i < numOfPoints.Value; i++)
            {
                for (int j = startPt[i].Value; j <= stopPt[i].Value; j++)
                {
                    OrfsUtil.SetLimitMaskTraceForException(limitMaskTrace,
                        refPower, j, bandMode[i].Value, multiBtsClass);
                }
            }
        }

        private void AddToFreqList(double freq, double min, double max, Collection<double> freqList)
        {
            // A null list is silently ignored instead of throwing.
            if (freqList == null) return;

            // The range check is inclusive at both ends, and duplicates are rejected by exact
            // double equality, so values that differ only by rounding are both kept.
            if (freq >= min && freq <= max && !freqList.Contains(freq))
            {
                freqList.Add(freq);
            }
        }

        /// <summary>
        /// Waits while a sub-thread is still marked running, then claims the flag. The flag is
        /// rechecked under m_abortLock after every wake-up before it is claimed.
        /// </summary>
        private void SetSubThreadRunningFlag()
        {
            lock (m_abortLock)
            {
                // The wait loops until the flag is clear, because a PulseAll may wake several
                // callers and only one may claim it.
                while (m_subThreadRunning)
                {
                    Monitor.Wait(m_abortLock);
                }
                m_subThreadRunning = true;
            }
        }

        private void ResetSubThreadRunningFlag()
        {
            lock (m_abortLock)
            {
                // The pulse is only sent when the flag was actually set, so calling this twice
                // wakes no one the second time.
                if (m_subThreadRunning)
                {
                    m_subThreadRunning = false;
                    // PulseAll wakes every waiter, so both SetSubThreadRunningFlag and
                    // WaitForSubThreadTerminated are released if both are waiting.
                    Monitor.PulseAll(m_abortLock);
                }
            }
        }

        private void WaitForSubThreadTerminated()
        {
            lock (m_abortLock)
            {
                // If no sub-thread is marked running, this returns at once. Otherwise it blocks on
                // m_abortLock until a pulse, which ResetSubThreadRunningFlag sends when it clears
                // the flag.
                if (m_subThreadRunning)
                {
                    Monitor.Wait(m_abortLock);
                }
            }
        }

        public OrfsMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        private int GetMeasModeIndex(MeasMode mode)
        {
            // GMSK maps to 0 and EDGE to 1. Any other mode raises a debug assertion and returns
            // -999, which callers would see as an invalid index.
            int index = -999;
            switch (mode)
            {
                case MeasMode.GMSK:
                    index = 0;
                    break;
                case MeasMode.EDGE:
                    index = 1;
                    break;
                default:
                    AssertUtil.DebugAssert("Mode Violation.", false);
                    break;
            }
            return index;
        }

        private void StoreBebopParams(string filePath)
        {
            // Only an exactly empty string is replaced with a fixed default folder. A null path is
            // passed on to m_macMeas unchanged.
            if (filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            m_macMeas.StoreBebopParams(filePath);
        }

        public void StoreBebopOutputs(string filePath)
        {
            // As in StoreBebopParams, an empty path falls back to the same fixed default folder
            // before the call to m_macMeas.
            if (filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            m_macMeas.StoreBebopOutputs(filePath);
        }

        protected override void SwappedIn()
        {
            // The base swap-in runs first. The valid microwave routes are then read from the data
            // dictionary and used to update the path settings.
            base.SwappedIn();

            Hashtable validRoutes = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, validRoutes);
        }
    }
}
