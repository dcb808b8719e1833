/*
 * Sets the ACP phase-noise optimization automatically from the frequency span the enabled offsets
 * cover. When the auto flag is on, Adjust sums the carrier spacings and finds the lowest and
 * highest edges of the active offset bands for the current offset-definition type. It shifts those
 * edges by a carrier-derived base and writes the AutoRule_ACP result for that range into the
 * integer external object. The properties read every input from the data dictionary, choosing the
 * BS or MS entry from the device selection, which SAMS mode forces to base station.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.Acpr;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class AcpPhaseNoiseOptDepInfo : PhaseNoiseOptDepInfo
    {
        /// <summary>
        /// Lists the names of the thirteen dependency types this one depends on.
        /// </summary>
        private static string[] ConstructSperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(PhaseNoiseOptAutoDepInfo).Name);
            superiors.Add(typeof(DeviceSelectionDepInfo).Name);
            superiors.Add(typeof(NumberOfCarriersDepInfo_BS).Name);
            superiors.Add(typeof(NumberOfCarriersDepInfo_MS).Name);
            superiors.Add(typeof(CarrierSpacingArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierSpacingArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFreqDefineListArrayDepInfo).Name);
            superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFrequencyArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetFrequencyArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_MS).Name);

            return superiors.ToArray();
        }

        /// <summary>
        /// The same thirteen types, held as Type objects.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(PhaseNoiseOptAutoDepInfo),
                                                 typeof(DeviceSelectionDepInfo),
                                                 typeof(NumberOfCarriersDepInfo_BS),
                                                 typeof(NumberOfCarriersDepInfo_MS),
                                                 typeof(CarrierSpacingArrayDepInfo_BS),
                                                 typeof(CarrierSpacingArrayDepInfo_MS),
                                                 typeof(OffsetFreqDefineListArrayDepInfo),
                                                 typeof(OffsetFrequencyStateArrayDepInfo_BS),
                                                 typeof(OffsetFrequencyStateArrayDepInfo_MS),
                                                 typeof(OffsetFrequencyArrayDepInfo_BS),
                                                 typeof(OffsetFrequencyArrayDepInfo_MS),
                                                 typeof(OffsetIntegrationBandwidthArrayDepInfo_BS),
                                                 typeof(OffsetIntegrationBandwidthArrayDepInfo_MS)};

        /// <summary>
        /// Chains to the second constructor with the name list.
        /// </summary>
        public AcpPhaseNoiseOptDepInfo(AcprMeasurement acpMeasurement)
            : this(acpMeasurement, ConstructSperiors())
        {
        }

        public AcpPhaseNoiseOptDepInfo(AcprMeasurement acpMeasurement, string[] superiors)
            : base(acpMeasurement.DataDictionary, ConstructSperiors())
        {
            // Registers under the PhaseNoiseOptDepInfo name rather than this type's own name.
            this._name = typeof(PhaseNoiseOptDepInfo).Name;
            m_acpMeasurement = acpMeasurement;
        }

        public override void Adjust()
        {
            // With auto off, the parameter is left untouched.
            if (this.PhaseNoiseOptionAuto.Value)
            {
                double totalCarrierBw = 0.0;
                // Example: two carriers with spacings 5 MHz and 3 MHz give 8 MHz, so the
                // half-width used below is 4 MHz.
                for (int i = 0; i < this.NumberOfCarriers.Value; ++i)
                {
                    totalCarrierBw += this.CarrierSpacingArray[i].Value;
                }

                double freqLower = 0.0;
                double freqUpper = 0.0;
                // The definition type is read per device, so BS and MS can differ.
                switch ((OffsetFreqDefineType)this.OffsetDefine.Value)
                {
                    case OffsetFreqDefineType.CenterToEdge:
                        // Seeded with the extremes so the first enabled offset sets both. If no
                        // offset is on, they stay double.MaxValue and double.MinValue, and those
                        // sums are what AutoRule_ACP receives.
                        double minOffsetFreqFromCenter = double.MaxValue;
                        double maxOffsetFreqFromCenter = double.MinValue;
                        // Always six offsets, so the state, frequency and bandwidth arrays must
                        // each hold at least six entries.
                        for (int i = 0; i < 6; ++i)
                        {
                            if (this.OffsetStateArray[i].Value)
                            {
                                // Each offset band is centred on its frequency. For example, 10
                                // MHz with 4 MHz bandwidth spans 8 to 12 MHz, and with a 4 MHz
                                // half-width the range becomes 12 to 16 MHz.
                                double tempLeftFreq = OffsetFrequencyArray[i].Value - OffsetIntegBwArray[i].Value / 2;
                                if (minOffsetFreqFromCenter > tempLeftFreq)
                                {
                                    minOffsetFreqFromCenter = tempLeftFreq;
                                }

                                double tempRightFreq = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value / 2;
                                if (maxOffsetFreqFromCenter < tempRightFreq)
                                {
                                    maxOffsetFreqFromCenter = tempRightFreq;
                                }
                            }
                        }

                        freqLower = totalCarrierBw / 2 + minOffsetFreqFromCenter;
                        freqUpper = totalCarrierBw / 2 + maxOffsetFreqFromCenter;
                        break;

                    case OffsetFreqDefineType.Start:
                        double minOffsetFreqFromStart = double.MaxValue;
                        double maxOffsetFreqFromStart = double.MinValue;
                        for (int i = 0; i < 6; ++i)
                        {
                            if (this.OffsetStateArray[i].Value)
                            {
                                // Here the band starts at the offset frequency, so 10 MHz with 4
                                // MHz bandwidth spans 10 to 14 MHz.
                                double tempLeftFreq = OffsetFrequencyArray[i].Value;
                                if (minOffsetFreqFromStart > tempLeftFreq)
                                {
                                    minOffsetFreqFromStart = tempLeftFreq;
                                }

                                double tempRightFreq = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value;
                                if (maxOffsetFreqFromStart < tempRightFreq)
                                {
                                    maxOffsetFreqFromStart = tempRightFreq;
                                }
                            }
                        }

                        // With the 4 MHz half-width, the example range becomes 14 to 18 MHz.
                        freqLower = totalCarrierBw / 2 + minOffsetFreqFromStart;
                        freqUpper = totalCarrierBw / 2 + maxOffsetFreqFromStart;
                        break;

                    case OffsetFreqDefineType.Stop:
                        double minOffsetFreqFromStop = double.MaxValue;
                        double maxOffsetFreqFromStop = double.MinValue;
                        for (int i = 0; i < 6; ++i)
                        {
                            if (this.OffsetStateArray[i].Value)
                            {
                                // Offset bands are centred as in CenterToEdge; only the base
                                // differs.
                                double tempLeftFreq = OffsetFrequencyArray[i].Value - OffsetIntegBwArray[i].Value / 2;
                                if (minOffsetFreqFromStop > tempLeftFreq)
                                {
                                    minOffsetFreqFromStop = tempLeftFreq;
                                }

                                double tempRightFreq = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value / 2;
                                if (maxOffsetFreqFromStop < tempRightFreq)
                                {
                                    maxOffsetFreqFromStop = tempRightFreq;
                                }
                            }
                        }

                        // Base points come from the first and last carrier. With spacings 5 and 3
                        // MHz and a 4 MHz half-width, the last gives 4 − 1.5 = 2.5 MHz and the
                        // first gives 4 − 2.5 = 1.5 MHz. At least one carrier is needed, since the
                        // last index is NumberOfCarriers − 1.
                        double freqLowerFromStop = totalCarrierBw / 2 - CarrierSpacingArray[NumberOfCarriers.Value - 1].Value / 2;
                        double freqUpperFromStop = totalCarrierBw / 2 - CarrierSpacingArray[0].Value / 2;

                        // The smaller base goes with the lowest edge and the larger with the
                        // highest. In the example, lower = 1.5 MHz + minimum and upper = 2.5 MHz +
                        // maximum.
                        if (freqLowerFromStop > freqUpperFromStop)
                        {
                            freqLower = freqUpperFromStop + minOffsetFreqFromStop;
                            freqUpper = freqLowerFromStop + maxOffsetFreqFromStop;
                        }
                        else
                        {
                            freqLower = freqLowerFromStop + minOffsetFreqFromStop;
                            freqUpper = freqUpperFromStop + maxOffsetFreqFromStop;
                        }
                        break;

                    case OffsetFreqDefineType.Larger:
                        double minOffsetFreqFromLarger = double.MaxValue;
                        double maxOffsetFreqFromLarger = double.MinValue;
                        for (int i = 0; i < 6; ++i)
                        {
                            if (this.OffsetStateArray[i].Value)
                            {
                                // Offset bands start at their frequency as in Start, while the
                                // base points come from the carriers as in Stop.
                                double tempLeftFreq = OffsetFrequencyArray[i].Value;
                                if (minOffsetFreqFromLarger > tempLeftFreq)
                                {
                                    minOffsetFreqFromLarger = tempLeftFreq;
                                }

                                double tempRightFreq = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value;
                                if (maxOffsetFreqFromLarger < tempRightFreq)
                                {
                                    maxOffsetFreqFromLarger = tempRightFreq;
                                }
                            }
                        }

                        double freqLowerFromLarger = totalCarrierBw / 2 - CarrierSpacingArray[NumberOfCarriers.Value - 1].Value / 2;
                        double freqUpperFromLarger = totalCarrierBw / 2 - CarrierSpacingArray[0].Value / 2;

                        // Same ordering of the two base points as in Stop.
                        if (freqLowerFromLarger > freqUpperFromLarger)
                        {
                            freqLower = freqUpperFromLarger + minOffsetFreqFromLarger;
                            freqUpper = freqLowerFromLarger + maxOffsetFreqFromLarger;
                        }
                        else
                        {
                            freqLower = freqLowerFromLarger + minOffsetFreqFromLarger;
                            freqUpper = freqUpperFromLarger + maxOffsetFreqFromLarger;
                        }
                        break;

                    default:
                        // An unknown definition type leaves the parameter as it was.
                        return;
                }

                // The external object is written as an integer parameter, holding the rule's
                // result for the computed range.
                IIntParameter phaseNoiseOptParameter = this.ExternalObject as IIntParameter;
                phaseNoiseOptParameter.Value = m_map.AutoRule_ACP(freqLower, freqUpper);
            }
        }

        protected RadioDevice DeviceSelection
        {
            get
            {
                //required to handle the STB hooking
                //with the AcpDevice enum that does not have "autodetect" in it
                if (m_acpMeasurement.MeasurementMode == MeasMode.SAMS)
                {
                    return RadioDevice.BaseStation;
                }
                else
                {
                    // Outside SAMS mode, the device comes from the Radio Device enum parameter.
                    IEnumParameter<RadioDevice> deviceSelectionParameterArray = this._data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                    return deviceSelectionParameterArray.Value;
                }
            }
        }

        /// <summary>
        /// Indexes the per-device array with the RadioDevice value cast to int, so the enum values
        /// double as array positions.
        /// </summary>
        private IIntParameter NumberOfCarriers
        {
            get
            {
                IIntParameterArray numberOfCarriersParameterArray = this._data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
                return numberOfCarriersParameterArray[(int)this.DeviceSelection];
            }
        }

        private IFrequencyParameterArray CarrierSpacingArray
        {
            get
            {
                // Devices other than base and mobile station give null.
                switch ((RadioDevice)DeviceSelection)
                {
                    case RadioDevice.BaseStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS");
                    case RadioDevice.MobileStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS");
                    default:
                        return null;
                }
            }
        }

        protected IEnumParameter OffsetDefine
        {
            get
            {
                IEnumParameterArray<OffsetFreqDefineType> offsetFreqDefineParameterArray = this._data.SafeGet<IEnumParameterArray<OffsetFreqDefineType>>("AcpOffsetFreqDefineArray");
                // Same enum-as-index lookup as NumberOfCarriers.
                return offsetFreqDefineParameterArray[(int)DeviceSelection];
            }
        }

        /// <summary>
        /// BS or MS on/off flags for the six offsets; null for any other device.
        /// </summary>
        protected IBooleanParameterArray OffsetStateArray
        {
            get
            {
                switch ((RadioDevice)DeviceSelection)
                {
                    case RadioDevice.BaseStation:
                        return this._data.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayBS");
                    case RadioDevice.MobileStation:
                        return this._data.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayMS");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Offset frequencies per device, used as band centres or band starts depending on the
        /// definition type.
        /// </summary>
        protected IFrequencyParameterArray OffsetFrequencyArray
        {
            get
            {
                switch ((RadioDevice)DeviceSelection)
                {
                    case RadioDevice.BaseStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_BS");
                    case RadioDevice.MobileStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_MS");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Integration bandwidth per offset. It is halved on each side for centred bands and added
        /// whole for bands that start at the offset frequency.
        /// </summary>
        protected IFrequencyParameterArray OffsetIntegBwArray
        {
            get
            {
                switch ((RadioDevice)this.DeviceSelection)
                {
                    case RadioDevice.BaseStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS");
                    case RadioDevice.MobileStation:
                        return this._data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Provides the measurement mode that DeviceSelection reads.
        /// </summary>
        private Acpr.AcprMeasurement m_acpMeasurement;
    }
}
