/*
 * Copies decoded P1, L1-pre and L1-post results from the MAC measurement object m_macMeas into the
 * measurement's data-dictionary parameters, where remote commands can read them. GetMacP1L1Result
 * works in nested stages: it writes nothing unless P1Check passed, writes L1-pre fields only if
 * L1PreCRC passed, and writes L1-post fields only if L1PostCRC passed. Only in that last stage
 * does it call GetMacL1PostDynamicResult, which fills the per-PLP list parameters. That method
 * reads T2Version_B and PLPNum_B back from the dictionary, so GetMacP1L1Result must write them
 * before the call. After the call, the selected PLPID and PLPIDForBER are checked against the
 * decoded PLP ID list and replaced if they are not in it.
 */
using System;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;
using BriroDor.Application;
using Keysight.SA.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Hooks;
namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region remote settings

        //remote command for P1L1
        private void GetMacP1L1Result()
        {

            // Every target parameter is looked up before any check, so these lookups run even when
            // nothing is written afterwards. Similar keys hold different sources: "S1_P2Type_B",
            // "S2_FFTSize_B" and "S2_Mixed_B" get P1 values, while "P2Type_B", "FFTSize_B" and
            // "Mixed_B" get L1-pre values.
            IEnumParameter P2Type = this.DataDictionary.SafeGet<IEnumParameter>("S1_P2Type_B");
            IIntParameter FFTSize = this.DataDictionary.SafeGet<IIntParameter>("S2_FFTSize_B");
            IBooleanParameter Mixed = this.DataDictionary.SafeGet<IBooleanParameter>("S2_Mixed_B");
            IEnumParameter TxInput = this.DataDictionary.SafeGet<IEnumParameter>("TxInput_B");
            IBooleanParameter CarrMode = this.DataDictionary.SafeGet<IBooleanParameter>("CarrMode_B");
            IEnumParameter P2Type2 = this.DataDictionary.SafeGet<IEnumParameter>("P2Type_B");
            IEnumParameter FFTSize2 = this.DataDictionary.SafeGet<IEnumParameter>("FFTSize_B");
            IBooleanParameter Mixed2 = this.DataDictionary.SafeGet<IBooleanParameter>("Mixed_B");
            IEnumParameter GI = this.DataDictionary.SafeGet<IEnumParameter>("GI_B");
            IEnumParameter PAPR = this.DataDictionary.SafeGet<IEnumParameter>("PAPR_B");
            IEnumParameter L1PostModulation = this.DataDictionary.SafeGet<IEnumParameter>("L1PostMod_B");
            IIntParameter L1PostCodeRate = this.DataDictionary.SafeGet<IIntParameter>("L1PostCodeRate_B");
            IIntParameter L1PostFEC = this.DataDictionary.SafeGet<IIntParameter>("L1PostFEC_B");
            IEnumParameter PilotPattern = this.DataDictionary.SafeGet<IEnumParameter>("PilotPattern_B");
            IIntParameter CellID = this.DataDictionary.SafeGet<IIntParameter>("CellID");
            IIntParameter NetworkID = this.DataDictionary.SafeGet<IIntParameter>("NetworkID");
            IIntParameter T2SystemID = this.DataDictionary.SafeGet<IIntParameter>("T2SystemID");
            IIntParameter T2Frames = this.DataDictionary.SafeGet<IIntParameter>("T2Frames_B");
            IIntParameter DataSymbols = this.DataDictionary.SafeGet<IIntParameter>("DataSymbols_B");
            IBooleanParameter L1PostExtend = this.DataDictionary.SafeGet<IBooleanParameter>("L1PostExt_B");
            IIntParameter RFNumber = this.DataDictionary.SafeGet<IIntParameter>("RFNum_B");
            IIntParameter T2Version = this.DataDictionary.SafeGet<IIntParameter>("T2Version_B");
            IIntParameter SubSlices = this.DataDictionary.SafeGet<IIntParameter>("SubSlices_B");
            IIntParameter SubSliceIntvl = this.DataDictionary.SafeGet<IIntParameter>("SubSliceIntvl_B");
            IIntParameter PLPIDV = this.DataDictionary.SafeGet<IIntParameter>("PLPNum_B");
            IIntParameter AuxNum = this.DataDictionary.SafeGet<IIntParameter>("AuxNum_B");
            IIntParameter NP2 = this.DataDictionary.SafeGet<IIntParameter>("NP2");
            IIntParameter L1PostSize = this.DataDictionary.SafeGet<IIntParameter>("L1PostSize");
            // If the P1 check failed, every parameter here keeps the value it held before the
            // call.
            if (m_macMeas.P1Check == true)
            {
                // The P1 code maps to a preamble format: 1 and 4 give MISO, and 0, 2, 3 and any
                // other value give SISO. For example, S1_P1 = 4 gives MISO and S1_P1 = 7 falls to
                // the default, SISO.
                switch (m_macMeas.S1_P1)
                {
                    case 0:
                        P2Type.Value = enumPreambleFormat.SISO;
                        break;
                    case 1:
                        P2Type.Value = enumPreambleFormat.MISO;
                        break;
                    case 2:
                        P2Type.Value = enumPreambleFormat.SISO;
                        break;
                    case 3:
                        P2Type.Value = enumPreambleFormat.SISO;
                        break;
                    case 4:
                        P2Type.Value = enumPreambleFormat.MISO;
                        break;
                    default:
                        P2Type.Value = enumPreambleFormat.SISO;
                        break;
                }
                // The P1 FFT size and mixed flag are stored as they come, with no mapping.
                FFTSize.Value = m_macMeas.FFTSize_P1;
                Mixed.Value = m_macMeas.S2Mixed_P1;
                // A new float array of the current L1-pre length replaces the previous one, and
                // each element is copied and converted one by one.
                m_L1PreBitsRemote = new float[m_macMeas.L1Pre.Length];
                for (int i = 0; i < m_macMeas.L1Pre.Length; i++)
                {
                    m_L1PreBitsRemote[i] = m_macMeas.L1Pre[i];
                }
                // The L1-pre bits, and the L1-post bits just below, are published once P1 passes,
                // even when the CRC checks that follow fail.
                m_L1PreOriginalBitsRemote.Value = new SAListValue<float>(m_L1PreBitsRemote);
                m_L1PostBitsRemote = new float[m_macMeas.L1Post.Length];
                for (int j = 0; j < m_macMeas.L1Post.Length; j++)
                {
                    m_L1PostBitsRemote[j] = m_macMeas.L1Post[j];
                }
                m_L1PostOriginalBitsRemote.Value = new SAListValue<float>(m_L1PostBitsRemote);
                // Every configurable L1-pre field below depends on this CRC. On failure, the P1
                // values and raw bit lists above are updated, but the L1 fields keep their old
                // values.
                if (m_macMeas.L1PreCRC == true)
                {
                    TxInput.Value = m_macMeas.TxInput_L1;
                    CarrMode.Value = m_macMeas.ExtCarr_L1;
                    // Unlike P2Type above, P2Type2 and FFTSize2 are enum parameters that take the
                    // L1 values directly, with no switch.
                    P2Type2.Value = m_macMeas.S1_L1;
                    FFTSize2.Value = m_macMeas.FFTSize_L1;
                    Mixed2.Value = m_macMeas.S2Mixed_L1;
                    // Codes 0 to 6 map to guard intervals in this order: 1/32, 1/16, 1/8, 1/4,
                    // 1/128, 19/128, 19/256. For example, GI_L1 = 5 gives GI_19_128. A code
                    // outside 0 to 6 matches no case, so GI is left unchanged.
                    switch (m_macMeas.GI_L1)
                    {
                        case 0:
                            GI.Value = enumGaurdInterval.GI_32;
                            break;
                        case 1:
                            GI.Value = enumGaurdInterval.GI_16;
                            break;
                        case 2:
                            GI.Value = enumGaurdInterval.GI_8;
                            break;
                        case 3:
                            GI.Value = enumGaurdInterval.GI_4;
                            break;
                        case 4:
                            GI.Value = enumGaurdInterval.GI_128;
                            break;
                        case 5:
                            GI.Value = enumGaurdInterval.GI_19_128;
                            break;
                        case 6:
                            GI.Value = enumGaurdInterval.GI_19_256;
                            break;
                    }
                    PAPR.Value = m_macMeas.PAPR_L1;
                    L1PostModulation.Value = m_macMeas.L1PostMod_L1;
                    L1PostCodeRate.Value = m_macMeas.L1PostCR_L1;
                    L1PostFEC.Value = m_macMeas.L1PostFEC_L1;
                    // The stored pilot pattern is the L1 code plus one, so an L1 code of 0 is
                    // written as 1.
                    PilotPattern.Value = m_macMeas.PilotPattern_L1 + 1;
                    CellID.Value = m_macMeas.CellID_L1;
                    NetworkID.Value = m_macMeas.NetworkID_L1;
                    T2SystemID.Value = m_macMeas.T2SysID_L1;
                    T2Frames.Value = m_macMeas.T2Frames_L1;
                    DataSymbols.Value = m_macMeas.DataSymbols_L1;
                    L1PostExtend.Value = m_macMeas.L1PostExt_L1;
                    RFNumber.Value = m_macMeas.RFNum_L1;
                    T2Version.Value = m_macMeas.T2Version_L1;
                    // NP2 comes from the L1 FFT size in samples: 1024 gives 16, 2048 gives 8, 4096
                    // gives 4, 8192 gives 2, and 16384 and 32768 both give 1. For example,
                    // FFTSize_L1 = 4096 sets NP2 to 4. Any other value leaves NP2 unchanged.
                    switch (m_macMeas.FFTSize_L1)
                    {
                        case 1024:
                            NP2.Value = 16;
                            break;
                        case 2048:
                            NP2.Value = 8;
                            break;
                        case 4096:
                            NP2.Value = 4;
                            break;
                        case 8192:
                            NP2.Value = 2;
                            break;
                        case 16384:
                            NP2.Value = 1;
                            break;
                        case 32768:
                            NP2.Value = 1;
                            break;
                    }
                    L1PostSize.Value = m_macMeas.L1PostSize_L1;

                    // The sub-slice, PLP and auxiliary fields, and all per-PLP lists, are written
                    // only when the L1-post CRC passes.
                    if (m_macMeas.L1PostCRC == true)
                    {
                        SubSlices.Value = m_macMeas.SubSlices_L1;
                        // Version 0 with one PLP takes the L1 interval. Version 0 with more PLPs
                        // takes the L1 interval when auto-tune is off and SubSliceIntvl_FromBebop
                        // when it is on. This branch tests m_macMeas.PLPNum, so a PLPNum of 0 or
                        // less leaves the interval unchanged.
                        if (m_macMeas.T2Version_L1 == 0)
                        {
                            if (m_macMeas.PLPNum == 1)
                            {
                                SubSliceIntvl.Value = m_macMeas.SubSliceIntvl_L1;
                            }
                            else if (m_macMeas.PLPNum > 1)
                            {
                                IBooleanParameter autoTuneFlag = this.DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag");
                                if (autoTuneFlag.Value == false)
                                {
                                    SubSliceIntvl.Value = m_macMeas.SubSliceIntvl_L1;
                                }
                                else
                                {
                                    SubSliceIntvl.Value = m_macMeas.SubSliceIntvl_FromBebop;
                                }
                            }
                        }
                        else if (m_macMeas.T2Version_L1 > 0)
                        {
                            // For versions above zero, only StaticFlag2SetBebop decides the
                            // source; the auto-tune flag is not read here.
                            if (m_macMeas.StaticFlag2SetBebop == true)
                            {
                                SubSliceIntvl.Value = m_macMeas.SubSliceIntvl_L1;
                            }
                            else
                            {
                                SubSliceIntvl.Value = m_macMeas.SubSliceIntvl_FromBebop;
                            }
                        }
                        // PLPNum_B is written here, and T2Version_B earlier, so
                        // GetMacL1PostDynamicResult sees the values just decoded when it reads
                        // them back.
                        PLPIDV.Value = m_macMeas.PLPNum_L1;
                        AuxNum.Value = m_macMeas.AuxNum_L1;
                        //Get L1Post dynamic result from MAC.
                        GetMacL1PostDynamicResult();
                        // The current PLPID is kept if it equals any of the first PLPNum_L1
                        // entries of PLPIDV. If not, it is replaced by the entry at PLPIndex, but
                        // only when PLPIndex is less than the array length. Example: PLPID 5,
                        // PLPIDV {0,1,2}, PLPIndex 1 sets PLPID to 1, while PLPIndex 3 leaves it
                        // at 5.
                        bool checkPLPIDV = true;
                        for (int cj = 0; cj < m_macMeas.PLPNum_L1; cj++)
                        {
                            if (this.DataDictionary.SafeGet<IIntParameter>("PLPID").Value == m_macMeas.PLPIDV[cj])
                            {
                                checkPLPIDV = false;
                                break;
                            }
                        }
                        if (checkPLPIDV == true && m_macMeas.PLPIDV != null && m_macMeas.PLPIDV.Length > this.DataDictionary.SafeGet<IIntParameter>("PLPIndex").Value)
                        {
                            this.DataDictionary.SafeGet<IIntParameter>("PLPID").Value = m_macMeas.PLPIDV[this.DataDictionary.SafeGet<IIntParameter>("PLPIndex").Value];
                        }

                        // The flag is reset so the BER selection is checked on its own, in the
                        // same way, using PLPIDForBER and PLPIndexForBER.
                        checkPLPIDV = true;
                        for (int k = 0; k < m_macMeas.PLPNum_L1; k++)
                        {
                            if (this.DataDictionary.SafeGet<IIntParameter>("PLPIDForBER").Value == m_macMeas.PLPIDV[k])
                            {
                                checkPLPIDV = false;
                                break;
                            }
                        }

                        if (checkPLPIDV == true && m_macMeas.PLPIDV != null && m_macMeas.PLPIDV.Length > this.DataDictionary.SafeGet<IIntParameter>("PLPIndexForBER").Value)
                        {
                            this.DataDictionary.SafeGet<IIntParameter>("PLPIDForBER").Value = m_macMeas.PLPIDV[this.DataDictionary.SafeGet<IIntParameter>("PLPIndexForBER").Value];
                        }
                    }
                }
            }
        }
        //remote command for MACL1 dynamic part
        private void GetMacL1PostDynamicResult()
        {
            // The per-PLP list parameters, including the static-flag list, are fetched here. All
            // of them are written only when the MAC has a PLP ID array.
            SAListParameter<int> PLPIDV_B = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPIDV_B");
            SAListParameter<int> PLPTypeV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPTypeV_B");
            SAListParameter<int> PLPPayloadTypeV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPPayloadTypeV_B");
            SAListParameter<int> PLPGroupIDV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPGroupIDV_B");
            SAListParameter<int> PLPCodeRateV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPCodeRateV_B");
            SAListParameter<int> PLPModV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPModV_B");
            SAListParameter<bool> PLPRotationV = this.DataDictionary.SafeGet<SAListParameter<bool>>("PLPRotationV_B");
            SAListParameter<bool> PLPShortFECV = this.DataDictionary.SafeGet<SAListParameter<bool>>("PLPShortFECV_B");
            SAListParameter<int> TimeILLengthV = this.DataDictionary.SafeGet<SAListParameter<int>>("TimeILLengthV_B");
            SAListParameter<int> TimeILTypeV = this.DataDictionary.SafeGet<SAListParameter<int>>("TimeILTypeV_B");
            SAListParameter<int> PLPStartV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPStartV_B");
            SAListParameter<int> PLPNumBlocksV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPNumBlocksV_B");
            SAListParameter<int> PLPStaticFlagV = this.DataDictionary.SafeGet<SAListParameter<int>>("PLPStaticFlagV");

            // With a null PLPIDV, every per-PLP list keeps its previous value.
            if (m_macMeas.PLPIDV != null)
            {
                // These ten lists come straight from the MAC arrays for every version. Only the
                // static flag, start and block-count lists depend on the version and on the
                // auto-tune settings.
                PLPIDV_B.Value = new SAListValue<int>(m_macMeas.PLPIDV);
                PLPTypeV.Value = new SAListValue<int>(m_macMeas.PLPTypeV);
                PLPPayloadTypeV.Value = new SAListValue<int>(m_macMeas.PLPPayloadTypeV);
                PLPGroupIDV.Value = new SAListValue<int>(m_macMeas.PLPGroupIDV);
                PLPCodeRateV.Value = new SAListValue<int>(m_macMeas.PLPCodeRateV);
                PLPModV.Value = new SAListValue<int>(m_macMeas.PLPModV);
                PLPRotationV.Value = new SAListValue<bool>(m_macMeas.PLPRotationV);
                PLPShortFECV.Value = new SAListValue<bool>(m_macMeas.PLPShortFECV);
                TimeILLengthV.Value = new SAListValue<int>(m_macMeas.TimeILLenV);
                TimeILTypeV.Value = new SAListValue<int>(m_macMeas.TimeILTypeV);

                // This reads the dictionary value set in GetMacP1L1Result, not
                // m_macMeas.T2Version_L1. The two agree when this method is reached by that path.
                if (this.DataDictionary.SafeGet<IIntParameter>("T2Version_B").Value == 0)
                {
                    // For version 0, the static-flag list is set to the single-entry list {-999}
                    // instead of the MAC's StaticFlagV.
                    int[] staticFlagV = new int[] { -999 };
                    PLPStaticFlagV.Value = new SAListValue<int>(staticFlagV);

                    // With one PLP, the MAC start and block lists are used. With more than one,
                    // the choice depends on the auto-tune flag. A PLPNum_B of 0 or less writes
                    // neither list.
                    if (this.DataDictionary.SafeGet<IIntParameter>("PLPNum_B").Value == 1)
                    {
                        PLPStartV.Value = new SAListValue<int>(m_macMeas.PLPStartV);
                        PLPNumBlocksV.Value = new SAListValue<int>(m_macMeas.PLPNumBlocksV);
                    }
                    else if (this.DataDictionary.SafeGet<IIntParameter>("PLPNum_B").Value > 1)
                    {
                        if (this.DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
                        {
                            // Both temporary arrays take the length of PLPStartV_FromBebop, and
                            // each element is cast to int. PLPNumBlocksV_FromBebop is indexed up
                            // to that same length, so it must be at least as long.
                            int[] PLPStartV_Tmp = new int[this.m_macMeas.PLPStartV_FromBebop.Length];
                            int[] PLPNumBlocksV_Tmp = new int[this.m_macMeas.PLPStartV_FromBebop.Length];
                            for (int i = 0; i < this.m_macMeas.PLPStartV_FromBebop.Length; i++)
                            {
                                PLPStartV_Tmp[i] = (int)this.m_macMeas.PLPStartV_FromBebop[i];
                                PLPNumBlocksV_Tmp[i] = (int)this.m_macMeas.PLPNumBlocksV_FromBebop[i];
                            }
                            PLPStartV.Value = new SAListValue<int>(PLPStartV_Tmp);
                            PLPNumBlocksV.Value = new SAListValue<int>(PLPNumBlocksV_Tmp);
                        }
                        else if (this.DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == false)
                        {
                            PLPStartV.Value = new SAListValue<int>(m_macMeas.PLPStartV);
                            PLPNumBlocksV.Value = new SAListValue<int>(m_macMeas.PLPNumBlocksV);
                        }
                    }
                }
                //if Version 1/1.1
                else
                {
                    // Any nonzero version takes the MAC's static flags, and the start and block
                    // lists are chosen below.
                    PLPStaticFlagV.Value = new SAListValue<int>(m_macMeas.StaticFlagV);

                    // With auto-tune on, StaticFlag2SetBebop true selects the MAC's own lists and
                    // false selects the converted _FromBebop lists, the same split used for the
                    // sub-slice interval in GetMacP1L1Result.
                    if (this.DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
                    {
                        if (this.m_macMeas.StaticFlag2SetBebop == true)
                        {
                            PLPStartV.Value = new SAListValue<int>(m_macMeas.PLPStartV);
                            PLPNumBlocksV.Value = new SAListValue<int>(m_macMeas.PLPNumBlocksV);
                        }
                        else
                        {
                            // This is the same length-and-cast conversion as in the version 0
                            // auto-tune branch.
                            int[] PLPStartV_Tmp = new int[this.m_macMeas.PLPStartV_FromBebop.Length];
                            int[] PLPNumBlocksV_Tmp = new int[this.m_macMeas.PLPStartV_FromBebop.Length];
                            for (int i = 0; i < this.m_macMeas.PLPStartV_FromBebop.Length; i++)
                            {
                                PLPStartV_Tmp[i] = (int)this.m_macMeas.PLPStartV_FromBebop[i];
                                PLPNumBlocksV_Tmp[i] = (int)this.m_macMeas.PLPNumBlocksV_FromBebop[i];
                            }
                            PLPStartV.Value = new SAListValue<int>(PLPStartV_Tmp);
                            PLPNumBlocksV.Value = new SAListValue<int>(PLPNumBlocksV_Tmp);
                        }
                    }
                    else
                    {
                        // With auto-tune off, the MAC's own start and block lists are used
                        // whatever StaticFlag2SetBebop holds.
                        PLPStartV.Value = new SAListValue<int>(m_macMeas.PLPStartV);
                        PLPNumBlocksV.Value = new SAListValue<int>(m_macMeas.PLPNumBlocksV);
                    }
                }
            }
        }
        #endregion
    }
}
