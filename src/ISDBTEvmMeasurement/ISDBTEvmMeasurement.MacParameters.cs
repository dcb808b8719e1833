/*
 * Copies the ISDB-T EVM settings from the parameter dictionaries into the measurement object
 * m_macMeas, including the hardware path settings. The radio standard decides how the segment and
 * layer vectors are built. ISDBTsb with 1 or 3 segments and the other non-mm standards get fixed
 * layouts with one super segment. ISDBTmm copies user lists whose lengths are checked against
 * totals derived from the super segment types. A failed length check or an invalid import file
 * leads to AbortAndRestart. The rest sets flags, a sample clock adjustment from ClockRate and
 * bandwidth, attenuation, preamp, IF gain, LO mode, BBIQ ranges and, in replay, the capture
 * buffer.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Private Member ------------------------------------------------

        /// <summary>
        /// Values are read from the dictionaries on every call and written into m_macMeas, so
        /// results follow the parameters at call time; vectors that the chosen branch does not
        /// rebuild keep whatever an earlier call put in them.
        /// </summary>
        private void SetupParametersToMac()
        {
            // Every standard other than ISDBTmm takes this branch, including ISDBTsb; ISDBTmm
            // takes the else branch, which copies user-defined super segment lists.
            if (!((ISDBTModeParamStateFactory.enumRadioStd)base.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
            {
                // Std is 2 in both branches; IsISDBTRefConstellation is what tells them apart,
                // true here and false for ISDBTmm.
                m_macMeas.Std = 2;
                m_macMeas.IsISDBTRefConstellation = true;
                m_macMeas.AutoDetectFlag = base.DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value;
                // With auto detect on, Mode is sent as -1 instead of the Mode parameter, and the
                // progress dialog is given a maximum of 25 and shown.
                if (m_macMeas.AutoDetectFlag)
                {
                    m_macMeas.Mode = -1;
                    m_AutoDetectProgressDialog.SetProgressMax(25);
                    this.ShowAutoDetectForm();
                }
                else
                {
                    m_macMeas.Mode = (int)base.DataDictionary.SafeGet<IEnumParameter>("Mode").Value;
                }
                // GuardInterval set here is later the divisor in SymTimeAdj.
                m_macMeas.GuardInterval = (int)base.DataDictionary.SafeGet<IEnumParameter>("GI").Value;
                m_macMeas.SegmentNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;
                m_macMeas.SystemBandwidth = (int)base.DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;

                // CtrSubChannelV gets one entry here; the ISDBTsb cases resize it again, while the
                // remaining non-mm branch keeps this single-entry size and does not write it.
                int numuser = 1;
                m_macMeas.CtrSubChannelV.Resize(numuser);
                // ISDBTsb builds its layout from Segment Num; all other non-mm standards fall to
                // the else branch with a fixed 13-segment layout.
                if (((ISDBTModeParamStateFactory.enumRadioStd)base.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
                {
                    m_macMeas.isTsbMode = true;

                    int numtype = 1;
                    int nums = base.DataDictionary.SafeGet<IIntParameter>("Segment Num").Value;
                    // Only segment counts 1 and 3 are handled; any other count hits default and
                    // leaves NumSuperSeg, the type counts and all vectors as an earlier call set
                    // them.
                    switch (nums)
                    {
                        // One super segment of type 1 holding one segment; every vector gets
                        // exactly one entry, and both layer and segment modulation come from Layer
                        // A Mod Type Tsb.
                        case 1:
                            m_macMeas.NumSuperSeg = numtype;
                            m_macMeas.NumTypeA = 0;
                            m_macMeas.NumTypeC = 0;
                
                            m_macMeas.SuperSegTypeV.Resize(numtype);
                            for (int i = 0; i != numtype; ++i)
                            {
                                m_macMeas.SuperSegTypeV[i] = 1;
                            }
                            m_macMeas.NumSegPerSuperSegV.Resize(numtype);
                            for (int i = 0; i != numtype; ++i)
                            {
                                m_macMeas.NumSegPerSuperSegV[i] = 1;
                            }
                            m_macMeas.CtrSubChannelV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.CtrSubChannelV[k] = (float)base.DataDictionary.SafeGet<IIntParameter>("Center Sub-channel").Value;
                            }
                            m_macMeas.CtrFreqDiffV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.CtrFreqDiffV[k] = 0;
                            }
                            m_macMeas.NumSegPerLayerV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.NumSegPerLayerV[k] = base.DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                            }
                            m_macMeas.ModPerLayerV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.ModPerLayerV[k] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                            }
                            // PartialReceptionV is sized to one entry but not written in this
                            // case.
                            m_macMeas.PartialReceptionV.Resize(numtype);
                            m_macMeas.ModPerSegV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.ModPerSegV[k] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                            }
                            break;

                        // One super segment of type 2 spanning 3 segments, with NumTypeC set to 1;
                        // layer vectors get three entries in A, B, C order.
                        case 3:
                            m_macMeas.NumSuperSeg = numtype;
                            m_macMeas.NumTypeA = 0;
                            m_macMeas.NumTypeC = 1;

                            m_macMeas.SuperSegTypeV.Resize(numtype);
                            for (int i = 0; i != numtype; ++i)
                            {
                                m_macMeas.SuperSegTypeV[i] = 2;
                            }
                            m_macMeas.NumSegPerSuperSegV.Resize(numtype);
                            for (int i = 0; i != numtype; ++i)
                            {
                                m_macMeas.NumSegPerSuperSegV[i] = 3;
                            }
                            m_macMeas.CtrSubChannelV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.CtrSubChannelV[k] = (float)base.DataDictionary.SafeGet<IIntParameter>("Center Sub-channel").Value;
                            }
                            m_macMeas.CtrFreqDiffV.Resize(numtype);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.CtrFreqDiffV[k] = 0;
                            }
                            // Layer vectors are laid out three per super segment: index 3*k for
                            // layer A, 3*k+1 for B, 3*k+2 for C, so with numtype 1 the indices are
                            // 0, 1 and 2.
                            m_macMeas.NumSegPerLayerV.Resize(numtype * 3);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.NumSegPerLayerV[3 * k] = base.DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                                m_macMeas.NumSegPerLayerV[3 * k + 1] = base.DataDictionary.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;
                                m_macMeas.NumSegPerLayerV[3 * k + 2] = base.DataDictionary.SafeGet<IIntParameter>("Layer C Segment Count Tsb").Value;
                            }
                            m_macMeas.ModPerLayerV.Resize(numtype * 3);
                            for (int k = 0; k != numtype; ++k)
                            {
                                m_macMeas.ModPerLayerV[3 * k] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                                m_macMeas.ModPerLayerV[3 * k + 1] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                                // Layer C's modulation entry is written as 0, while its segment
                                // count above is still read from Layer C Segment Count Tsb.
                                m_macMeas.ModPerLayerV[3 * k + 2] = 0;
                            }
                            m_macMeas.PartialReceptionV.Resize(numtype);
                            m_macMeas.ModPerSegV.Resize(numtype * 3);
                            for (int k = 0; k != numtype; ++k)
                            {
                                // Per-segment modulation: the first segment takes Layer A's
                                // modulation, and the second and third both take Layer B's.
                                m_macMeas.ModPerSegV[3 * k] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                                m_macMeas.ModPerSegV[3 * k + 1] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                                m_macMeas.ModPerSegV[3 * k + 2] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                            }
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    // Fixed layout for the remaining standards: one super segment of type 0
                    // holding 13 segments, with NumTypeA 1 and NumTypeC 0.
                    m_macMeas.isTsbMode = false;
                    int numtype = 1;
                    m_macMeas.NumSuperSeg = numtype;
                    m_macMeas.NumTypeA = 1;
                    m_macMeas.NumTypeC = 0;
                    
                    m_macMeas.SuperSegTypeV.Resize(numtype);
                    for (int i = 0; i != numtype; ++i)
                    {
                        m_macMeas.SuperSegTypeV[i] = 0;
                    }
                    m_macMeas.NumSegPerSuperSegV.Resize(numtype);
                    for (int i = 0; i != numtype; ++i)
                    {
                        m_macMeas.NumSegPerSuperSegV[i] = 13;
                    }
                    m_macMeas.CtrFreqDiffV.Resize(numtype);
                    for (int k = 0; k != numtype; ++k)
                    {
                        m_macMeas.CtrFreqDiffV[k] = 0;
                    }
                    m_macMeas.NumSegPerLayerV.Resize(numtype * 3);
                    for (int k = 0; k != numtype; ++k)
                    {
                        m_macMeas.NumSegPerLayerV[3 * k] = base.DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                        m_macMeas.NumSegPerLayerV[3 * k + 1] = base.DataDictionary.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                        m_macMeas.NumSegPerLayerV[3 * k + 2] = base.DataDictionary.SafeGet<IIntParameter>("Layer C Segment Count").Value;
                    }
                    m_macMeas.ModPerLayerV.Resize(numtype * 3);
                    for (int k = 0; k != numtype; ++k)
                    {
                        m_macMeas.ModPerLayerV[3 * k] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type").Value;
                        m_macMeas.ModPerLayerV[3 * k + 1] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type").Value;
                        m_macMeas.ModPerLayerV[3 * k + 2] = (float)(int)base.DataDictionary.SafeGet<IEnumParameter>("Layer C Mod Type").Value;
                    }
                    m_macMeas.PartialReceptionV.Resize(numtype);
                    for (int i = 0; i != numtype; ++i)
                    {
                        // The single PartialReception boolean is sent as 1 for true and 0 for
                        // false.
                        m_macMeas.PartialReceptionV[i] = base.DataDictionary.SafeGet<IBooleanParameter>("PartialReception").Value ? 1 : 0;
                    }
                    // ModPerSegV holds 13 entries per super segment, one per segment.
                    m_macMeas.ModPerSegV.Resize(numtype * 13);
                    for (int k = 0; k != numtype; ++k)
                    {
                        // SegConfigV is read with a stride of four: segment j (0 to 12) takes
                        // element 4*j+1, so segment 0 uses index 1 and segment 12 uses index 49,
                        // and the list needs at least 50 elements; each float is truncated to int
                        // before being stored, so 2.7 becomes 2.
                        SAListParameter<float> segconfigV = base.DataDictionary.SafeGet<SAListParameter<float>>("SegConfigV");
                        m_macMeas.ModPerSegV[13 * k] = (float)(int)segconfigV.Value[1];
                        m_macMeas.ModPerSegV[13 * k + 1] = (float)(int)segconfigV.Value[5];
                        m_macMeas.ModPerSegV[13 * k + 2] = (float)(int)segconfigV.Value[9];
                        m_macMeas.ModPerSegV[13 * k + 3] = (float)(int)segconfigV.Value[13];
                        m_macMeas.ModPerSegV[13 * k + 4] = (float)(int)segconfigV.Value[17];
                        m_macMeas.ModPerSegV[13 * k + 5] = (float)(int)segconfigV.Value[21];
                        m_macMeas.ModPerSegV[13 * k + 6] = (float)(int)segconfigV.Value[25];
                        m_macMeas.ModPerSegV[13 * k + 7] = (float)(int)segconfigV.Value[29];
                        m_macMeas.ModPerSegV[13 * k + 8] = (float)(int)segconfigV.Value[33];
                        m_macMeas.ModPerSegV[13 * k + 9] = (float)(int)segconfigV.Value[37];
                        m_macMeas.ModPerSegV[13 * k + 10] = (float)(int)segconfigV.Value[41];
                        m_macMeas.ModPerSegV[13 * k + 11] = (float)(int)segconfigV.Value[45];
                        m_macMeas.ModPerSegV[13 * k + 12] = (float)(int)segconfigV.Value[49];
                    }

                }
            }
            else
            {
                // isValid collects every length check below; one failure is enough for
                // AbortAndRestart, which is called once after all vectors have been handled,
                // however many checks failed.
                bool isValid = true;
                m_macMeas.IsISDBTRefConstellation = false;
                m_macMeas.Std = 2;
                m_macMeas.isTsbMode = false;
                m_macMeas.AutoDetectFlag = false;
                // Auto detect is forced off for ISDBTmm, so Mode always comes from the Mode
                // parameter here.
                m_macMeas.Mode = (int)base.DataDictionary.SafeGet<IEnumParameter>("Mode").Value;
                m_macMeas.GuardInterval = (int)base.DataDictionary.SafeGet<IEnumParameter>("GI").Value;
                m_macMeas.SegmentNum = this.m_data.SafeGet<IIntParameter>("Segment Num").Value;
                m_macMeas.SystemBandwidth = (int)base.DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;

                // NumSuperSeg sets the size of SuperSegTypeV and NumSegPerSuperSegV and bounds the
                // loop that derives the totals below.
                m_macMeas.NumSuperSeg = this.m_data.SafeGet<IIntParameter>("SuperSeg Num").Value;
                m_macMeas.NumTypeA = this.m_data.SafeGet<IIntParameter>("TypeA Num").Value;

                m_macMeas.SuperSegTypeV.Resize(m_macMeas.NumSuperSeg);
                m_macMeas.NumSegPerSuperSegV.Resize(m_macMeas.NumSuperSeg);
                // The SuperSeg Type list must have exactly NumSuperSeg entries, while the
                // segment-count list may be longer; only its first NumSuperSeg entries are used.
                // Casting Value to ListValue gives access to Length.
                if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("SuperSeg Type").Value).Length == m_macMeas.NumSuperSeg
                    && ((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg").Value).Length >= m_macMeas.NumSuperSeg)
                {
                    // A type 1 super segment adds its segment count to the sub-channel,
                    // frequency-difference and per-segment modulation totals. Any other type adds
                    // one frequency-difference entry and three layer entries. It also adds one
                    // sub-channel entry when it has 3 segments, or one partial-reception entry
                    // when it has 13. Example: types [1, 2] with counts [1, 3] give 2
                    // sub-channels, 2 frequency differences, 3 layer entries, 0 partial-reception
                    // entries and 1 segment modulation.
                    int totalTypeBCsegments = 0;
                    int totalChanVec = 0;
                    int totalLayerVec = 0;
                    int totalTypeBotC = 0;
                    int totalMod = 0;
                    for (int i = 0; i < m_macMeas.NumSuperSeg; i++)
                    {
                        m_macMeas.SuperSegTypeV[i] = base.DataDictionary.SafeGet<SAListParameter<int>>("SuperSeg Type").Value[i];
                        m_macMeas.NumSegPerSuperSegV[i] = base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg").Value[i];
                        if (m_macMeas.SuperSegTypeV[i] == 1)
                        {
                            totalTypeBCsegments += (int)m_macMeas.NumSegPerSuperSegV[i];
                            totalChanVec += (int)m_macMeas.NumSegPerSuperSegV[i];
                            totalMod += (int)m_macMeas.NumSegPerSuperSegV[i];
                        }
                        else
                        {
                            if (m_macMeas.NumSegPerSuperSegV[i] == 3)
                            {
                                ++totalTypeBCsegments;                        
                            }
                            else if (m_macMeas.NumSegPerSuperSegV[i] == 13)
                            {
                                ++totalTypeBotC;                        
                            }
                            ++totalChanVec;
                            totalLayerVec += 3;
                        }
                    }
                    // Each list below is checked on its own. When a list is too short, its vector
                    // keeps the new size but is not filled, and isValid becomes false. Lists
                    // longer than the total are accepted and their extra entries ignored.
                    m_macMeas.CtrSubChannelV.Resize(totalTypeBCsegments);
                    if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Center SubChannel").Value).Length >= totalTypeBCsegments)
                    {
                        for (int i = 0; i < totalTypeBCsegments; i++)
                        {
                            m_macMeas.CtrSubChannelV[i] = (float)base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Center SubChannel").Value[i];
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    // The frequency-difference list must supply totalChanVec entries: one per type
                    // 1 segment plus one per super segment of any other type.
                    m_macMeas.CtrFreqDiffV.Resize(totalChanVec);
                    if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference").Value).Length >= totalChanVec)
                    {
                        for (int i = 0; i < totalChanVec; i++)
                        {
                            m_macMeas.CtrFreqDiffV[i] = base.DataDictionary.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference").Value[i];
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    // Segment counts and modulations per layer are copied together: both lists
                    // must reach totalLayerVec, or neither is copied.
                    m_macMeas.NumSegPerLayerV.Resize(totalLayerVec);
                    m_macMeas.ModPerLayerV.Resize(totalLayerVec);
                    if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer").Value).Length >= totalLayerVec
                        && ((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("Modulation Per Layer").Value).Length >= totalLayerVec)
                    {
                        for (int i = 0; i < totalLayerVec; i++)
                        {
                            m_macMeas.NumSegPerLayerV[i] = base.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer").Value[i];
                            m_macMeas.ModPerLayerV[i] = base.DataDictionary.SafeGet<SAListParameter<int>>("Modulation Per Layer").Value[i];
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    m_macMeas.PartialReceptionV.Resize(totalTypeBotC);
                    // Only super segments of a type other than 1 with 13 segments need a
                    // partial-reception flag; with none, the vector is sized to 0 and the check
                    // passes for any list length.
                    if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<bool>>("Vector-Partial Reception").Value).Length >= totalTypeBotC)
                    {
                        for (int i = 0; i < totalTypeBotC; i++)
                        {
                            // Each boolean is sent as 1 for true and 0 for false.
                            m_macMeas.PartialReceptionV[i] = base.DataDictionary.SafeGet<SAListParameter<bool>>("Vector-Partial Reception").Value[i] ? 1 : 0;
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    m_macMeas.ModPerSegV.Resize(totalMod);
                    // The per-segment modulation list must cover totalMod, the sum of the segment
                    // counts of type 1 super segments only.
                    if (((ListValue)base.DataDictionary.SafeGet<SAListParameter<int>>("Modulation Per Seg").Value).Length >= totalMod)
                    {
                        for (int i = 0; i < totalMod; i++)
                        {
                            m_macMeas.ModPerSegV[i] = base.DataDictionary.SafeGet<SAListParameter<int>>("Modulation Per Seg").Value[i];
                        }
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }
 
                
                if (!isValid)
                {
                    this.AbortAndRestart();
                }
            }

            // This check applies to every standard. When it passes, the same advisory text is
            // cleared, so a message posted for an earlier invalid file goes away.
            if (!base.DataDictionary.SafeGet<IBooleanParameter>("Import File Valid").Value)
            {
				m_messageService.PostAdvisoryMsg("Invalid import file");
                this.AbortAndRestart();
            }
			else
			{				
				m_messageService.ClearAdvisoryMsg("Invalid import file");
			}

            // TMCC state comes from the TMCCState parameter only for non-mm standards; ISDBTmm
            // always sends false.
            if (!((ISDBTModeParamStateFactory.enumRadioStd)base.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
            {
                m_macMeas.TMCCState = base.DataDictionary.SafeGet<IBooleanParameter>("TMCCState").Value;
            }
            else
            {
                m_macMeas.TMCCState = false;
            }

            // Any MirrorSpectrum value other than Normal turns the mirror flag on.
            if ((SpectrumEnum)base.DataDictionary.SafeGet<IEnumParameter>("MirrorSpectrum").Value == SpectrumEnum.Normal)
            {
                m_macMeas.MirrorSpectrumFlag = false;
            }
            else
            {
                m_macMeas.MirrorSpectrumFlag = true;
            }

            m_macMeas.DoBlindEQFlag = base.DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value;

            m_macMeas.NumDemodSymbols = base.DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;

            // The multiplier scales the nominal rates below by bandwidth relative to BW_6, for
            // example 7/6 ≈ 1.1667 for BW_7. It reads the m_radioBW field, and a value outside the
            // three cases leaves it at 1.0.
            double _bwMultiplier = 1.0;
            switch ((ISDBTModeParamStateFactory.enumRadioBW)m_radioBW.Value)
            {
                case ISDBTModeParamStateFactory.enumRadioBW.BW_6:
                    _bwMultiplier = 1.0;
                    break;
                case ISDBTModeParamStateFactory.enumRadioBW.BW_7:
                    _bwMultiplier = 7.0 / 6.0;
                    break;
                case ISDBTModeParamStateFactory.enumRadioBW.BW_8:
                    _bwMultiplier = 8.0 / 6.0;
                    break;
            }
            // SampleClockAdjust is the fractional deviation of ClockRate from a nominal rate,
            // ClockRate / nominal - 1. A ClockRate equal to nominal gives 0, and one 0.01% above
            // gives 0.0001. Standards outside these cases leave it unchanged.
            switch ((ISDBTModeParamStateFactory.enumRadioStd)base.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value)
            {
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTtb:
                    int totalSym = base.DataDictionary.SafeGet<IIntParameter>("Segment Num").Value;
                    // The nominal rate depends on Segment Num. At BW_6 it is 6.4e7 / 63 ≈
                    // 1,015,873 for 1 segment, 1.28e8 / 63 ≈ 2,031,746 for 3, and 5.12e8 / 63 ≈
                    // 8,126,984 for 13. Any other count leaves SampleClockAdjust as before.
                    switch (totalSym)
                    {
                        case 3:
                            m_macMeas.SampleClockAdjust = (float)(base.DataDictionary.SafeGet<IDoubleParameter>("ClockRate").Value / (_bwMultiplier * 1.28e8 / 63.0) - 1.0);
                            break;
                        case 1:
                            m_macMeas.SampleClockAdjust = (float)(base.DataDictionary.SafeGet<IDoubleParameter>("ClockRate").Value / (_bwMultiplier * 6.4e7 / 63.0) - 1.0);
                            break;
                        case 13:
                            m_macMeas.SampleClockAdjust = (float)(base.DataDictionary.SafeGet<IDoubleParameter>("ClockRate").Value / (_bwMultiplier * 5.12e8 / 63.0) - 1.0);
                            break;
                        default:
                            break;
                    }

                    break;
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm:
                    int nSegTotal = base.DataDictionary.SafeGet<IIntParameter>("Segment Num").Value;
                    // n doubles while it does not exceed 108 * nSegTotal + 1, ending at the
                    // smallest power of two above that value, with at most 16 doublings (65,536).
                    // Example: nSegTotal 1 gives a threshold of 109, so n runs 1, 2, ..., 64, 128
                    // and stops at 128. The nominal rate at BW_6 is then 128 * 250,000 / 63 ≈
                    // 507,937.
                    int n = 1;
                    
                    int MAX_N = 2 * 8;
                    for (int i = 0; i < MAX_N; i++)
                    {
                       if(108 * nSegTotal + 1 >= n)
                       {
                           n *= 2;
                       }
                       else
                       {
                           break;
                       }
                    }
                    m_macMeas.SampleClockAdjust = (float)(base.DataDictionary.SafeGet<IDoubleParameter>("ClockRate").Value / (_bwMultiplier * n * 250.0 * 1000.0 / 63.0) - 1.0);
                    break;
                default:
                    break;
            }
            m_macMeas.BpfFlag = base.DataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag").Value;
            // SymTimeAdj is the FFTStartPos enum value divided by 8 and by GuardInterval, as a
            // negative percentage. A position of 4 with GuardInterval 8 gives -4 / 8 / 8 * 100 =
            // -6.25. The division is done in double, so a GuardInterval of 0 yields an infinite or
            // NaN value rather than an exception.
            m_macMeas.SymTimeAdj = (-(double)((int)base.DataDictionary.SafeGet<IEnumParameter>("FFTStartPos").Value) / 8 / (double)(m_macMeas.GuardInterval)) * 100;
            
            m_macMeas.CenterFrequency = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            m_macMeas.MechAttenuation = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttBypass = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElecAttenuation = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;

            IBooleanParameter internalPreampFlag = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter internalPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
            // The preamp band is consulted only when the internal preamp is on: Auto maps to Auto,
            // High maps to Hi, and any other band maps to Normal. With the preamp off, the mode is
            // Normal.
            if (internalPreampFlag.Value)
            {
                switch ((PreampBand)internalPreampBand.Value)
                {
                    case PreampBand.Auto:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Auto;
                        break;
                    case PreampBand.High:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Hi;
                        break;
                    default:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Normal;
                        break;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Normal;
            }

            // Source location, location type and simulation type are taken from
            // m_diagAcqParamsEvents rather than from the parameter dictionaries.
            m_macMeas.DataSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            m_macMeas.DataSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            m_macMeas.DataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;

            m_macMeas.DataSource = this.GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);
            // In replay mode the capture buffer and IQ data table are handed over only when three
            // things hold: the parent application implements IIQCaptureApplication,
            // m_isCaptureBufferValid exists, and it is true. Otherwise nothing is passed.
            if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.Replay)
            {
                IIQCaptureApplication captureApplication = this.ParentApplication as IIQCaptureApplication;
                if ((captureApplication != null) && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value)
                {
                    m_macMeas.CaptureBuffer = captureApplication.CaptureBuffer;
                    m_macMeas.SaveCaptureResults(captureApplication.IQDataTable);
                }
            }

            AssignOperationUtility.SetupCenterFrequency(m_macMeas, base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
            // With IF gain on, the platform database's MaxIfGainInDb value is used; with it off,
            // the gain is 0.
            if (m_IfGainOnOff.Value)
            {
                double ifgain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = ifgain;
            }
            else
            {
                m_macMeas.IFGain = 0.0;  // default value
            }            

            if (_dataDictionary.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.ON;
            }
            else
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.OFF;
            }
            // IF automation type, IF bandwidth, preselector use and low-band switch bypass come
            // from shared helpers or parameters working on the same dictionary.
            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(base.DataDictionary, false);
            m_macMeas.IFBW = base.DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value;

            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(base.DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(base.DataDictionary);

            // The LO mode is looked up in the platform LO mapping using five inputs: the Phase
            // Noise Opt value, VSA acquisition, 0, NaN and the default PNO table. The result is
            // converted to the measurement's enum.
            ILoMapping mapping = m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", mapping != null);
            IIntParameter phaseNoiseParam = base.DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            int phaseNoiseOpt = phaseNoiseParam.Value;
            m_macMeas.LOMode = BriroDor.MAC.MacEnumConverter.ToMacEnum(mapping.Mapping(phaseNoiseOpt, AcquisitionTech.Vsa, 0, double.NaN, PNOMappingTable.Default));

            // Set up BBIQ
            IEnumParameter listBbiqI = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter listBbiqQ = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_macMeas.BbiqIRange = (BbiqGainRange)listBbiqI.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)listBbiqQ.Value;
        }
        

        #endregion 
    }
}
