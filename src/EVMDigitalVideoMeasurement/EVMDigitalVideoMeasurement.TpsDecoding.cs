/*
 * Decodes the transmission parameter bits that the demodulator leaves in m_macMeas.DvbTPSbits and
 * publishes them to data dictionary parameters, both as raw '0'/'1' strings and as readable
 * labels. Decoding goes ahead only when the bit array has exactly TPS_BITS_NUM entries and indices
 * 1–16 match one of two fixed patterns. If either check fails, the raw fields are blanked to
 * "---", the bit-error and packet-error results are set to NaN, an advisory is posted and the
 * measurement is restarted. After a good decode with AutoTuneFlag set, the decoded values are
 * copied into the modulation setup parameters and the measurement is restarted with them. The cell
 * ID is built over several calls from a high half and a low half that are kept in instance fields,
 * and the raw cell-ID vector is copied out at the end on every path.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.FrameworkCore;
using BriroDor.FrameworkPresentation;
using BriroDor.Licensing;
using BriroDor.Hooks;
using Keysight.SA.Data;
using Keysight.SA.Scpi;
using GpibDrv = Keysight.SA.Scpi.GpibDrv;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Takes no arguments and returns nothing. All of its output goes into data dictionary
        /// parameters and into the m_TPSbits, m_TPSbitsRemote and cell-ID fields, so callers read
        /// those afterwards.
        /// </summary>
        private void TPSDecoding()
        {
            // Create IParameter object
            IDataDictionary dataDict = DataDictionary;
            // Each parameter is looked up by a string key on every call, so these keys must match
            // the registered names character for character, including the "_lable" spelling and
            // the spaces in keys such as "Mod Format".
            IStringParameter TPSOriginalBits = dataDict.SafeGet<IStringParameter>("TPSOriginalBits");

            // These raw fields hold each bit group as a string of '0' and '1'. The switches below
            // compare against exactly these strings, so a change in group width or format would
            // make every case miss and fall through to "---".
            IStringParameter TPSLengthIndicator = dataDict.SafeGet<IStringParameter>("TPSLengthIndicator");
            IStringParameter TPSFrameNum = dataDict.SafeGet<IStringParameter>("TPSFrameNum");
            IStringParameter TPSConstellation = dataDict.SafeGet<IStringParameter>("TPSConstellation");
            IStringParameter TPSInterleaver = dataDict.SafeGet<IStringParameter>("TPSInterleaver");
            IStringParameter TPSHierInfo = dataDict.SafeGet<IStringParameter>("TPSHierInfo");
            IStringParameter TPSCodeRateH = dataDict.SafeGet<IStringParameter>("TPSCodeRateH");
            IStringParameter TPSCodeRateL = dataDict.SafeGet<IStringParameter>("TPSCodeRateL");
            IStringParameter TPSGuardInterval = dataDict.SafeGet<IStringParameter>("TPSGuardInterval");
            IStringParameter TPSTransMode = dataDict.SafeGet<IStringParameter>("TPSTransMode");
            IStringParameter TPSCellIdentifier = dataDict.SafeGet<IStringParameter>("TPSCellIdentifier");
            IIntParameter TPSCellID = dataDict.SafeGet<IIntParameter>("TPSCellID");
            IStringParameter TPSTimeSlicing = dataDict.SafeGet<IStringParameter>("TPSTimeSlicing");
            IStringParameter TPSMPE = dataDict.SafeGet<IStringParameter>("TPSMPE");

            // The "_lable" parameters hold the readable form derived from the raw fields above. On
            // the two failure paths, only the length-indicator and frame-number labels are reset.
            IStringParameter TPSLengthIndicator_lable = dataDict.SafeGet<IStringParameter>("TPSLengthIndicator_lable");
            IStringParameter TPSFrameNum_lable = dataDict.SafeGet<IStringParameter>("TPSFrameNum_lable");
            IStringParameter TPSConstellation_lable = dataDict.SafeGet<IStringParameter>("TPSConstellation_lable");
            IStringParameter TPSInterleaver_lable = dataDict.SafeGet<IStringParameter>("TPSInterleaver_lable");
            IStringParameter TPSHierInfo_lable = dataDict.SafeGet<IStringParameter>("TPSHierInfo_lable");
            IStringParameter TPSCodeRateH_lable = dataDict.SafeGet<IStringParameter>("TPSCodeRateH_lable");
            IStringParameter TPSCodeRateL_lable = dataDict.SafeGet<IStringParameter>("TPSCodeRateL_lable");
            IStringParameter TPSGuardInterval_lable = dataDict.SafeGet<IStringParameter>("TPSGuardInterval_lable");
            IStringParameter TPSTransMode_lable = dataDict.SafeGet<IStringParameter>("TPSTransMode_lable");
            IStringParameter TPSCellIdentifier_lable = dataDict.SafeGet<IStringParameter>("TPSCellIdentifier_lable");
            IStringParameter TPSTimeSlicing_lable = dataDict.SafeGet<IStringParameter>("TPSTimeSlicing_lable");
            IStringParameter TPSMPE_lable = dataDict.SafeGet<IStringParameter>("TPSMPE_lable");

            // These are modulation setup parameters. They are written only inside the AutoTuneFlag
            // branch, which applies the decoded values to the setup.
            IEnumParameter itemModFormat = dataDict.SafeGet<IEnumParameter>("Mod Format");
            IBooleanParameter itemAlphaEnable = dataDict.SafeGet<IBooleanParameter>("Transmission");
            IEnumParameter itemAlphaValue = dataDict.SafeGet<IEnumParameter>("Alpha");
            IEnumParameter itemGaurdInterval = dataDict.SafeGet<IEnumParameter>("Guard Interval");
            IEnumParameter itemFFTSize = dataDict.SafeGet<IEnumParameter>("FFT Size");
            IEnumParameter itemRadioStd = dataDict.SafeGet<IEnumParameter>("Radio Std");
            IEnumParameter itemInnerInterlvType = dataDict.SafeGet<IEnumParameter>("InnerInterlvType");
            IEnumParameter itemHPCodeRateValue = dataDict.SafeGet<IEnumParameter>("HPCodeRate");
            IEnumParameter itemLPCodeRateValue = dataDict.SafeGet<IEnumParameter>("LPCodeRate");

            // Both a null array and a length other than TPS_BITS_NUM send control to the outer
            // else branch near the end. The copy loop below is therefore bounded by the same
            // constant that was checked here.
            if (m_macMeas.DvbTPSbits != null && m_macMeas.DvbTPSbits.Length == TPS_BITS_NUM)
            {
                // The -1 starting value is replaced from bits 40–47 before cellID is read in the
                // cell-ID switch.
                int cellID = -1;
                // The bits are copied into two buffers. m_TPSbits is the int buffer that all
                // string and label decoding reads. m_TPSbitsRemote is published as a float list on
                // the next line.
                for (int i = 0; i < TPS_BITS_NUM; i++)
                {
                    m_TPSbits[i] = (int)m_macMeas.DvbTPSbits[i];
                    m_TPSbitsRemote[i] = m_macMeas.DvbTPSbits[i];
                }

                // The float list is published before the pattern check. The remote list therefore
                // shows the received bits even when the decode is rejected just below.
                m_TPSOriginalBitsRemote.Value = new SAListValue<float>(m_TPSbitsRemote);
                
                // Indices 1 to 16 are turned into a 16-character string and checked before any
                // field is decoded.
                String strId = ChangeValueToString(m_TPSbits, 1, 16);
                // The two accepted patterns are bitwise complements of each other: each bit of one
                // is inverted in the other. Any other 16-bit value takes the inner failure branch.
                if (strId == "0011010111101110" || strId == "1100101000010001")
                {
                    // This is the whole received sequence from index 0 to 67. Every field below is
                    // a slice of the same m_TPSbits buffer, using the start and end indices passed
                    // in.
                    TPSOriginalBits.Value = ChangeValueToString(m_TPSbits, 0, 67);
                    // The bit groups are contiguous: length 17–22, frame 23–24, constellation
                    // 25–26, interleaver 27, hierarchy 28–29, HP rate 30–32, LP rate 33–35, guard
                    // 36–37, mode 38–39, cell ID 40–47, time slicing 48, MPE 49.
                    TPSLengthIndicator.Value = ChangeValueToString(m_TPSbits, 17, 22);
                    TPSFrameNum.Value = ChangeValueToString(m_TPSbits, 23, 24);
                    TPSConstellation.Value = ChangeValueToString(m_TPSbits, 25, 26);
                    // A single bit is formatted with int.ToString, which gives "0" or "1" for a
                    // valid bit. Any other integer falls into the "---" default of the switch
                    // below.
                    TPSInterleaver.Value = m_TPSbits[27].ToString();
                    TPSHierInfo.Value = ChangeValueToString(m_TPSbits, 28, 29);
                    TPSCodeRateH.Value = ChangeValueToString(m_TPSbits, 30, 32);
                    TPSCodeRateL.Value = ChangeValueToString(m_TPSbits, 33, 35);
                    TPSGuardInterval.Value = ChangeValueToString(m_TPSbits, 36, 37);
                    TPSTransMode.Value = ChangeValueToString(m_TPSbits, 38, 39);

                    // The raw cell-ID bits are shown only when the radio standard and the length
                    // indicator agree: DVBT with "011111" or DVBH with "100001". The same
                    // condition is checked again before the cell-ID switch, so a change here must
                    // be copied there.
                    if ((itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT) && (TPSLengthIndicator.Value.Equals("011111")))
                        || (itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBH) && (TPSLengthIndicator.Value.Equals("100001"))))
                    {
                        TPSCellIdentifier.Value = ChangeValueToString(m_TPSbits, 40, 47);
                    }
                    else
                    {
                        TPSCellIdentifier.Value = "---";
                    }
                    // cellID is computed whether or not the condition above matched, but it is
                    // used only in the frame-number switch under the same condition.
                    cellID = ChangeValueToInt(m_TPSbits, 40, 47);

                    // Time slicing and MPE are single bits, at indices 48 and 49.
                    TPSTimeSlicing.Value = m_TPSbits[48].ToString();
                    TPSMPE.Value = m_TPSbits[49].ToString();
                    // This reads the six length bits as an unsigned binary number with weights 32,
                    // 16, 8, 4, 2 and 1. For example, "011111" gives 0+16+8+4+2+1 = 31 and
                    // "100001" gives 32+1 = 33.
                    TPSLengthIndicator_lable.Value = (m_TPSbits[17] * 32 + m_TPSbits[18] * 16 + m_TPSbits[19] * 8 + m_TPSbits[20] * 4 + m_TPSbits[21] * 2 + m_TPSbits[22]).ToString();
                    // The frame number is shown 1-based. Bits "00" give 0+0+1 = 1 and "11" give
                    // 2+1+1 = 4, so the label is always one of "1" to "4".
                    TPSFrameNum_lable.Value = (m_TPSbits[23] * 2 + m_TPSbits[24] + 1).ToString();
                    // This maps the two constellation bits to a name. "11" is labelled "Reserved",
                    // and any string that is not two bits, such as a malformed slice, shows "---".
                    switch (TPSConstellation.Value)
                    {
                        case "00":
                            TPSConstellation_lable.Value = "QPSK";
                            break;
                        case "01":
                            TPSConstellation_lable.Value = "16QAM";
                            break;
                        case "10":
                            TPSConstellation_lable.Value = "64QAM";
                            break;
                        case "11":
                            TPSConstellation_lable.Value = "Reserved";
                            break;
                        default:
                            TPSConstellation_lable.Value = "---";
                            break;
                    }

                    // The single interleaver bit chooses between the two interleaver names.
                    switch (TPSInterleaver.Value)
                    {
                        case "0":
                            TPSInterleaver_lable.Value = "Native";
                            break;
                        case "1":
                            TPSInterleaver_lable.Value = "In-depth";
                            break;
                        default:
                            TPSInterleaver_lable.Value = "---";
                            break;
                    }

                    // The hierarchy label produced here is read again by string comparison for the
                    // LP code rate label and for auto-tune. This switch must therefore stay ahead
                    // of both, and its "Non hierarchical" text must stay the same in all three
                    // places.
                    switch (TPSHierInfo.Value)
                    {
                        case "00":
                            TPSHierInfo_lable.Value = "Non hierarchical";
                            break;
                        case "01":
                            TPSHierInfo_lable.Value = "alpha = 1";
                            break;
                        case "10":
                            TPSHierInfo_lable.Value = "alpha = 2";
                            break;
                        case "11":
                            TPSHierInfo_lable.Value = "alpha = 4";
                            break;
                        default:
                            TPSHierInfo_lable.Value = "---";
                            break;
                    }

                    // This maps the three HP code-rate bits. The codes "000" to "100" give rates,
                    // and "101", "110" and "111" share the "reserved" label.
                    switch (TPSCodeRateH.Value)
                    {
                        case "000":
                            TPSCodeRateH_lable.Value = "1/2";
                            break;
                        case "001":
                            TPSCodeRateH_lable.Value = "2/3";
                            break;
                        case "010":
                            TPSCodeRateH_lable.Value = "3/4";
                            break;
                        case "011":
                            TPSCodeRateH_lable.Value = "5/6";
                            break;
                        case "100":
                            TPSCodeRateH_lable.Value = "7/8";
                            break;
                        case "101":
                        case "110":
                        case "111":
                            TPSCodeRateH_lable.Value = "reserved";
                            break;
                        default:
                            TPSCodeRateH_lable.Value = "---";
                            break;
                    }

                    // The LP code rate is shown only for a hierarchical signal. When the label
                    // says "Non hierarchical", the LP bits are ignored and "---" is shown.
                    if (TPSHierInfo_lable.Value == "Non hierarchical")
                    {
                        TPSCodeRateL_lable.Value = "---";
                    }
                    else
                    {
                        // This uses the same three-bit table as the HP rate, applied to bits
                        // 33–35.
                        switch (TPSCodeRateL.Value)
                        {
                            case "000":
                                TPSCodeRateL_lable.Value = "1/2";
                                break;
                            case "001":
                                TPSCodeRateL_lable.Value = "2/3";
                                break;
                            case "010":
                                TPSCodeRateL_lable.Value = "3/4";
                                break;
                            case "011":
                                TPSCodeRateL_lable.Value = "5/6";
                                break;
                            case "100":
                                TPSCodeRateL_lable.Value = "7/8";
                                break;
                            case "101":
                            case "110":
                            case "111":
                                TPSCodeRateL_lable.Value = "reserved";
                                break;
                            default:
                                TPSCodeRateL_lable.Value = "---";
                                break;
                        }
                    }

                    // This maps the two guard-interval bits to a fraction: "00" is 1/32, and each
                    // step up doubles it, up to "11" at 1/4.
                    switch (TPSGuardInterval.Value)
                    {
                        case "00":
                            TPSGuardInterval_lable.Value = "1/32";
                            break;
                        case "01":
                            TPSGuardInterval_lable.Value = "1/16";
                            break;
                        case "10":
                            TPSGuardInterval_lable.Value = "1/8";
                            break;
                        case "11":
                            TPSGuardInterval_lable.Value = "1/4";
                            break;
                        default:
                            TPSGuardInterval_lable.Value = "---";
                            break;
                    }

                    // The codes are not in size order: "01" is 8K and "10" is 4K. Keep this
                    // mapping as it is and do not sort it by size.
                    switch (TPSTransMode.Value)
                    {
                        case "00":
                            TPSTransMode_lable.Value = "2K";
                            break;
                        case "01":
                            TPSTransMode_lable.Value = "8K";
                            break;
                        case "10":
                            TPSTransMode_lable.Value = "4K";
                            break;
                        case "11":
                            TPSTransMode_lable.Value = "Reserved";
                            break;
                        default:
                            TPSTransMode_lable.Value = "---";
                            break;
                    }

                    // This selects how the cell-ID bits are treated, using the same standard and
                    // length pair as the raw cell-ID field above. The match case decides which
                    // half of the ID this frame carries.
                    if ((itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT) && (TPSLengthIndicator.Value.Equals("011111")))
                        || (itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBH) && (TPSLengthIndicator.Value.Equals("100001"))))
                    {
                        // The frame label is always "1" to "4", so the match case sets exactly one
                        // half flag per call.
                        switch (TPSFrameNum_lable.Value)
                        {
                            // Frames 1 and 3 carry the high byte. With cellID = 18, m_CellID_H
                            // becomes 18 × 2^8 = 4608.
                            case "1":
                            case "3":
                                TPSCellIdentifier_lable.Value = "15~8";
                                m_CellIDHigh = true;
                                // Math.Pow returns a double, so the result is cast back to int.
                                // For an 8-bit value this is the same as shifting left by 8.
                                m_CellID_H = (int)(cellID * Math.Pow(2, 8));
                                break;
                            // Frames 2 and 4 carry the low byte, which is stored unscaled. With
                            // cellID = 52 and a stored high part of 4608, the combined ID below is
                            // 4660.
                            case "2":
                            case "4":
                                TPSCellIdentifier_lable.Value = "7~0";
                                m_CellIDLow = true;
                                m_CellID_L = cellID;
                                break;
                            // Any other frame label clears both flags, so a half that was
                            // collected earlier is dropped.
                            default:
                                TPSCellIdentifier_lable.Value = "---";
                                m_CellIDHigh = false;
                                m_CellIDLow = false;
                                break;
                        }
                    }
                    else if ((itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT) && (TPSLengthIndicator.Value.Equals("010111")))
                        || (itemRadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBH) && (TPSLengthIndicator.Value.Equals("011001"))))
                    {
                        TPSCellIdentifier_lable.Value = "Not transmitted";
                        m_CellIDHigh = false;
                        m_CellIDLow = false;
                    }
                    else
                    {
                        // Any other pairing of standard and length indicator also clears both
                        // halves.
                        TPSCellIdentifier_lable.Value = "---";
                        m_CellIDHigh = false;
                        m_CellIDLow = false;
                    }
                                        
                    // The half flags and values are fields that survive between calls. A full ID
                    // therefore appears only after decodes from a high frame and a low frame in
                    // turn, with no reset between them. After that, it follows whichever half
                    // arrives next.
                    if ((m_CellIDHigh == true) && (m_CellIDLow == true))
                    {
                        TPSCellID.Value = m_CellID_H + m_CellID_L;
                    }
                    else
                    {
                        // -1 is reported while either half is still missing.
                        TPSCellID.Value = -1;
                    }

                    // Time slicing and MPE both decode a single bit to "Off" or "On".
                    switch (TPSTimeSlicing.Value)
                    {
                        case "0":
                            TPSTimeSlicing_lable.Value = "Off";
                            break;
                        case "1":
                            TPSTimeSlicing_lable.Value = "On";
                            break;
                        default:
                            TPSTimeSlicing_lable.Value = "---";
                            break;
                    }

                    switch (TPSMPE.Value)
                    {
                        case "0":
                            TPSMPE_lable.Value = "Off";
                            break;
                        case "1":
                            TPSMPE_lable.Value = "On";
                            break;
                        default:
                            TPSMPE_lable.Value = "---";
                            break;
                    }

                    // refresh the Modulation Setup SUI.
                    IBooleanParameter bPara = DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag");
                    // Auto-tune runs only while the flag is true. It is cleared first, so later
                    // calls do not apply the settings again unless something sets the flag again.
                    if (bPara.Value == true)
                    {
                        bPara.Value = false;

                        // None of the auto-tune switches has a default. A reserved code, such as
                        // constellation "11", therefore leaves the existing setting unchanged
                        // instead of writing a value.
                        switch (TPSConstellation.Value)
                        {
                            case "00":
                                itemModFormat.Value = enumModFormat.QPSK;
                                break;
                            case "01":
                                itemModFormat.Value = enumModFormat.QAM16;
                                break;
                            case "10":
                                itemModFormat.Value = enumModFormat.QAM64;
                                break;
                        }
                        // The interleaver type is set from the single bit, "0" for native and "1"
                        // for in-depth.
                        switch (TPSInterleaver.Value)
                        {
                            case "0":
                                itemInnerInterlvType.Value = enumInnerInterleaver.Native;
                                break;
                            case "1":
                                itemInnerInterlvType.Value = enumInnerInterleaver.InDepth;
                                break;
                        }
                        // "00" turns the "Transmission" flag off and leaves Alpha unchanged. The
                        // other codes turn it on and set Alpha to 1, 2 or 4.
                        switch (TPSHierInfo.Value)
                        {
                            case "00":
                                itemAlphaEnable.Value = false;
                                break;
                            case "01":
                                itemAlphaEnable.Value = true;
                                itemAlphaValue.Value = enumAlpha.Alpha_1;
                                break;
                            case "10":
                                itemAlphaEnable.Value = true;
                                itemAlphaValue.Value = enumAlpha.Alpha_2;
                                break;
                            case "11":
                                itemAlphaEnable.Value = true;
                                itemAlphaValue.Value = enumAlpha.Alpha_4;
                                break;
                        }
                        // This uses the same code table as the HP label switch. Reserved codes
                        // leave "HPCodeRate" unchanged.
                        switch (TPSCodeRateH.Value)
                        {
                            case "000":
                                itemHPCodeRateValue.Value = enumCodeRate.CR_1of2;
                                break;
                            case "001":
                                itemHPCodeRateValue.Value = enumCodeRate.CR_2of3;
                                break;
                            case "010":
                                itemHPCodeRateValue.Value = enumCodeRate.CR_3of4;
                                break;
                            case "011":
                                itemHPCodeRateValue.Value = enumCodeRate.CR_5of6;
                                break;
                            case "100":
                                itemHPCodeRateValue.Value = enumCodeRate.CR_7of8;
                                break;
                        }

                        // The LP rate is written only for a hierarchical signal. This relies on
                        // the hierarchy label computed earlier in this call.
                        if (TPSHierInfo_lable.Value != "Non hierarchical")
                        {
                            switch (TPSCodeRateL.Value)
                            {
                                case "000":
                                    itemLPCodeRateValue.Value = enumCodeRate.CR_1of2;
                                    break;
                                case "001":
                                    itemLPCodeRateValue.Value = enumCodeRate.CR_2of3;
                                    break;
                                case "010":
                                    itemLPCodeRateValue.Value = enumCodeRate.CR_3of4;
                                    break;
                                case "011":
                                    itemLPCodeRateValue.Value = enumCodeRate.CR_5of6;
                                    break;
                                case "100":
                                    itemLPCodeRateValue.Value = enumCodeRate.CR_7of8;
                                    break;
                            }
                        }

                        // This maps the guard bits to the setup enum in the same order as the
                        // label table.
                        switch (TPSGuardInterval.Value)
                        {
                            case "00":
                                itemGaurdInterval.Value = enumGaurdInterval.GI_32;
                                break;
                            case "01":
                                itemGaurdInterval.Value = enumGaurdInterval.GI_16;
                                break;
                            case "10":
                                itemGaurdInterval.Value = enumGaurdInterval.GI_8;
                                break;
                            case "11":
                                itemGaurdInterval.Value = enumGaurdInterval.GI_4;
                                break;
                        }
                        // This follows the same non-ascending code order as the mode label: "01"
                        // is 8K and "10" is 4K. "11" leaves the FFT size unchanged.
                        switch (TPSTransMode.Value)
                        {
                            case "00":
                                itemFFTSize.Value = enumFFTSize.car_num2k;
                                break;
                            case "01":
                                itemFFTSize.Value = enumFFTSize.car_num8k;
                                break;
                            case "10":
                                itemFFTSize.Value = enumFFTSize.car_num4k;
                                break;
                        }

                        // restart measurement  
                        AbortAndRestart();
                    }

                    // Clear Advisory
                    m_messageService.ClearAdvisoryMsg("Unable to demod the signal");
                }
                else
                {
                    // reset the flag.
                    IBooleanParameter bPara = DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag");
                    // Clearing the flag on a rejected pattern drops the pending auto-tune. It is
                    // not kept waiting for a later good decode.
                    if (bPara.Value == true)
                    {
                        bPara.Value = false;
                    }

                    // Only the raw fields and the two numeric labels are blanked here. The
                    // remaining labels are not assigned on this path.
                    TPSOriginalBits.Value = "---";
                    TPSLengthIndicator.Value = "---";
                    TPSFrameNum.Value = "---";
                    TPSConstellation.Value = "---";
                    TPSInterleaver.Value = "---";
                    TPSHierInfo.Value = "---";
                    TPSCodeRateH.Value = "---";
                    TPSCodeRateL.Value = "---";
                    TPSGuardInterval.Value = "---";
                    TPSTransMode.Value = "---";
                    TPSCellIdentifier.Value = "---";
                    TPSTimeSlicing.Value = "---";
                    TPSMPE.Value = "---";
                    TPSLengthIndicator_lable.Value = "---";
                    TPSFrameNum_lable.Value = "---";               

                    // The bit-error and packet-error parameters are fetched only on the failure
                    // paths, where they are reset.
                    IDoubleParameter dvbHPErrNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeViterbi");
                    IDoubleParameter dvbHPTotalNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeViterbi");
                    IDoubleParameter dvbHPBERbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPBERbeforeViterbi");
                    IDoubleParameter dvbLPErrNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeViterbi");
                    IDoubleParameter dvbLPTotalNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeViterbi");
                    IDoubleParameter dvbLPBERbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPBERbeforeViterbi");
                    IDoubleParameter dvbHPErrNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeRS");
                    IDoubleParameter dvbHPTotalNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeRS");
                    IDoubleParameter dvbHPBERbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPBERbeforeRS");
                    IDoubleParameter dvbLPErrNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeRS");
                    IDoubleParameter dvbLPTotalNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeRS");
                    IDoubleParameter dvbLPBERbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPBERbeforeRS");
                    IDoubleParameter dvbHPErrNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumafterRS");
                    IDoubleParameter dvbHPTotalNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumafterRS");
                    IDoubleParameter dvbHPBERafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPBERafterRS");
                    IDoubleParameter dvbLPErrNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumafterRS");
                    IDoubleParameter dvbLPTotalNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumafterRS");
                    IDoubleParameter dvbLPBERafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPBERafterRS");

                    IDoubleParameter dvbHPPacketErrNum = dataDict.SafeGet<IDoubleParameter>("dvbHPPacketErrNum");
                    IDoubleParameter ResdvbHPPacketNum = dataDict.SafeGet<IDoubleParameter>("ResdvbHPPacketNum");
                    IDoubleParameter dvbHPPacketErrRate = dataDict.SafeGet<IDoubleParameter>("dvbHPPacketErrRate");
                    IDoubleParameter dvbLPPacketErrNum = dataDict.SafeGet<IDoubleParameter>("dvbLPPacketErrNum");
                    IDoubleParameter ResdvbLPPacketNum = dataDict.SafeGet<IDoubleParameter>("ResdvbLPPacketNum");
                    IDoubleParameter dvbLPPacketErrRate = dataDict.SafeGet<IDoubleParameter>("dvbLPPacketErrRate");

                    // NaN replaces the counts and rates left by any earlier good result, so they
                    // are not shown as values for this capture.
                    dvbHPErrNumbeforeViterbi.Value = double.NaN;
                    dvbHPTotalNumbeforeViterbi.Value = double.NaN;
                    dvbHPBERbeforeViterbi.Value = double.NaN;
                    dvbLPErrNumbeforeViterbi.Value = double.NaN;
                    dvbLPTotalNumbeforeViterbi.Value = double.NaN;
                    dvbLPBERbeforeViterbi.Value = double.NaN;
                    dvbHPErrNumbeforeRS.Value = double.NaN;
                    dvbHPTotalNumbeforeRS.Value = double.NaN;
                    dvbHPBERbeforeRS.Value = double.NaN;
                    dvbLPErrNumbeforeRS.Value = double.NaN;
                    dvbLPTotalNumbeforeRS.Value = double.NaN;
                    dvbLPBERbeforeRS.Value = double.NaN;
                    dvbHPErrNumafterRS.Value = double.NaN;
                    dvbHPTotalNumafterRS.Value = double.NaN;
                    dvbHPBERafterRS.Value = double.NaN;
                    dvbLPErrNumafterRS.Value = double.NaN;
                    dvbLPTotalNumafterRS.Value = double.NaN;
                    dvbLPBERafterRS.Value = double.NaN;
                    dvbHPPacketErrNum.Value = double.NaN;
                    ResdvbHPPacketNum.Value = double.NaN;
                    dvbHPPacketErrRate.Value = double.NaN;
                    dvbLPPacketErrNum.Value = double.NaN;
                    ResdvbLPPacketNum.Value = double.NaN;
                    dvbLPPacketErrRate.Value = double.NaN;

                    // This advisory text must match the string cleared after a good decode
                    // exactly, or the message would not be removed.
                    m_messageService.PostAdvisoryMsg("Unable to demod the signal");
                    m_clearAutoTuneFailedMsg = false;
                    AbortAndRestart();
                }
            }
            else
            {
                // reset the flag.
                IBooleanParameter bPara = DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag");
                // This branch handles a null or wrongly sized bit array. Its steps are the same as
                // the rejected-pattern branch above, so a change to one should be made in the
                // other too.
                if (bPara.Value == true)
                {
                    bPara.Value = false;
                }

                // As in the other failure branch, the raw fields and the two numeric labels are
                // set to "---".
                TPSOriginalBits.Value = "---";
                TPSLengthIndicator.Value = "---";
                TPSFrameNum.Value = "---";
                TPSConstellation.Value = "---";
                TPSInterleaver.Value = "---";
                TPSHierInfo.Value = "---";
                TPSCodeRateH.Value = "---";
                TPSCodeRateL.Value = "---";
                TPSGuardInterval.Value = "---";
                TPSTransMode.Value = "---";
                TPSCellIdentifier.Value = "---";
                TPSTimeSlicing.Value = "---";
                TPSMPE.Value = "---";
                TPSLengthIndicator_lable.Value = "---";
                TPSFrameNum_lable.Value = "---";

                // These are the same keys as in the other failure branch, fetched again here
                // because those locals are out of scope.
                IDoubleParameter dvbHPErrNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeViterbi");
                IDoubleParameter dvbHPTotalNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeViterbi");
                IDoubleParameter dvbHPBERbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbHPBERbeforeViterbi");
                IDoubleParameter dvbLPErrNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeViterbi");
                IDoubleParameter dvbLPTotalNumbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeViterbi");
                IDoubleParameter dvbLPBERbeforeViterbi = dataDict.SafeGet<IDoubleParameter>("dvbLPBERbeforeViterbi");
                IDoubleParameter dvbHPErrNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeRS");
                IDoubleParameter dvbHPTotalNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeRS");
                IDoubleParameter dvbHPBERbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbHPBERbeforeRS");
                IDoubleParameter dvbLPErrNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeRS");
                IDoubleParameter dvbLPTotalNumbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeRS");
                IDoubleParameter dvbLPBERbeforeRS = dataDict.SafeGet<IDoubleParameter>("dvbLPBERbeforeRS");
                IDoubleParameter dvbHPErrNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPErrNumafterRS");
                IDoubleParameter dvbHPTotalNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPTotalNumafterRS");
                IDoubleParameter dvbHPBERafterRS = dataDict.SafeGet<IDoubleParameter>("dvbHPBERafterRS");
                IDoubleParameter dvbLPErrNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPErrNumafterRS");
                IDoubleParameter dvbLPTotalNumafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPTotalNumafterRS");
                IDoubleParameter dvbLPBERafterRS = dataDict.SafeGet<IDoubleParameter>("dvbLPBERafterRS");

                IDoubleParameter dvbHPPacketErrNum = dataDict.SafeGet<IDoubleParameter>("dvbHPPacketErrNum");
                IDoubleParameter ResdvbHPPacketNum = dataDict.SafeGet<IDoubleParameter>("ResdvbHPPacketNum");
                IDoubleParameter dvbHPPacketErrRate = dataDict.SafeGet<IDoubleParameter>("dvbHPPacketErrRate");
                IDoubleParameter dvbLPPacketErrNum = dataDict.SafeGet<IDoubleParameter>("dvbLPPacketErrNum");
                IDoubleParameter ResdvbLPPacketNum = dataDict.SafeGet<IDoubleParameter>("ResdvbLPPacketNum");
                IDoubleParameter dvbLPPacketErrRate = dataDict.SafeGet<IDoubleParameter>("dvbLPPacketErrRate");

                // Every error count, total and rate is set to NaN for both the HP and the LP
                // paths.
                dvbHPErrNumbeforeViterbi.Value = double.NaN;
                dvbHPTotalNumbeforeViterbi.Value = double.NaN;
                dvbHPBERbeforeViterbi.Value = double.NaN;
                dvbLPErrNumbeforeViterbi.Value = double.NaN;
                dvbLPTotalNumbeforeViterbi.Value = double.NaN;
                dvbLPBERbeforeViterbi.Value = double.NaN;
                dvbHPErrNumbeforeRS.Value = double.NaN;
                dvbHPTotalNumbeforeRS.Value = double.NaN;
                dvbHPBERbeforeRS.Value = double.NaN;
                dvbLPErrNumbeforeRS.Value = double.NaN;
                dvbLPTotalNumbeforeRS.Value = double.NaN;
                dvbLPBERbeforeRS.Value = double.NaN;
                dvbHPErrNumafterRS.Value = double.NaN;
                dvbHPTotalNumafterRS.Value = double.NaN;
                dvbHPBERafterRS.Value = double.NaN;
                dvbLPErrNumafterRS.Value = double.NaN;
                dvbLPTotalNumafterRS.Value = double.NaN;
                dvbLPBERafterRS.Value = double.NaN;
                dvbHPPacketErrNum.Value = double.NaN;
                ResdvbHPPacketNum.Value = double.NaN;
                dvbHPPacketErrRate.Value = double.NaN;
                dvbLPPacketErrNum.Value = double.NaN;
                ResdvbLPPacketNum.Value = double.NaN;
                dvbLPPacketErrRate.Value = double.NaN;

                // The failure advisory is posted here as well as in the other failure branch.
                m_messageService.PostAdvisoryMsg("Unable to demod the signal");
                m_clearAutoTuneFailedMsg = false;
                AbortAndRestart();
            }

            // This runs after every path, including both failures. When the source is null,
            // m_cellIDRawDataVector keeps whatever was published last.
            if (m_macMeas.DvbCellIDRawData != null)
            {
                // CopyTo fills a new array, so the published list does not share the demodulator's
                // array.
                float[] cellIDRawDataVector = new float[m_macMeas.DvbCellIDRawData.Length];
                m_macMeas.DvbCellIDRawData.CopyTo(cellIDRawDataVector, 0);
                // The copied samples are wrapped as a float list and assigned to the cell-ID raw
                // data parameter.
                m_cellIDRawDataVector.Value = new SAListValue<float>(cellIDRawDataVector);
            }
        }
    }
}
