/*
 * Fills two result arrays with carrier information for an ORFS measurement, as a modulation block
 * followed by a transient block of doubles in a fixed order. ProcessCarrierInfoResults picks how
 * many carriers to report and calls SetCarrInfo twice, once with eight carrier slots and once with
 * exactly as many slots as carriers. SetCarrInfo reads measurement settings and per-carrier result
 * fields of the class and writes values in sequence through a running index. Values that do not
 * apply are written as NaN, so every later value keeps the same position whatever the settings.
 */
namespace BriroDor.Measurements.Orfs {
    using BriroDor.Application;
    using static BriroDor.MAC.Orfs;
    using BriroDor.Types;

    public partial class OrfsMeasurement : MeasurementBase {
        private void ProcessCarrierInfoResults() {
            // The PicoBTSStar class reports a single carrier whatever m_numOfCarriers holds; every
            // other class reports the configured count.
            int maxNumOfCarriers = (GsmBtsClass)m_btsClass.Value == GsmBtsClass.PicoBTSStar ? 1 : m_numOfCarriers.Value;

            // m_scpiIndex9 always gets eight carrier slots, so its layout is 16 + 10*8 = 96
            // values. With 3 carriers, slots 4 to 8 are padding.
            SetCarrInfo(m_scpiIndex9, 8, maxNumOfCarriers);

            // Here the slot count equals the carrier count, so there are no padding slots; with 3
            // carriers the array receives 16 + 10*3 = 46 values.
            SetCarrInfo(m_scpiIndex11, maxNumOfCarriers, maxNumOfCarriers);
        }

        /// <summary>
        /// Every branch writes the same number of values per section: 3 header, 3 RBW, 3 reference,
        /// 6 per carrier slot, then 7 transient header and 4 per slot. The array must hold at least
        /// 16 + 10*maxNumOfCarriers entries. Slots from actualNumOfCarriers up to maxNumOfCarriers
        /// are padded, and carriers beyond maxNumOfCarriers are not written.
        /// </summary>
        private void SetCarrInfo(double[] scpiResultsArray, int maxNumOfCarriers, int actualNumOfCarriers) {
            int idx = 0;

            // The modulation header holds the carrier count, the reference carrier number (1 for
            // PicoBTSStar) and a constant 1. The Transient type gets NaN here and throughout the
            // modulation block.
            if ((MeasType)m_measType.Value != MeasType.Transient) {
                scpiResultsArray[idx++] = actualNumOfCarriers;
                if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.PicoBTSStar) {
                    scpiResultsArray[idx++] = 1;
                } else {
                    scpiResultsArray[idx++] = m_refCarrier.Value;
                }

                scpiResultsArray[idx++] = 1;
            } else {
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
            }

            // The automatic RBW list is used only when RBW is automatic and the offsets are not
            // user-defined, meaning neither the UserOffset method nor Multiple with a User list.
            // Those cases fall through to the manual branch below.
            if (m_modCarrierRbwAuto.Value && !((MeasMethod)m_measMethod.Value == MeasMethod.UserOffset) &&
                !(((MeasMethod)m_measMethod.Value == MeasMethod.Multiple) && ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.User))) {
                if ((MeasType)m_measType.Value != MeasType.Transient) {
                    scpiResultsArray[idx++] = 30E3;
                    // Because && binds tighter than ||, this reads as (Noise with limit exception
                    // or wideband noise) or (Multiple with limit exception or a list other than
                    // Specified). In that case 100 kHz follows, then 300 kHz unless the limit
                    // exception is set.
                    if (((MeasType)m_measType.Value != MeasType.Transient) && ((MeasMethod)m_measMethod.Value == MeasMethod.Noise) && (m_multiCarrierLimitException.Value || m_widebandNoise.Value) ||
                        ((MeasMethod)m_measMethod.Value == MeasMethod.Multiple) && (m_multiCarrierLimitException.Value || !((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Specified))) {
                        scpiResultsArray[idx++] = 100E3;
                        if (m_multiCarrierLimitException.Value) {
                            scpiResultsArray[idx++] = double.NaN;
                        } else {
                            scpiResultsArray[idx++] = 300E3;
                        }
                    } else {
                        // Only the 30 kHz RBW applies, so the other two RBW slots are NaN.
                        scpiResultsArray[idx++] = double.NaN;
                        scpiResultsArray[idx++] = double.NaN;
                    }
                } else {
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                }
            } else if ((MeasType)m_measType.Value != MeasType.Transient) {
                // For manual RBW, UserOffset uses its single-offset RBW, Multiple with a User list
                // uses the first entry of m_modOffsetRbw, and all else uses m_modCarrierRbw. One
                // value plus two NaN keeps the block three wide.
                if ((MeasMethod)m_measMethod.Value == MeasMethod.UserOffset) {
                    scpiResultsArray[idx++] = m_modCarrRbwForSingleOffset.Value;
                } else if (((MeasMethod)m_measMethod.Value == MeasMethod.Multiple) && ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.User)) {
                    scpiResultsArray[idx++] = m_modOffsetRbw[0].Value;
                } else {
                    scpiResultsArray[idx++] = m_modCarrierRbw.Value;
                }

                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
            } else {
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
            }

