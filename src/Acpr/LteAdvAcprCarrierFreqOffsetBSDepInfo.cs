/*
 * Recomputes each carrier's frequency offset from the carrier reference frequency for a
 * multicarrier ACP measurement, here for the BTS radio device. The BS class passes its offset
 * array, spacing key and superior dependencies to the shared base class. The base Adjust acts only
 * while the current radio device matches, reads carrier counts and spacings from the data
 * dictionary and writes the offsets into the external array. With one component carrier, the
 * carriers are laid out edge to edge around the reference frequency. Otherwise the layout starts
 * after the component-carrier range, and the reference carrier's absolute frequency is written
 * back.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class LteAdvAcprCarrierFreqOffsetBSDepInfos : McAcprCarrierFreqOffsetDepInfoBase
    {
        public LteAdvAcprCarrierFreqOffsetBSDepInfos(IDataDictionary dict, IMcAcpCarrierInfoCollection carrierInfoCollection)
            : base(dict.SafeGet("CarrierFreqOffsetArrayBS") as IFrequencyParameterArray, dict, m_superiours, RadioDevice.Bts, "AcpCarrierSpacingArray_BS")
        {
            _modeNumOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierInfoCollection = carrierInfoCollection;
        }
        /// <summary>
        /// These dependencies are superiors, so reference carrier frequency and carrier spacing
        /// changes cause the offsets to be recomputed.
        /// </summary>
        static readonly System.Type[] m_superiours = new[]
        {
            typeof(ReferenceCarrierFrequencyDepInfo_BS),
            typeof(CarrierSpacingArrayDepInfo_BS)
        };
    }

    public class McAcprCarrierFreqOffsetDepInfoBase : global::Common.DR.ParameterArrayDepInfo
    {
        protected IIntParameter _modeNumOfCarriers;
        protected IMcAcpCarrierInfoCollection _carrierInfoCollection;
        protected BriroDor.Types.RadioDevice RadioDevice { get; private set; }
        protected string CarrierSpacingArrayKey { get; private set; }

        protected McAcprCarrierFreqOffsetDepInfoBase(IParameterArray param, IDataDictionary data, System.Type[] superiors, RadioDevice radioDevice, string carrierSpacingArrayKey)
            : base(param, data, superiors)
        {
            RadioDevice = radioDevice;
            CarrierSpacingArrayKey = carrierSpacingArrayKey;
        }

        // (SEAM) ACLR_CF_OFFSET
        public override void Adjust()
        {
            var radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // The device check limits each instance to its own array, so the BS and MS subclasses
            // never overwrite each other's offsets.
            if (radioDevice != null && radioDevice.Value == RadioDevice)
            {
                var numberOfCarriers = _data.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;

                if (numberOfCarriers == null)
                    return;

                // The enum value cast to int selects this device's element, so the per-device
                // arrays must be ordered to match the enum values.
                var numCarriers = numberOfCarriers[(int) RadioDevice];
                if (numCarriers == null)
                    return;

                var carrierSpacingArray = _data.SafeGet(CarrierSpacingArrayKey) as IFrequencyParameterArray;
                if (carrierSpacingArray == null)
                    return;

                double totalSpacing = 0;
                double startFreq = 0;
                var carrierFreqOffsetArray = _externalObj as IFrequencyParameterArray; // must be MeasCoreCommon.AcpMeasSetupSRData.CarrierFreqOffsetArrayBS or MeasCoreCommon.AcpMeasSetupSRData.CarrierFreqOffsetArrayMS

                // Example with spacings of 5, 5 and 10 MHz around reference frequency F: the total
                // is 20, so the start is F-10. The offsets come out as -7.5, -2.5 and +5 MHz, each
                // placed at the middle of its spacing.
                if (_modeNumOfCarriers.Value == 1)
                {
                    for (int i = 0; i < numCarriers.Value; i++)
                    {
                        totalSpacing += carrierSpacingArray[i].Value;
                    }
                    startFreq = _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency - totalSpacing / 2;

                    for (int i = 0; i < numCarriers.Value; i++)
                    {
                        carrierFreqOffsetArray[i].Value = startFreq + carrierSpacingArray[i].Value / 2 -
                                                          _carrierInfoCollection.CurrentCarrierInfo.
                                                              CarrierRefFrequency;
                        startFreq += carrierSpacingArray[i].Value;
                    }
                    return;
                }

                var referenceCarrier = _data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
                // MC Linked Carrier
                var referenceCarrierNum = referenceCarrier[(int) RadioDevice];
                var referenceCarrierFrequency = _data.SafeGet("AcpReferenceCarrierFrequencyArray") as IFrequencyParameterArray;    // Radio Device is the index of this parameter array
                var referenceCarrierFrequencyItem = referenceCarrierFrequency[(int) RadioDevice];

                // The start goes past the component-carrier range: it is the range's lowest
                // carrier start plus that range's RF bandwidth.
                double measBw = _carrierInfoCollection.CurrentCarrierInfo.RFBWOfRange(_modeNumOfCarriers.Value);
                int startIndexOfCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.LowerCarrierIndexOfRange(_modeNumOfCarriers.Value);
                // start with super carrier
                startFreq = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[startIndexOfCarrierInfo].StartFrequencyDefinedByFoffsetRAT;
                // add measure bw
                startFreq += measBw;

                // (1st meas section) Calculate Carrier Freq Offset
                for (int i = _modeNumOfCarriers.Value; i < numCarriers.Value; i++)
                {
                        // Only carriers from index _modeNumOfCarriers upward get new offsets here,
                        // stacked one after another from the start. Lower entries keep their
                        // earlier values.
                        carrierFreqOffsetArray[i].Value =
                            startFreq + carrierSpacingArray[i].Value/2 -
                            _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency;
                        startFreq += carrierSpacingArray[i].Value;
                }

                var bwccRefCarrierFrequency = _data.SafeGet("BWCCRefCarrierFreqArray") as IFrequencyParameterArray;

                // (2nd meas section) BW class "A" carrier : BW class "B"
                for (int i = 0; i < numCarriers.Value; i++)
                {
                    // The reference carrier number is 1-based. If it is 0 or larger than the
                    // carrier count, neither reference frequency array is updated.
                    if (i == referenceCarrierNum.Value - 1)
                    {
                        referenceCarrierFrequencyItem.Value = _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency +
                                                              carrierFreqOffsetArray[i].Value;
                        bwccRefCarrierFrequency[(int) RadioDevice].Value = referenceCarrierFrequencyItem.Value;
                    }

                }
            }
        }
    }
}
