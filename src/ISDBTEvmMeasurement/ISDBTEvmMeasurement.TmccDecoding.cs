/*
 * Turns the TMCC bit sequence from the last demodulation into display text for the measurement
 * panel. When auto-detect is armed, it also turns those bits into new measurement settings. The
 * bits are copied into a 1-based integer array so each field can be read by its w-number, and a
 * 0/1 copy is published as a float list. Decoding goes ahead only if the 16 leading bits match one
 * of two fixed words; each current-frame field, next-frame field and the phase correction is then
 * read through ChangeValueToString and mapped to text by a switch. With AutoDetectFlag set, the
 * same decoded strings then drive GI, Mode, partial reception, per-layer segment counts,
 * modulation types and the flat segment table, after which the flag is cleared and the measurement
 * restarts. A null, short or non-matching bit array blanks every field with "---", clears the flag
 * and posts an advisory instead.
 */
using System;

//-- .NET using statements ----------------------------


using Keysight.SA.Data;

using Keysight.SA.Graph.DrawEngine.Wpf;
using Keysight.SA.Graph.DrawEngine;
using BriroDor.Application;



namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
#region ISDBT EVM Measurement

    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {

#region TMCC Decoding
        /// <summary>
        /// Decode the TMCC bit and display the value in the measurement panel.
        /// </summary>
        private void TMCCDecoding()
        {
            //add strings to store the TMCC value
            IStringParameter SysIDResult = DataDictionary.SafeGet<IStringParameter>("SystemID");
            // All 30 result-string handles are fetched before any branch runs, so every exit path,
            // whether decoded or blanked, writes to the same parameter objects. Nothing resets
            // them when the method starts. A field keeps the text from an earlier call until some
            // branch below assigns it, so the panel can only be trusted for a field that the path
            // taken actually writes.
            IStringParameter IndTrsParaSw_DurationResult = DataDictionary.SafeGet<IStringParameter>("Indicator_TransParaSwitch");
            IStringParameter StartupCtrl = DataDictionary.SafeGet<IStringParameter>("StartupControl");
            IStringParameter PhsCorrResult = DataDictionary.SafeGet<IStringParameter>("PhaseCorrection");
            IStringParameter PartRcpCurrResult = DataDictionary.SafeGet<IStringParameter>("PartialReceptionCurrent");
            IStringParameter PartRcpNextResult = DataDictionary.SafeGet<IStringParameter>("PartialReceptionNext");
            IStringParameter LA_ModSchemeCurrResult = DataDictionary.SafeGet<IStringParameter>("LAModSchemeCurrent");
            IStringParameter LA_ModSchemeNextResult = DataDictionary.SafeGet<IStringParameter>("LAModSchemeNext");
            IStringParameter LA_CodeRateCurrResult = DataDictionary.SafeGet<IStringParameter>("LACodeRateCurrent");
            IStringParameter LA_CodeRateNextResult = DataDictionary.SafeGet<IStringParameter>("LACodeRateNext");
            IStringParameter LA_InterLenthCurrResult = DataDictionary.SafeGet<IStringParameter>("LAInterleavingLenCurrent");
            IStringParameter LA_InterLenthNextResult = DataDictionary.SafeGet<IStringParameter>("LAInterleavingLenNext");
            // Segment counts are held here as display strings such as "3 Segment", apart from the
            // integer "Layer A/B/C Segment Count" parameters that auto-detect writes. The two can
            // disagree. For example, under SysID "01" the code "0011" shows "Reserved" in this
            // text, yet auto-detect still sets the layer length to 3.
            IStringParameter LA_NumSegCurrResult = DataDictionary.SafeGet<IStringParameter>("LASegsCurr");
            IStringParameter LA_NumSegNextResult = DataDictionary.SafeGet<IStringParameter>("LASegsNext");
            IStringParameter LB_ModSchemeCurrResult = DataDictionary.SafeGet<IStringParameter>("LBModSchemeCurrent");
            IStringParameter LB_ModSchemeNextResult = DataDictionary.SafeGet<IStringParameter>("LBModSchemeNext");
            IStringParameter LB_CodeRateCurrResult = DataDictionary.SafeGet<IStringParameter>("LBCodeRateCurrent");
            IStringParameter LB_CodeRateNextResult = DataDictionary.SafeGet<IStringParameter>("LBCodeRateNext");
            IStringParameter LB_InterLenthCurrResult = DataDictionary.SafeGet<IStringParameter>("LBInterleavingLenCurrent");
            IStringParameter LB_InterLenthNextResult = DataDictionary.SafeGet<IStringParameter>("LBInterleavingLenNext");
            IStringParameter LB_NumSegCurrResult = DataDictionary.SafeGet<IStringParameter>("LBSegsCurr");
            IStringParameter LB_NumSegNextResult = DataDictionary.SafeGet<IStringParameter>("LBSegsNext");
            IStringParameter LC_ModSchemeCurrResult = DataDictionary.SafeGet<IStringParameter>("LCModSchemeCurrent");
            IStringParameter LC_ModSchemeNextResult = DataDictionary.SafeGet<IStringParameter>("LCModSchemeNext");
            IStringParameter LC_CodeRateCurrResult = DataDictionary.SafeGet<IStringParameter>("LCCodeRateCurrent");
            IStringParameter LC_CodeRateNextResult = DataDictionary.SafeGet<IStringParameter>("LCCodeRateNext");
            IStringParameter LC_InterLenthCurrResult = DataDictionary.SafeGet<IStringParameter>("LCInterleavingLenCurrent");
            IStringParameter LC_InterLenthNextResult = DataDictionary.SafeGet<IStringParameter>("LCInterleavingLenNext");
            IStringParameter LC_NumSegCurrResult = DataDictionary.SafeGet<IStringParameter>("LCSegsCurr");
            IStringParameter LC_NumSegNextResult = DataDictionary.SafeGet<IStringParameter>("LCSegsNext");
            
            // Mode, GI, PartialReception and SegConfigV are the setup values that auto-detect
            // overwrites. Outside the AutoDetectFlag block these four handles are fetched but
            // never written, so a plain decode pass leaves the measurement setup as it was.
            IEnumParameter AutoMode = DataDictionary.SafeGet<IEnumParameter>("Mode");
            IEnumParameter AutoGI = DataDictionary.SafeGet<IEnumParameter>("GI");
            IBooleanParameter TpsPartRcpAuto = DataDictionary.SafeGet<IBooleanParameter>("PartialReception");
            // SegConfigV is read and replaced as a whole list. The auto-detect block copies it to
            // an array, edits slots 0 and 1 of the segments it covers, and assigns a new list. The
            // number of segments and the contents of slots 2 and 3 therefore come from whatever
            // the list already held.
            SAListParameter<float> SegConfigAutoV = DataDictionary.SafeGet<SAListParameter<float>>("SegConfigV");

            // These are the ISDB-T handles. For ISDB-Tsb they are swapped below before any use, so
            // every later write through LayerALen, LayerBLen, LayerCLen, LayerAMod and LayerBMod
            // lands in the set chosen by the radio standard.
            IIntParameter LayerALen = DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count");
            IIntParameter LayerBLen = DataDictionary.SafeGet<IIntParameter>("Layer B Segment Count");
            IIntParameter LayerCLen = DataDictionary.SafeGet<IIntParameter>("Layer C Segment Count");
            // Of the six layer handles, LayerCMod is the only one that the radio-standard check
            // never replaces. Auto-detect writes layer C's modulation to the same entry under both
            // standards.
            IEnumParameter LayerAMod = DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type");
            IEnumParameter LayerBMod = DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type");
            IEnumParameter LayerCMod = DataDictionary.SafeGet<IEnumParameter>("Layer C Mod Type");

            // For ISDB-Tsb, the Tsb variants of the layer A and B segment count and modulation
            // parameters are used. Layer C length and modulation keep the standard parameters in
            // both standards.
            if (DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {
                // Under ISDB-Tsb, all three segment-count handles and the layer A and B modulation
                // handles are redirected to their Tsb-named entries. "Radio Std" is read once per
                // call. If the standard changes between calls, the next auto-detect pass writes to
                // the other set, and the set it leaves behind keeps its old values.
                LayerALen = DataDictionary.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerBLen = DataDictionary.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
                LayerCLen = DataDictionary.SafeGet<IIntParameter>("Layer C Segment Count Tsb");
                LayerAMod = DataDictionary.SafeGet<IEnumParameter>("Layer A Mod Type Tsb");
                LayerBMod = DataDictionary.SafeGet<IEnumParameter>("Layer B Mod Type Tsb");
            }

            // A null bit array is handled the same way as a failed decode: every field reads
            // "---", auto-detect is turned off and the advisory is posted.
            if (m_macMeas.TmmTMCCBits != null)
            {
                // At least 203 bits are needed to index w1..w203. Bits past the 203rd are ignored.
                // A shorter array blanks all fields and clears auto-detect, just like a sync
                // failure.
                const int TMCCTotalBits = 203;
                if (m_macMeas.TmmTMCCBits.Length >= TMCCTotalBits)
                {
                    // The array is one element longer than the bit count so that index n holds
                    // TMCC bit wn, and every range below can use the w-numbers directly. Index 0
                    // is padding and is always 0.
                    int[] TmccbitsM = new int[TMCCTotalBits + 1]; // start from 1-203, not 0-202
                    TmccbitsM[0] = 0;
                    // m_TMCCbitsRemote is indexed up to 203, so it must hold at least 204 entries.
                    m_TMCCbitsRemote[0] = 0;
                    // Copies TmmTMCCBits[0..202] into both arrays shifted up by one, so source
                    // index 0 becomes w1. For example, TmmTMCCBits[19] set to true makes
                    // TmccbitsM[20] = 1, which is the first System ID bit. Every index from 1 to
                    // 203 is written on each pass, so no bit from an earlier frame survives in
                    // either array.
                    for (int i = 0; (i < TMCCTotalBits); i++)
                    {
                        // Both branches write explicitly. TmccbitsM is new on every call, but
                        // m_TMCCbitsRemote is a field that outlives the call. Without the else
                        // branch, a bit that was 1 in an earlier frame and is 0 now would stay 1
                        // in the published list.
                        if (m_macMeas.TmmTMCCBits[i])
                        {
                            TmccbitsM[i + 1] = 1;
                            m_TMCCbitsRemote[i + 1] = 1;
                        }
                        else
                        {
                            TmccbitsM[i + 1] = 0;
                            m_TMCCbitsRemote[i + 1] = 0;
                        }
                    }
                    m_TMCCOriginalBitsRemote = m_ResultsVectors[8];
                    // The field is pointed at the "ResTMCC" list parameter on every call, and the
                    // bit copy is published through it. The publish happens before the
                    // leading-word check, so "ResTMCC" is refreshed even for a frame that then
                    // fails to decode.
                    m_TMCCOriginalBitsRemote = DataDictionary.SafeGet<SAListParameter<float>>("ResTMCC");
                    // Publishes the 0/1 copy of the bits under "ResTMCC", with the padding entry
                    // at index 0.
                    m_TMCCOriginalBitsRemote.Value = new SAListValue<float>(m_TMCCbitsRemote);
                    // Each call here passes an inclusive range of w-numbers. A single bit is read
                    // as (26, 26).
                    String ini_id = ChangeValueToString(TmccbitsM, 1, 16); //iniialization identification (w1-w16)
                    // Decoding runs only when w1-w16 match one of these two words, which are
                    // bitwise complements of each other. Any other value takes the error branch,
                    // which blanks every field with "---" and posts the demod advisory.
                    if ((ini_id == "0011010111101110") || (ini_id == "1100101000010001"))
                    {//at switch of frame
                        // The rest of this block tests SysID against "00" only. That means the two
                        // reserved IDs, "10" and "11", decode the same way as ISDB-Tsb ("01") for
                        // partial reception, interleaving and segment count.
                        String SysID = ChangeValueToString(TmccbitsM, 20, 21);  //Systme Identification (w20,w21)
                        // Each 2-character 0/1 string matches one of the four named cases, so
                        // default only shows when the returned string has some other form. The raw
                        // code SysID, not the display text, is what all the later "00" tests
                        // compare, so the "Reserved" text never affects them.
                        switch (SysID)
                        {   //Systme Identification (w20,w21)
                            // Only this code makes every later SysID test take its ISDB-T branch.
                            // Partial reception then shows No/Yes, interleaving code "100" shows
                            // Reserved, and segment counts 3..13 are accepted in the text.
                            case "00":
                                SysIDResult.Value = "ISDB-T";
                                break;
                            case "01":
                                SysIDResult.Value = "ISDB-Tsb";
                                break;
                            case "10":
                                SysIDResult.Value = "Reserved";
                                break;
                            case "11":
                                SysIDResult.Value = "Reserved";
                                break;
                                default:
                                    SysIDResult.Value = "---";
                                break;
                        }
                        // Codes 0000..1110 count down to a parameter switch; code value v means
                        // v+1 frames remain, so "0101" gives 6. "1111" is the steady state with no
                        // switch pending.
                        String indication = ChangeValueToString(TmccbitsM, 22, 25); //Indication of Transmission Parameter Switching (w22-w25)
                        // Example: w22-w25 = "1010" is value 10, so the text reads "11 frames
                        // prior to switching". Nothing later in this method reads indication. It
                        // affects the panel only and plays no part in whether the next-frame
                        // fields are decoded, which happens on every accepted frame.
                        switch (indication)
                        {
                            case "0000":
                                IndTrsParaSw_DurationResult.Value = "1 frame prior to switching";
                                break;
                            case "0001":
                                IndTrsParaSw_DurationResult.Value = "2 frames prior to switching";
                                break;
                            case "0010":
                                IndTrsParaSw_DurationResult.Value = "3 frames prior to switching";
                                break;
                            case "0011":
                                IndTrsParaSw_DurationResult.Value = "4 frames prior to switching";
                                break;
                            case "0100":
                                IndTrsParaSw_DurationResult.Value = "5 frames prior to switching";
                                break;
                            case "0101":
                                IndTrsParaSw_DurationResult.Value = "6 frames prior to switching";
                                break;
                            case "0110":
                                IndTrsParaSw_DurationResult.Value = "7 frames prior to switching";
                                break;
                            case "0111":
                                IndTrsParaSw_DurationResult.Value = "8 frames prior to switching";
                                break;
                            case "1000":
                                IndTrsParaSw_DurationResult.Value = "9 frames prior to switching";
                                break;
                            case "1001":
                                IndTrsParaSw_DurationResult.Value = "10 frames prior to switching";
                                break;
                            case "1010":
                                IndTrsParaSw_DurationResult.Value = "11 frames prior to switching";
                                break;
                            case "1011":
                                IndTrsParaSw_DurationResult.Value = "12 frames prior to switching";
                                break;
                            case "1100":
                                IndTrsParaSw_DurationResult.Value = "13 frames prior to switching";
                                break;
                            case "1101":
                                IndTrsParaSw_DurationResult.Value = "14 frames prior to switching";
                                break;
                            case "1110":
                                IndTrsParaSw_DurationResult.Value = "15 frames prior to switching";
                                break;
                            case "1111":
                                IndTrsParaSw_DurationResult.Value = "Normal value";
                                break;
                                default:
                                    IndTrsParaSw_DurationResult.Value = "---";
                                break;
                        }
                        // Start-up control is a single bit. Only "0" and "1" are expected here.
                        String startup = ChangeValueToString(TmccbitsM, 26, 26); //Start-up control (w26)
                        // Example: w26 = 1 shows "ON". Like the switching indication, this value
                        // is display-only, and no later step reads startup.
                        switch (startup)
                        {
                            case "0":
                                StartupCtrl.Value = "OFF";
                                break;
                            case "1":
                                StartupCtrl.Value = "ON";
                                break;
                                default:
                                    SysIDResult.Value = "---";
                                break;
                        }
                        // Phase code n from 000 to 110 maps to -(n+1)/8; for example "010" gives
                        // -3/8. "111" means no correction.
                        String phs_rot = ChangeValueToString(TmccbitsM, 107, 109); //Ph -Rot for subcarriers (w107-109)
                        // w107-w109 come right after the 80 current-frame and next-frame parameter
                        // bits, w27-w106. No field is decoded from w110-w203; they are only copied
                        // into the published list. Example: "101" is n = 5, which gives -6/8.
                        switch (phs_rot)
                        {
                            // Each code is written as a text fraction only. No numeric phase value
                            // is stored, so anything that needs the number must parse
                            // PhsCorrResult or read w107-w109 again.
                            case "000":
                                PhsCorrResult.Value = "-1/8";
                                break;
                            case "001":
                                PhsCorrResult.Value = "-2/8";
                                break;
                            case "010":
                                PhsCorrResult.Value = "-3/8";
                                break;
                            case "011":
                                PhsCorrResult.Value = "-4/8";
                                break;
                            case "100":
                                PhsCorrResult.Value = "-5/8";
                                break;
                            case "101":
                                PhsCorrResult.Value = "-6/8";
                                break;
                            case "110":
                                PhsCorrResult.Value = "-7/8";
                                break;
                            case "111":
                                PhsCorrResult.Value = "0 (No Phase Correction)";
                                break;
                                default:
                                    PhsCorrResult.Value = "---";
                                break;
                        }
                        // Under ISDB-T this flag is shown as No/Yes. Under any other system ID the
                        // same bit selects between a 1-segment and a 3-segment reading.
                        String part_rcp_crt = ChangeValueToString(TmccbitsM, 27, 27); //Partial Reception Flag for current frame, (w27)
                        // part_rcp_crt is kept because the auto-detect block reads the same string
                        // to set the PartialReception boolean. This switch only fills the text,
                        // and its wording depends on SysID, while the boolean does not.
                        switch (part_rcp_crt)
                        {
                            case "0":
                                if (SysID.Equals("00"))
                                    PartRcpCurrResult.Value = "No";
                                else
                                    PartRcpCurrResult.Value = "1 Segment";
                                break;
                            case "1":
                                if (SysID.Equals("00"))
                                    PartRcpCurrResult.Value = "Yes";
                                else
                                    PartRcpCurrResult.Value = "3 Segment";
                                break;
                                default:
                                    PartRcpCurrResult.Value = "---";
                                break;

                        }

                        // The current-frame parameters occupy w27-w66. The next-frame parameters
                        // in w67-w106 use the same layout shifted by 40 bits, so layer A
                        // modulation is w28-w30 now and w68-w70 next.
                        String la_mod = ChangeValueToString(TmccbitsM, 28, 30); //Layer A modulation Scheme for current frame (w28-w30)
                        // Layer A's current-frame group is 13 bits: 3 for modulation, 3 for code
                        // rate, 3 for interleaving and 4 for segment count, at w28-w40. Layers B
                        // and C follow in 13-bit steps, starting at w41 and w54. la_mod is reused
                        // by auto-detect, where codes 000..011 become table codes 0..3 in the same
                        // order. So "010" shows 16QAM here and writes 2 into the table there.
                        switch (la_mod)
                        {
                            case "000":
                                LA_ModSchemeCurrResult.Value = "DQPSK";
                                break;
                            case "001":
                                LA_ModSchemeCurrResult.Value = "QPSK";
                                break;
                            case "010":
                                LA_ModSchemeCurrResult.Value = "16QAM";
                                break;
                            case "011":
                                LA_ModSchemeCurrResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LA_ModSchemeCurrResult.Value = "Reserved";
                                break;
                            // Code "111" tells the panel that layer A carries nothing. Auto-detect
                            // has no case for it, so the segment table keeps whatever layer A
                            // entries it already had.
                            case "111":
                                LA_ModSchemeCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_ModSchemeCurrResult.Value = "---";
                                break;
                        }
                        // The code rates in order are 1/2, 2/3, 3/4, 5/6 and 7/8. "111" marks a
                        // layer that carries nothing.
                        String la_cd_rate = ChangeValueToString(TmccbitsM, 31, 33); // Layer A convolutional encoding rate for current frame (w31-w33)
                        // Code rate is display-only: auto-detect never reads la_cd_rate or any
                        // other code-rate string. Example: w31-w33 = "011" gives 5/6, the fourth
                        // entry in the list.
                        switch (la_cd_rate)
                        {
                            case "000":
                                LA_CodeRateCurrResult.Value = "1/2";
                                break;
                            case "001":
                                LA_CodeRateCurrResult.Value = "2/3";
                                break;
                            case "010":
                                LA_CodeRateCurrResult.Value = "3/4";
                                break;
                            case "011":
                                LA_CodeRateCurrResult.Value = "5/6";
                                break;
                            case "100":
                                LA_CodeRateCurrResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LA_CodeRateCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LA_CodeRateCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_CodeRateCurrResult.Value = "---";
                                break;
                        }
                        // The displayed interleaving length depends on both the code and the
                        // current "FFT Size": each step up in FFT size halves the value. For
                        // example, "010" shows 8, 4 and 2 for 2048, 4096 and 8192.
                        String la_inter = ChangeValueToString(TmccbitsM, 34, 36); // Layer A Timer Interleaving length for current frame (w34-w36)
                        // Examples: "011" with FFT4096 gives 8; "100" under SysID "01" with
                        // FFT8192 gives 8; "000" gives 0 for any FFT size. "FFT Size" is read
                        // again in each branch that needs it. It holds the setting in force before
                        // this call's auto-detect step updates Mode.
                        switch (la_inter)
                        {
                            case "000":
                                LA_InterLenthCurrResult.Value = "0";
                                break;
                            case "001":
                                // If "FFT Size" holds any value other than these three, the field
                                // keeps whatever it showed before.
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    // The enum value is cast to eFftSize, so only these three
                                    // members produce text. For any code, FFT2048 always gets the
                                    // largest of the three lengths and FFT8192 the smallest, a
                                    // factor of 4 apart.
                                    case eFftSize.FFT2048:
                                        LA_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthCurrResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthCurrResult.Value = "1";
                                        break;
                                }
                                break;
                            // Code "010" gives twice the length of "001" at the same FFT size. For
                            // example, with FFT4096 the lengths go 2 for "001", 4 for "010" and 8
                            // for "011".
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LA_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthCurrResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LA_InterLenthCurrResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthCurrResult.Value = "4";
                                        break;
                                }
                                break;
                            // Code "100" is reserved under ISDB-T. Under other system IDs it gives
                            // the longest length, which is 32, 16 or 8 depending on FFT size.
                            case "100":
                                if (SysID.Equals("00"))
                                    LA_InterLenthCurrResult.Value = "Reserved";
                                else
                                {
                                    // This branch runs only for SysID "01", "10" or "11". With
                                    // FFT2048 it gives 32, which continues the doubling of 4, 8
                                    // and 16 seen for codes 001..011.
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LA_InterLenthCurrResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LA_InterLenthCurrResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LA_InterLenthCurrResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            // Codes "101" and "110" show Reserved under every SysID. Unlike "100",
                            // they never depend on the FFT size.
                            case "101":
                            case "110":
                                LA_InterLenthCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LA_InterLenthCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_InterLenthCurrResult.Value = "---";
                                break;
                        }
                        // Segment counts 1 and 2 are accepted for every system ID. Counts 3..13
                        // are accepted only when SysID is "00"; otherwise they show "Reserved".
                        String la_num_seg = ChangeValueToString(TmccbitsM, 37, 40); // Layer A Number of Segment for current frame (w37-w40)
                        // The default branch is reached only when the returned string is not a
                        // 4-character 0/1 pattern.
                        switch (la_num_seg)
                        {
                            // Example: SysID "00" with w37-w40 = "1101" shows 13 Segment, while
                            // SysID "01" with the same code shows Reserved. la_num_seg stays in
                            // scope because auto-detect maps the same codes to LayerALen, and
                            // there codes 0011..1101 are applied for every SysID.
                            case "0000":
                                LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            // Counts 1 and 2 are the only ones shown for every SysID. They are
                            // also the only non-zero counts that ISDB-Tsb text can show for a
                            // layer.
                            case "0001":
                                LA_NumSegCurrResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LA_NumSegCurrResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "3 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "4 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "5 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "6 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "7 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "8 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "9 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "10 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "11 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "12 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LA_NumSegCurrResult.Value = "13 Segment";
                                else
                                    LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            // "1110" is one above the largest count, 13 ("1101"). It shows
                            // Reserved in the text, and the auto-detect switch has no case for it
                            // either.
                            case "1110":
                                LA_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1111":
                                LA_NumSegCurrResult.Value = "Unused layer";
                                break;

                                default:
                                    LA_NumSegCurrResult.Value = "---";
                                break;
                        }
                        // Layer B's group starts 13 bits after layer A's, so its modulation sits
                        // at w41-w43 and the whole group covers w41-w53. It uses the same codes
                        // and the same Reserved and Unused cases as layer A. lb_mod is reused by
                        // auto-detect to fill layer B's table slots.
                        String lb_mod = ChangeValueToString(TmccbitsM, 41, 43); //Layer B modulation Scheme for current frame (w41-w43)
                        switch (lb_mod)
                        {
                            case "000":
                                LB_ModSchemeCurrResult.Value = "DQPSK";
                                break;
                            case "001":
                                LB_ModSchemeCurrResult.Value = "QPSK";
                                break;
                            case "010":
                                LB_ModSchemeCurrResult.Value = "16QAM";
                                break;
                            case "011":
                                LB_ModSchemeCurrResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LB_ModSchemeCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_ModSchemeCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_ModSchemeCurrResult.Value = "---";
                                break;
                        }

                        // Same mapping as layer A's code rate; for example, w44-w46 = "100" gives
                        // 7/8. Display-only, like every code rate here.
                        String lb_cd_rate = ChangeValueToString(TmccbitsM, 44, 46); // Layer B convolutional encoding rate for current frame (w44-w46)
                        switch (lb_cd_rate)
                        {
                            case "000":
                                LB_CodeRateCurrResult.Value = "1/2";
                                break;
                            case "001":
                                LB_CodeRateCurrResult.Value = "2/3";
                                break;
                            case "010":
                                LB_CodeRateCurrResult.Value = "3/4";
                                break;
                            case "011":
                                LB_CodeRateCurrResult.Value = "5/6";
                                break;
                            case "100":
                                LB_CodeRateCurrResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LB_CodeRateCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_CodeRateCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_CodeRateCurrResult.Value = "---";
                                break;
                        }

                        // Layer B interleaving follows layer A's mapping exactly, including the
                        // SysID rule for "100" and the halving with FFT size. For example, "001"
                        // with FFT2048 shows 4.
                        String lb_inter = ChangeValueToString(TmccbitsM, 47, 49); // Layer B Timer Interleaving length for current frame (w47-w49)
                        switch (lb_inter)
                        {
                            case "000":
                                LB_InterLenthCurrResult.Value = "0";
                                break;
                            case "001":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthCurrResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthCurrResult.Value = "1";
                                        break;
                                }
                                break;
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthCurrResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthCurrResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthCurrResult.Value = "4";
                                        break;
                                }
                                break;
                            // As for layer A, "100" becomes a length only when SysID is not "00".
                            // With SysID "11" and FFT4096 it shows 16.
                            case "100":
                                if (SysID.Equals("00"))
                                    LB_InterLenthCurrResult.Value = "Reserved";
                                else
                                {
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LB_InterLenthCurrResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LB_InterLenthCurrResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LB_InterLenthCurrResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            case "101":
                            case "110":
                                LB_InterLenthCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_InterLenthCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_InterLenthCurrResult.Value = "---";
                                break;
                        }
                        // lb_num_seg holds w50-w53, which is the layer B current
                        // segment count. Auto-detect reads it below as layer B's length.
                        String lb_num_seg = ChangeValueToString(TmccbitsM, 50, 53); //Layer B Number of Segment for current frame (w50-w53)
                        // Same rules as layer A's count. Example: SysID "00" with w50-w53 = "0111"
                        // shows 7 Segment. Auto-detect reads lb_num_seg and, unlike layer A, also
                        // maps "1111" to a length of 0.
                        switch (lb_num_seg)
                        {
                            case "0000":
                                LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0001":
                                LB_NumSegCurrResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LB_NumSegCurrResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "3 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "4 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "5 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "6 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "7 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "8 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "9 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "10 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "11 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "12 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LB_NumSegCurrResult.Value = "13 Segment";
                                else
                                    LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1110":
                                LB_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1111":
                                LB_NumSegCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_NumSegCurrResult.Value = "---";
                                break;
                        }
                        // Layer C's group is w54-w66, 13 bits after layer B's. lc_mod is reused by
                        // auto-detect to fill the table slots that follow the layer A and B
                        // segments.
                        String lc_mod = ChangeValueToString(TmccbitsM, 54, 56); //Layer C modulation Scheme for current frame (w54-w56)
                        switch (lc_mod)
                        {
                            case "000":
                                LC_ModSchemeCurrResult.Value = "DQPSK";
                                break;
                            case "001":
                                LC_ModSchemeCurrResult.Value = "QPSK";
                                break;
                            case "010":
                                LC_ModSchemeCurrResult.Value = "16QAM";
                                break;
                            case "011":
                                LC_ModSchemeCurrResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LC_ModSchemeCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_ModSchemeCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_ModSchemeCurrResult.Value = "---";
                                break;
                        }
                        // Example: w57-w59 = "000" gives 1/2. Like the other code rates, this is
                        // display-only.
                        String lc_cd_rate = ChangeValueToString(TmccbitsM, 57, 59); // Layer C convolutional encoding rate for current frame (w57-w59)
                        switch (lc_cd_rate)
                        {
                            case "000":
                                LC_CodeRateCurrResult.Value = "1/2";
                                break;
                            case "001":
                                LC_CodeRateCurrResult.Value = "2/3";
                                break;
                            case "010":
                                LC_CodeRateCurrResult.Value = "3/4";
                                break;
                            case "011":
                                LC_CodeRateCurrResult.Value = "5/6";
                                break;
                            case "100":
                                LC_CodeRateCurrResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LC_CodeRateCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_CodeRateCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_CodeRateCurrResult.Value = "---";
                                break;
                        }
                        // Same mapping as layers A and B. Example: "010" with FFT8192 gives 2, and
                        // "111" shows Unused layer whatever the FFT size.
                        String lc_inter = ChangeValueToString(TmccbitsM, 60, 62); // Layer C Timer Interleaving length for current frame (w60-w62)
                        switch (lc_inter)
                        {
                            case "000":
                                LC_InterLenthCurrResult.Value = "0";
                                break;
                            case "001":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthCurrResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthCurrResult.Value = "1";
                                        break;
                                }
                                break;
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthCurrResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthCurrResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthCurrResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthCurrResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthCurrResult.Value = "4";
                                        break;
                                }
                                break;
                            // This is the last current-frame use of the "100" rule. All six
                            // interleaving switches, current and next for A, B and C, apply it the
                            // same way.
                            case "100":
                                if (SysID.Equals("00"))
                                    LC_InterLenthCurrResult.Value = "Reserved";
                                else
                                {
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LC_InterLenthCurrResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LC_InterLenthCurrResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LC_InterLenthCurrResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            case "101":
                            case "110":
                                LC_InterLenthCurrResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_InterLenthCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_InterLenthCurrResult.Value = "---";
                                break;
                        }
                        // This holds the layer C current segment count, w63-w66.
                        String lc_num_seg_cur = ChangeValueToString(TmccbitsM, 63, 66); //Layer C Number of Segment for current frame (w63-w66)
                        // Example: SysID "00" with w63-w66 = "0101" shows 5 Segment. Auto-detect
                        // reads this string for layer C's length. The next-frame count is read
                        // separately from w103-w106 and never feeds the setup.
                        switch (lc_num_seg_cur)
                        {
                            case "0000":
                                LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0001":
                                LC_NumSegCurrResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LC_NumSegCurrResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "3 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "4 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "5 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "6 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "7 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "8 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "9 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "10 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "11 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "12 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LC_NumSegCurrResult.Value = "13 Segment";
                                else
                                    LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1110":
                                LC_NumSegCurrResult.Value = "Reserved";
                                break;
                            case "1111":
                                LC_NumSegCurrResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_NumSegCurrResult.Value = "---";
                                break;

                        }
                        // The next-frame flag follows the same system-ID rule as w27.
                        String part_rcp_next = ChangeValueToString(TmccbitsM, 67, 67);  //Partial Reception Flag for next frame (w67)
                        // w67 is w27 plus 40, the first bit of the next-frame block. Unlike the
                        // current-frame flag, part_rcp_next is not reused by auto-detect. Example:
                        // SysID "01" with w67 = 1 shows 3 Segment.
                        switch (part_rcp_next)
                        {
                            case "0":
                                if (SysID.Equals("00"))
                                    PartRcpNextResult.Value = "No";
                                else
                                    PartRcpNextResult.Value = "1 Segment";
                                break;
                            case "1":
                                if (SysID.Equals("00"))
                                    PartRcpNextResult.Value = "Yes";
                                else
                                    PartRcpNextResult.Value = "3 Segment";
                                break;
                                default:
                                    PartRcpNextResult.Value = "---";
                                break;
                        }
                        // Next-frame layer A modulation is w68-w70, 40 bits after the
                        // current-frame w28-w30, and the same eight codes apply. None of the
                        // next-frame strings feed auto-detect, which uses current-frame codes
                        // only.
                        String la_mod_next = ChangeValueToString(TmccbitsM, 68, 70); //Layer A modulation Scheme for next frame (w68-w70)
                        switch (la_mod_next)
                        {
                            case "000":
                                LA_ModSchemeNextResult.Value = "DQPSK";
                                break;
                            case "001":
                                LA_ModSchemeNextResult.Value = "QPSK";
                                break;
                            case "010":
                                LA_ModSchemeNextResult.Value = "16QAM";
                                break;
                            case "011":
                                LA_ModSchemeNextResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LA_ModSchemeNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LA_ModSchemeNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_ModSchemeNextResult.Value = "---";
                                break;
                        }
                        // w71-w73 are the next-frame counterpart of w31-w33. Example: "010" gives
                        // 3/4.
                        String la_cd_rate_next = ChangeValueToString(TmccbitsM, 71, 73); //Layer A convolutional encoding rate for next frame (w71-w73)
                        switch (la_cd_rate_next)
                        {
                            case "000":
                                LA_CodeRateNextResult.Value = "1/2";
                                break;
                            case "001":
                                LA_CodeRateNextResult.Value = "2/3";
                                break;
                            case "010":
                                LA_CodeRateNextResult.Value = "3/4";
                                break;
                            case "011":
                                LA_CodeRateNextResult.Value = "5/6";
                                break;
                            case "100":
                                LA_CodeRateNextResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LA_CodeRateNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LA_CodeRateNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_CodeRateNextResult.Value = "---";
                                break;
                        }
                        // w74-w76 mirror w34-w36. The length shown uses the present "FFT Size"
                        // setting, read the same way as for the current frame, so both frames'
                        // lengths are scaled by the same FFT size.
                        String la_inter_next = ChangeValueToString(TmccbitsM, 74, 76);  //Layer A Timer Interleaving length for next frame (w74-w76)
                        switch (la_inter_next)
                        {
                            case "000":
                                LA_InterLenthNextResult.Value = "0";
                                break;
                            case "001":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LA_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthNextResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthNextResult.Value = "1";
                                        break;
                                }
                                break;
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LA_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthNextResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LA_InterLenthNextResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LA_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LA_InterLenthNextResult.Value = "4";
                                        break;
                                }
                                break;
                            // Next-frame layer A applies the same SysID rule to "100". Under SysID
                            // "00" it reads Reserved even if the current-frame code differs.
                            case "100":
                                if (SysID.Equals("00"))
                                    LA_InterLenthNextResult.Value = "Reserved";
                                else
                                {
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LA_InterLenthNextResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LA_InterLenthNextResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LA_InterLenthNextResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            case "101":
                            case "110":
                                LA_InterLenthNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LA_InterLenthNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_InterLenthNextResult.Value = "---";
                                break;
                        }
                        // Next-frame segment counts use the same rules as the current frame.
                        String la_num_seg_nex = ChangeValueToString(TmccbitsM, 77, 80); //Layer A Number of Segment for next frame (w77-w80)
                        // Example: w77-w80 = "0001" shows 1 Segment for every SysID, and "1110"
                        // shows Reserved for every SysID.
                        switch (la_num_seg_nex)
                        {
                            case "0000":
                                LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0001":
                                LA_NumSegNextResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LA_NumSegNextResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "3 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "4 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "5 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "6 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "7 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "8 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "9 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "10 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "11 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "12 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LA_NumSegNextResult.Value = "13 Segment";
                                else
                                    LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1110":
                                LA_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1111":
                                LA_NumSegNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LA_NumSegNextResult.Value = "---";
                                break;

                        }
                        // Layer B's next-frame group spans w81-w93, 13 bits after layer A's
                        // next-frame group at w68-w80.
                        String lb_mod_next = ChangeValueToString(TmccbitsM, 81, 83); //Layer B modulation Scheme for next frame (w81-w83)
                        switch (lb_mod_next)
                        {
                            case "000":
                                LB_ModSchemeNextResult.Value = "DQPSK";
                                break;
                            case "001":
                                LB_ModSchemeNextResult.Value = "QPSK";
                                break;
                            case "010":
                                LB_ModSchemeNextResult.Value = "16QAM";
                                break;
                            case "011":
                                LB_ModSchemeNextResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LB_ModSchemeNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_ModSchemeNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_ModSchemeNextResult.Value = "---";
                                break;
                        }
                        // w84-w86, 40 bits after w44-w46. Example: "001" gives 2/3.
                        String lb_cd_rate_next = ChangeValueToString(TmccbitsM, 84, 86); // Layer B convolutional encoding rate for next frame (w84-w86)
                        switch (lb_cd_rate_next)
                        {
                            case "000":
                                LB_CodeRateNextResult.Value = "1/2";
                                break;
                            case "001":
                                LB_CodeRateNextResult.Value = "2/3";
                                break;
                            case "010":
                                LB_CodeRateNextResult.Value = "3/4";
                                break;
                            case "011":
                                LB_CodeRateNextResult.Value = "5/6";
                                break;
                            case "100":
                                LB_CodeRateNextResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LB_CodeRateNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_CodeRateNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_CodeRateNextResult.Value = "---";
                                break;
                        }
                        // w87-w89 mirror w47-w49. Example: "100" under SysID "00" shows Reserved;
                        // under SysID "01" with FFT4096 it shows 16.
                        String lb_inter_next = ChangeValueToString(TmccbitsM, 87, 89); // Layer B Timer Interleaving length for next frame (w87-w89)
                        switch (lb_inter_next)
                        {
                            case "000":
                                LB_InterLenthNextResult.Value = "0";
                                break;
                            case "001":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthNextResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthNextResult.Value = "1";
                                        break;
                                }
                                break;
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthNextResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LB_InterLenthNextResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LB_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LB_InterLenthNextResult.Value = "4";
                                        break;
                                }
                                break;
                            case "100":
                                if (SysID.Equals("00"))
                                    LB_InterLenthNextResult.Value = "Reserved";
                                else
                                {
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LB_InterLenthNextResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LB_InterLenthNextResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LB_InterLenthNextResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            case "101":
                            case "110":
                                LB_InterLenthNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LB_InterLenthNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_InterLenthNextResult.Value = "---";
                                break;
                        }
                        // w90-w93 mirror w50-w53. Example: "1111" shows Unused layer and "0000"
                        // shows Reserved. Neither affects LayerBLen, which auto-detect takes from
                        // the current frame only.
                        String lb_num_seg_nex = ChangeValueToString(TmccbitsM, 90, 93); //Layer B Number of Segment for next frame (w90-w93)
                        switch (lb_num_seg_nex)
                        {
                            case "0000":
                                LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0001":
                                LB_NumSegNextResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LB_NumSegNextResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "3 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "4 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "5 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "6 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "7 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "8 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "9 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "10 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "11 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "12 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LB_NumSegNextResult.Value = "13 Segment";
                                else
                                    LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1110":
                                LB_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1111":
                                LB_NumSegNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LB_NumSegNextResult.Value = "---";
                                break;

                        }
                        // Layer C's next-frame group spans w94-w106, the last 13 bits of the
                        // 40-bit next-frame block that began at w67.
                        String lc_mod_next = ChangeValueToString(TmccbitsM, 94, 96); //Layer C modulation Scheme for next frame (w94-w96)
                        switch (lc_mod_next)
                        {
                            case "000":
                                LC_ModSchemeNextResult.Value = "DQPSK";
                                break;
                            case "001":
                                LC_ModSchemeNextResult.Value = "QPSK";
                                break;
                            case "010":
                                LC_ModSchemeNextResult.Value = "16QAM";
                                break;
                            case "011":
                                LC_ModSchemeNextResult.Value = "64QAM";
                                break;
                            case "100":
                            case "101":
                            case "110":
                                LC_ModSchemeNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_ModSchemeNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_ModSchemeNextResult.Value = "---";
                                break;
                        }
                        // w97-w99 mirror w57-w59. Example: "110" shows Reserved, as does "101".
                        String lc_cd_rate_next = ChangeValueToString(TmccbitsM, 97, 99); // Layer C convolutional encoding rate for next frame (w97-w99)
                        switch (lc_cd_rate_next)
                        {
                            case "000":
                                LC_CodeRateNextResult.Value = "1/2";
                                break;
                            case "001":
                                LC_CodeRateNextResult.Value = "2/3";
                                break;
                            case "010":
                                LC_CodeRateNextResult.Value = "3/4";
                                break;
                            case "011":
                                LC_CodeRateNextResult.Value = "5/6";
                                break;
                            case "100":
                                LC_CodeRateNextResult.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                                LC_CodeRateNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_CodeRateNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_CodeRateNextResult.Value = "---";
                                break;
                        }
                        // w100-w102 mirror w60-w62. Example: "011" with FFT2048 gives 16.
                        String lc_inter_next = ChangeValueToString(TmccbitsM, 100, 102);   //Layer C Timer Interleaving length for next frame (w100-w102)
                        switch (lc_inter_next)
                        {
                            case "000":
                                LC_InterLenthNextResult.Value = "0";
                                break;
                            case "001":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthNextResult.Value = "2";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthNextResult.Value = "1";
                                        break;
                                }
                                break;
                            case "010":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthNextResult.Value = "4";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthNextResult.Value = "2";
                                        break;
                                }
                                break;
                            case "011":
                                switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                {
                                    case eFftSize.FFT2048:
                                        LC_InterLenthNextResult.Value = "16";
                                        break;
                                    case eFftSize.FFT4096:
                                        LC_InterLenthNextResult.Value = "8";
                                        break;
                                    case eFftSize.FFT8192:
                                        LC_InterLenthNextResult.Value = "4";
                                        break;
                                }
                                break;
                            case "100":
                                if (SysID.Equals("00"))
                                    LC_InterLenthNextResult.Value = "Reserved";
                                else
                                {
                                    switch ((eFftSize)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value)
                                    {
                                        case eFftSize.FFT2048:
                                            LC_InterLenthNextResult.Value = "32";
                                            break;
                                        case eFftSize.FFT4096:
                                            LC_InterLenthNextResult.Value = "16";
                                            break;
                                        case eFftSize.FFT8192:
                                            LC_InterLenthNextResult.Value = "8";
                                            break;
                                    }
                                }
                                break;
                            case "101":
                            case "110":
                                LC_InterLenthNextResult.Value = "Reserved";
                                break;
                            case "111":
                                LC_InterLenthNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_InterLenthNextResult.Value = "---";
                                break;
                        }
                        // w103-w106 are the last next-frame bits. Example: SysID "00" with "1010"
                        // shows 10 Segment. After this switch, every one of the 30 result fields
                        // has been given a value, unless an FFT-size switch skipped one.
                        String lc_num_seg_nex = ChangeValueToString(TmccbitsM, 103, 106);  //Layer C Number of Segment for next frame (w103-w106)
                        switch (lc_num_seg_nex)
                        {
                            case "0000":
                                LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0001":
                                LC_NumSegNextResult.Value = "1 Segment";
                                break;
                            case "0010":
                                LC_NumSegNextResult.Value = "2 Segment";
                                break;
                            case "0011":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "3 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0100":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "4 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0101":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "5 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0110":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "6 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "0111":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "7 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1000":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "8 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1001":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "9 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1010":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "10 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1011":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "11 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1100":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "12 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1101":
                                if (SysID.Equals("00"))
                                    LC_NumSegNextResult.Value = "13 Segment";
                                else
                                    LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1110":
                                LC_NumSegNextResult.Value = "Reserved";
                                break;
                            case "1111":
                                LC_NumSegNextResult.Value = "Unused layer";
                                break;
                                default:
                                    LC_NumSegNextResult.Value = "---";
                                break;
                        }
                        // Auto update layer info into FrameUI.
                        if (DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value)
                        {
                            // Update Mode and GI
                            #region Guard Update
                            switch (m_macMeas.AutoGI)
                            {
                                // A guard value other than 32, 16, 8 or 4 leaves GI unchanged.
                                case 32:
                                    // AutoGI is read from m_macMeas, not from the TMCC bits, so GI
                                    // is set from a separate value. Example: AutoGI 16 sets GI to
                                    // GI_16.
                                    AutoGI.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_32;
                                    break;
                                case 16:
                                    AutoGI.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_16;
                                    break;
                                case 8:
                                    AutoGI.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_8;
                                    break;
                                case 4:
                                    AutoGI.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_4;
                                    break;
                            }
                            #endregion
                            #region Mode Update
                            // Accepts the detected size either as a mode number (1-3) or as an FFT
                            // length. Both forms map to the same mode, and any other value leaves
                            // Mode unchanged.
                            switch (m_macMeas.AutoFFTSize)
                            {
                                // Example: AutoFFTSize 2 and AutoFFTSize 4096 both select Mode2.
                                // Like AutoGI, this value comes from m_macMeas rather than from
                                // the decoded bits. Mode is changed only after all the
                                // interleaving text has been built from the old "FFT Size".
                                case 1:
                                case 2048:
                                    AutoMode.Value = ISDBTModeParamStateFactory.enumMode.Mode1;
                                    break;
                                case 2:
                                case 4096:
                                    AutoMode.Value = ISDBTModeParamStateFactory.enumMode.Mode2;
                                    break;
                                case 3:
                                case 8192:
                                    AutoMode.Value = ISDBTModeParamStateFactory.enumMode.Mode3;
                                    break;
                            }
                            #endregion
                            #region PartRcp Update
                            // Only the current-frame flag (w27) drives the partial-reception
                            // setting. The next-frame flag is ignored here.
                            switch (part_rcp_crt)
                            {
                                // Example: w27 = 1 sets PartialReception to true for every SysID,
                                // even under ISDB-Tsb where the text reads 3 Segment. Any other
                                // string leaves the boolean unchanged.
                                case "0":
                                    TpsPartRcpAuto.Value = false;
                                    break;
                                case "1":
                                    TpsPartRcpAuto.Value = true;
                                    break;
                            }
                            #endregion
                            #region Segment Update
                            // The segment table is flat, with 4 floats per segment. Slot 0 is the
                            // layer (1=A, 2=B, 3=C) and slot 1 is the modulation code 0..3. Slots
                            // 2 and 3 are left as read.
                            float[] A = (float[])SegConfigAutoV.Value.ToArray();
                            // Codes "0000", "1110" and "1111" have no case here, so LayerALen
                            // keeps its previous value. Layer B and C, by contrast, map "1111" to
                            // 0.
                            switch (la_num_seg)
                            {
                                // Example: la_num_seg "1100" sets LayerALen to 12. Codes
                                // 0011..1101 are applied for every SysID, even where the text
                                // above reads Reserved. LayerALen has to be set before the loops
                                // below, because the start offsets of layers B and C are computed
                                // from it.
                                case "0001":
                                    LayerALen.Value = 1;
                                    break;
                                case "0010":
                                    LayerALen.Value = 2;
                                    break;
                                case "0011":
                                    LayerALen.Value = 3;
                                    break;
                                case "0100":
                                    LayerALen.Value = 4;
                                    break;
                                case "0101":
                                    LayerALen.Value = 5;
                                    break;
                                case "0110":
                                    LayerALen.Value = 6;
                                    break;
                                case "0111":
                                    LayerALen.Value = 7;
                                    break;
                                case "1000":
                                    LayerALen.Value = 8;
                                    break;
                                case "1001":
                                    LayerALen.Value = 9;
                                    break;
                                case "1010":
                                    LayerALen.Value = 10;
                                    break;
                                case "1011":
                                    LayerALen.Value = 11;
                                    break;
                                case "1100":
                                    LayerALen.Value = 12;
                                    break;
                                case "1101":
                                    LayerALen.Value = 13;
                                    break;
                            }
                            // Layer A fills segments 0..LayerALen-1. For example, LayerALen 1 with
                            // 16QAM writes A[0]=1 and A[1]=2.
                            switch (la_mod)
                            {
                                case "000":
                                    // Code "000" writes layer code 1 and table code 0 into
                                    // segments 0..LayerALen-1. The loop bound reads
                                    // LayerALen.Value, so if the count switch left an earlier
                                    // value, that earlier count is the one filled. Codes 100..111
                                    // have no case, so the table keeps its old layer A entries.
                                    for (int i = 0; i < LayerALen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 1;
                                        A[i * 4 + 1] = 0;
                                    }
                                    break;
                                case "001":
                                    for (int i = 0; i < LayerALen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 1;
                                        A[i * 4 + 1] = 1;
                                        // LayerAMod is set inside the loop, so it is only updated
                                        // when LayerALen is at least 1.
                                        LayerAMod.Value = ISDBTModeParamStateFactory.enumModType.QPSK;
                                    }
                                    break;
                                case "010":
                                    for (int i = 0; i < LayerALen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 1;
                                        A[i * 4 + 1] = 2;
                                        LayerAMod.Value = ISDBTModeParamStateFactory.enumModType.QAM16;
                                    }
                                    break;
                                case "011":
                                    for (int i = 0; i < LayerALen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 1;
                                        A[i * 4 + 1] = 3;
                                        LayerAMod.Value = ISDBTModeParamStateFactory.enumModType.QAM64;
                                    }
                                    break;
                            }
                            // Layer B's length is set before its loop because the loop's end index
                            // is LayerALen + LayerBLen. Example: lb_num_seg "0111" sets 7, and
                            // with LayerALen 1 the loop covers segments 1..7.
                            switch (lb_num_seg)
                            {
                                case "0001":
                                    LayerBLen.Value = 1;
                                    break;
                                case "0010":
                                    LayerBLen.Value = 2;
                                    break;
                                case "0011":
                                    LayerBLen.Value = 3;
                                    break;
                                case "0100":
                                    LayerBLen.Value = 4;
                                    break;
                                case "0101":
                                    LayerBLen.Value = 5;
                                    break;
                                case "0110":
                                    LayerBLen.Value = 6;
                                    break;
                                case "0111":
                                    LayerBLen.Value = 7;
                                    break;
                                case "1000":
                                    LayerBLen.Value = 8;
                                    break;
                                case "1001":
                                    LayerBLen.Value = 9;
                                    break;
                                case "1010":
                                    LayerBLen.Value = 10;
                                    break;
                                case "1011":
                                    LayerBLen.Value = 11;
                                    break;
                                case "1100":
                                    LayerBLen.Value = 12;
                                    break;
                                case "1101":
                                    LayerBLen.Value = 13;
                                    break;
                                // Setting 0 for an unused layer B makes its loop empty. It also
                                // makes layer C start right after layer A, since C's offset is
                                // LayerALen + LayerBLen.
                                case "1111":
                                    LayerBLen.Value = 0;
                                    break;
                            }
                            // For codes 000..011, each layer B segment gets layer code 2 and table
                            // code 0..3. The table must hold 4 floats for each segment written.
                            // With A=1 and B=12, the highest write is index 12*4+1 = 49.
                            switch (lb_mod)
                            {
                                case "000":
                                    // Layer B starts right after layer A's segments. For example,
                                    // with A=1 and B=12, segments 1..12 are written, which is A[4]
                                    // through A[51].
                                    for (int i = LayerALen.Value; i < LayerALen.Value + LayerBLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 2;
                                        A[i * 4 + 1] = 0;
                                    }
                                    break;
                                case "001":
                                    for (int i = LayerALen.Value; i < LayerALen.Value + LayerBLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 2;
                                        A[i * 4 + 1] = 1;
                                        LayerBMod.Value = ISDBTModeParamStateFactory.enumModType.QPSK;

                                    }
                                    break;
                                case "010":
                                    for (int i = LayerALen.Value; i < LayerALen.Value + LayerBLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 2;
                                        A[i * 4 + 1] = 2;
                                        LayerBMod.Value = ISDBTModeParamStateFactory.enumModType.QAM16;
                                    }
                                    break;
                                case "011":
                                    for (int i = LayerALen.Value; i < LayerALen.Value + LayerBLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 2;
                                        A[i * 4 + 1] = 3;
                                        LayerBMod.Value = ISDBTModeParamStateFactory.enumModType.QAM64;
                                    }
                                    break;
                                case "100":
                                case "101":
                                case "110":
                                    // For reserved or unused codes, this branch only rewrites the
                                    // layer B modulation text and leaves the table alone.
                                    LB_ModSchemeCurrResult.Value = "Reserved";
                                    break;

                                // Each text here equals what the layer B display switch already
                                // wrote for the same lb_mod, so the panel text does not change.
                                // The table keeps its old layer B entries for these codes.
                                case "111":
                                    LB_ModSchemeCurrResult.Value = "Unused layer";
                                    break;
                                default:
                                    LB_ModSchemeCurrResult.Value = "---";
                                    break;
                            }
                            // A "1111" (unused) layer C gets length 0, so the layer C loop below
                            // writes nothing.
                            switch (lc_num_seg_cur)
                            {
                                // Example: lc_num_seg_cur "0101" sets LayerCLen to 5. Codes "0000"
                                // and "1110" leave the earlier length in place, and that earlier
                                // length then sets how many segments layer C fills.
                                case "0001":
                                    LayerCLen.Value = 1;
                                    break;
                                case "0010":
                                    LayerCLen.Value = 2;
                                    break;
                                case "0011":
                                    LayerCLen.Value = 3;
                                    break;
                                case "0100":
                                    LayerCLen.Value = 4;
                                    break;
                                case "0101":
                                    LayerCLen.Value = 5;
                                    break;
                                case "0110":
                                    LayerCLen.Value = 6;
                                    break;
                                case "0111":
                                    LayerCLen.Value = 7;
                                    break;
                                case "1000":
                                    LayerCLen.Value = 8;
                                    break;
                                case "1001":
                                    LayerCLen.Value = 9;
                                    break;
                                case "1010":
                                    LayerCLen.Value = 10;
                                    break;
                                case "1011":
                                    LayerCLen.Value = 11;
                                    break;
                                case "1100":
                                    LayerCLen.Value = 12;
                                    break;
                                case "1101":
                                    LayerCLen.Value = 13;
                                    break;
                                case "1111":
                                    LayerCLen.Value = 0;
                                    break;

                            }
                            // Layer C is written last, and its start offset depends on the A and B
                            // lengths already set in this pass. After this switch the edited table
                            // is stored back, AutoDetectFlag is cleared and the measurement
                            // restarts, in that order. The restart therefore sees the new values,
                            // and the next decode pass does not apply auto-detect again unless the
                            // flag is set anew.
                            switch (lc_mod)
                            {
                                case "000":
                                    // Layer C starts after A+B segments. With A=1, B=7 and C=5, it
                                    // fills segments 8..12.
                                    for (int i = LayerALen.Value + LayerBLen.Value; i < LayerALen.Value + LayerBLen.Value + LayerCLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 3;
                                        A[i * 4 + 1] = 0;

                                    }
                                    break;
                                case "001":
                                    for (int i = LayerALen.Value + LayerBLen.Value; i < LayerALen.Value + LayerBLen.Value + LayerCLen.Value; i++)
                                    {
                                        // Example: with A=1, B=7 and C=5, code "001" writes
                                        // A[32]=3 and A[33]=1 for segment 8, and so on through
                                        // A[48] and A[49] for segment 12.
                                        A[i * 4 + 0] = 3;
                                        A[i * 4 + 1] = 1;
                                        LayerCMod.Value = ISDBTModeParamStateFactory.enumModType.QPSK;
                                    }
                                    break;
                                case "010":
                                    for (int i = LayerALen.Value + LayerBLen.Value; i < LayerALen.Value + LayerBLen.Value + LayerCLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 3;
                                        A[i * 4 + 1] = 2;
                                        LayerCMod.Value = ISDBTModeParamStateFactory.enumModType.QAM16;
                                    }
                                    break;
                                case "011":
                                    for (int i = LayerALen.Value + LayerBLen.Value; i < LayerALen.Value + LayerBLen.Value + LayerCLen.Value; i++)
                                    {
                                        A[i * 4 + 0] = 3;
                                        A[i * 4 + 1] = 3;
                                        LayerCMod.Value = ISDBTModeParamStateFactory.enumModType.QAM64;
                                    }
                                    break;
                            }
                            // The edited copy has to be assigned back as a new list value.
                            // Changing A alone does not update "SegConfigV".
                            SegConfigAutoV.Value = new SAListValue<float>(A);
                            #endregion
                            // Auto segment set switch to off.
                            DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value = false;
                            // The measurement restarts so that the new Mode, GI, partial reception
                            // and segment settings take effect.
                            AbortAndRestart();
                        }
                        // Advisory Message , eg Demod fail.
                        m_messageService.ClearAdvisoryMsg("Unable to demod the signal");
                    }
                    else//if error
                    {
                        // On a sync failure, auto-detect is switched off without applying anything
                        // from this frame.
                        if (DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value)
                        {
                            // Clearing the flag here means a failed frame uses up the auto-detect
                            // request. The success path clears the advisory after decoding, while
                            // this path and the two below post it, so the message follows the most
                            // recent call.
                            DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value = false;
                        }
                        // "---" is the same placeholder the switch defaults use for undecodable
                        // fields.
                        SysIDResult.Value = "---";
                        // All 30 result fields, the 24 layer fields included, are set to "---", so
                        // no earlier text remains. Mode, GI, PartialReception, the layer lengths
                        // and the segment table are not touched and keep their earlier values.
                        // "ResTMCC" has already been refreshed from this frame's bits.
                        IndTrsParaSw_DurationResult.Value = "---";
                        StartupCtrl.Value = "---";
                        PhsCorrResult.Value = "---";
                        PartRcpCurrResult.Value = "---";
                        PartRcpNextResult.Value = "---";
                        LA_ModSchemeCurrResult.Value = "---";
                        LA_ModSchemeNextResult.Value = "---";
                        LA_CodeRateCurrResult.Value = "---";
                        LA_CodeRateNextResult.Value = "---";
                        LA_NumSegCurrResult.Value = "---";
                        LA_NumSegNextResult.Value = "---";
                        LB_ModSchemeCurrResult.Value = "---";
                        LB_ModSchemeNextResult.Value = "---"; ;
                        LB_CodeRateCurrResult.Value = "---";
                        LB_CodeRateNextResult.Value = "---";
                        LB_InterLenthCurrResult.Value = "---";
                        LB_InterLenthNextResult.Value = "---";
                        LB_NumSegCurrResult.Value = "---";
                        LB_NumSegNextResult.Value = "---";
                        LC_ModSchemeCurrResult.Value = "---";
                        LC_ModSchemeNextResult.Value = "---";
                        LC_CodeRateCurrResult.Value = "---";
                        LC_CodeRateNextResult.Value = "---";
                        LC_InterLenthCurrResult.Value = "---";
                        LC_InterLenthNextResult.Value = "---";
                        LC_NumSegNextResult.Value = "---";
                        LC_NumSegCurrResult.Value = "---";
                        LA_InterLenthCurrResult.Value = "---";
                        LA_InterLenthNextResult.Value = "---";
                        //Post Advisory Message
                        m_messageService.PostAdvisoryMsg("Unable to demod the signal");
                    }
                }
                else
                {
                    // Too few bits are handled the same way as a sync failure.
                    if (DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value)
                    {
                        // This branch is reached with a non-null array of fewer than 203 entries.
                        // Nothing is copied into m_TMCCbitsRemote or published to "ResTMCC", so
                        // that list keeps the bits of the last array that was long enough.
                        DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value = false;
                    }
                    // Blanks the same 30 fields as the branch for a non-matching leading word. If
                    // a result string is added above, this list and the other two failure lists
                    // each need the same entry.
                    SysIDResult.Value = "---";
                    IndTrsParaSw_DurationResult.Value = "---";
                    StartupCtrl.Value = "---";
                    PhsCorrResult.Value = "---";
                    PartRcpCurrResult.Value = "---";
                    PartRcpNextResult.Value = "---";
                    LA_ModSchemeCurrResult.Value = "---";
                    LA_ModSchemeNextResult.Value = "---";
                    LA_CodeRateCurrResult.Value = "---";
                    LA_CodeRateNextResult.Value = "---";
                    LA_NumSegCurrResult.Value = "---";
                    LA_NumSegNextResult.Value = "---";
                    LB_ModSchemeCurrResult.Value = "---";
                    LB_ModSchemeNextResult.Value = "---"; ;
                    LB_CodeRateCurrResult.Value = "---";
                    LB_CodeRateNextResult.Value = "---";
                    LB_InterLenthCurrResult.Value = "---";
                    LB_InterLenthNextResult.Value = "---";
                    LB_NumSegCurrResult.Value = "---";
                    LB_NumSegNextResult.Value = "---";
                    LC_ModSchemeCurrResult.Value = "---";
                    LC_ModSchemeNextResult.Value = "---";
                    LC_CodeRateCurrResult.Value = "---";
                    LC_CodeRateNextResult.Value = "---";
                    LC_InterLenthCurrResult.Value = "---";
                    LC_InterLenthNextResult.Value = "---";
                    LC_NumSegNextResult.Value = "---";
                    LC_NumSegCurrResult.Value = "---";
                    LA_InterLenthCurrResult.Value = "---";
                    LA_InterLenthNextResult.Value = "---";
                    //Post Advisory Message
                    m_messageService.PostAdvisoryMsg("Unable to demod the signal");

                }
            }
                
            else//if error
            {
                // A null bit array is handled the same way as a sync failure.
                if (DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value)
                {
                    // Reached when TmmTMCCBits is null. As with a short array, m_TMCCbitsRemote
                    // and the published "ResTMCC" list are left as they were.
                    DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value = false;
                }
                // Blanking here matches the other two failure branches field for field. It ends by
                // posting the same advisory text that the success path clears.
                SysIDResult.Value = "---";
                IndTrsParaSw_DurationResult.Value = "---";
                StartupCtrl.Value = "---";
                PhsCorrResult.Value = "---";
                PartRcpCurrResult.Value = "---";
                PartRcpNextResult.Value = "---";
                LA_ModSchemeCurrResult.Value = "---";
                LA_ModSchemeNextResult.Value = "---";
                LA_CodeRateCurrResult.Value = "---";
                LA_CodeRateNextResult.Value = "---";
                LA_NumSegCurrResult.Value = "---";
                LA_NumSegNextResult.Value = "---";
                LB_ModSchemeCurrResult.Value = "---";
                LB_ModSchemeNextResult.Value = "---"; ;
                LB_CodeRateCurrResult.Value = "---";
                LB_CodeRateNextResult.Value = "---";
                LB_InterLenthCurrResult.Value = "---";
                LB_InterLenthNextResult.Value = "---";
                LB_NumSegCurrResult.Value = "---";
                LB_NumSegNextResult.Value = "---";
                LC_ModSchemeCurrResult.Value = "---";
                LC_ModSchemeNextResult.Value = "---";
                LC_CodeRateCurrResult.Value = "---";
                LC_CodeRateNextResult.Value = "---";
                LC_InterLenthCurrResult.Value = "---";
                LC_InterLenthNextResult.Value = "---";
                LC_NumSegNextResult.Value = "---";
                LC_NumSegCurrResult.Value = "---";
                LA_InterLenthCurrResult.Value = "---";
                LA_InterLenthNextResult.Value = "---";
                //Post Advisory Message
                m_messageService.PostAdvisoryMsg("Unable to demod the signal");
            }
        }//TMCCDecoding()


#endregion


    }
    #endregion
}
