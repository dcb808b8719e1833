using Agilent.Common.MemoryManager;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using MyMath = System.Math;

// ---------------------------------------------------------------------------
// Helper methods for generating 11ac results that can be shared with
// Transmitter QualityTest. This class puts all the logic in one place so that
// changes only need to be made in one location.
// Notes: Make sure this file (* ResultsGenerator.cs) is included in other
// relevant Projects after added in one project.
// ---------------------------------------------------------------------------
namespace BriroDor.Measurements.WlanEvm
{

    // ---------------------------------------------------------------------------
    // Holds common code for generating Wlan 11ac results (should not be directly
    // instantiated).
    // ---------------------------------------------------------------------------
    public partial class ResultsGenerator
    {
        protected virtual void ReArrangeUserInfo()
        {
            #region update user info add RSM failed status
            int oldStride = 20;
            if (m_ofdm11acUserInfoV.Value.Length >= oldStride)
            {
                // Only whole 20-value records are rebuilt; a partial trailing record in the copy
                // is dropped. The per-user arrays indexed below must hold at least this many
                // entries.
                int copiednum = m_ofdm11acUserInfoVCopy.Length / oldStride;
                float[] ofdm11acUserInfoV_ = new float[copiednum * oldStride];

                for (int index = 0; index < copiednum; index++)
                {
                    #region copy result items
                    // SEG-ID (used to identify segment)
                    m_ofdm11acUserInfoVCopy.CopyTo(ofdm11acUserInfoV_, index * oldStride, index * oldStride, 4);

                    // Mcs 
                    int isHe = (int)m_ofdm11acUserInfoVCopy[index * oldStride + 3];
                    ofdm11acUserInfoV_[index * oldStride + 4] = Utilities.GetModTypeFromMcs(isHe);

                    // olduser infos         
                    m_ofdm11acUserInfoVCopy.CopyTo(ofdm11acUserInfoV_, index * oldStride + 4, index * oldStride + 5, 7);

                    // PASS_FAIL_BITMAP
                    ofdm11acUserInfoV_[index * oldStride + 12] = rsmEvmFailStatus[index] ? 1 : 0;
                    // ACTUAL_DATA_RATE
                    ofdm11acUserInfoV_[index * oldStride + 13] = (float)m_axActualDataRate.Value[index];

                    // A copy of EVM_ALL_DBM/STDDEV_ALL_PCT and EVM_EQ_ALL_DBM/STDDEV_EQ_ALL_PCT
                    m_ofdm11acUserInfoVCopy.CopyTo(ofdm11acUserInfoV_, index * oldStride + 11, index * oldStride + 14, 4);


                    double ssrsm = -999.0;
                    double cfStart = double.NaN;
                    // Outside HE multi-user mode slots 0, 1, 2, 5 and 6 are overwritten with -999
                    // after being copied, so their source values never reach the output.
                    if ((StdModeEnum)m_Ofdm11acStdMode.Value != StdModeEnum.StdModeHE_MU)
                    {
                        ofdm11acUserInfoV_[index * 20] = -999.0f;
                        ofdm11acUserInfoV_[index * 20 + 1] = -999.0f;
                        ofdm11acUserInfoV_[index * 20 + 2] = -999.0f; ;
                        ofdm11acUserInfoV_[index * 20 + 5] = -999.0f;
                        ofdm11acUserInfoV_[index * 20 + 6] = -999.0f;
                    }



                    #region SS_PAYLOAD_DBM
                    if (m_carrIQ.Value == true)
                    {
                        ssrsm = ofdm11acUserInfoV_[index * oldStride + 15];  // Linear

                        // A negative linear value has no logarithm, so it becomes the -999
                        // placeholder. Zero is not caught and gives negative infinity. Otherwise,
                        // 0.5 gives 20*log10(0.5) ≈ -6.02 dB.
                        if (ssrsm < 0)
                            ssrsm = -999.0;
                        else
                            ssrsm = 20 * MyMath.Log10(ssrsm);
                        ofdm11acUserInfoV_[index * oldStride + 15] = (float)ssrsm;

                        // -- CARR_VAR
                        // Meanwhile, convert CARR_VAR to piso format
                        cfStart = ofdm11acUserInfoV_[index * oldStride + 17]; // In sec
                        // Seconds to picoseconds: 2.5e-9 s becomes 2500 ps. The float cast can
                        // lose precision on large values.
                        cfStart *= 1e+12; // To Piso format 
                        ofdm11acUserInfoV_[index * oldStride + 17] = (float)cfStart;

                    }
                    else
                    {
                        // Without carrier IQ the signal-strength slots get -999 and the timing
                        // slot gets NaN, so readers must treat both as "no value".
                        ofdm11acUserInfoV_[index * oldStride + 15] = -999;
                        ofdm11acUserInfoV_[index * oldStride + 16] = -999;
                        ofdm11acUserInfoV_[index * oldStride + 17] = float.NaN;
                    }
                    #endregion

                    // User Power Max
                    ofdm11acUserInfoV_[index * oldStride + SEM_OFFSET_NUMBER_TWO80M] = (float)_axUserPowerMax[index];
                    // User Power Min
                    ofdm11acUserInfoV_[index * oldStride + 19] = (float)_axUserPowerMin[index];


                    // Boost the meaning of subcarrier index to include positive or negative sign with 0 frequency at DC
                    ofdm11acUserInfoV_[index * oldStride + 8] -= (m_totalSubCarrierNum.Value - 1) / 2;
                    ofdm11acUserInfoV_[index * oldStride + 9] -= (m_totalSubCarrierNum.Value - 1) / 2;

                    #endregion copy result items
                }

                // The parameter is replaced only after every record is built, so readers never see
                // a half-rebuilt list.
                m_ofdm11acUserInfoV.Value = new SAListValue<float>(ofdm11acUserInfoV_);
            }
            #endregion update user info add RSM failed status
        }
    }
}