            // The reference block holds 0 for automatic reference selection or 1 otherwise, then
            // the actual reference carrier, then 0 if that carrier's input is GMSK or 1 if not.
            // m_actualRefCarrier is 1-based, hence the -1 when indexing m_inputIsGmsk.
            if ((MeasType)m_measType.Value != MeasType.Transient) {
                if ((PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.Automatic) {
                    scpiResultsArray[idx++] = 0;
                } else {
                    scpiResultsArray[idx++] = 1;
                }

                scpiResultsArray[idx++] = m_actualRefCarrier.Value;
                if (m_inputIsGmsk[m_actualRefCarrier.Value - 1]) {
                    scpiResultsArray[idx++] = 0;
                } else {
                    scpiResultsArray[idx++] = 1;

                }
            } else {
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
            }

            if ((MeasType)m_measType.Value != MeasType.Transient) {
                // Each slot takes six values: carrier power, three reference powers, frequency
                // offset and presence flag.
                for (int i = 0; i < maxNumOfCarriers; i++) {
                    if (i < actualNumOfCarriers) {
                        scpiResultsArray[idx++] = m_carrPowerArray[i].Value;
                    } else {
                        scpiResultsArray[idx++] = double.NaN;
                    }

                    // For Noise, the 100 kHz and 300 kHz swept reference powers follow the same
                    // condition that wrote the 100 kHz and 300 kHz RBW entries for Noise above.
                    // This keeps each power aligned with its RBW.
                    if ((MeasMethod)m_measMethod.Value == MeasMethod.Noise) {
                        if (i < actualNumOfCarriers) {
                            scpiResultsArray[idx++] = m_sweptReferencePowerArray[i].Value;
                            if (m_modCarrierRbwAuto.Value && (m_widebandNoise.Value || m_multiCarrierLimitException.Value)) {
                                scpiResultsArray[idx++] = m_sweptReferencePowerFor100kRbwArray[i].Value;
                                if (m_multiCarrierLimitException.Value) {
                                    scpiResultsArray[idx++] = double.NaN;
                                } else {
                                    scpiResultsArray[idx++] = m_sweptReferencePowerFor300kRbwArray[i].Value;
                                }
                            } else {
                                scpiResultsArray[idx++] = double.NaN;
                                scpiResultsArray[idx++] = double.NaN;
                            }
                        } else {
                            scpiResultsArray[idx++] = double.NaN;
                            scpiResultsArray[idx++] = double.NaN;
                            scpiResultsArray[idx++] = double.NaN;
                        }
                    } else {
                        // For other methods, both the 100 kHz and 300 kHz powers are written only
                        // for Multiple with auto RBW and a list that is neither Specified nor
                        // User. With the limit exception and a Specified list, only the 100 kHz
                        // power is written.
                        if (i < actualNumOfCarriers) {
                            scpiResultsArray[idx++] = m_modCarrRefPowerArray[i].Value;
                            if (m_modCarrierRbwAuto.Value && ((MeasMethod)m_measMethod.Value == MeasMethod.Multiple) &&
                                !((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Specified) &&
                                !((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.User)) {
                                scpiResultsArray[idx++] = m_modCarrRefPowerFor100kRbwArray[i].Value;
                                scpiResultsArray[idx++] = m_modCarrRefPowerFor300kRbwArray[i].Value;
                            } else if (m_modCarrierRbwAuto.Value && ((MeasMethod)m_measMethod.Value == MeasMethod.Multiple) && m_multiCarrierLimitException.Value &&
                                ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Specified)) {
                                scpiResultsArray[idx++] = m_modCarrRefPowerFor100kRbwArray[i].Value;
                                scpiResultsArray[idx++] = double.NaN;
                            } else {
                                scpiResultsArray[idx++] = double.NaN;
                                scpiResultsArray[idx++] = double.NaN;
                            }
                        } else {
                            scpiResultsArray[idx++] = double.NaN;
                            scpiResultsArray[idx++] = double.NaN;
                            scpiResultsArray[idx++] = double.NaN;
                        }
                    }

                    if (i < actualNumOfCarriers) {
                        // The frequency is the carrier's distance from the reference carrier added
                        // to the centre frequency. For example, with carrier values 0, 600e3 and
                        // 1200e3, m_refCarrier 2 (1-based) and centre 900e6, carrier 1 gives
                        // 899.4e6 and carrier 2 gives 900e6.
                        scpiResultsArray[idx++] = m_refCarrierFreqArray[i].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        if ((YesNoType)(m_carrierPwrPresentArray[i].Value) == YesNoType.Yes) {
                            scpiResultsArray[idx++] = 1;
                        } else {
                            scpiResultsArray[idx++] = 0;
                        }
                    } else {
                        // A padding slot gets NaN for frequency but 0, not NaN, for the presence
                        // flag.
                        scpiResultsArray[idx++] = double.NaN;
                        scpiResultsArray[idx++] = 0;
                    }
                }
            } else {
                // The Transient type has no modulation results, so all six values of every slot
                // are NaN, keeping the block length unchanged.
                for (int i = 0; i < maxNumOfCarriers; i++) {
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                }
            }

            // The transient block is written for every type except ModOnly and FullFrameMod. Its
            // header holds the count, the reference carrier, a constant 3, the RBW, the
            // reference-type flag, the actual transient reference carrier and its GMSK flag.
            if (((MeasType)m_measType.Value != MeasType.ModOnly) && ((MeasType)m_measType.Value != MeasType.FullFrameMod)) {
                scpiResultsArray[idx++] = actualNumOfCarriers;
                if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.PicoBTSStar) {
                    scpiResultsArray[idx++] = 1;
                } else {
                    scpiResultsArray[idx++] = m_refCarrier.Value;
                }

                scpiResultsArray[idx++] = 3;
                // Multiple with a User list takes the first m_transOffsetRbw entry; all other
                // cases take m_transCarrierRbw.
                if ((MeasMethod)m_measMethod.Value == MeasMethod.Multiple && ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.User)) {
                    scpiResultsArray[idx++] = m_transOffsetRbw[0].Value;
                } else {
                    scpiResultsArray[idx++] = m_transCarrierRbw.Value;
                }

                if ((PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.Automatic) {
                    scpiResultsArray[idx++] = 0;
                } else {
                    scpiResultsArray[idx++] = 1;
                }

                scpiResultsArray[idx++] = m_actualTransRefCarrier.Value;
                // m_actualTransRefCarrier is 1-based and is kept separately from the modulation
                // reference carrier, so the two blocks can name different carriers.
                if (m_inputIsGmsk[m_actualTransRefCarrier.Value - 1]) {
                    scpiResultsArray[idx++] = 0;
                } else {
                    scpiResultsArray[idx++] = 1;
                }

                // Each slot takes four values: carrier power, transient reference power, frequency
                // and presence flag, with the same frequency and padding rules as the modulation
                // block.
                for (int i = 0; i < maxNumOfCarriers; i++) {
                    if (i < actualNumOfCarriers) {
                        scpiResultsArray[idx++] = m_carrPowerArray[i].Value;
                    } else {
                        scpiResultsArray[idx++] = double.NaN;
                    }

                    // The transient reference power is filled only for the Transient or
                    // ModAndTransient types. Any other type that reaches this point writes NaN
                    // even for real carriers.
                    if ((i < actualNumOfCarriers) && ((MeasType)m_measType.Value == MeasType.Transient || (MeasType)m_measType.Value == MeasType.ModAndTransient)) {
                        scpiResultsArray[idx++] = m_transCarrRefPowerArray[i].Value;
                    } else {
                        scpiResultsArray[idx++] = double.NaN;
                    }

                    if (i < actualNumOfCarriers) {
                        scpiResultsArray[idx++] = m_refCarrierFreqArray[i].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        if ((YesNoType)(m_carrierPwrPresentArray[i].Value) == YesNoType.Yes) {
                            scpiResultsArray[idx++] = 1;
                        } else {
                            scpiResultsArray[idx++] = 0;
                        }
                    } else {
                        scpiResultsArray[idx++] = double.NaN;
                        scpiResultsArray[idx++] = 0;
                    }
                }
            } else {
                // Seven NaN values match the seven transient header entries, and four per slot
                // match the per-carrier width, so the total length stays 16 + 10*maxNumOfCarriers.
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                scpiResultsArray[idx++] = double.NaN;
                for (int i = 0; i < maxNumOfCarriers; i++) {
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                    scpiResultsArray[idx++] = double.NaN;
                }
            }
        }
    }
}
