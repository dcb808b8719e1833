/*
 * Keeps derived timing parameters (gate length, gate delay, measurement time) consistent with the
 * rest of the measurement's data dictionary, and gathers the static lookups the power measurement
 * needs. Each DepInfo subclass is given a target parameter and the names of the parameters it
 * depends on. Its Adjust recomputes the target from the dictionary through IdenHelper or
 * IdenPowerHelper and writes it back only when the value differs. IdenPowerHelper reads individual
 * parameters from an IDataDictionary and maps slot format, carrier configuration and window type
 * to fixed bandwidths, offsets, spans, limits, times and trigger styles. Most lookups come in
 * pairs: one overload reads the inputs from the dictionary, and the other takes the enum values
 * directly and holds the table.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Graph.DrawEngine;
using BriroDor.Utility;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.InstConfInterfaces;
using Common;
using Keysight.SA.Physics;
using Keysight.SA.Dsp;

namespace BriroDor.Measurements.IdenPower
{
    // Used to manage relationships between data objects to make them more "user-friendly"
    public class IdenPowerGateLenDepInfo : DataObjDepInfo  // p_gatelen <-- p_mtime, meastype
    {
        /// <summary>
        /// The target must be an ITimeParameter, because the `as` cast stores null otherwise and
        /// Adjust then dereferences _gateLen; the base class receives the dictionary and the
        /// superior parameter names.
        /// </summary>
        public IdenPowerGateLenDepInfo(IdenPowerMeasurement meas, IParameter targetVal, string[] superior)
        : base(targetVal, meas.DataDictionary, superior, "IdenPowerGateLenDepInfo")
        {
            _meas = meas;
            _gateLen = targetVal as ITimeParameter;
        }
        public override void Adjust()
        {
            IEnumParameter p_meastype = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
            IdenSlotFormat meastype = (IdenSlotFormat)p_meastype.Value;

            // The new length comes from IdenHelper.GetGateLen, which derives it from the same
            // dictionary, so this class only mirrors that result into the target parameter.
            double newGateLen = IdenHelper.GetGateLen(_data);

            // The target is assigned only when the exact double differs, so an Adjust with no real
            // change leaves the parameter untouched.
            if (_gateLen.Value != newGateLen)
            {
                _gateLen.Value = newGateLen;
            }
        }

        /// <summary>
        /// Kept from construction; Adjust reads everything it needs through _data instead.
        /// </summary>
        IdenPowerMeasurement _meas;
        ITimeParameter _gateLen;
    }

    // Used to manage relationships between data objects to make them more "user-friendly"
    public class IdenPowerGateDelayDepInfo : DataObjDepInfo  // p_gatedelay <-- p_mtime, meastype
    {
        /// <summary>
        /// Same pattern as the gate length dependency, but for the gate delay; targetVal must be an
        /// ITimeParameter for Adjust to work.
        /// </summary>
        public IdenPowerGateDelayDepInfo(IdenPowerMeasurement meas, IParameter targetVal, string[] superior)
        : base(targetVal, meas.DataDictionary, superior, "IdenPowerGateDelayDepInfo")
        {
            _meas = meas;
            _gateDelay = targetVal as ITimeParameter;
        }
        public override void Adjust()
        {
            IEnumParameter p_meastype = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
            IdenSlotFormat meastype = (IdenSlotFormat)p_meastype.Value;

            // The delay is computed by IdenHelper.GetGateDelay from the dictionary's current
            // values.
            double newGateDelay = IdenHelper.GetGateDelay(_data);

            // Writing only on an actual change keeps repeated Adjust calls from rewriting an equal
            // value.
            if (_gateDelay.Value != newGateDelay)
            {
                _gateDelay.Value = newGateDelay;
            }
        }

        IdenPowerMeasurement _meas;
        ITimeParameter _gateDelay;
    }

    // Used to manage relationships between data objects to make them more "user-friendly"
    public class IdenPowerGateWindowDepInfo : DataObjDepInfo  // p_gatefft <-- p_mtime, meastype
    {
        /// <summary>
        /// The target here is an enum parameter (the FFT window type), not a time, so the cast is
        /// to IEnumParameter.
        /// </summary>
        public IdenPowerGateWindowDepInfo(IdenPowerMeasurement meas, IParameter targetVal, string[] superior)
        : base(targetVal, meas.DataDictionary, superior, "IdenPowerGateWindowDepInfo")
        {
            _meas = meas;
            _fftWindowType = targetVal as IEnumParameter;
        }

        IdenPowerMeasurement _meas;
        IEnumParameter _fftWindowType;
    }

    // Used to manage relationships between data objects to make them more "user-friendly"
    public class IdenPowerMeasTimeDepInfo : DataObjDepInfo  // p_mtime <-- inbound,wideband,momentum,meastype
    {
        /// <summary>
        /// The target must be an ITimeParameter holding the measurement time.
        /// </summary>
        public IdenPowerMeasTimeDepInfo(IdenPowerMeasurement meas, IParameter targetVal, string[] superior)
        : base(targetVal, meas.DataDictionary, superior, "IdenPowerMeasTimeDepInfo")
        {
            _meas = meas;
            _measTime = targetVal as ITimeParameter;
        }
        public override void Adjust()
        {
            IEnumParameter p_meastype = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
            IdenSlotFormat meastype = (IdenSlotFormat)p_meastype.Value;

            // GetMeasTime maps the slot format to a time: for example InRand gives 7.5e-3 and Out
            // gives 20e-3.
            double newMeasTime = IdenPowerHelper.GetMeasTime(_data);

            // As with the gate dependencies, the parameter is written only when the computed time
            // differs from the stored one.
            if (_measTime.Value != newMeasTime)
            {
                _measTime.Value = newMeasTime;
            }
        }

        IdenPowerMeasurement _meas;
        ITimeParameter _measTime;
    }

    public class IdenPowerHelper
    {
        /// <summary>
        /// ACP results use trace 3 and OBW results use trace 1; GetMinSpan turns AcpTrc into the
        /// zero-based index 2 for the ACP parameter-name arrays.
        /// </summary>
        public static int AcpTrc { get { return 3; } }
        public static int ObwTrc { get { return 1; } }

        /// <summary>
        /// Reads the stored enum value and casts it to FftWindowType; the entry must exist and be
        /// an IEnumParameter, or the dereference throws.
        /// </summary>
        public static FftWindowType WindowType(IDataDictionary data)
        {
            IEnumParameter p_wndw = data[NameStringNewMeas.FftWindowType] as IEnumParameter;
            return (FftWindowType)p_wndw.Value;
        }

        /// <summary>
        /// Same as WindowType but for the window used when the gate is on; GetResBW chooses between
        /// the two.
        /// </summary>
        public static FftWindowType GateWindowType(IDataDictionary data)
        {
            IEnumParameter p_wndw = data[NameStringNewMeas.GateWindowType] as IEnumParameter;
            return (FftWindowType)p_wndw.Value;
        }

        public static bool IsContiguous(IDataDictionary data)
        {
            IBooleanParameter p_cs = data[NameStringPowerIden.ContigSlots] as IBooleanParameter;
            return p_cs.Value;
        }

        public static bool IsRecording(IDataDictionary data)
        {
            IBooleanParameter p = data[NameStringRecord.PlaybackOn] as IBooleanParameter;
            return p.Value;
        }

        public static bool IsPowerFullSignal(IDataDictionary data)
        {
            IEnumParameter p_powerFrom = data[NameStringPowerIden.PowerFrom] as IEnumParameter;
            return (PowerFrom)p_powerFrom.Value == PowerFrom.FullSignal;
        }

        public static bool AcpTestOn(IDataDictionary data)
        {
            IBooleanParameter p_test = data[NameStringPowerIden.TestAcp] as IBooleanParameter;
            return p_test.Value;
        }

        public static bool ObwTestOn(IDataDictionary data)
        {
            IBooleanParameter p_test = data[NameStringPowerIden.TestObw] as IBooleanParameter;
            return p_test.Value;
        }

        /// <summary>
        /// True only when power is not taken from the full signal, the format is not outbound, and
        /// either playback is on or slots are not contiguous. Example: inbound, not full signal,
        /// contiguous slots, no playback gives false.
        /// </summary>
        public static bool UseGate(IDataDictionary data)
        {
            return !IsPowerFullSignal(data) && !IdenHelper.IsOutbound(data)
                && (IsRecording(data) || !IsContiguous(data));
        }

        /// <summary>
        /// Same conditions as UseGate except that power must come from the full signal, so UseGate
        /// and UseUniformWindow are never both true.
        /// </summary>
        public static bool UseUniformWindow(IDataDictionary data)
        {
            return IsPowerFullSignal(data) && !IdenHelper.IsOutbound(data)
                && (IsRecording(data) || !IsContiguous(data));
        }

        public static bool AdjOn(IDataDictionary data, int iChan)
        {
            return AdjOn(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data), iChan);
        }

        /// <summary>
        /// Channels count from 1 here. For either Widen format with W50kHzOuter, channels 1 to 3
        /// are on; in every other case only channel 1 is. So iChan 0 is always off, and iChan 2 is
        /// on only for W50kHzOuter.
        /// </summary>
        public static bool AdjOn(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig, int iChan)
        {
            bool adjOn;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                if (carrierConfig == WidenCarrierConfig.W50kHzOuter)
                {
                    adjOn = (iChan >= 1) && (iChan <= 3);
                }
                else
                {
                    adjOn = iChan == 1;
                }
            }
            else
            {
                adjOn = iChan == 1;
            }

            return adjOn;
        }

        public static double AdjLimit { get { return -50.0; } }

        public static double GetRefBW(IDataDictionary data)
        {
            return GetRefBW(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data));
        }

        /// <summary>
        /// The 18000 default covers non-Widen formats and any carrier config missing from the
        /// switch. W50kHzOuter and W100kHz share 93000.
        /// </summary>
        public static double GetRefBW(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig)
        {
            double refBW = 18000.0;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                switch (carrierConfig)
                {
                    case WidenCarrierConfig.W25kHz:
                        refBW = 18000.0;
                        break;
                    case WidenCarrierConfig.W50kHz:
                        refBW = 43000.0;
                        break;
                    case WidenCarrierConfig.W50kHzOuter:
                        refBW = 93000.0;
                        break;
                    case WidenCarrierConfig.W75kHz:
                        refBW = 68000.0;
                        break;
                    case WidenCarrierConfig.W100kHz:
                        refBW = 93000.0;
                        break;
                }
            }
            else
            {
                refBW = 18000.0;
            }
            return refBW;
        }

        public static double GetAdjBW(IDataDictionary data, int iChan)
        {
            return GetAdjBW(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data), iChan);
        }

        /// <summary>
        /// Both branches give 18000, so the result is the same for every slot format, carrier
        /// config and channel.
        /// </summary>
        public static double GetAdjBW(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig, int iChan)
        {
            double testBw = 0.0;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                testBw = 18000.0;
            }
            else
            {
                testBw = 18000.0;
            }
            return testBw;
        }

        public static double GetNoAcpSpan(IDataDictionary data)
        {
            return GetNoAcpSpan(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data));
        }


        /// <summary>
        /// Each value is the matching GetRefBW value plus 17000, which is also the GetObwLimit
        /// value plus 15000. For example, W75kHz gives 68000 + 17000 = 85000. Unlisted configs and
        /// non-Widen formats keep 35000.
        /// </summary>
        public static double GetNoAcpSpan(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig)
        {
            double iSpan = 35000.0;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                switch (carrierConfig)
                {
                    case WidenCarrierConfig.W25kHz:
                        iSpan = 35000.0;
                        break;
                    case WidenCarrierConfig.W50kHz:
                        iSpan = 60000.0;
                        break;
                    case WidenCarrierConfig.W50kHzOuter:
                        iSpan = 110000.0;
                        break;
                    case WidenCarrierConfig.W75kHz:
                        iSpan = 85000.0;
                        break;
                    case WidenCarrierConfig.W100kHz:
                        iSpan = 110000.0;
                        break;
                }
            }
            else
            {
                iSpan = 35000.0;
            }
            return iSpan;
        }
        /// <summary>
        /// With the ACP test on, the span starts at 35000 and widens to 2 × offset + bandwidth for
        /// each enabled channel. For example, an offset of 25000 and a bandwidth of 18000 need
        /// 68000. With the test off, the span comes from the GetNoAcpSpan table.
        /// </summary>
        public static double GetMinSpan(IDataDictionary data)
        {
            bool acpRequired = data.SafeGet<IBooleanParameter>(NameStringPowerIden.TestAcp).Value;

            double span = 35000.0;

            if (acpRequired)
            {
                // AcpTrc is 3, so this uses index 2 of the per-trace name arrays.
                int trc = AcpTrc - 1;
                IBooleanParameterArray p_chanOn = data.SafeGet<IBooleanParameterArray>(NameStringAcp.AcpOnArray[trc]);
                // The loop index is zero-based and also indexes the offset and bandwidth arrays,
                // which therefore need at least p_chanOn.Size entries.
                for (int iChan = 0; iChan < p_chanOn.Size; iChan++)
                {
                    if (p_chanOn[iChan].Value)
                    {
                        IFrequencyParameterArray p_offset = data.SafeGet<IFrequencyParameterArray>(NameStringAcp.AcpOffsetArray[trc]);
                        double offset = p_offset[iChan].Value;
                        p_offset = data.SafeGet<IFrequencyParameterArray>(NameStringAcp.AcpBwArray[trc]);
                        double bw = p_offset[iChan].Value;
                        // Math.Max means the span never shrinks below 35000 or below an earlier
                        // enabled channel's need.
                        span = Math.Max(span, 2.0 * offset + bw);
                    }
                }
            }
            else
            {
                IdenSlotFormat slotFmt = (IdenSlotFormat)data.SafeGet<IEnumParameter>(NameStringSharedIden.SlotFormat).Value;
                WidenCarrierConfig carrierConfig = (WidenCarrierConfig)data.SafeGet<IEnumParameter>(NameStringSharedIden.CarrierConfig).Value;

                span = GetNoAcpSpan(data);
            }
            return span;
        }

        /// <summary>
        /// The default span is the minimum span, so it follows the ACP settings the same way.
        /// </summary>
        public static double DefaultSpan(IDataDictionary data)
        {
            return GetMinSpan(data);
        }

        public static double GetAdjOffset(IDataDictionary data, int iChan)
        {
            return GetAdjOffset(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data), iChan);
        }

        /// <summary>
        /// The base offset of channel 1 depends on the carrier config, and each further channel
        /// adds 25000. For example, W50kHz with iChan 2 gives 37500 + 25000 = 62500, while a
        /// non-Widen format with iChan 3 gives 25000 + 50000 = 75000.
        /// </summary>
        public static double GetAdjOffset(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig, int iChan)
        {
            double iBW = 25000.0;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                switch (carrierConfig)
                {
                    case WidenCarrierConfig.W25kHz:
                        iBW = 25000.0;
                        break;
                    case WidenCarrierConfig.W50kHz:
                        iBW = 37500.0;
                        break;
                    case WidenCarrierConfig.W50kHzOuter:
                        iBW = 12500.0;
                        break;
                    case WidenCarrierConfig.W75kHz:
                        iBW = 50000.0;
                        break;
                    case WidenCarrierConfig.W100kHz:
                        iBW = 62500.0;
                        break;
                }
            }
            else
            {
                iBW = 25000.0;
            }
            return iBW + (iChan - 1) * 25000.0;
        }

        public static double GetObwLimit(IDataDictionary data)
        {
            return GetObwLimit(IdenHelper.SlotFormat(data), IdenHelper.CarrierConfig(data));
        }

        /// <summary>
        /// The 20000 default covers non-Widen formats and unlisted carrier configs; W50kHzOuter and
        /// W100kHz share 95000.
        /// </summary>
        public static double GetObwLimit(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig)
        {
            double testBw = 20000.0;
            if ((slotFmt == IdenSlotFormat.OutWiden) || (slotFmt == IdenSlotFormat.InWiden))
            {
                switch (carrierConfig)
                {
                    case WidenCarrierConfig.W25kHz:
                        testBw = 20000.0;
                        break;
                    case WidenCarrierConfig.W50kHz:
                        testBw = 45000.0;
                        break;
                    case WidenCarrierConfig.W50kHzOuter:
                        testBw = 95000.0;
                        break;
                    case WidenCarrierConfig.W75kHz:
                        testBw = 70000.0;
                        break;
                    case WidenCarrierConfig.W100kHz:
                        testBw = 95000.0;
                        break;
                }
            }
            else
            {
                testBw = 20000.0;
            }
            return testBw;
        }

        public static double GetMeasTime(IDataDictionary data)
        {
            return GetMeasTime(IdenHelper.SlotFormat(data));
        }

        /// <summary>
        /// Only InRand, InResNew61_T and InResNew61_D get the short 7.5e-3; every other slot format
        /// gets 20e-3.
        /// </summary>
        public static double GetMeasTime(IdenSlotFormat slotFmt)
        {
            double measTime;
            if ((slotFmt == IdenSlotFormat.InRand) || (slotFmt == IdenSlotFormat.InResNew61_T)
               || (slotFmt == IdenSlotFormat.InResNew61_D))
            {
                measTime = 7.5e-3;
            }
            else
            {
                measTime = 20e-3;
            }
            return measTime;
        }

        /// <summary>
        /// The gate flag comes from IdenHelper.GateEnabled, not from UseGate above, and both window
        /// types are read so the table can pick one.
        /// </summary>
        public static double GetResBW(IDataDictionary data)
        {
            return GetResBW(IdenHelper.SlotFormat(data), WindowType(data), GateWindowType(data), IdenHelper.GateEnabled(data));
        }

        /// <summary>
        /// With the gate on, the slot format picks a group and the gate window picks a value; any
        /// window other than Rectangular, Hanning or FlatTop takes each group's fourth value. In
        /// every group Hanning is 1.5 times Rectangular, for example 66.667 × 1.5 = 100.
        /// </summary>
        public static double GetResBW(IdenSlotFormat slotFmt, FftWindowType windowType, FftWindowType gateWindowType, bool gateEnable)
        {
            double resBW = 0.0;
            if (gateEnable)
            {
                switch (slotFmt)
                {
                    case IdenSlotFormat.Out:
                    case IdenSlotFormat.OutNew61:
                    case IdenSlotFormat.OutWiden:
                        if (gateWindowType == FftWindowType.Rectangular)
                        {
                            resBW = 66.667;
                        }
                        else if (gateWindowType == FftWindowType.Hanning)
                        {
                            resBW = 100.0;
                        }
                        else if (gateWindowType == FftWindowType.FlatTop)
                        {
                            resBW = 254.62;
                        }
                        else
                        {
                            resBW = 147.69;
                        }
                        break;
                    case IdenSlotFormat.InRes:
                    case IdenSlotFormat.InResE61:
                    case IdenSlotFormat.InWiden:
                        if (gateWindowType == FftWindowType.Rectangular)
                        {
                            resBW = 83.297;
                        }
                        else if (gateWindowType == FftWindowType.Hanning)
                        {
                            resBW = 124.95;
                        }
                        else if (gateWindowType == FftWindowType.FlatTop)
                        {
                            resBW = 318.14;
                        }
                        else
                        {
                            resBW = 184.53;
                        }
                        break;
                    // Only InResNew61 is listed here; InResNew61_D is not named in the gated
                    // switch, so it falls to the default group.
                    case IdenSlotFormat.InResNew61:
                        if (gateWindowType == FftWindowType.Rectangular)
                        {
                            resBW = 166.59;
                        }
                        else if (gateWindowType == FftWindowType.Hanning)
                        {
                            resBW = 249.89;
                        }
                        else if (gateWindowType == FftWindowType.FlatTop)
                        {
                            resBW = 636.28;
                        }
                        else
                        {
                            resBW = 369.06;
                        }
                        break;
                    // InResNew61_T shares InRand's gated values, while InResNew61_D does not.
                    case IdenSlotFormat.InRand:
                    case IdenSlotFormat.InResNew61_T:
                        if (gateWindowType == FftWindowType.Rectangular)
                        {
                            resBW = 200.0;
                        }
                        else if (gateWindowType == FftWindowType.Hanning)
                        {
                            resBW = 300.0;
                        }
                        else if (gateWindowType == FftWindowType.FlatTop)
                        {
                            resBW = 763.87;
                        }
                        else
                        {
                            resBW = 443.07;
                        }
                        break;
                    // Unlisted formats, including InResNew61_D, get the same values as the InRes
                    // group.
                    default:
                        if (gateWindowType == FftWindowType.Rectangular)
                        {
                            resBW = 83.297;
                        }
                        else if (gateWindowType == FftWindowType.Hanning)
                        {
                            resBW = 124.95;
                        }
                        else if (gateWindowType == FftWindowType.FlatTop)
                        {
                            resBW = 318.14;
                        }
                        else
                        {
                            resBW = 184.53;
                        }
                        break;
                }
            }
            else
            {
                // Unlike the gated switch, this branch groups InResNew61_D with InRand and
                // InResNew61_T, the same three formats that get the short measurement time.
                if ((slotFmt == IdenSlotFormat.InRand) || (slotFmt == IdenSlotFormat.InResNew61_T)
                    || (slotFmt == IdenSlotFormat.InResNew61_D))
                {
                    // The ungated branch selects on windowType, while the gated one uses gateWindowType.
                    // gateWindowType is not read in this branch.
                    if (windowType == FftWindowType.Rectangular)
                    {
                        // Hanning, at 200.0, is again about 1.5 times the Rectangular value here.
                        resBW = 133.34;
                    }
                    else if (windowType == FftWindowType.Hanning)
                    {
                        resBW = 200.0;
                    }
                    else if (windowType == FftWindowType.FlatTop)
                    {
                        resBW = 509.25;
                    }
                    else
                    {
                        resBW = 295.38;
                    }
                }
                else
                {  // all the others use the low value
                    // Same window ordering as above, with Hanning 75.0 being 1.5 times Rectangular
                    // 50.0.
                    if (windowType == FftWindowType.Rectangular)
                    {
                        resBW = 50.0;
                    }
                    else if (windowType == FftWindowType.Hanning)
                    {
                        resBW = 75.0;
                    }
                    else if (windowType == FftWindowType.FlatTop)
                    {
                        resBW = 190.97;
                    }
                    else
                    {
                        resBW = 110.77;
                    }
                }
            }

            return resBW;
        }

        
        // Functions to get trigger style on record on and off
        public static TriggerStyle GetUnRecordingTriggerType(IDataDictionary data)
        {

			// Without playback, inbound random always triggers on magnitude, and inbound reserved
			// does so only when slots are not contiguous. Example: inbound reserved with
			// contiguous slots gives Free.
			if (IdenHelper.IsInboundRandom(data)
				|| (IdenHelper.IsInboundReserved(data) && (!IdenPowerHelper.IsContiguous(data))))
				{
					return TriggerStyle.Magnitude;
				}
				return TriggerStyle.Free;
        }

        /// <summary>
        /// During playback, inbound reserved triggers on magnitude whether or not slots are
        /// contiguous; all other formats run free.
        /// </summary>
        public static TriggerStyle GetRecordingTriggerType(IDataDictionary data)
        {
            if (IdenHelper.IsInboundRandom(data)
                || IdenHelper.IsInboundReserved(data))
            {
                return TriggerStyle.Magnitude;
            }
            return TriggerStyle.Free;
        }
    }
}
