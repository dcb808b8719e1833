/*
 * Builds and reads reference-power collectors for adjacent channel power measurements.
 * SetupReferenceCollectors clears a dictionary the caller supplies. It then fills it with
 * collectors chosen by the power reference type, keyed either by Normal or by the OuterLeft and
 * OuterRight pair for per-edge references. GetReferenceResults later looks up one key and copies
 * that collector's power, PSD and single carrier index into a result. Subclasses supply the lowest
 * and highest active carrier indices for outer-band references. Manual references come from
 * per-radio-device parameter arrays in the data dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Utility class for raw Acpr
    /// </summary>
    public abstract class AcpMacUtil
    {
        /// <summary>
        /// Carrier index used for the OuterRight collector when the reference type is
        /// OuterBandTotal.
        /// </summary>
        protected abstract int GetUpperActiveCarrierIndex();
        /// <summary>
        /// Carrier index used for the OuterLeft collector when the reference type is
        /// OuterBandTotal.
        /// </summary>
        protected abstract int GetLowerActiveCarrierIndex();

        /// <summary>
        /// Reads one collector key after setup and data collection. A missing key is not an error:
        /// the result carries NaN power and PSD and index -1, so callers can ask for OuterLeft or
        /// OuterRight even when only a Normal collector was registered.
        /// </summary>
        public AcpSingleRefCarrierResult GetReferenceResults
             (IDictionary<object, IReferenceCollector> referenceCollectors
              , object referenceCollectType
              , double psdOffset)
        {
            AcpSingleRefCarrierResult refResult = new AcpSingleRefCarrierResult();

            if (referenceCollectors.ContainsKey(referenceCollectType))
            {
                IReferenceCollector referenceCollector = referenceCollectors[referenceCollectType];
                refResult.RefPowerInDBm = referenceCollector.PowerInDBm;
                // psdOffset is added in dB, so a collector PSD of -80 with an offset of 3 reports
                // -77.
                refResult.RefPsd = referenceCollector.PsdInDBmPerHz + psdOffset;
                refResult.RefIndex = GetOneIndex(referenceCollector);
            }
            else
            {
                refResult.RefPowerInDBm = Double.NaN;
                refResult.RefPsd = Double.NaN;
                refResult.RefIndex = -1;
            }
            return refResult;
        }

        /// <summary>
        /// Returns a carrier index only when the collector integrated exactly one carrier and that
        /// entry is non-null; e.g. [3] gives 3, while [3, 4], [null], an empty list or a null list
        /// all give -1.
        /// </summary>
        private static int GetOneIndex(IReferenceCollector referenceCollector)
        {
            int index = -1;
            if (null != referenceCollector.IntegratedCarrierIndices
                && referenceCollector.IntegratedCarrierIndices.Any())
            {
                int? ein = referenceCollector.IntegratedCarrierIndices[0];

                if (ein.HasValue && referenceCollector.IntegratedCarrierIndices.Count == 1)
                {
                    index = ein.Value;
                }
                else
                {
                    index = -1;
                }
            }

            return index;
        }

        /// <summary>
        /// The radio device enum value is used directly as the array position, so the array needs
        /// an entry at that position.
        /// </summary>
        protected static double GetManualPowerReference(RadioDevice deviceSelection, IDataDictionary dictionary)
        {
            IAmplitudeParameterArray manualReferenceArray = dictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            double ampl = manualReferenceArray[(int)deviceSelection].Value;
            return ampl;
        }


        /// <summary>
        /// Rebuilds the collector set for one measurement pass. The dictionary is cleared first
        /// because the Add calls below throw on an existing key. A reference type with no branch
        /// here leaves the dictionary empty, and GetReferenceResults then reports NaN for every
        /// key.
        /// </summary>
        public void SetupReferenceCollectors(IDictionary<object, IReferenceCollector> referenceCollectors
            , IEnumerable<AcpChannelParameters> acpChannelParametersArray  // Carrier and AdjChannel parameters.
            , PowerRefTypeStateFactory.PowerRefType powerRefType
            , int carrierIndex // carrier number. Ranging 1.
            , IAcprCarrierIndexInfoHolder acprCarrierIndexInfoHolder
            , IDataDictionary dataDictionary
            , List<int?> referenceCarrierIndices)
        {
            referenceCollectors.Clear();
            // The PSD unit and radio device are only consumed by the Manual and ReferenceCarrier
            // branches.
            var unit = dataDictionary.SafeGetValue<PowerSpectralDensityUnit>("PSD Unit");
            var deviceSelection = dataDictionary.SafeGetValue<RadioDevice>("Radio Device");

            if (powerRefType == PowerRefTypeStateFactory.PowerRefType.OuterBandTotal)
            {
                int lowerActiveIndex = this.GetLowerActiveCarrierIndex();
                int upperActiveIndex = this.GetUpperActiveCarrierIndex();
                // Each edge gets its own single-carrier collector, stored under OuterLeft for the
                // lowest active carrier and OuterRight for the highest.
                CarrierReferenceCollector lowerCollector = new CarrierReferenceCollector
                {
                    CarrierIndices = new List<int?> { lowerActiveIndex }
                };
                CarrierReferenceCollector upperCollector = new CarrierReferenceCollector
                {
                    CarrierIndices = new List<int?> { upperActiveIndex }
                };
                referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.OuterLeft, lowerCollector);
                referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.OuterRight, upperCollector);
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier)
            {
                SetMaxPowerReferenceCollector(referenceCollectors, acpChannelParametersArray);
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.CarrierIndex)
            {
                // carrierIndex is one-based while collectors use zero-based indices, so carrier 1
                // maps to index 0.
                SetCarrierReferenceCollector(referenceCollectors,
                    new List<int?> { carrierIndex - 1 });
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.Manual)
            {
                ManualReferenceCollector manualReferenceCollector = new ManualReferenceCollector
                {
                    ManualPowerInDBm = GetManualPowerReference(deviceSelection, dataDictionary),
                    ManualPsdInDBmPerHz = GetManualPsdReferenceInDbmPerHz(deviceSelection, dataDictionary, unit)
                };
                referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.Normal, manualReferenceCollector);
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
            {
                // Per-subblock variant: each side gets a max-power collector whose single block
                // lists the carriers of the lower or upper subblock.
                MaxPowerReferenceCollector lowerCarrierOuterSubBlockReferenceCollector = new MaxPowerReferenceCollector
                {
                    BlockInformationTable = new List<List<int?>>{
                            acprCarrierIndexInfoHolder.LowerSubblockCarrierIndicies
                        }
                };
                MaxPowerReferenceCollector upperCarrierOuterSubBlockReferenceCollector = new MaxPowerReferenceCollector
                {
                    BlockInformationTable = new List<List<int?>>{
                            acprCarrierIndexInfoHolder.UpperSubblockCarrierIndicies
                        }
                };
                referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.OuterLeft, lowerCarrierOuterSubBlockReferenceCollector);
                referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.OuterRight, upperCarrierOuterSubBlockReferenceCollector);
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers
                   || powerRefType == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
            {
                // Both total-based types integrate over the caller's referenceCarrierIndices as
                // one Normal collector.
                SetCarrierReferenceCollector(referenceCollectors, referenceCarrierIndices);
            }
            else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.ReferenceCarrier)
            {
                // A per-device boolean chooses between the strongest valid carrier and the fixed
                // carrier number.
                var isMaxPwrSelected = dataDictionary.SafeGet<IBooleanParameterArray>(
                                                       "AcpReferenceCarrierModeArray")
                                                       [(int)deviceSelection].Value;

                if (isMaxPwrSelected)
                {
                    this.SetMaxPowerReferenceCollector(referenceCollectors, acpChannelParametersArray);
                }
                else
                {
                    this.SetCarrierReferenceCollector(referenceCollectors,
                                                      new List<int?> { carrierIndex - 1 });
                }
            }
        }


        /// <summary>
        /// Registers one Normal max-power collector whose only block holds each entry that is a
        /// carrier, has its power present and is enabled. The List constructor enumerates the query
        /// at setup time.
        /// </summary>
        private void SetMaxPowerReferenceCollector(IDictionary<object, IReferenceCollector> referenceCollectors, IEnumerable<AcpChannelParameters> acpChannelParametersArray)
        {
            IEnumerable<int?> validCarrierInices = from c in acpChannelParametersArray
                                                   where c.IsCarrier && c.IsCarrierPowerPresent && c.IsEnable
                                                   select c.CarrierIndex;
            MaxPowerReferenceCollector maxPowerReferenceCollector = new MaxPowerReferenceCollector
            {
                BlockInformationTable = new List<List<int?>>
                        { 
                             new List<int?>(validCarrierInices)
                        }
            };

            referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.Normal, maxPowerReferenceCollector);
        }

        private void SetCarrierReferenceCollector(IDictionary<object, IReferenceCollector> referenceCollectors,
            List<int?> carrierIndices)
        { 
            CarrierReferenceCollector integratedCarrierReferenceCollector = new CarrierReferenceCollector
            {
                CarrierIndices = carrierIndices
            };
            referenceCollectors.Add(AcprMeasurement.ReferenceCollectType.Normal, integratedCarrierReferenceCollector);
        }

        /// <summary>
        /// Returns the manual PSD reference in dBm/Hz. A dBm/MHz value is lowered by 60 dB because
        /// 10·log10(10^6) = 60; e.g. -20 dBm/MHz becomes -80 dBm/Hz. Any other unit is returned
        /// unchanged.
        /// </summary>
        protected static double GetManualPsdReferenceInDbmPerHz(RadioDevice deviceSelection, IDataDictionary dataDictionary, PowerSpectralDensityUnit powerSpectralDensityUnit)
        {
            IDoubleParameterArray manualReferenceArray = dataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
            double result = manualReferenceArray[(int)deviceSelection].Value;
            if (powerSpectralDensityUnit == PowerSpectralDensityUnit.DbmPerMHz)
            {
                //Result is in DbmPerMHz, convert to DbmPerHz
                result = result - 60.0;
            }

            return result;
        }
    }
}
