/*
 * Fills the downlink vectors of a bebop variable dictionary for LTE auto-detect demodulation,
 * using settings read from a data dictionary. SetupDownlinkAuto first has AdjustVectorLenDL size
 * the vectors for the user count. It then picks the power-based or the decode-based path. The
 * power-based path reads fixed per-user parameters U1 to U4 by name. The decode-based path reads
 * parameter arrays indexed by user. On both paths, dB amplitudes become linear factors as
 * 10^(dB/20), and flags are stored as 1 or 0 floats, apart from two scalar entries stored as bool.
 */
using System;
using System.Collections;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Helper function to setup bebop DL variables.
    /// </summary>
    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// Ensures bebopVar[name] holds a T array of exactly length entries. A missing entry or one
        /// of another length is replaced by a new zero-filled array. An array that already has the
        /// right length is kept with its contents. An entry that is not a T[] makes the cast throw.
        /// </summary>
        private void CheckAndAdjustLength<T>(string name, int length, IDictionary bebopVar)
        {
            // The || short-circuits, so the cast only runs when the entry is not null.
            if (bebopVar[name] == null || ((T[])bebopVar[name]).Length != length)
            {
                bebopVar[name] = new T[length];
            }
        }

        /// <summary>
        /// Entry point for downlink auto-detect setup. The vectors are sized before either branch
        /// writes into them by index.
        /// </summary>
        private void SetupDownlinkAuto(
            BriroDor.InstInterfaces.IDataDictionary data,
            IDictionary bebopVar,
            LteDLAutoDetectMode dlRbAutoDetectMode,
            int dlUserCount,
            int numTxAntIndex,
            bool usePerAntennaEpre)
        {
            // Must run before the branch, because both setup methods index straight into the
            // per-user arrays and assume they already exist at the needed length.
            AdjustVectorLenDL(data, bebopVar, dlUserCount, true, false);

            //data setup based on rb auto detect mode
            if (dlRbAutoDetectMode == LteDLAutoDetectMode.PowerBased)
            {
                SetupDlAutoPowerBased(data, bebopVar, dlUserCount, numTxAntIndex, usePerAntennaEpre);
            }
            else
            {
                // Every mode other than PowerBased takes the decode-based path.
                SetupDlAutoDecodeBased(data, bebopVar, dlUserCount, numTxAntIndex, usePerAntennaEpre);
            }
        }

        /// <summary>
        /// Power-based detection setup. The four modulation include flags fill slots 0 to 3 of
        /// lteDataBurstEnabledV. Per-user values come from parameters named U1 to U4 and go to
        /// indices 0 to 3, whatever dlUserCount is, so those vectors must hold at least four
        /// entries. A later loop over dlUserCount sets burst length 1, modulation format and user
        /// allocation i+1, and RB and slot 0. RNTI and UE-specific RS settings follow.
        /// </summary>
        private void SetupDlAutoPowerBased(
            BriroDor.InstInterfaces.IDataDictionary data,
            IDictionary bebopVar,
            int dlUserCount,
            int numTxAntIndex,
            bool usePerAntennaEpre)
        {
            // Include inputs (Auto Detect Mode Dl Setup)
            bool detectBurstTypeQpsk = ((LteInclude)data.SafeGet<IEnumParameter>("QPSKInclude").Value == LteInclude.Include);
            bool detectBurstTypeQam16 = ((LteInclude)data.SafeGet<IEnumParameter>("QAM16Include").Value == LteInclude.Include);
            bool detectBurstTypeQam64 = ((LteInclude)data.SafeGet<IEnumParameter>("QAM64Include").Value == LteInclude.Include);
            bool detectBurstTypeQam256 = ((LteInclude)data.SafeGet<IEnumParameter>("QAM256Include").Value == LteInclude.Include);
            ((float[])bebopVar["lteDataBurstEnabledV"])[0] = detectBurstTypeQpsk ? 1 : 0;
            ((float[])bebopVar["lteDataBurstEnabledV"])[1] = detectBurstTypeQam16 ? 1 : 0;
            ((float[])bebopVar["lteDataBurstEnabledV"])[2] = detectBurstTypeQam64 ? 1 : 0;
            ((float[])bebopVar["lteDataBurstEnabledV"])[3] = detectBurstTypeQam256 ? 1 : 0;
            // A bool rather than a float flag. It is true when at least one of the four
            // modulations is included.
            bebopVar["lteEVMIncludePXSCH"] = detectBurstTypeQpsk || detectBurstTypeQam16 || detectBurstTypeQam64 || detectBurstTypeQam256;

            // Precoding stays 1 unless there is more than one transmit antenna index. In that case
            // only user 1's precoding setting is read, and it applies to every user.
            int precoding = 1; // For detect modulation mode
            if (numTxAntIndex > 1)
            {
                // Off maps to 1, TxDiversity to 2 and SpatialMultiplexing to 4. Any other enum
                // value leaves precoding at 1.
                switch ((LteUserPrecodingType)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U1_Precoding").Value)
                {
                    case LteUserPrecodingType.Off:
                        precoding = 1;
                        break;
                    case LteUserPrecodingType.TxDiversity:
                        precoding = 2;
                        break;
                    case LteUserPrecodingType.SpatialMultiplexing:
                        precoding = 4;
                        break;
                }
            }

            // Precoding 1 or 2 gives 0 and precoding 4 gives 1. For example, SpatialMultiplexing
            // gives precoding 4, so numLayers is 1.
            int numLayers = precoding <= 2 ? 0 : 1;
            int codewords = 1; // Only valid for antenna diversity
            int cdd = 1; // per spec
            // User 1's codebook index is passed through GetCodebookIndex together with the antenna
            // index and layer count, and the result is written for every user.
            int codeBookIdx = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U1_CodebookIdx").Value;
            codeBookIdx = GetCodebookIndex(codeBookIdx, numTxAntIndex, numLayers);
            // Writes indices 0 to dlUserCount-1 with identical precoding, layer and codebook
            // values. The three layer-enable flags are cleared for each user.
            for (int i = 0; i < dlUserCount; i++)
            {
                ((float[])bebopVar["lteDataBurstPrecodingV"])[i] = precoding;
                ((float[])bebopVar["lteDataBurstNumLayersV"])[i] = numLayers;
                ((float[])bebopVar["lteDataBurstLayer1EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstLayer2EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstLayer3EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstCodewordsV"])[i] = codewords;
                ((float[])bebopVar["lteDataBurstCDDV"])[i] = cdd;
                ((float[])bebopVar["lteDataBurstCodebookIdxV"])[i] = codeBookIdx;
            }

            // With per-antenna EPRE, one dB value per user feeds both the CW0 and the CW1 scale
            // factors. Otherwise each codeword has its own Boost parameter.
            if (usePerAntennaEpre)
            {
                // Converts dB to a linear amplitude factor: 0 dB gives 1.0, -6 dB gives about
                // 0.501 and +3 dB gives about 1.413.
                var perAntennaEpre = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U1_PerAntennaEPRE").Value / 20);
                // These locals refer to the same arrays stored in bebopVar, so writing through
                // them updates the dictionary's vectors.
                var values1 = (float[])bebopVar["lteDataBurstScaleFactorV"];
                var values2 = (float[])bebopVar["lteDataBurstScaleFactorCW1V"];
                values1[0] = perAntennaEpre;
                values2[0] = perAntennaEpre;

                perAntennaEpre = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U2_PerAntennaEPRE").Value / 20);
                values1[1] = perAntennaEpre;
                values2[1] = perAntennaEpre;

                perAntennaEpre = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U3_PerAntennaEPRE").Value / 20);
                values1[2] = perAntennaEpre;
                values2[2] = perAntennaEpre;

                perAntennaEpre = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U4_PerAntennaEPRE").Value / 20);
                values1[3] = perAntennaEpre;
                values2[3] = perAntennaEpre;
            }
            else
            {
                ((float[])bebopVar["lteDataBurstScaleFactorV"])[0] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U1_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorV"])[1] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U2_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorV"])[2] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U3_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorV"])[3] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U4_Boost").Value / 20);

                ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[0] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U1_CW1_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[1] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U2_CW1_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[2] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U3_CW1_Boost").Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[3] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U4_CW1_Boost").Value / 20);
            }

            ((float[])bebopVar["lteDataBurstCW0EnabledV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U1_CW0_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW0EnabledV"])[1] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U2_CW0_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW0EnabledV"])[2] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U3_CW0_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW0EnabledV"])[3] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U4_CW0_Enabled").Value ? 1 : 0;

            ((float[])bebopVar["lteDataBurstCW1EnabledV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U1_CW1_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW1EnabledV"])[1] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U2_CW1_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW1EnabledV"])[2] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U3_CW1_Enabled").Value ? 1 : 0;
            ((float[])bebopVar["lteDataBurstCW1EnabledV"])[3] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U4_CW1_Enabled").Value ? 1 : 0;

            //setup here
            for (int i = 0; i < dlUserCount; i++)
            {
                ((float[])bebopVar["lteDataBurstLengthV"])[i] = 1; // Should set as Adaptive Symbols
                ((float[])bebopVar["lteDataBurstModFormatV"])[i] = i + 1; // Bebop uses 7 different values to describce modulation format, 1 is Auto Detection.
                ((float[])bebopVar["lteDataBurstModFormatCW1V"])[i] = i + 1; // Bebop uses 7 different values to describce modulation format, 1 is Auto Detection.
                ((float[])bebopVar["lteDataBurstUserAllocV"])[i] = i + 1;
                ((float[])bebopVar["lteDataBurstRBV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstSlotV"])[i] = 0;
            }

            // LTE-A user specific RS setup
            // Special case: if RNTI is the same, we have different data. But for detect modulation mode, we just do the auto decoding.
            bool useUeSpecificRS = false;
            // uersActive is reused for each of the four users. useUeSpecificRS is OR-ed with each
            // one, so it ends true if any user has UE-specific RS active. Before this point, RNTI,
            // UE-RS boost, include, antenna port and nSCID are each written to slots 0 to 3 from
            // the U1 to U4 parameters.
            bool uersActive;

            ((float[])bebopVar["lteUserRNTIV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U1_RNTI").Value;
            ((float[])bebopVar["lteUserRNTIV"])[1] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U2_RNTI").Value;
            ((float[])bebopVar["lteUserRNTIV"])[2] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U3_RNTI").Value;
            ((float[])bebopVar["lteUserRNTIV"])[3] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U4_RNTI").Value;

            ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSV"])[0] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U1_UERSBoost").Value / 20);
            ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSV"])[1] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U2_UERSBoost").Value / 20);
            ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSV"])[2] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U3_UERSBoost").Value / 20);
            ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSV"])[3] = (float)Math.Pow(10, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_DL_U4_UERSBoost").Value / 20);

            // Each user block stores the active flag as 1 or 0 in its slot and then folds it into
            // the combined flag.
            uersActive = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U1_UERSActive").Value;
            ((float[])bebopVar["lteUserSpecificRSActiveV"])[0] = uersActive ? 1 : 0;
            useUeSpecificRS |= uersActive;

            uersActive = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U2_UERSActive").Value;
            ((float[])bebopVar["lteUserSpecificRSActiveV"])[1] = uersActive ? 1 : 0;
            useUeSpecificRS |= uersActive;

            uersActive = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U3_UERSActive").Value;
            ((float[])bebopVar["lteUserSpecificRSActiveV"])[2] = uersActive ? 1 : 0;
            useUeSpecificRS |= uersActive;

            uersActive = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_DL_U4_UERSActive").Value;
            ((float[])bebopVar["lteUserSpecificRSActiveV"])[3] = uersActive ? 1 : 0;
            useUeSpecificRS |= uersActive;

            // The include flags are stored per user only. Unlike the active flags, they do not
            // affect lteUseUESpecificRS.
            bool uersInclude;

            // A user counts as included only when the enum equals LteInclude.Include. Any other
            // value stores 0.
            uersInclude = ((LteInclude)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U1_UERSInclude").Value == LteInclude.Include);
            ((float[])bebopVar["lteUserSpecificRSIncludeV"])[0] = uersInclude ? 1 : 0;
            uersInclude = ((LteInclude)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U2_UERSInclude").Value == LteInclude.Include);
            ((float[])bebopVar["lteUserSpecificRSIncludeV"])[1] = uersInclude ? 1 : 0;
            uersInclude = ((LteInclude)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U3_UERSInclude").Value == LteInclude.Include);
            ((float[])bebopVar["lteUserSpecificRSIncludeV"])[2] = uersInclude ? 1 : 0;
            uersInclude = ((LteInclude)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U4_UERSInclude").Value == LteInclude.Include);
            ((float[])bebopVar["lteUserSpecificRSIncludeV"])[3] = uersInclude ? 1 : 0;

            ((float[])bebopVar["lteUserSpecificRSAntennaPortIndexV"])[0] = (int)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U1_UERSTxPortNo").Value;
            ((float[])bebopVar["lteUserSpecificRSAntennaPortIndexV"])[1] = (int)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U2_UERSTxPortNo").Value;
            ((float[])bebopVar["lteUserSpecificRSAntennaPortIndexV"])[2] = (int)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U3_UERSTxPortNo").Value;
            ((float[])bebopVar["lteUserSpecificRSAntennaPortIndexV"])[3] = (int)data.SafeGet<IEnumParameter>("DemodLTE_Auto_DL_U4_UERSTxPortNo").Value;

            ((float[])bebopVar["lteUserNscidV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U1_UERSNScId").Value;
            ((float[])bebopVar["lteUserNscidV"])[1] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U2_UERSNScId").Value;
            ((float[])bebopVar["lteUserNscidV"])[2] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U3_UERSNScId").Value;
            ((float[])bebopVar["lteUserNscidV"])[3] = data.SafeGet<IIntParameter>("DemodLTE_Auto_DL_U4_UERSNScId").Value;

            // Written once, after all four active flags have been OR-ed in. A bool is stored here
            // rather than a float flag.
            bebopVar["lteUseUESpecificRS"] = useUeSpecificRS;
        }

        /// <summary>
        /// Decode-based detection setup. Each per-user value comes from a parameter array indexed 0
        /// to dlUserCount-1, so those arrays must have at least dlUserCount elements. UE-specific
        /// RS is always turned on, and every user gets the same precoding, layer and codeword
        /// settings.
        /// </summary>
        private void SetupDlAutoDecodeBased(
            BriroDor.InstInterfaces.IDataDictionary data,
            IDictionary bebopVar,
            int dlUserCount,
            int numTxAntIndex,
            bool usePerAntennaEpre)
        {
            // Starts false and is OR-ed with each user's include flag. It ends true if any of the
            // first dlUserCount users is included, and stays false when dlUserCount is 0.
            bool containsInclude = false;
            var allInclude = data.SafeGet<IEnumParameterArray>("DemodLTE_Auto_Decode_DL_U_Include_Array");
            for (int i = 0; i < dlUserCount; i++)
            {
                // Here lteDataBurstEnabledV is filled per user, while the power-based path fills
                // it per modulation type.
                bool include = ((LteInclude)allInclude[i].Value == LteInclude.Include);
                containsInclude |= include;
                ((float[])bebopVar["lteDataBurstEnabledV"])[i] = include ? 1 : 0;
            }

            // A bool rather than a float flag, as on the power-based path.
            bebopVar["lteEVMIncludePXSCH"] = containsInclude;

            // LTE-A user specific RS setup
            // Special case: If decoding mode is MimoAuto, the RNTI should be different for each user and we must decode using the device specific RS.
            bebopVar["lteUseUESpecificRS"] = true;

            // Precoding is 2 with a single transmit antenna index and 4 when numTxAntIndex is
            // greater than 1.
            int precoding = 2; // 1 - Tx Diversity, 2 - Closed Loop Spatial Multiplexing, 4 - Flexible Codeword Spatial Multiplexing
            if (numTxAntIndex > 1)
            {
                precoding = 4; // Flexible Codeword SM consistent with DCI 2A
            }
            // Gives 0 layers for precoding 2 and 1 layer for precoding 4, the same mapping the
            // power-based path uses.
            int numLayers = precoding <= 2 ? 0 : 1;
            int codewords = 2; // Flexible codeword based DCI 2A, both codewords are possible
            int cdd = 1; // per spec
            int codeBookIdx = 0; // Not relevant for bebop

            // Writes the same precoding, layer, codeword, CDD and codebook values for every user,
            // and clears the three layer-enable flags.
            for (int i = 0; i < dlUserCount; i++)
            {
                ((float[])bebopVar["lteDataBurstPrecodingV"])[i] = precoding;
                ((float[])bebopVar["lteDataBurstNumLayersV"])[i] = numLayers;
                ((float[])bebopVar["lteDataBurstLayer1EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstLayer2EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstLayer3EnabledV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstCodewordsV"])[i] = codewords;
                ((float[])bebopVar["lteDataBurstCDDV"])[i] = cdd;
                ((float[])bebopVar["lteDataBurstCodebookIdxV"])[i] = codeBookIdx;
            }

            // Copy the boost for CW0 and CW1

            // Gather the cw0 enables
            var cw0Enabled_array = data.SafeGet<IBooleanParameterArray>("DemodLTE_Auto_Decode_DL_U_CW0_Enabled_Array");
            // The enable and boost arrays are read once here and indexed per user in the loop
            // below.
            var cw1Enabled_array = data.SafeGet<IBooleanParameterArray>("DemodLTE_Auto_Decode_DL_U_CW1_Enabled_Array");
            var cw0Boost_array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_Boost_Array");
            var cw1Boost_array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array");

            // With per-antenna EPRE, both codeword boost variables point at the same EPRE array,
            // so CW0 and CW1 get equal scale factors. The separately fetched boost arrays are then
            // not used.
            if (usePerAntennaEpre)
            {
                cw0Boost_array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array");
                cw1Boost_array = cw0Boost_array;
            }

            // Each user gets its enables, scale factors converted as 10^(dB/20), burst length 1
            // and user allocation i+1. The modulation format is 1 for every user here, while the
            // power-based path writes i+1.
            for (int i = 0; i < dlUserCount; i++)
            {
                ((float[])bebopVar["lteDataBurstCW0EnabledV"])[i] = cw0Enabled_array[i].Value ? 1 : 0;
                ((float[])bebopVar["lteDataBurstCW1EnabledV"])[i] = cw1Enabled_array[i].Value ? 1 : 0;

                ((float[])bebopVar["lteDataBurstScaleFactorV"])[i] = (float)Math.Pow(10, cw0Boost_array[i].Value / 20);
                ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[i] = (float)Math.Pow(10, cw1Boost_array[i].Value / 20);

                ((float[])bebopVar["lteDataBurstLengthV"])[i] = 1; // Should set as Adaptive Symbols
                ((float[])bebopVar["lteDataBurstModFormatV"])[i] = 1; // Bebop uses 7 different values to describce modulation format, 1 is Auto Detection, irrelevant for bebop.
                ((float[])bebopVar["lteDataBurstModFormatCW1V"])[i] = 1; // Bebop uses 7 different values to describce modulation format, 1 is Auto Detection, irrelevant for bebop.
                ((float[])bebopVar["lteDataBurstUserAllocV"])[i] = i + 1;
                ((float[])bebopVar["lteDataBurstRBV"])[i] = 0;
                ((float[])bebopVar["lteDataBurstSlotV"])[i] = 0;
            }
        }
    }
}
