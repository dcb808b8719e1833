/*
 * Copies the averaged spectrum and spectral flatness results from the modulation measurement's
 * named variables into result parameters and into a packed float vector. CalcResultsSpectrum reads
 * the spectrum trace, channel power and occupied bandwidth. CalcResultsSpectralFlatness turns the
 * absolute and difference flatness amplitudes into dB arrays and finds their extremes against the
 * limit masks. It then fills per-section slots in m_SpectralFlatnessOffsetResults: 16 per section
 * from slot 0 for absolute flatness, and 12 per section from slot 96 for difference flatness.
 * Paths with no mask or no section result get sentinel values: -999 for maxima and indices, 999
 * for minima.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using M = BriroDor.Measurement;
using BriroDor.Measurements.Common;
using BriroDor.Physics;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Diagnostics;
using System.Resources;


namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {

        /// <summary>
        /// Calc Spectrum result
        /// </summary>
        private void CalcResultsSpectrum()
        {
            // Copies the spectrum trace, channel power and occupied bandwidth from the measurement
            // variables into result parameters; these values get no sentinel handling, so a
            // missing or unconvertible variable fails here.
            var ResOccupiedBw = DataDictionary.SafeGet<IFrequencyParameter>("ResOccupiedBw");
            var ResChannelPower = DataDictionary.SafeGet<IAmplitudeParameter>("ResChannelPower");
            
            // Convert.ChangeType only succeeds if the stored object already is, or converts
            // through IConvertible to, ArraySegmentEx<float>; otherwise it throws before any
            // result is written.
            ArraySegmentEx<float> local_Arrayx = (ArraySegmentEx<float>)(Convert.ChangeType(m_OfdmaModAccMacMeas.Variables["WiMAX-OFDMA Averaged Spectrum Trace dB"].Value, typeof(ArraySegmentEx<float>)));
            m_SpectrumTrace.Value = local_Arrayx.GetSAListValue<float>();

            ResChannelPower.Value = Convert.ToDouble(m_OfdmaModAccMacMeas.Variables["WiMAX-OFDMA Channel Power"].Value);
            ResOccupiedBw.Value = Convert.ToDouble(m_OfdmaModAccMacMeas.Variables["WiMAX-OFDMA Occupied BW"].Value);
        }

        /// <summary>
        /// Calc result for spectral flatness measurement
        /// </summary>
        private int CalcResultsSpectralFlatness(bool isBase)
        {
            // Selects the row of each setup list array: row 0 for the base case, row 1 otherwise;
            // both the absolute and difference setup lookups below use it.
            int index = 0;
            if (!isBase)
            {
                index = 1;
            }
            // Runs before any mask array is read below, with the same isBase flag that selects the
            // setup row.
            this.CreateSpectralFlatnessLimitMask(isBase);
            // The variable holds a linear factor that the next line turns into dB with 20·log10;
            // for example, 10 becomes 20 dB and 1 becomes 0 dB.
            var normFactor = Convert.ToSingle(m_OfdmaModAccMacMeas.Variables["fofdmNormFactor"].Value);
            normFactor = Convert.ToSingle(20d * Math.Log10(normFactor));
            var referenceImpedance = (float)IoUtils.BbiqRefImpedanceValue;
            // totalOffset and normFactor are both added to each dBc flatness value to give the dBm
            // figures reported below.
            var totalOffset = (float)PowerCalcUtil.MagSqTodBmOffset(referenceImpedance);
            // An unboxing cast: it throws InvalidCastException unless the variable holds a boxed
            // int. This value is the number of absolute flatness points and also fixes the centre
            // used to turn array positions into signed subcarrier indices.
            int subcarrierInterval = (int)m_OfdmaModAccMacMeas.Variables["wmanOfdmaSubcarrierInterval"].Value;


            // Out targets of CalcSpectralFlatnessInfo; the difference block reuses maskLowerValue
            // and maskUpperValue and the two index variables declared on the next lines.
            float maskLowerValue;
            float maskUpperValue;
            float MaxAbsMask;
            float MinAbsMask;
            int absmaxMaskIndex, absminMaskIndex;
            // Resize spectrum flatness array
            #region Calc AbsSpecFlatness
            if (m_AbsSpecFlatnessArray.Length != subcarrierInterval)
            {
                // Resizes only when the length differs, so a stable subcarrier count reuses the
                // same buffer between calls.
                m_AbsSpecFlatnessArray.Resize(subcarrierInterval);
            }
            // Sized one shorter than the absolute array; the difference block may resize it again
            // to match its source length.
            if (m_DiffSpecFlatnessArray.Length != subcarrierInterval - 1)
            {
                m_DiffSpecFlatnessArray.Resize(subcarrierInterval - 1);
            }

            // Declared outside the loop, so an element whose source is unusable takes the last
            // value assigned; with no usable source every element stays 0.
            var objValue = 0f;
            var DiffSpecFlatnessValue = 0f;
            
            // A direct cast: a null Value passes through as null, and the loop below then checks
            // for it.
            var AmplitudeArr = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["Averaged ABS Spectral Flatness Amplitude"].Value;
            
                       

            for (int index1 = 0; index1 < subcarrierInterval; ++index1)
            {
                // Checked on every pass. A null array or one shorter than subcarrierInterval
                // leaves objValue at 0, so the whole trace is written as zeros.
                if(AmplitudeArr!= null && AmplitudeArr.Length >= subcarrierInterval)
                    {
                       
                        var argValue = AmplitudeArr[index1];

                        // A power-style dB conversion: 0.5 gives about -3.01 dB and 1 gives 0 dB.
                        // An amplitude of exactly 0 gives negative infinity, which is not NaN, so
                        // the check below keeps it.
                        objValue = Convert.ToSingle(10d * Math.Log10(argValue));
                        if(float.IsNaN(objValue))
                        {
                            // NaN comes from a negative or NaN amplitude and is replaced by the
                            // -999 sentinel.
                            objValue = -999;
                        }
                    }
                

                m_AbsSpecFlatnessArray[index1] =  objValue ;
            }

            // The dB trace is published before the extremes are searched, so the trace and the
            // scalar results come from the same array.
            m_AbsSpecFlatnessVec.Value = m_AbsSpecFlatnessArray.GetSAListValue<float>();


           
            // Searches positions 0 through subcarrierInterval-1 of the absolute dB array against
            // both masks, returning the two limit values and their array positions; a position of
            // -999 marks a case where no result was found.
            this.CalcSpectralFlatnessInfo(0, subcarrierInterval - 1, subcarrierInterval, m_AbsSpecFlatnessArray, m_AbsSpecUpperMaskDoubleArray, m_AbsSpecLowerMaskDoubleArray, out MaxAbsMask, out MinAbsMask, out absmaxMaskIndex, out absminMaskIndex);

            // A one-element upper mask holding 999 is the no-upper-mask marker; in that case, or
            // with no position found, every maximum result gets -999.
            if ((m_AbsSpecUpperMaskDoubleArray.Length == 1 && m_AbsSpecUpperMaskDoubleArray[0] == 999.0) || absmaxMaskIndex == -999)
            {
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBLimit").Value = (double)-999;
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBc").Value = (double)-999;
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBm").Value = (double)-999;
                DataDictionary.SafeGet<IIntParameter>("ResMaxAbsFlatness_Index").Value = Convert.ToInt32(-999);
            }
            else if (absmaxMaskIndex >= 0 && m_AbsSpecFlatnessArray.Length > absmaxMaskIndex)
            {
                // This branch needs a position inside the array. Any other value that is not -999
                // matches neither branch, and the four max parameters keep whatever they held
                // before.
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBLimit").Value = MaxAbsMask;
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBc").Value = m_AbsSpecFlatnessArray[absmaxMaskIndex];
                // The dBm figure is the dBc value plus the impedance offset and the normalisation
                // factor in dB.
                DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBm").Value = m_AbsSpecFlatnessArray[absmaxMaskIndex] + totalOffset + normFactor;
                // Converts the array position into an index centred on the middle point: with
                // subcarrierInterval 5 the centre is (5-1)/2 = 2, so position 0 reports -2 and
                // position 4 reports +2.
                DataDictionary.SafeGet<IIntParameter>("ResMaxAbsFlatness_Index").Value = absmaxMaskIndex - (subcarrierInterval - 1) / 2;
            }

            // A one-element lower mask holding -999 is the no-lower-mask marker.
            if ((m_AbsSpecLowerMaskDoubleArray.Length == 1 && m_AbsSpecLowerMaskDoubleArray[0] == -999.0) || absminMaskIndex == -999)
            {
                // Minimum sentinels are 999, so they never look lower than a real value; the index
                // still uses -999.
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBLimit").Value = (double)999;
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBc").Value = (double)999;
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBm").Value = (double)999;
                DataDictionary.SafeGet<IIntParameter>("ResMinAbsFlatness_Index").Value = Convert.ToInt32(-999);
            }
            else if (absminMaskIndex >= 0 && m_AbsSpecFlatnessArray.Length > absminMaskIndex)
            {
                // The same position range check applies as for the maximum; out-of-range positions
                // leave these parameters unchanged.
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBLimit").Value = MinAbsMask;
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBc").Value = m_AbsSpecFlatnessArray[absminMaskIndex];
                DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBm").Value = m_AbsSpecFlatnessArray[absminMaskIndex] + totalOffset + normFactor;
                DataDictionary.SafeGet<IIntParameter>("ResMinAbsFlatness_Index").Value = absminMaskIndex - (subcarrierInterval - 1) / 2;
            }


            // Each setup parameter is a list array with one list per row; the row chosen by index
            // holds six entries, one for each offset section.
            var setupAbsSpecStateList = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecState");
            var setupAbsSpecStartSubCarrier = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier");
            var setupAbsSpecStopSubCarrier = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier");
            var setupAbsSpecSide = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecSide");
            var setupAbsSpecUpperMaskState = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskState");
            var setupAbsSpecLowerMaskState = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskState");

            // Only the row for the current base or non-base case is used from here on.
            var setupAbsSpecState = setupAbsSpecStateList[index];
            var setupAbsSpecStartSubCarrierList = setupAbsSpecStartSubCarrier[index];
            var setupAbsSpecStopSubCarrierList = setupAbsSpecStopSubCarrier[index];
            var setupAbsSpecSideList = setupAbsSpecSide[index];
            var setupAbsSpecUpperMaskList = setupAbsSpecUpperMaskState[index];
            var setupAbsSpecLowerMaskList = setupAbsSpecLowerMaskState[index];



            // These trackers are set once before the section loop and passed by ref. Whatever
            // CalcSpecFlatnessInfoPerOffset leaves in them is what the next section starts from;
            // they are not reset per section.
            var maxValue = 999f;
            var maxValueOffset = -9999;
            var posValue = 999f;
            var posValueOffset = -9999;
            var negValue = 999f;
            var negValueOffset = -9999;
            var minValue = 999f;
            var minValueOffset = -9999;

            // Six offset sections, each owning 16 consecutive slots starting at section*16, so the
            // absolute part spans slots 0 to 95.
            for (int section = 0; section < 6; section++)
            {
                // A section whose state is false skips the search and gets all sentinel values in
                // the else branch.
                if (Convert.ToBoolean(setupAbsSpecState.Value[section]))
                {
                    // Searches this section's subcarrier range and side in the absolute array
                    // against both masks, updating the max, min, pos and neg values and their
                    // array positions through the ref arguments.
                    this.CalcSpecFlatnessInfoPerOffset(subcarrierInterval, setupAbsSpecState.Value, setupAbsSpecSideList.Value, setupAbsSpecStartSubCarrierList.Value, setupAbsSpecStopSubCarrierList.Value, section, m_AbsSpecFlatnessArray, m_AbsSpecUpperMaskDoubleArray, m_AbsSpecLowerMaskDoubleArray, ref maxValue, ref minValue, ref maxValueOffset, ref minValueOffset, ref posValue, ref negValue, ref posValueOffset, ref negValueOffset);

                    // Slots 0 to 3 hold the maximum: dBm, dBc, limit, centred index.
                    if ((m_AbsSpecUpperMaskDoubleArray.Length == 1 && m_AbsSpecUpperMaskDoubleArray[0] == 999.0) || maxValueOffset == -999)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 0] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 1] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 2] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 3] = -999f;

                    }
                    else if (maxValueOffset >= 0 && m_AbsSpecFlatnessArray.Length > maxValueOffset)
                    {
                        // Same dBm rule as the scalar results: dBc plus totalOffset plus
                        // normFactor.
                        m_SpectralFlatnessOffsetResults[section * 16 + 0] = m_AbsSpecFlatnessArray[maxValueOffset] + totalOffset + normFactor;
                        m_SpectralFlatnessOffsetResults[section * 16 + 1] = m_AbsSpecFlatnessArray[maxValueOffset];
                        // The limit is reported only when the section's upper mask is enabled and
                        // its side is not Pos; otherwise the slot holds -999.
                        if (Convert.ToBoolean(setupAbsSpecUpperMaskList.Value[section]) && !setupAbsSpecSideList.Value[section].Equals(LimitOffsetSide.Pos))
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 2] = maxValue;
                        }
                        else
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 2] = -999f;
                        }
                        // Centred the same way as the scalar index: position minus
                        // (subcarrierInterval-1)/2.
                        m_SpectralFlatnessOffsetResults[section * 16 + 3] = Convert.ToSingle(maxValueOffset - (subcarrierInterval - 1) / 2);
                    }

                    // Slots 4 to 7 hold the minimum; with no lower mask or no position, the value
                    // slots become 999 and the index -999.
                    if ((m_AbsSpecLowerMaskDoubleArray.Length == 1 && m_AbsSpecLowerMaskDoubleArray[0] == -999.0) || minValueOffset == -999)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 4] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 5] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 6] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 7] = -999f;

                    }
                    else if (minValueOffset >= 0 && m_AbsSpecFlatnessArray.Length > minValueOffset)
                    {
                        // Reported only when minValueOffset lies inside the array. Otherwise slots
                        // 4 to 7 keep the previous run's contents.
                        m_SpectralFlatnessOffsetResults[section * 16 + 4] = m_AbsSpecFlatnessArray[minValueOffset] + totalOffset + normFactor;
                        m_SpectralFlatnessOffsetResults[section * 16 + 5] = m_AbsSpecFlatnessArray[minValueOffset];
                        // The minimum's limit needs the lower mask enabled and a side other than
                        // Pos; otherwise the slot holds -999.
                        if (Convert.ToBoolean(setupAbsSpecLowerMaskList.Value[section]) && !setupAbsSpecSideList.Value[section].Equals(LimitOffsetSide.Pos))
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 6] = minValue;
                        }
                        else
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 6] = -999f;
                        }
                        m_SpectralFlatnessOffsetResults[section * 16 + 7] = Convert.ToSingle(minValueOffset - (subcarrierInterval - 1) / 2);
                    }


                    // Slots 8 to 11 hold the pos result, checked against the upper mask, with -999
                    // sentinels.
                    if ((m_AbsSpecUpperMaskDoubleArray.Length == 1 && m_AbsSpecUpperMaskDoubleArray[0] == 999.0) || posValueOffset == -999)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 8] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 9] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 10] = -999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 11] = -999f;

                    }
                    else if (posValueOffset >= 0 && m_AbsSpecFlatnessArray.Length > posValueOffset)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 8] = m_AbsSpecFlatnessArray[posValueOffset] + totalOffset + normFactor;
                        m_SpectralFlatnessOffsetResults[section * 16 + 9] = m_AbsSpecFlatnessArray[posValueOffset];
                        // The pos limit is reported only when the upper mask is enabled and the
                        // side is not Neg.
                        if (Convert.ToBoolean(setupAbsSpecUpperMaskList.Value[section]) && !setupAbsSpecSideList.Value[section].Equals(LimitOffsetSide.Neg))
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 10] = posValue;
                        }
                        else
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 10] = -999f;
                        }
                        m_SpectralFlatnessOffsetResults[section * 16 + 11] = Convert.ToSingle(posValueOffset - (subcarrierInterval - 1) / 2);
                    }

                    // Slots 12 to 15 hold the neg result, with 999 value sentinels and a -999
                    // index.
                    if ((m_AbsSpecLowerMaskDoubleArray.Length == 1 && m_AbsSpecLowerMaskDoubleArray[0] == -999.0) || negValueOffset == -999)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 12] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 13] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 14] = 999f;
                        m_SpectralFlatnessOffsetResults[section * 16 + 15] = -999f;
                    }
                    else if (negValueOffset >= 0 && m_AbsSpecFlatnessArray.Length > negValueOffset)
                    {
                        m_SpectralFlatnessOffsetResults[section * 16 + 12] = m_AbsSpecFlatnessArray[negValueOffset] + totalOffset + normFactor;
                        m_SpectralFlatnessOffsetResults[section * 16 + 13] = m_AbsSpecFlatnessArray[negValueOffset];
                        // negValue is the positive band's minimum (minSpecPos of
                        // CalcSpecFlatnessInfoPerOffset), so its lower limit is reported only when
                        // the section's side is not Neg.
                        if (Convert.ToBoolean(setupAbsSpecLowerMaskList.Value[section]) && !setupAbsSpecSideList.Value[section].Equals(LimitOffsetSide.Neg))
                        {
                            m_SpectralFlatnessOffsetResults[section * 16 + 14] = negValue;
                        }
                        else
                        {
                            // Unlike the minimum's limit slot, this one falls back to 999.
                            m_SpectralFlatnessOffsetResults[section * 16 + 14] = 999f;
                        }
                        m_SpectralFlatnessOffsetResults[section * 16 + 15] = Convert.ToSingle(negValueOffset - (subcarrierInterval - 1) / 2);
                    }
                }
                else
                {
                    // Disabled section: maximum and pos slots get -999, minimum and neg value
                    // slots get 999, and all four index slots get -999.
                    m_SpectralFlatnessOffsetResults[section * 16] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 1] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 2] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 3] = -999f;

                    m_SpectralFlatnessOffsetResults[section * 16 + 4] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 5] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 6] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 7] = -999f;

                    m_SpectralFlatnessOffsetResults[section * 16 + 8] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 9] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 10] = -999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 11] = -999f;

                    m_SpectralFlatnessOffsetResults[section * 16 + 12] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 13] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 14] = 999f;
                    m_SpectralFlatnessOffsetResults[section * 16 + 15] = -999f;
                }

            }

            #endregion

            #region Calc DiffSpecFlatness
            // The difference flatness source; when it is null or empty the whole block is skipped,
            // and the ResMax/ResMinDiffFlatness parameters keep their previous values.
            var DiffSpecFlatnessArr = (ArraySegmentEx<float>)m_OfdmaModAccMacMeas.Variables["Averaged Amlitude Diff Spectral Flatness"].Value;
            if (DiffSpecFlatnessArr != null && DiffSpecFlatnessArr.Length > 0)
                {
                    
                    if (m_DiffSpecFlatnessArray.Length != DiffSpecFlatnessArr.Length)
                    {

                        // Matches the source length, which overrides the subcarrierInterval-1 size
                        // set earlier, so the loop below covers the whole source.
                        m_DiffSpecFlatnessArray.Resize(DiffSpecFlatnessArr.Length);

                    }
                    objValue = 0f;
                    
                    for (int subcarrier = 0; subcarrier < m_DiffSpecFlatnessArray.Length; ++subcarrier)
                    {
                        
                        var argValue = DiffSpecFlatnessArr[subcarrier];

                        // The same 10·log10 conversion as the absolute trace but without NaN
                        // replacement, so negative or zero inputs stay NaN or negative infinity.
                        DiffSpecFlatnessValue = Convert.ToSingle(10d * Math.Log10(argValue));
                        m_DiffSpecFlatnessArray[subcarrier] = DiffSpecFlatnessValue;
                    }

                    // Published before the extreme search, like the absolute trace.
                    m_DiffSpecFlatnessVec.Value = m_DiffSpecFlatnessArray.GetSAListValue<float>();
                    // Searches positions 0 through subcarrierInterval-2 over subcarrierInterval-1
                    // points. The first float out, stored in maskLowerValue, is the limit reported
                    // for the maximum, and maskUpperValue is the limit reported for the minimum.
                    this.CalcSpectralFlatnessInfo(0, subcarrierInterval - 2, subcarrierInterval - 1, m_DiffSpecFlatnessArray, m_DiffSpecUpperMaskDoubleArray, m_DiffSpecLowerMaskDoubleArray, out maskLowerValue, out maskUpperValue, out absmaxMaskIndex, out absminMaskIndex);

                    // Same no-upper-mask and not-found tests as the absolute block, but the else
                    // branch below has no array range check.
                    if ((m_DiffSpecUpperMaskDoubleArray.Length == 1 && m_DiffSpecUpperMaskDoubleArray[0] == 999.0) || absmaxMaskIndex == -999)
                    {
                        DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dBLimit").Value = (double)-999;
                        DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dB").Value = (double)-999;
                        DataDictionary.SafeGet<IIntParameter>("ResMaxDiffFlatness_Index").Value = Convert.ToInt32(-999);
                    }
                    else
                    {
                        // maskLowerValue carries the first out of CalcSpectralFlatnessInfo, the
                        // one paired with the maximum position.
                        DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dBLimit").Value = maskLowerValue;
                        DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dB").Value = m_DiffSpecFlatnessArray[absmaxMaskIndex];
                        // Centred one higher than the absolute indices: with subcarrierInterval 5,
                        // position 0 reports 0 - 2 + 1 = -1 and position 3 reports +2.
                        DataDictionary.SafeGet<IIntParameter>("ResMaxDiffFlatness_Index").Value = absmaxMaskIndex - (subcarrierInterval - 1) / 2 + 1;
                    }

                    // With no lower mask or no position found, the minimum values become 999.
                    if ((m_DiffSpecLowerMaskDoubleArray.Length == 1 && m_DiffSpecLowerMaskDoubleArray[0] == -999.0) || absminMaskIndex == -999)
                    {
                        DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dBLimit").Value = (double)999;
                        DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dB").Value = (double)999;
                        // In this case the index sentinel is 999, not -999.
                        DataDictionary.SafeGet<IIntParameter>("ResMinDiffFlatness_Index").Value = Convert.ToInt32(999);
                    }
                    else
                    {
                        // maskUpperValue carries the second float out, the one paired with the
                        // minimum position.
                        DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dBLimit").Value = maskUpperValue;
                        DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dB").Value = m_DiffSpecFlatnessArray[absminMaskIndex];
                        DataDictionary.SafeGet<IIntParameter>("ResMinDiffFlatness_Index").Value = absminMaskIndex - (subcarrierInterval - 1) / 2 + 1;
                    }
                }

                    // The absolute setup variables are reused for the difference setup. This runs
                    // even when the difference source was skipped, so the difference section slots
                    // are always rewritten.
                    setupAbsSpecStateList = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecState");
                    setupAbsSpecStartSubCarrier = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier");
                    setupAbsSpecStopSubCarrier = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier");
                    setupAbsSpecSide = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecSide");
                    setupAbsSpecUpperMaskState = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskState");
                    setupAbsSpecLowerMaskState = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskState");

                    // The same base or non-base row as the absolute block.
                    setupAbsSpecState = setupAbsSpecStateList[(int)index];
                    setupAbsSpecStartSubCarrierList = setupAbsSpecStartSubCarrier[(int)index];
                    setupAbsSpecStopSubCarrierList = setupAbsSpecStopSubCarrier[(int)index];
                    setupAbsSpecSideList = setupAbsSpecSide[(int)index];
                    setupAbsSpecUpperMaskList = setupAbsSpecUpperMaskState[(int)index];
                    setupAbsSpecLowerMaskList = setupAbsSpecLowerMaskState[(int)index];


                    // Six sections, each owning 12 slots from 96 + section*12, so the difference
                    // part spans slots 96 to 167. A section is searched only when it is on and at
                    // least one of its masks is enabled.
                    for (int section = 0; section < 6; section++)
                    {
                        if (Convert.ToBoolean(setupAbsSpecState.Value[section]) &&
                            (Convert.ToBoolean(setupAbsSpecUpperMaskList.Value[section]) ||
                                    Convert.ToBoolean(setupAbsSpecLowerMaskList.Value[section])))
                        {
                                // Per-section locals, so unlike the absolute loop each section
                                // starts fresh. Positions start at 0 rather than -9999, so a
                                // position the search leaves untouched points at element 0.
                                int maxValueOffsetCount = 0;
                                int minValueOffsetCount = 0;
                                float maskUperValue = -999f, maskLowerValueLocal = 999f;
                                int posValueOffsetCarrier = 0, negValueOffsetCarrier = 0;
                                float posValueOffsetCarrierValue = -999f, negValueOffsetCarrierValue = 999f;
                                // Argument order maps maskUperValue and maskLowerValueLocal to the
                                // max and min limits, the two counts to the max and min positions,
                                // and the two carrier values and positions to the pos and neg
                                // results. The length passed is subcarrierInterval-1.
                                CalcSpecFlatnessInfoPerOffset(subcarrierInterval - 1, setupAbsSpecState.Value, setupAbsSpecSideList.Value, setupAbsSpecStartSubCarrierList.Value, setupAbsSpecStopSubCarrierList.Value, section, m_DiffSpecFlatnessArray, m_DiffSpecUpperMaskDoubleArray, m_DiffSpecLowerMaskDoubleArray, ref maskUperValue, ref maskLowerValueLocal, ref maxValueOffsetCount, ref minValueOffsetCount, ref posValueOffsetCarrierValue, ref negValueOffsetCarrierValue, ref posValueOffsetCarrier, ref negValueOffsetCarrier);

                                // Slots 0 to 2 of the section hold the maximum: dB value, limit,
                                // centred index. Unlike the absolute loop, the limit is written
                                // without checking the side or mask state.
                                if ((m_DiffSpecUpperMaskDoubleArray.Length == 1 && m_DiffSpecUpperMaskDoubleArray[0] == 999.0) || maxValueOffsetCount == -999)
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12] = -999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 1] = -999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 2] = -999f;
                                }
                                else
                                {
                                    // No range check on the position here; the slot reads the
                                    // difference array directly.
                                    m_SpectralFlatnessOffsetResults[96 + section * 12] = m_DiffSpecFlatnessArray[maxValueOffsetCount];
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 1] = maskUperValue;
                                    // Uses the same +1 centring as the scalar difference indices.
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 2] = maxValueOffsetCount - (subcarrierInterval - 1) / 2 + 1;
                                }
                                // Slots 3 to 5 hold the minimum, with all three set to 999 when
                                // there is no lower mask or no position.
                                if ((m_DiffSpecLowerMaskDoubleArray.Length == 1 && m_DiffSpecLowerMaskDoubleArray[0] == -999.0) || minValueOffsetCount == -999)
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 3] = 999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 4] = 999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 5] = 999f;
                                }
                                else
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 3] = m_DiffSpecFlatnessArray[minValueOffsetCount];
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 4] = maskLowerValueLocal;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 5] = minValueOffsetCount - (subcarrierInterval - 1) / 2 + 1;
                                }
                                // Slots 6 to 8 hold the pos result, tested against the upper mask.
                                if ((m_DiffSpecUpperMaskDoubleArray.Length == 1 && m_DiffSpecUpperMaskDoubleArray[0] == 999.0) || posValueOffsetCarrier == -999)
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 6] = -999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 7] = -999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 8] = -999f;
                                }
                                else
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 6] = m_DiffSpecFlatnessArray[posValueOffsetCarrier];
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 7] = posValueOffsetCarrierValue;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 8] = posValueOffsetCarrier - (subcarrierInterval - 1) / 2 + 1;
                                }
                                // Slots 9 to 11 hold the neg result, tested against the lower
                                // mask, with 999 sentinels.
                                if ((m_DiffSpecLowerMaskDoubleArray.Length == 1 && m_DiffSpecLowerMaskDoubleArray[0] == -999.0) || negValueOffsetCarrier == -999)
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 9] = 999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 10] = 999f;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 11] = 999f;
                                }
                                else
                                {
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 9] = m_DiffSpecFlatnessArray[negValueOffsetCarrier];
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 10] = negValueOffsetCarrierValue;
                                    m_SpectralFlatnessOffsetResults[96 + section * 12 + 11] = negValueOffsetCarrier - (subcarrierInterval - 1) / 2 + 1;
                                }

                        }
                        else
                        {
                            // Inactive section: the maximum and pos slots get -999, the minimum
                            // and neg values get 999. The minimum's index slot gets -999, while
                            // the neg index slot gets 999.
                            m_SpectralFlatnessOffsetResults[96 + section * 12] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 1] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 2] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 3] = 999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 4] = 999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 5] = -999f;

                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 6] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 7] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 8] = -999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 9] = 999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 10] = 999f;
                            m_SpectralFlatnessOffsetResults[96 + section * 12 + 11] = 999f;
                        }

                    }

            #endregion


                // Publishes the whole packed array in one assignment after both blocks have
                // written slots 0 through 167.
                m_ResultsVectors[(int)WimaxOfdmaModAnalysisResultIndexNames.ResultSpectralFlatness].Value = m_SpectralFlatnessOffsetResults.GetSAListValue<float>();
                    // Runs only after the vector and all scalar flatness parameters have been
                    // written.
                    this.CalcResultsSpectralFlatnessDigest();

                    // Returns the subcarrier count used for the absolute array length and for all
                    // index centring.
                    return subcarrierInterval;
        }
    }
}
