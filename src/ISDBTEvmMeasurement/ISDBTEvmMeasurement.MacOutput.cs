/*
 * Copies one finished result from m_macMeas into the data dictionary's result parameters and into
 * the class's trace buffers, then derives channel power and the channel frequency-response traces
 * from it. GetMacOutput works in a fixed order: it sets the equalization advisory, then scalar
 * MER, EVM, magnitude and phase errors, then the segment, layer and (for ISDB-Tmm) super-segment
 * vectors, then data-symbol results, raw IQ, channel power, amplitude, phase and group delay per
 * carrier, impulse response and MER/EVM per carrier. Most steps branch on whether Radio Std is
 * ISDBTmm. Buffers are resized only when their length changes. A vector that m_macMeas leaves null
 * is skipped, so its buffer keeps whatever an earlier call stored.
 */
namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.GpsaEngine;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.Physics;
    using BriroDor.PlatformDatabase;
    using BriroDor.Measurements.ISDBTEvmMeasurement;
    using BriroDor.Types;
    using BriroDor.BackusDsp;
    using Keysight.Ccl.Api.UI.Scpi;
    using System.Web.UI;
    using Keysight.Dca.Hooks;
    using Keysight.SA.Data;

    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Reads m_macMeas, which must already hold the current result, and reads settings from
        /// DataDictionary and m_data. It writes result parameters and class-level buffers such as
        /// m_IqRawData, m_AmpvsFreqV, m_GDvsFreqV and the per-segment and per-layer vectors. These
        /// buffers persist between calls, and several later steps read a buffer that an earlier
        /// step in this method refreshed. Reordering the blocks can therefore change results.
        /// </summary>
        private void GetMacOutput()
        {

            //// TMM2 Quality of Reception Indicator
            if (((ViewType)this.DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value).Equals(ViewType.ImpulseResp))
            {
                // Only the impulse response view shows the equalization advisory. When
                // BlindEqualizationFlag is true the message is cleared, and when it is false the
                // message is posted. Every other view clears it, so leaving the impulse response
                // view removes a message posted earlier.
                if (this.DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value)
                {
                    this.m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");                                        
                }
                else
                {
                    this.m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }
            else
            {
                this.m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }


            // Each result parameter is looked up once here and assigned later, in whichever Radio
            // Std branch runs. The NAvg parameters receive overall values from m_macMeas, the pk
            // ones receive peaks, and the PkPos ones receive peak indices.
            IDoubleParameter avgMER = this.DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            IDoubleParameter pkMER = this.DataDictionary.SafeGet<IDoubleParameter>("MERpk");
            IIntParameter pkMERpos = this.DataDictionary.SafeGet<IIntParameter>("MERpkPos");

            IDoubleParameter avgEVM = this.DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            IDoubleParameter pkEVM = this.DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
            IIntParameter pkEVMpos = this.DataDictionary.SafeGet<IIntParameter>("EVMpkPos");

            IDoubleParameter avgEmag = this.DataDictionary.SafeGet<IDoubleParameter>("MagErmsNAvg");
            IDoubleParameter pkEmag = this.DataDictionary.SafeGet<IDoubleParameter>("MagEpk");
            IIntParameter pkEmagpos = this.DataDictionary.SafeGet<IIntParameter>("MagEpkPos");

            IDoubleParameter avgEp = this.DataDictionary.SafeGet<IDoubleParameter>("PErmsNAvg");
            IDoubleParameter pkEp = this.DataDictionary.SafeGet<IDoubleParameter>("PEpk");
            IIntParameter pkEppos = this.DataDictionary.SafeGet<IIntParameter>("PEpkPos");

            IDoubleParameter pkDataMER = this.DataDictionary.SafeGet<IDoubleParameter>("DataMERpk");
            IDoubleParameter pkDataEVM = this.DataDictionary.SafeGet<IDoubleParameter>("DataEVMpk");

            IDoubleParameter avgDataEmag = this.DataDictionary.SafeGet<IDoubleParameter>("DataMagENAvg");
            IDoubleParameter pkDataEmag = this.DataDictionary.SafeGet<IDoubleParameter>("DataMagEpk");

            IDoubleParameter avgDataEp = this.DataDictionary.SafeGet<IDoubleParameter>("DataPhaseNAvg");
            IDoubleParameter pkDataEp = this.DataDictionary.SafeGet<IDoubleParameter>("DataPhaseEpk");

            IDoubleParameter avgFreqErr = this.DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            IDoubleParameter avgClkErr = this.DataDictionary.SafeGet<IDoubleParameter>("ClockErrorNAvg");
            IDoubleParameter avgQIQE = this.DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            IDoubleParameter avgAIdB = this.DataDictionary.SafeGet<IDoubleParameter>("AIdBNAvg");

            IDoubleParameter avgMERvsData = this.DataDictionary.SafeGet<IDoubleParameter>("MERvsDataNAvg");
            IDoubleParameter avgMERvsPilot = this.DataDictionary.SafeGet<IDoubleParameter>("MERvsPilotNAvg");
            IDoubleParameter avgMERvsTMCC = this.DataDictionary.SafeGet<IDoubleParameter>("MERvsTMCCNAvg");
            IDoubleParameter avgMERvsAC1 = this.DataDictionary.SafeGet<IDoubleParameter>("MERvsAC1NAvg");
            IDoubleParameter avgMERvsAC2 = this.DataDictionary.SafeGet<IDoubleParameter>("MERvsAC2NAvg");

            
            // Segment Num and carriersPerSegment together fix the carrier count. That count sizes
            // the frequency-response, group-delay and per-carrier buffers, and it bounds the loops
            // over ChanFreqRespV.
            int numOfSubchannelsNeeded = this.m_data.SafeGet<IIntParameter>("Segment Num").Value;
            int carriersPerSegment, numOfCarrersDetected, carrierStart,minimumCarriers;
            SAListParameter<float> listPrarm, listRaw, listSeg, listIQRes, listRef, listAllRef, listResRef, listSegRefLen;
            // The Mode enum value picks carriersPerSegment: 1 gives 108, 2 gives 216, and any
            // other value gives 432. A second switch on the same value, further down in each
            // branch, picks the group-delay sampling interval, so both switches must agree on the
            // case values.
            switch ((int)this.m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1: //mode 2
                    carriersPerSegment = 108;
                    break;
                case 2: //mode 3
                    carriersPerSegment = 216;
                    break;
                default: //mode 1
                    carriersPerSegment = 432;
                    break;
            }

            // The carrier count is segments times carriers per segment, plus one. For example, 13
            // segments in the default mode give 13 * 432 + 1 = 5617, and 1 segment gives 433.
            // minimumCarriers below is computed with the same expression.
            numOfCarrersDetected = numOfSubchannelsNeeded * carriersPerSegment + 1;

            // This is the offset of the first measured carrier within a 13-segment span. Integer
            // division happens before the multiply. In the default mode, 1 segment gives (13 - 1)
            // / 2 * 432 = 2592, 3 segments give 5 * 432 = 2160, and 13 segments give 0. An even
            // count rounds down: 2 segments give 11 / 2 = 5, so 2160.
            carrierStart = (13 - numOfSubchannelsNeeded) / 2 * carriersPerSegment;

            minimumCarriers = numOfSubchannelsNeeded * carriersPerSegment + 1;

            // Non-Tmm branch. Scalar results are copied, and every peak index has carrierStart
            // added, so positions count from the start of the 13-segment span rather than from the
            // first measured carrier. For example, a peak at index 40 with carrierStart 2592 is
            // reported as 2632.
            if (!((ISDBTModeParamStateFactory.enumRadioStd)this.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))//if not tmm mode
            {
                avgMER.Value = m_macMeas.OverallMER;
                pkMER.Value = m_macMeas.PeakMER;
                pkMERpos.Value = m_macMeas.PeakMERIdx + carrierStart;

                avgEVM.Value = m_macMeas.OverallEVM;
                pkEVM.Value = m_macMeas.PeakEVM;
                pkEVMpos.Value = m_macMeas.PeakEVMIdx + carrierStart;

                avgEmag.Value = m_macMeas.OverallMagE;
                pkEmag.Value = m_macMeas.PeakMagE;
                pkEmagpos.Value = m_macMeas.PeakMagEIdx + carrierStart;

                avgEp.Value = m_macMeas.OverallPhaseE;
                pkEp.Value = m_macMeas.PeakPhaseE;
                pkEppos.Value = m_macMeas.PeakPhaseEIdx + carrierStart;

                // Frequency, clock, quadrature and amplitude-imbalance results come from the
                // Tmm-named fields of m_macMeas in both branches.
                avgFreqErr.Value = m_macMeas.TmmFreqErr;
                avgClkErr.Value = m_macMeas.TmmClockError;
                avgQIQE.Value = m_macMeas.TmmQE;
                avgAIdB.Value = m_macMeas.TmmAI;

                avgMERvsData.Value = m_macMeas.DataMER;
                avgMERvsPilot.Value = m_macMeas.PilotsMER;
                avgMERvsTMCC.Value = m_macMeas.TMCCMER;
                // A zero AC MER or a zero MERvsAC2 is reported as NaN instead of 0. Any nonzero
                // value passes through unchanged.
                avgMERvsAC1.Value = m_macMeas.ACMER == 0 ? Double.NaN : m_macMeas.ACMER;
                avgMERvsAC2.Value = m_macMeas.MERvsAC2 == 0 ? Double.NaN : m_macMeas.MERvsAC2;

                #region MERvsSegmentNAvg
                // The whole segment and layer block runs only when MERvsSegV is non-null and
                // non-empty. Otherwise the segment and layer buffers and their peak parameters
                // keep what a previous call stored.
                if (m_macMeas.MERvsSegV != null && m_macMeas.MERvsSegV.Length > 0)
                {
                    IEnumParameter layerSegSelect = this.DataDictionary.SafeGet<IEnumParameter>("LayerSegSelect");
                    int segIndex = this.DataDictionary.SafeGet<IIntParameter>("SegIndex").Value;

                    int[] layerOrder = new int[] { 11, 9, 7, 5, 3, 1, 0, 2, 4, 6, 8, 10, 12 };

                    // Each NAvg buffer and its companion buffer are resized together, so the two
                    // keep one length. When the incoming vector already has the same length, no
                    // resize is done.
                    if (this.m_MERvsSegmentNAvg.Length != this.m_macMeas.MERvsSegV.Length)
                    {
                        this.m_MERvsSegmentNAvg.Resize(this.m_macMeas.MERvsSegV.Length);
                        this.m_MERvsSegment.Resize(this.m_macMeas.MERvsSegV.Length);
                    }

                    if (this.m_macMeas.MERvsSegV != null)
                    {
                        // Current values are copied into the NAvg buffer only; the companion
                        // buffer resized with it is not written here.
                        this.m_macMeas.MERvsSegV.CopyTo(this.m_MERvsSegmentNAvg, 0);
                    }

                    if (this.m_macMeas.PeakMERvsSegV != null)
                    {
                        // The peak vector and its backing buffer are passed to
                        // ListValueUtil.CopyAndGetSAListValue, and the returned list value becomes
                        // the peak parameter's value. The same call pattern publishes every peak
                        // vector and IQ vector below.
                        this.m_PkMERvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                            this.m_macMeas.PeakMERvsSegV, this.m_PkMERvsSegment);
                    }

                    // Magnitude error per segment follows the same resize, copy and publish order
                    // as MER. Here the resize is additionally guarded by a null check on
                    // MagEvsSegV.
                    if (this.m_macMeas.MagEvsSegV != null && this.m_MagEvsSegmentNAvg.Length != this.m_macMeas.MagEvsSegV.Length)
                    {
                        this.m_MagEvsSegmentNAvg.Resize(this.m_macMeas.MagEvsSegV.Length);
                        this.m_MagEvsSegment.Resize(this.m_macMeas.MagEvsSegV.Length);
                    }

                    if (this.m_macMeas.MagEvsSegV != null)
                    {
                        this.m_macMeas.MagEvsSegV.CopyTo(this.m_MagEvsSegmentNAvg, 0);
                    }

                    if (this.m_macMeas.PeakMagEvsSegV != null)
                    {
                        this.m_PkMagEvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                            this.m_macMeas.PeakMagEvsSegV, this.m_PkMagEvsSegment);
                    }

                    // Phase error per segment repeats the same order, resizing from PhaseEvsSegV's
                    // length.
                    if (this.m_PEvsSegmentNAvg.Length != this.m_macMeas.PhaseEvsSegV.Length)
                    {
                        this.m_PEvsSegmentNAvg.Resize(this.m_macMeas.PhaseEvsSegV.Length);
                        this.m_PEvsSegment.Resize(this.m_macMeas.PhaseEvsSegV.Length);
                    }

                    if (this.m_macMeas.PhaseEvsSegV != null)
                    {
                        this.m_macMeas.PhaseEvsSegV.CopyTo(this.m_PEvsSegmentNAvg, 0);
                    }

                    if (this.m_macMeas.PeakPhaseEvsSegV != null)
                    {
                        this.m_PkPEvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                            this.m_macMeas.PeakPhaseEvsSegV, this.m_PkPEvsSegment);
                    }

                    //Layer

                    // Layer MER
                    if (this.m_MERvsLayerNAvg.Length != this.m_macMeas.TmmMERvsLayerV.Length)
                    {
                        this.m_MERvsLayerNAvg.Resize(this.m_macMeas.TmmMERvsLayerV.Length);
                        m_MERvsLayer.Resize(this.m_macMeas.TmmMERvsLayerV.Length);
                    }

                    // Layer MER: after the copy, every entry equal to -999 is replaced with NaN,
                    // so that value appears as no result rather than as a number.
                    if (this.m_macMeas.TmmMERvsLayerV != null)
                    {
                        this.m_macMeas.TmmMERvsLayerV.CopyTo(this.m_MERvsLayerNAvg, 0);
                    }

                    for (int i = 0; i < this.m_MERvsLayerNAvg.Count; i++)
                    {
                        // Equals(-999) compares the float with -999.0 exactly. A value such as
                        // -998.9 is kept unchanged.
                        if (this.m_MERvsLayerNAvg[i].Equals(-999))
                        {
                            this.m_MERvsLayerNAvg[i] = float.NaN;
                        }
                    }

                    if (this.m_macMeas.PeakMERvsLayerV != null)
                    {
                        // Peak layer values are converted into a fresh array, with -999 mapped to
                        // NaN, before publishing. PeakMERvsLayerV itself is not modified.
                        float[] templst = new float[this.m_macMeas.PeakMERvsLayerV.Count];
                        for (int i = 0; i < this.m_macMeas.PeakMERvsLayerV.Count; i++)
                        {
                            if (this.m_macMeas.PeakMERvsLayerV[i].Equals(-999))
                            {
                                templst[i] = float.NaN;
                            }
                            else
                            {
                                templst[i] = this.m_macMeas.PeakMERvsLayerV[i];
                            }
                        }

                        this.m_PkMERvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                            templst, this.m_PkMERvsLayer);
                    }

                    // Layer Amplitude Error
                    if (this.m_MagEvsLayerNAvg.Length != this.m_macMeas.MagEvsLayerV.Length)
                    {
                        // Amplitude and phase error per layer repeat the MER layer steps,
                        // including the -999 to NaN mapping for both the NAvg buffers and the peak
                        // values.
                        this.m_MagEvsLayerNAvg.Resize(this.m_macMeas.MagEvsLayerV.Length);
                        this.m_MagEvsLayer.Resize(this.m_macMeas.MagEvsLayerV.Length);
                    }

                    if (this.m_macMeas.MagEvsLayerV != null)
                    {
                        this.m_macMeas.MagEvsLayerV.CopyTo(this.m_MagEvsLayerNAvg, 0);
                    }

                    for (int i = 0; i < this.m_MagEvsLayerNAvg.Count; i++)
                    {
                        if (this.m_MagEvsLayerNAvg[i].Equals(-999))
                        {
                            this.m_MagEvsLayerNAvg[i] = float.NaN;
                        }
                    }
                    if (this.m_macMeas.PeakMagEvsLayerV != null)
                    {
                        float[] templst = new float[this.m_macMeas.PeakMagEvsLayerV.Count];
                        for (int i = 0; i < this.m_macMeas.PeakMagEvsLayerV.Count; i++)
                        {
                            if (this.m_macMeas.PeakMagEvsLayerV[i].Equals(-999))
                            {
                                templst[i] = float.NaN;
                            }
                            else
                            {
                                templst[i] = this.m_macMeas.PeakMagEvsLayerV[i];
                            }
                        }

                        this.m_PkMagEvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                            templst, this.m_PkMagEvsLayer);
                    }

                    // Layer Phase Error
                    if (this.m_PEvsLayerNAvg.Length != this.m_macMeas.PhaseEvsLayerV.Length)
                    {
                        this.m_PEvsLayerNAvg.Resize(this.m_macMeas.PhaseEvsLayerV.Length);
                        this.m_PEvsLayer.Resize(this.m_macMeas.PhaseEvsLayerV.Length);
                    }

                    if (this.m_macMeas.PhaseEvsLayerV != null)
                    {
                        this.m_macMeas.PhaseEvsLayerV.CopyTo(this.m_PEvsLayerNAvg, 0);
                    }

                    for (int i = 0; i < this.m_PEvsLayerNAvg.Count; i++)
                    {
                        if (this.m_PEvsLayerNAvg[i].Equals(-999))
                        {
                            this.m_PEvsLayerNAvg[i] = float.NaN;
                        }
                    }
                    if (this.m_macMeas.PeakPhaseEvsLayerV != null)
                    {
                        float[] templst = new float[this.m_macMeas.PeakPhaseEvsLayerV.Count];
                        for (int i = 0; i < this.m_macMeas.PeakPhaseEvsLayerV.Count; i++)
                        {
                            if (this.m_macMeas.PeakPhaseEvsLayerV[i].Equals(-999))
                            {
                                templst[i] = float.NaN;
                            }
                            else
                            {
                                templst[i] = this.m_macMeas.PeakPhaseEvsLayerV[i];
                            }
                        }

                        this.m_PkPEvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                            templst, this.m_PkPEvsLayer);
                    }
                }
                #endregion

            }
            else // tmm mode
            {
                // Tmm branch. Peak indices are stored as m_macMeas gives them, without the
                // carrierStart offset.
                avgMER.Value = m_macMeas.OverallMER;
                pkMER.Value = m_macMeas.PeakMER;
                pkMERpos.Value = m_macMeas.PeakMERIdx;

                avgEVM.Value = m_macMeas.OverallEVM;
                pkEVM.Value = m_macMeas.PeakEVM;
                pkEVMpos.Value = m_macMeas.PeakEVMIdx;

                avgEmag.Value = m_macMeas.OverallMagE;
                pkEmag.Value = m_macMeas.PeakMagE;
                pkEmagpos.Value = m_macMeas.PeakMagEIdx;

                avgEp.Value = m_macMeas.OverallPhaseE;
                pkEp.Value = m_macMeas.PeakPhaseE;
                pkEppos.Value = m_macMeas.PeakPhaseEIdx;

                avgFreqErr.Value = m_macMeas.TmmFreqErr;
                avgClkErr.Value = m_macMeas.TmmClockError;
                avgQIQE.Value = m_macMeas.TmmQE;
                avgAIdB.Value = m_macMeas.TmmAI;

                avgMERvsData.Value = m_macMeas.DataMER;
                avgMERvsPilot.Value = m_macMeas.PilotsMER;
                avgMERvsTMCC.Value = m_macMeas.TMCCMER;
                avgMERvsAC1.Value = m_macMeas.ACMER == 0 ? Double.NaN : m_macMeas.ACMER;
                // In Tmm, AC2 MER is always reported as NaN, while AC MER still maps 0 to NaN.
                avgMERvsAC2.Value = Double.NaN;

                //tmm layer
                // Layer MER
                 if (this.m_MERvsLayerNAvg.Length != this.m_macMeas.TmmMERvsLayerV.Length)
                {
                    // This is the same paired resize of the NAvg and companion layer buffers as in
                    // the non-Tmm branch.
                    this.m_MERvsLayerNAvg.Resize(this.m_macMeas.TmmMERvsLayerV.Length);
                    this.m_MERvsLayer.Resize(this.m_macMeas.TmmMERvsLayerV.Length);
                }

                // Unlike the non-Tmm branch, Tmm layer, segment and super-segment vectors are
                // copied and published without the -999 to NaN mapping. They are also processed
                // without first checking that MERvsSegV is non-empty.
                if (this.m_macMeas.TmmMERvsLayerV != null)
                {
                    this.m_macMeas.TmmMERvsLayerV.CopyTo(this.m_MERvsLayerNAvg, 0);
                }
                
                if (this.m_macMeas.PeakMERvsLayerV != null)
                {
                    this.m_PkMERvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMERvsLayerV, this.m_PkMERvsLayer);
                }

                // Layer Amplitude Error
                 if (this.m_MagEvsLayerNAvg.Length != this.m_macMeas.MagEvsLayerV.Length)
                {
                    this.m_MagEvsLayerNAvg.Resize(this.m_macMeas.MagEvsLayerV.Length);
                    this.m_MagEvsLayer.Resize(this.m_macMeas.MagEvsLayerV.Length);
                }


                if (this.m_macMeas.MagEvsLayerV != null)
                {
                    this.m_macMeas.MagEvsLayerV.CopyTo(this.m_MagEvsLayerNAvg, 0);
                }

                if (this.m_macMeas.PeakMagEvsLayerV != null)
                {
                    this.m_PkMagEvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMagEvsLayerV, this.m_PkMagEvsLayer);
                }

                // Layer Phase Error
                if (this.m_PEvsLayerNAvg.Length != this.m_macMeas.PhaseEvsLayerV.Length)
                {
                    this.m_PEvsLayerNAvg.Resize(this.m_macMeas.PhaseEvsLayerV.Length);
                    this.m_PEvsLayer.Resize(this.m_macMeas.PhaseEvsLayerV.Length);
                }

                if (this.m_macMeas.PhaseEvsLayerV != null)
                {
                    this.m_macMeas.PhaseEvsLayerV.CopyTo(this.m_PEvsLayerNAvg, 0);
                }

                if (this.m_macMeas.PeakPhaseEvsLayerV != null)
                {
                    this.m_PkPEvsLayerV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakPhaseEvsLayerV, this.m_PkPEvsLayer);
                }
                
                // Segment MER
                if (this.m_MERvsSegmentNAvg.Length != this.m_macMeas.MERvsSegV.Length)
                {
                    // Segment MER, amplitude and phase error in Tmm follow the same resize, copy
                    // and publish order as the layers.
                    this.m_MERvsSegmentNAvg.Resize(this.m_macMeas.MERvsSegV.Length);
                    this.m_MERvsSegment.Resize(this.m_macMeas.MERvsSegV.Length);
                }

                if (this.m_macMeas.MERvsSegV != null)
                {
                    this.m_macMeas.MERvsSegV.CopyTo(this.m_MERvsSegmentNAvg, 0);
                }
                if (this.m_macMeas.PeakMERvsSegV != null)
                {
                    this.m_PkMERvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMERvsSegV, this.m_PkMERvsSegment);
                }

                // Segment Amplitude Error
                if (this.m_macMeas.MagEvsSegV != null && this.m_MagEvsSegmentNAvg.Length != this.m_macMeas.MagEvsSegV.Length)
                {
                    this.m_MagEvsSegmentNAvg.Resize(this.m_macMeas.MagEvsSegV.Length);
                    this.m_MagEvsSegment.Resize(this.m_macMeas.MagEvsSegV.Length);
                }

                if (this.m_macMeas.MagEvsSegV != null)
                {
                    this.m_macMeas.MagEvsSegV.CopyTo(this.m_MagEvsSegmentNAvg, 0);
                }

                if (this.m_macMeas.PeakMagEvsSegV != null)
                {
                    this.m_PkMagEvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMagEvsSegV, this.m_PkMagEvsSegment);
                }

                // Segment Phase Error
                if (this.m_PEvsSegmentNAvg.Length != this.m_macMeas.PhaseEvsSegV.Length)
                {
                    this.m_PEvsSegmentNAvg.Resize(this.m_macMeas.PhaseEvsSegV.Length);
                    this.m_PEvsSegment.Resize(this.m_macMeas.PhaseEvsSegV.Length);
                }

                if (this.m_macMeas.PhaseEvsSegV != null)
                {
                    this.m_macMeas.PhaseEvsSegV.CopyTo(this.m_PEvsSegmentNAvg, 0);
                }

                if (this.m_macMeas.PeakPhaseEvsSegV != null)
                {
                    this.m_PkPEvsSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakPhaseEvsSegV, this.m_PkPEvsSegment);
                }

                // Super segment MER
                if (this.m_MERvsSuperSegNAvg.Length != this.m_macMeas.MERvsSuperSegV.Length)
                {
                    // Super-segment MER, amplitude and phase error vectors are handled only in the
                    // Tmm branch. Outside Tmm, these buffers and parameters are not touched by
                    // this method.
                    this.m_MERvsSuperSegNAvg.Resize(this.m_macMeas.MERvsSuperSegV.Length);
                    this.m_MERvsSuperSeg.Resize(this.m_macMeas.MERvsSuperSegV.Length);
                }
                if (this.m_macMeas.MERvsSuperSegV != null)
                {
                    this.m_macMeas.MERvsSuperSegV.CopyTo(this.m_MERvsSuperSegNAvg, 0);
                }
                if (this.m_macMeas.PeakMERvsSuperSegV != null)
                {
                    this.m_PkMERvsSuperSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMERvsSuperSegV, this.m_PkMERvsSuperSeg);
                }

                // Super segment Amplitude Error
                if (this.m_MagEvsSuperSegNAvg.Length != this.m_macMeas.MagEvsSuperSegV.Length)
                {
                    this.m_MagEvsSuperSegNAvg.Resize(this.m_macMeas.MagEvsSuperSegV.Length);
                    this.m_MagEvsSuperSeg.Resize(this.m_macMeas.MagEvsSuperSegV.Length);
                }
                if (this.m_macMeas.MagEvsSuperSegV != null)
                {
                    this.m_macMeas.MagEvsSuperSegV.CopyTo(this.m_MagEvsSuperSegNAvg, 0);
                }
                if (this.m_macMeas.PeakMagEvsSuperSegV != null)
                {
                    this.m_PkMagEvsSuperSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakMagEvsSuperSegV, this.m_PkMagEvsSuperSeg);
                }

                // Super segment Phase Error
                if (this.m_PEvsSuperSegNAvg.Length != this.m_macMeas.PhaseEvsSuperSegV.Length)
                {
                    this.m_PEvsSuperSegNAvg.Resize(this.m_macMeas.PhaseEvsSuperSegV.Length);
                    this.m_PEvsSuperSeg.Resize(this.m_macMeas.PhaseEvsSuperSegV.Length);
                }
                if (this.m_macMeas.PhaseEvsSuperSegV != null)
                {
                    this.m_macMeas.PhaseEvsSuperSegV.CopyTo(this.m_PEvsSuperSegNAvg, 0);
                }
                if (this.m_macMeas.PeakPhaseEvsSuperSegV != null)
                {
                    this.m_PkPEvsSuperSegmentV.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.PeakPhaseEvsSuperSegV, this.m_PkPEvsSuperSeg);
                }
            }

            // Data-symbol peak and average results are written the same way in both branches.
            pkDataMER.Value = m_macMeas.PeakDataMER;
            pkDataEVM.Value = m_macMeas.PeakDataEVM;

            avgDataEmag.Value = m_macMeas.DataMagE;
            pkDataEmag.Value = m_macMeas.PeakDataMagE;

            avgDataEp.Value = m_macMeas.DataPhaseE;
            pkDataEp.Value = m_macMeas.PeakDataPhaseE;

            // These IQ list parameters are published further down. listResRef is assigned only in
            // the Tmm branch, and listSegRefLen only in the non-Tmm branch.
            listPrarm = this.DataDictionary.SafeGet<SAListParameter<float>>("IqRawData");
            listSeg = this.DataDictionary.SafeGet<SAListParameter<float>>("IqSegment");
            listIQRes = this.DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasData");
            listRef = this.DataDictionary.SafeGet<SAListParameter<float>>("IqRef");
            listAllRef = this.DataDictionary.SafeGet<SAListParameter<float>>("IqAllRef");
            listResRef = this.DataDictionary.SafeGet<SAListParameter<float>>("ResIqRefData");
            listSegRefLen = this.DataDictionary.SafeGet<SAListParameter<float>>("SegRefLen");

            // listRaw is taken from the results vector list at index 2, not from the dictionary.
            // MeasV is published through it in both branches.
            listRaw = this.m_ResultsVectors[2];

            // m_IqRawData is refreshed here before the raw-data dump and the channel power sum,
            // both of which read it. When IqRawDataV is null, both use the buffer contents from an
            // earlier call.
            if (this.m_macMeas.IqRawDataV != null)
            {
                listPrarm.Value = ListValueUtil.CopyAndGetSAListValue(
                    this.m_macMeas.IqRawDataV, this.m_IqRawData);
            }
            
            // "Export IQ raw data", fault data capture , only for debug                       
            bool bSaveRawData = this.DataDictionary.SafeGet<IBooleanParameter>("NeedSaveRawData").Value;
            // A dump is written only when NeedSaveRawData is set and MERNAvg's PreviousValue minus
            // its Value exceeds MERDiffLimit. avgMER is this same MERNAvg parameter and was
            // written above, so the comparison uses this call's reading. For example, 32.0 before
            // and 29.5 now, with a limit of 2, gives 2.5 > 2, and a file is written.
            double dMERDiffLimit = this.DataDictionary.SafeGet<IDoubleParameter>("MERDiffLimit").Value;
            if (bSaveRawData &&
                (this.DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").PreviousValue - this.DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").Value > dMERDiffLimit))
            {
                StreamWriter sWriter;
                string sFileName;
                if (!((ISDBTModeParamStateFactory.enumRadioStd)this.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                {
                    sFileName = @"C:\ISDBTrawdata_";
                }
                else
                {
                    sFileName = @"C:\ISDBTmmrawdata_";
                }
                // The name holds only hour, minute and second, without zero padding, so 9:05:07
                // gives a suffix of 9-5-7. File.CreateText overwrites an existing file, so a
                // second dump in the same second replaces the first.
                string filePathName = sFileName + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + ".txt";
                sWriter = File.CreateText(filePathName);
                // The file is a single line: ISDBSampleInterval first, then each m_IqRawData
                // value, each preceded by one space.
                sWriter.Write(m_macMeas.ISDBSampleInterval);
                for (int i = 0; i < m_IqRawData.Length; i++)
                {
                    sWriter.Write(' ');
                    sWriter.Write(m_IqRawData[i]);
                }
                sWriter.Close();
            }

            IDoubleParameter chanPwr = this.DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            double chanPwr_W=0;
            // Channel power reads m_IqRawData as interleaved I, Q pairs and sums I² + Q² over each
            // complete pair. The Length - 1 bound skips an odd trailing value.
            for (int i = 0; i < m_IqRawData.Length - 1; i += 2)
            {
                chanPwr_W += m_IqRawData[i] * m_IqRawData[i] + m_IqRawData[i + 1] * m_IqRawData[i + 1];
            }
            // The sum is divided by the pair count (Length / 2, integer division) to give mean
            // power. That mean is converted with 10 * log10 and offset by
            // VOLTS_SQ_TO_0DBM_FOR_50OHM. For example, pairs (1, 0) and (0, 1) give a sum of 2 and
            // a mean of 1, which is 0 dB before the offset.
            chanPwr.Value = 10 * Math.Log10(chanPwr_W/(m_IqRawData.Length/2)) + VOLTS_SQ_TO_0DBM_FOR_50OHM;

            // Only with RF input and external gain selection Off is ExtGainPreampDb subtracted.
            // Any other input or gain selection leaves the computed power as it is.
            if (((SignalInput)this.DataDictionary.SafeGet<IEnumParameter>("Input Port").Value).Equals(SignalInput.RF) &&
                ((ExtGain)this.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection").Value).Equals(ExtGain.Off))
            {
                chanPwr.Value -= this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
            }

            // This is the second Radio Std split. Both branches publish IQ vectors and derive the
            // frequency response, group delay, impulse response and per-carrier traces. They
            // differ in several ways: Tmm scales the sampling interval, non-Tmm adds carrierStart
            // to amplitude positions, Tmm computes amplitude extremes only inside the
            // ChanFreqRespV check, and each branch publishes a different one of DataRefV and
            // SegRefLenV.
            if (!((ISDBTModeParamStateFactory.enumRadioStd)this.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
            {
                if (this.m_macMeas.MeasV != null)
                {
                    listRaw.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.MeasV, this.m_MeasuredV);
                }

                if (this.m_macMeas.DataMeasV != null)
                {
                    listIQRes.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.DataMeasV, this.m_DataMeasV);
                }

                if (this.m_macMeas.ReferenceV != null)
                {
                    listRef.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.ReferenceV, this.m_ReferenceV);
                }

                if (this.m_macMeas.RefV != null)
                {
                    listAllRef.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.RefV, this.m_AllReferenceV);
                }

                // Amplitude, phase and CFR trace buffers are sized to the carrier count, and the
                // group-delay buffers to one fewer, which matches GD_BWT in the loop below. The
                // single length check on m_AmpvsFreqV decides the resize for all eight buffers.
                if (m_AmpvsFreqV.Length != numOfCarrersDetected)
                {
                    m_AmpvsFreqV.Resize(numOfCarrersDetected);
                    m_AmpvsFreqV_Avg.Resize(numOfCarrersDetected);
                    m_PhasevsFreqV.Resize(numOfCarrersDetected);
                    m_PhasevsFreqV_Avg.Resize(numOfCarrersDetected);
                    m_GDvsFreqV.Resize(numOfCarrersDetected - 1);
                    m_GDvsFreqV_Avg.Resize(numOfCarrersDetected - 1);

                    m_CurrentCFRTrace.Resize(numOfCarrersDetected);
                    m_PreviousCFRTrace.Resize(numOfCarrersDetected);

                }
                // ChanFreqRespV holds interleaved real and imaginary pairs. The traces are rebuilt
                // only when it has at least one pair per carrier; otherwise the previous
                // amplitude, phase and group-delay values remain.
                if (this.m_macMeas.ChanFreqRespV != null && this.m_macMeas.ChanFreqRespV.Length / 2 >= numOfCarrersDetected)
                {
                    for (int i = 0; i < numOfCarrersDetected; i++)
                    {
                        // Amplitude is 10 * log10(re² + im²) in dB. For example, (0.5, 0.5) gives
                        // 10 * log10(0.5) ≈ -3.01 dB, and a (0, 0) pair gives negative infinity.
                        double dAmpFreqRem = 10 * Math.Log10(this.m_macMeas.ChanFreqRespV[i * 2] * this.m_macMeas.ChanFreqRespV[i * 2] + this.m_macMeas.ChanFreqRespV[i * 2 + 1] * this.m_macMeas.ChanFreqRespV[i * 2 + 1]);
                        m_AmpvsFreqV[i] = (float)dAmpFreqRem;

                        // Phase is Atan2(im, re) converted to degrees, in the range -180 to 180.
                        // For example, (0, 1) gives 90.
                        double dFreqPhaseInRad = Math.Atan2(this.m_macMeas.ChanFreqRespV[i * 2 + 1], this.m_macMeas.ChanFreqRespV[i * 2]);
                        dFreqPhaseInRad = dFreqPhaseInRad / Math.PI * 180;
                        m_PhasevsFreqV[i] = (float)dFreqPhaseInRad;
                    }

                    // This switch uses the same Mode case values as the carriersPerSegment switch
                    // above and picks the interval that divides the group-delay result.
                    double dSamplingInterval;
                    switch ((int)this.m_data.SafeGet<IEnumParameter>("Mode").Value)
                    {
                        case 1: //mode 2
                            dSamplingInterval = 3968.253968253968;
                            break;
                        case 2: //mode 3                            
                            dSamplingInterval = 1984.126984126984;
                            break;
                        default: //mode 1                            
                            dSamplingInterval = 992.063492063492;
                            break;
                    }

                    // Aperture_Num turns the m_apertureForGD percentage into a carrier count,
                    // rounded up and then forced odd so each point has Aperture_Hlf carriers on
                    // either side. For example, 433 carriers give GD_BWT = 432; 5 % then gives
                    // ceil(21.6) = 22, which becomes 23, so Aperture_Hlf = 11.
                    int GD_BWT = numOfCarrersDetected - 1; //numOfCarrersDetected-1
                    int Aperture_Num = (int)Math.Ceiling(m_apertureForGD.Value / 100 * GD_BWT);
                    if (Aperture_Num % 2 == 0)
                        Aperture_Num = Aperture_Num + 1;
                    int Aperture_Hlf = (Aperture_Num - 1) / 2;
                    double Freq_Phase_in_Rad_1 = 0;
                    double Freq_Phase_in_Rad_2 = 0;
                    double Freq_Rem = 0;

                    // Each interior point i takes the phases of carriers i - Aperture_Hlf and i +
                    // Aperture_Hlf, which are Aperture_Num - 1 apart. It negates their degree
                    // difference, divides by 360, scales by 1E+9 / dSamplingInterval, and divides
                    // by that spacing. With Aperture_Hlf = 11 and GD_BWT = 432, i runs from 11 to
                    // 420.
                    for (int i = Aperture_Hlf; i < GD_BWT - Aperture_Hlf; i++)
                    {
                        Freq_Phase_in_Rad_1 = Math.Atan2(this.m_macMeas.ChanFreqRespV[(i - Aperture_Hlf) * 2 + 1], this.m_macMeas.ChanFreqRespV[(i - Aperture_Hlf) * 2]);
                        Freq_Phase_in_Rad_1 = Freq_Phase_in_Rad_1 / Math.PI * 180;
                        
                        Freq_Phase_in_Rad_2 = Math.Atan2(this.m_macMeas.ChanFreqRespV[(i + Aperture_Hlf) * 2 + 1], this.m_macMeas.ChanFreqRespV[(i + Aperture_Hlf) * 2]);
                        Freq_Phase_in_Rad_2 = Freq_Phase_in_Rad_2 / Math.PI * 180;
                        
                        Freq_Rem = -(Freq_Phase_in_Rad_2 - Freq_Phase_in_Rad_1) / 360 * 1E+9 / dSamplingInterval / (Aperture_Num - 1);
                        m_GDvsFreqV[i] = (float)Freq_Rem;
                    }

                    // Edge points that the aperture cannot reach copy the nearest computed value.
                    // With Aperture_Hlf = 11 and GD_BWT = 432, indices 0 to 10 take index 11's
                    // value, and indices 421 to 431 take index 420's value.
                    for (int i = 0; i < Aperture_Hlf; i++)
                    {
                        m_GDvsFreqV[i] = m_GDvsFreqV[Aperture_Hlf];
                        m_GDvsFreqV[GD_BWT - 1 - i] = m_GDvsFreqV[GD_BWT - Aperture_Hlf - 1];
                    }
                }

                // Calc_Pk and Calc_Pk_min receive the amplitude trace and the carrier count. Their
                // results become the maximum and minimum, and their ref arguments set the position
                // fields. In this branch they run even when ChanFreqRespV was too short, so they
                // then see the trace from an earlier call.
                m_AmpvsFreqMax = Calc_Pk(m_AmpvsFreqV, numOfCarrersDetected, ref m_AmpvsFreqMaxPos);
                m_AmpvsFreqMin = Calc_Pk_min(m_AmpvsFreqV, numOfCarrersDetected, ref m_AmpvsFreqMinPos);
                // The reference is the middle carrier, at index numOfCarrersDetected / 2; for 433
                // carriers that is index 216. The published extremes are differences from it in
                // dB. Positions add carrierStart, so a maximum at index 10 with carrierStart 2592
                // is reported as 2602.
                m_AmpvsFreqCF = m_AmpvsFreqV[numOfCarrersDetected / 2];
                IDoubleParameter ResAmpvsFreqMaxSubCF = this.DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
                IIntParameter ResAmpvsFreqMaxPos = this.DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
                IDoubleParameter ResAmpvsFreqMinSubCF = this.DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
                IIntParameter ResAmpvsFreqMinPos = this.DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");

                ResAmpvsFreqMaxPos.Value = m_AmpvsFreqMaxPos+carrierStart;
                ResAmpvsFreqMinPos.Value = m_AmpvsFreqMinPos+carrierStart;
                ResAmpvsFreqMaxSubCF.Value = m_AmpvsFreqMax - m_AmpvsFreqCF;
                ResAmpvsFreqMinSubCF.Value = m_AmpvsFreqMin - m_AmpvsFreqCF;

                //ChanImpRespV
                if (this.m_macMeas.ChanImpRespV != null && m_ChannelImpulseResp.Length != this.m_macMeas.ChanImpRespV.Length / 2)
                {
                    // ChanImpRespV is interleaved real and imaginary pairs, so the
                    // impulse-response buffers get half its length. Each point is 10 * log10 of
                    // that pair's power.
                    m_ChannelImpulseResp.Resize(this.m_macMeas.ChanImpRespV.Length / 2);
                    m_ChannelImpulseResp_Avg.Resize(this.m_macMeas.ChanImpRespV.Length / 2);
                }
                if (this.m_macMeas.ChanImpRespV != null)
                    for (int i = 0; i < m_macMeas.ChanImpRespV.Length / 2; i++)
                    {
                        m_ChannelImpulseResp[i] = 10 * (float)Math.Log10(this.m_macMeas.ChanImpRespV[i * 2] * this.m_macMeas.ChanImpRespV[i * 2] + this.m_macMeas.ChanImpRespV[i * 2 + 1] * this.m_macMeas.ChanImpRespV[i * 2 + 1]);
                    }

                // Per-carrier EVM and MER buffers, with their _Avg companions, are resized
                // together when m_MERvsCarrier's length differs from the carrier count. Each copy
                // below runs only when its source has at least that many entries.
                if (m_MERvsCarrier.Length != numOfCarrersDetected)
                {
                    m_EVMvsCarrier.Resize(numOfCarrersDetected);
                    m_EVMvsCarrier_Avg.Resize(numOfCarrersDetected);

                    m_MERvsCarrier.Resize(numOfCarrersDetected);
                    m_MERvsCarrier_Avg.Resize(numOfCarrersDetected);
                }

                if (this.m_macMeas.MERvsCarrV != null && this.m_macMeas.MERvsCarrV.Length >= numOfCarrersDetected)
                    this.m_macMeas.MERvsCarrV.CopyTo(this.m_MERvsCarrier);

                if (this.m_macMeas.EVMvsCarrV != null && this.m_macMeas.EVMvsCarrV.Length >= numOfCarrersDetected)
                    this.m_macMeas.EVMvsCarrV.CopyTo(this.m_EVMvsCarrier);

                // SegRefLenV is copied element by element into a new float array and published as
                // a new SAListValue, rather than through a backing buffer like the other vectors.
                if (this.m_macMeas.SegRefLenV != null)
                {
                    float[] temp = new float[m_macMeas.SegRefLenV.Length];
                    for (int i = 0; i < m_macMeas.SegRefLenV.Length; i++)
                    {
                        temp[i] = m_macMeas.SegRefLenV[i];
                    }

                    listSegRefLen.Value = new SAListValue<float>(temp);
                }
            }
            else // tmm mode
            {
                // Tmm branch: publishes the same IQ vectors as the non-Tmm branch, plus DataRefV
                // through listResRef.
                if (this.m_macMeas.MeasV != null)
                {
                    listRaw.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.MeasV, this.m_MeasuredV);
                }

                if (this.m_macMeas.DataMeasV != null)
                {
                    listIQRes.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.DataMeasV, this.m_DataMeasV);
                }

                if (this.m_macMeas.ReferenceV != null)
                {
                    listRef.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.ReferenceV, this.m_ReferenceV);
                }

                if (this.m_macMeas.RefV != null)
                {
                    listAllRef.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.RefV, this.m_AllReferenceV);
                }

                if (this.m_macMeas.DataRefV != null)
                {
                    listResRef.Value = ListValueUtil.CopyAndGetSAListValue(
                        this.m_macMeas.DataRefV, this.m_DataRefV);
                }

                // Buffer sizing follows the same rule as in the non-Tmm branch: carrier count for
                // the traces, one fewer for group delay.
                if (m_AmpvsFreqV.Length != numOfCarrersDetected)
                {
                    m_AmpvsFreqV.Resize(numOfCarrersDetected);
                    m_AmpvsFreqV_Avg.Resize(numOfCarrersDetected);
                    m_PhasevsFreqV.Resize(numOfCarrersDetected);
                    m_PhasevsFreqV_Avg.Resize(numOfCarrersDetected);
                    m_GDvsFreqV.Resize(numOfCarrersDetected - 1);
                    m_GDvsFreqV_Avg.Resize(numOfCarrersDetected - 1);
                    m_CurrentCFRTrace.Resize(numOfCarrersDetected);
                    m_PreviousCFRTrace.Resize(numOfCarrersDetected);
                }
                if (this.m_macMeas.ChanFreqRespV != null && this.m_macMeas.ChanFreqRespV.Length / 2 >= numOfCarrersDetected)
                {
                    for (int i = 0; i < numOfCarrersDetected; i++)
                    {
                        double dAmpFreqRem = 10 * Math.Log10(this.m_macMeas.ChanFreqRespV[i * 2] * this.m_macMeas.ChanFreqRespV[i * 2] + this.m_macMeas.ChanFreqRespV[i * 2 + 1] * this.m_macMeas.ChanFreqRespV[i * 2 + 1]);
                        m_AmpvsFreqV[i] = (float)dAmpFreqRem;

                        double dFreqPhaseInRad = Math.Atan2(this.m_macMeas.ChanFreqRespV[i * 2 + 1], this.m_macMeas.ChanFreqRespV[i * 2]);
                        dFreqPhaseInRad = dFreqPhaseInRad / Math.PI * 180;
                        m_PhasevsFreqV[i] = (float)dFreqPhaseInRad;
                    }

                    double dSamplingInterval;
                    switch ((int)this.m_data.SafeGet<IEnumParameter>("Mode").Value)
                    {
                        case 1: //mode 2
                            dSamplingInterval = 3968.253968253968;
                            break;
                        case 2: //mode 3
                            dSamplingInterval = 1984.126984126984;
                            break;
                        default: //mode 1
                            dSamplingInterval = 992.063492063492;
                            break;
                    }

                    // Only the Tmm branch scales the interval: it divides by 6E+6 and multiplies
                    // by the integer value of the Radio BW enum. Because the delay divides by this
                    // interval, a larger enum value gives a proportionally smaller group delay.
                    dSamplingInterval = dSamplingInterval / 6E+6 * (int)this.m_data.SafeGet<IEnumParameter>("Radio BW").Value;

                    // The aperture rounding, the forced odd count and the loop bounds match the
                    // non-Tmm branch, so the earlier example of 433 carriers at 5 % also applies
                    // here.
                    int GD_BWT = numOfCarrersDetected - 1;  //numOfCarrersDetected-1
                    int Aperture_Num = (int)Math.Ceiling(m_apertureForGD.Value / 100 * GD_BWT);

                    if (Aperture_Num % 2 == 0)
                        Aperture_Num = Aperture_Num + 1;
                    int Aperture_Hlf = (Aperture_Num - 1) / 2;
                    double Freq_Phase_in_Rad_1 = 0;
                    double Freq_Phase_in_Rad_2 = 0;
                    double Freq_Rem = 0;
                    for (int i = Aperture_Hlf; i < GD_BWT - Aperture_Hlf; i++)
                    {
                        Freq_Phase_in_Rad_1 = Math.Atan2(this.m_macMeas.ChanFreqRespV[(i - Aperture_Hlf) * 2 + 1], this.m_macMeas.ChanFreqRespV[(i - Aperture_Hlf) * 2]);
                        Freq_Phase_in_Rad_1 = Freq_Phase_in_Rad_1 / Math.PI * 180;
                        
                        Freq_Phase_in_Rad_2 = Math.Atan2(this.m_macMeas.ChanFreqRespV[(i + Aperture_Hlf) * 2 + 1], this.m_macMeas.ChanFreqRespV[(i + Aperture_Hlf) * 2]);
                        Freq_Phase_in_Rad_2 = Freq_Phase_in_Rad_2 / Math.PI * 180;
                        
                        Freq_Rem = -(Freq_Phase_in_Rad_2 - Freq_Phase_in_Rad_1) / 360 * 1E+9 / dSamplingInterval / (Aperture_Num - 1);
                        m_GDvsFreqV[i] = (float)Freq_Rem;
                    }
                    // Edge filling copies the nearest computed value, as in the non-Tmm branch.
                    for (int i = 0; i < Aperture_Hlf; i++)
                    {
                        m_GDvsFreqV[i] = m_GDvsFreqV[Aperture_Hlf];
                        m_GDvsFreqV[GD_BWT - 1 - i] = m_GDvsFreqV[GD_BWT - Aperture_Hlf - 1];
                    }
                    // Here the amplitude extremes are computed only when the frequency response
                    // was rebuilt, and their positions are stored without the carrierStart offset.
                    m_AmpvsFreqMax = Calc_Pk(m_AmpvsFreqV, numOfCarrersDetected, ref m_AmpvsFreqMaxPos);
                    m_AmpvsFreqMin = Calc_Pk_min(m_AmpvsFreqV, numOfCarrersDetected, ref m_AmpvsFreqMinPos);
                    m_AmpvsFreqCF = m_AmpvsFreqV[numOfCarrersDetected / 2];
                    IDoubleParameter ResAmpvsFreqMaxSubCF = this.DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
                    IIntParameter ResAmpvsFreqMaxPos = this.DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
                    IDoubleParameter ResAmpvsFreqMinSubCF = this.DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
                    IIntParameter ResAmpvsFreqMinPos = this.DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");

                    ResAmpvsFreqMaxPos.Value = m_AmpvsFreqMaxPos;
                    ResAmpvsFreqMinPos.Value = m_AmpvsFreqMinPos;
                    ResAmpvsFreqMaxSubCF.Value = m_AmpvsFreqMax - m_AmpvsFreqCF;
                    ResAmpvsFreqMinSubCF.Value = m_AmpvsFreqMin - m_AmpvsFreqCF;
                }

                //ChanImpRespV
                if (m_macMeas.ChanImpRespV != null && m_ChannelImpulseResp.Length != m_macMeas.ChanImpRespV.Length / 2)
                {
                    // The impulse response is sized and converted to dB exactly as in the non-Tmm
                    // branch.
                    m_ChannelImpulseResp.Resize(m_macMeas.ChanImpRespV.Length / 2);
                    m_ChannelImpulseResp_Avg.Resize(m_macMeas.ChanImpRespV.Length / 2);
                }

                if (this.m_macMeas.ChanImpRespV != null)
                    for (int i = 0; i < m_macMeas.ChanImpRespV.Length / 2; i++)
                    {
                        m_ChannelImpulseResp[i] = 10 * (float)Math.Log10(this.m_macMeas.ChanImpRespV[i * 2] * this.m_macMeas.ChanImpRespV[i * 2] + this.m_macMeas.ChanImpRespV[i * 2 + 1] * this.m_macMeas.ChanImpRespV[i * 2 + 1]);
                    }

                // Per-carrier EVM and MER are resized and copied under the same length conditions
                // as in the non-Tmm branch.
                if (m_MERvsCarrier.Length != numOfCarrersDetected)
                {
                    m_EVMvsCarrier.Resize(numOfCarrersDetected);
                    m_EVMvsCarrier_Avg.Resize(numOfCarrersDetected);

                    m_MERvsCarrier.Resize(numOfCarrersDetected);
                    m_MERvsCarrier_Avg.Resize(numOfCarrersDetected);
                }

                if (this.m_macMeas.MERvsCarrV != null && this.m_macMeas.MERvsCarrV.Length >= numOfCarrersDetected)
                    this.m_macMeas.MERvsCarrV.CopyTo(this.m_MERvsCarrier);

                if (this.m_macMeas.EVMvsCarrV != null && this.m_macMeas.EVMvsCarrV.Length >= numOfCarrersDetected)
                    this.m_macMeas.EVMvsCarrV.CopyTo(this.m_EVMvsCarrier);
            }
        }
    }
}
