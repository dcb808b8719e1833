/*
 * Decodes the AC bits held in m_macMeas.TmmACBits into results for this measurement: two lists of
 * 0/1 values, raw bit-string parameters, and readable text parameters fetched from DataDictionary
 * by name. The first 203 bits form one block. This block is checked against a 13-bit sync word and
 * then cut into fixed fields: signal type, start/stop flag, identification, a 31-bit elapsed-time
 * count, and then either an area bitmap or earthquake details, chosen by one info-type bit. Bits
 * after index 202 go into a separate list. All output is written through parameter Value
 * properties and two m_ResultsVectors entries, so TmmACBits must already hold the current
 * capture's bits when ACDecoding runs. When there are too few bits, or the sync word does not
 * match, the decoded texts are set to "---".
 */
namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using System.Security.Permissions;
    using System.Security;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System;
    using System.Linq;
    using Keysight.Ccl.Api.UI.Scpi;
    using BriroDor.Vsa.LTE.UI.ObjectModel;
    using System.Xml.Serialization;
    using Agilent.TMFramework.InstrumentIO;
    using Agilent.TMFramework.DataVisualization;
    using PlottingDataModel = Agilent.TMFramework.DataVisualization.PlottingDataModel;


    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using BriroDor.FrameworkCore;
    using BriroDor.FrameworkPresentation;
    using BriroDor.InstConfiguration;
    using BriroDor.InstConfInterfaces;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.InternalSource;
    using BriroDor.MacUtilities;
    using BriroDor.Measurements;
    using BriroDor.Physics;

    using Keysight.Dca.Hooks;

    using Keysight.SA.Data;
    using Keysight.SA.Hooks;


    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Nothing is returned; every result is written into shared parameters. Fields are located
        /// by fixed zero-based bit indices, and ChangeValueToString and ChangeValueToInt are called
        /// with a first and last index. The calls for ranges 192 to 202 (bits 193 to 203) and 0 to
        /// 2 (three-character cases) show that both ends are included.
        /// </summary>
        private void ACDecoding()
        {
            // The names of these two lists do not match their contents: the first receives all 203
            // block bits, and the second receives every bit after index 202.
            var ACbit1to64SAList = m_ResultsVectors[33];
            var ACbit65to128SAList = m_ResultsVectors[34];
            // The *Bits parameters receive raw bit strings for each field. The parameters fetched
            // below receive the readable interpretation of the same fields.
            var ACbits1to64 = DataDictionary.SafeGet<IStringParameter>("ACBits1to64");
            var ACbits65to128 = DataDictionary.SafeGet<IStringParameter>("ACBits65to128");
            var ACbits129to192 = DataDictionary.SafeGet<IStringParameter>("ACBits129to192");
            var ACbits193to203 = DataDictionary.SafeGet<IStringParameter>("ACBits193to203");
            var SignalTypeBits = DataDictionary.SafeGet<IStringParameter>("SignalTypeBits");
            var StartStopFlagBits = DataDictionary.SafeGet<IStringParameter>("StartStopFlagBits");
            var UpdateFlagBits = DataDictionary.SafeGet<IStringParameter>("UpdateFlagBits");
            var IdentificationBits = DataDictionary.SafeGet<IStringParameter>("IdentificationBits");
            var CurrTimeBits = DataDictionary.SafeGet<IStringParameter>("CurrTimeBits");
            var InfoTypeBits = DataDictionary.SafeGet<IStringParameter>("InfoTypeBits");
            var EarthquakeInfoNumBits = DataDictionary.SafeGet<IStringParameter>("EarthquakeInfoNumBits");
            var EarthquakeInfoIDBits = DataDictionary.SafeGet<IStringParameter>("EarthquakeInfoIDBits");
            var AlarmIDBits = DataDictionary.SafeGet<IStringParameter>("AlarmIDBits");
            var AlarmStateBits = DataDictionary.SafeGet<IStringParameter>("AlarmStateBits");
            var PositionBits = DataDictionary.SafeGet<IStringParameter>("PositionBits");
            var EarthquakeDepthBits = DataDictionary.SafeGet<IStringParameter>("EarthquakeDepthBits");
            var OccurTimeBits = DataDictionary.SafeGet<IStringParameter>("OccurTimeBits");

            // Text parameters shown to the user. Each is set either to a decoded phrase or to
            // "---" when the field cannot be decoded.
            var SignalType = DataDictionary.SafeGet<IStringParameter>("SignalType");
            var StartStopFlag = DataDictionary.SafeGet<IStringParameter>("StartStopFlag");
            var UpdateFlag = DataDictionary.SafeGet<IStringParameter>("UpdateFlag");
            var Identification = DataDictionary.SafeGet<IStringParameter>("Identification");
            var CurrTime = DataDictionary.SafeGet<IStringParameter>("CurrTime");
            var InfoType = DataDictionary.SafeGet<IStringParameter>("InfoType");
            var AreaInfo = DataDictionary.SafeGet<IStringParameter>("AreaInfo");
            var EarthquakeInfoNum = DataDictionary.SafeGet<IStringParameter>("EarthquakeInfoNum");
            var EarthquakeInfoIdentification = DataDictionary.SafeGet<IStringParameter>("EarthquakeInfoIdentification");
            var AlarmIdentification = DataDictionary.SafeGet<IStringParameter>("AlarmIdentification");
            var AlarmState = DataDictionary.SafeGet<IStringParameter>("AlarmState");
            var Position = DataDictionary.SafeGet<IStringParameter>("Position");
            var EarthquakeDepth = DataDictionary.SafeGet<IStringParameter>("EarthquakeDepth");
            var OccurTime = DataDictionary.SafeGet<IStringParameter>("OccurTime");
            // At least 204 bits are needed to take the full 203-bit block plus one or more bits
            // for the second list. A null array or a shorter capture skips decoding entirely and
            // only resets the texts.
            if (m_macMeas.TmmACBits != null && m_macMeas.TmmACBits.Length > 203)
            {

                // A local int copy of the 203-bit block, filled below. All field extraction works
                // on this copy.
                int[] ACbits = new int[203];

                // The shared buffer is resized only when its length differs from 203, so repeated
                // captures keep the same buffer length.
                if (m_ACBitsCombined.Length != 203)
                {
                    m_ACBitsCombined.Resize(203);
                }

                // Each bool is converted to 1 or 0 so that ListValueUtil can publish the block as
                // a numeric list.
                for (int i = 0; i < 203; i++)
                {
                    if (m_macMeas.TmmACBits[i] == true)
                    {
                        m_ACBitsCombined[i] = 1;
                    }
                    else
                    {
                        m_ACBitsCombined[i] = 0;
                    }
                }

                // The list result receives all 203 block bits, even though the variable is named
                // for bits 1 to 64.
                ACbit1to64SAList.Value = ListValueUtil.GetSAListValue(m_ACBitsCombined);

                // The second buffer holds every bit after the 203-bit block. Example: 204 input
                // bits give a one-element list; 300 bits give 97 elements.
                if (m_ACBitsCarrier.Length != m_macMeas.TmmACBits.Length - 203)
                {
                    m_ACBitsCarrier.Resize(m_macMeas.TmmACBits.Length - 203);
                }

                // Index 203 + i reads the tail of TmmACBits, so m_ACBitsCarrier[0] corresponds to
                // input bit index 203.
                for (int i = 0; i < m_macMeas.TmmACBits.Length - 203; i++)
                {
                    if (m_macMeas.TmmACBits[203 + i] == true)
                    {
                        m_ACBitsCarrier[i] = 1;
                    }
                    else
                    {
                        m_ACBitsCarrier[i] = 0;
                    }
                }

                // Publishes the tail bits through the second list. Its name refers to bits 65 to
                // 128, but its length is TmmACBits.Length - 203.
                ACbit65to128SAList.Value = ListValueUtil.GetSAListValue(m_ACBitsCarrier);

                // Builds the same 0/1 values again into the local ACbits array. The string and
                // integer helpers below read from this array, not from m_ACBitsCombined.
                for (int i = 0; i < 203; i++)
                {
                    if (m_macMeas.TmmACBits[i] == true)
                    {
                        ACbits[i] = 1;
                    }
                    else
                    {
                        ACbits[i] = 0;
                    }
                }
                // The block is split into four display strings of 64, 64, 64 and 11 bits. The last
                // range, 192 to 202, is exactly the 11 bits that remain up to index 202.
                ACbits1to64.Value = ChangeValueToString(ACbits, 0, 63);
                ACbits65to128.Value = ChangeValueToString(ACbits, 64, 127);
                ACbits129to192.Value = ChangeValueToString(ACbits, 128, 191);
                ACbits193to203.Value = ChangeValueToString(ACbits, 192, 202);

                // Signal type is taken from the first three bits (indices 0 to 2) and decoded
                // before the sync check. It is therefore reported even when the sync word later
                // fails, although the mismatch branch then overwrites the text with "---".
                SignalTypeBits.Value = ChangeValueToString(ACbits, 0, 2);

                // Only the patterns 001 and 110 are treated as earthquake alarm info. The other
                // six three-bit patterns all map to "Additional info". For example, "110" gives
                // the alarm text, and "111" gives the additional-info text.
                switch (SignalTypeBits.Value)
                {
                    case "000":
                    case "010":
                    case "011":
                    case "100":
                    case "101":
                    case "111":
                        SignalType.Value = "Additional info";
                        break;
                    case "001":
                    case "110":
                        SignalType.Value = "Earthquake alarm info";
                        break;
                    // Reached only if the helper returns something other than a three-character
                    // 0/1 string.
                    default:
                        SignalType.Value = "---";
                        break;
                }

                // The 13 bits at indices 3 to 15 form the sync word. The two accepted patterns are
                // bitwise complements of each other, so either polarity is taken as a valid block.
                String sync = ChangeValueToString(ACbits, 3, 15);

                // Both comparisons are combined with the non-short-circuit |, so both are always
                // evaluated. The result equals a logical OR of the two matches.
                if (sync == "1010111101110" | (sync == "0101000010001"))
                {

                    // Fields are read only after the sync match, so the text decoding below never
                    // runs on a block with an unknown sync word.
                    StartStopFlagBits.Value = ChangeValueToString(ACbits, 16, 17);
                    UpdateFlagBits.Value = ChangeValueToString(ACbits, 18, 19);

                    // Both the start/stop text and the update text are chosen by the
                    // StartStopFlagBits pair alone. The value stored in UpdateFlagBits does not
                    // enter this choice. Example: "00" gives "Start transmitting…" and "Updated".
                    switch (StartStopFlagBits.Value)
                    {
                        case "00":
                            StartStopFlag.Value = "Start transmitting earthquake alarm signal";
                            UpdateFlag.Value = "Updated";
                            break;
                        case "11":
                            StartStopFlag.Value = "Stop transmitting earthquake alarm signal";
                            UpdateFlag.Value = "Not updated";
                            break;
                        case "01":
                        case "10":
                            StartStopFlag.Value = "Reserved";
                            UpdateFlag.Value = "Reserved";
                            break;
                        default:
                            StartStopFlag.Value = "---";
                            UpdateFlag.Value = "---";
                            break;
                    }

                    // Three bits (indices 20 to 22) select one of four alarm kinds, a reserved
                    // group, or "No earthquake alarm" for 111.
                    IdentificationBits.Value = ChangeValueToString(ACbits, 20, 22);

                    switch (IdentificationBits.Value)
                    {
                        case "000":
                            Identification.Value = "Earthquake alarm detailed info in corresponding area";
                            break;
                        case "001":
                            Identification.Value = "Earthquake alarm detailed info in non-corresponding area";
                            break;
                        case "010":
                            Identification.Value = "Test earthquake alarm detailed info in corresponding area";
                            break;
                        case "011":
                            Identification.Value = "Test earthquake alarm detailed info in non-corresponding area";
                            break;
                        case "100":
                        case "101":
                        case "110":
                            Identification.Value = "Reserved";
                            break;
                        case "111":
                            Identification.Value = "No earthquake alarm";
                            break;
                        default:
                            Identification.Value = "---";
                            break;
                    }

                    // Bits 23 to 53 (31 bits) are published both as a raw string and, on the next
                    // line, as an integer count of seconds.
                    CurrTimeBits.Value = ChangeValueToString(ACbits, 23, 53);

                    // Thirty-one bits fit in a non-negative int, since the largest value is 2^31 -
                    // 1.
                    int Time = ChangeValueToInt(ACbits, 23, 53);

                    // The second count is split by integer division into days, hours, minutes and
                    // seconds. Example: 90061 gives day 1, a remainder of 3661, hour 1, a
                    // remainder of 61, min 1 and sec 1.
                    int day = Time / 60 / 60 / 24;
                    int CurrHour = Time - (day * 60 * 60 * 24);
                    int hour = CurrHour / 60 / 60;
                    CurrHour = CurrHour - (hour * 60 * 60);
                    int min = CurrHour / 60;
                    int sec = CurrHour % 60;

                    // The day count has no upper limit here. With 31 bits it can reach about 24855
                    // days.
                    CurrTime.Value = day.ToString() + " day " + hour.ToString() + " hour " + min.ToString() + " min " + sec.ToString() + " sec elapsed from ref time";

                    // A single bit at index 54 decides the layout of the following bits. "0" makes
                    // them an area bitmap; any other value takes the earthquake-details branch.
                    InfoTypeBits.Value = ChangeValueToString(ACbits, 54, 54);
                    switch (InfoTypeBits.Value)
                    {
                        case "0":
                            InfoType.Value = "Alarm areas";
                            break;
                        case "1":
                            InfoType.Value = "Earthquake center";
                            break;
                        default:
                            InfoType.Value = "---";
                            break;
                    }

                    // Area branch. The string is rebuilt from empty, and each bit from index 55 to
                    // 110 that is 0 appends the AreaInfoResource entry whose number is the index
                    // plus one (index 55 gives B56, index 110 gives B111).
                    if (InfoTypeBits.Value.Equals("0"))
                    {
                        AreaInfo.Value = "";
                        // A 0 bit adds the area and a 1 bit leaves it out. Only the first check
                        // omits the leading space separator.
                        if (ChangeValueToInt(ACbits, 55, 55) == 0)
                        {
                            AreaInfo.Value += AreaInfoResource.B56;
                        }
                        if (ChangeValueToInt(ACbits, 56, 56) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B57;
                        }
                        if (ChangeValueToInt(ACbits, 57, 57) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B58;
                        }
                        if (ChangeValueToInt(ACbits, 58, 58) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B59;
                        }
                        if (ChangeValueToInt(ACbits, 59, 59) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B60;
                        }
                        if (ChangeValueToInt(ACbits, 60, 60) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B61;
                        }
                        if (ChangeValueToInt(ACbits, 61, 61) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B62;
                        }
                        if (ChangeValueToInt(ACbits, 62, 62) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B63;
                        }
                        if (ChangeValueToInt(ACbits, 63, 63) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B64;
                        }
                        // This is the same pattern continued: index 64 maps to B65. Each check
                        // reads one bit, so ChangeValueToInt returns only 0 or 1.
                        if (ChangeValueToInt(ACbits, 64, 64) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B65;
                        }
                        if (ChangeValueToInt(ACbits, 65, 65) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B66;
                        }
                        if (ChangeValueToInt(ACbits, 66, 66) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B67;
                        }
                        if (ChangeValueToInt(ACbits, 67, 67) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B68;
                        }
                        if (ChangeValueToInt(ACbits, 68, 68) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B69;
                        }
                        if (ChangeValueToInt(ACbits, 69, 69) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B70;
                        }
                        if (ChangeValueToInt(ACbits, 70, 70) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B71;
                        }
                        if (ChangeValueToInt(ACbits, 71, 71) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B72;
                        }
                        if (ChangeValueToInt(ACbits, 72, 72) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B73;
                        }
                        if (ChangeValueToInt(ACbits, 73, 73) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B74;
                        }
                        if (ChangeValueToInt(ACbits, 74, 74) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B75;
                        }
                        if (ChangeValueToInt(ACbits, 75, 75) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B76;
                        }
                        if (ChangeValueToInt(ACbits, 76, 76) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B77;
                        }
                        if (ChangeValueToInt(ACbits, 77, 77) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B78;
                        }
                        if (ChangeValueToInt(ACbits, 78, 78) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B79;
                        }
                        if (ChangeValueToInt(ACbits, 79, 79) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B80;
                        }
                        if (ChangeValueToInt(ACbits, 80, 80) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B81;
                        }
                        if (ChangeValueToInt(ACbits, 81, 81) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B82;
                        }
                        if (ChangeValueToInt(ACbits, 82, 82) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B83;
                        }
                        if (ChangeValueToInt(ACbits, 83, 83) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B84;
                        }
                        if (ChangeValueToInt(ACbits, 84, 84) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B85;
                        }
                        if (ChangeValueToInt(ACbits, 85, 85) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B86;
                        }
                        if (ChangeValueToInt(ACbits, 86, 86) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B87;
                        }
                        if (ChangeValueToInt(ACbits, 87, 87) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B88;
                        }
                        if (ChangeValueToInt(ACbits, 88, 88) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B89;
                        }
                        if (ChangeValueToInt(ACbits, 89, 89) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B90;
                        }
                        if (ChangeValueToInt(ACbits, 90, 90) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B91;
                        }
                        if (ChangeValueToInt(ACbits, 91, 91) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B92;
                        }
                        if (ChangeValueToInt(ACbits, 92, 92) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B93;
                        }
                        if (ChangeValueToInt(ACbits, 93, 93) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B94;
                        }
                        if (ChangeValueToInt(ACbits, 94, 94) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B95;
                        }
                        if (ChangeValueToInt(ACbits, 95, 95) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B96;
                        }
                        if (ChangeValueToInt(ACbits, 96, 96) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B97;
                        }
                        if (ChangeValueToInt(ACbits, 97, 97) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B98;
                        }
                        if (ChangeValueToInt(ACbits, 98, 98) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B99;
                        }
                        if (ChangeValueToInt(ACbits, 99, 99) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B100;
                        }
                        if (ChangeValueToInt(ACbits, 100, 100) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B101;
                        }
                        if (ChangeValueToInt(ACbits, 101, 101) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B102;
                        }
                        if (ChangeValueToInt(ACbits, 102, 102) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B103;
                        }
                        if (ChangeValueToInt(ACbits, 103, 103) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B104;
                        }
                        if (ChangeValueToInt(ACbits, 104, 104) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B105;
                        }
                        if (ChangeValueToInt(ACbits, 105, 105) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B106;
                        }
                        if (ChangeValueToInt(ACbits, 106, 106) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B107;
                        }
                        if (ChangeValueToInt(ACbits, 107, 107) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B108;
                        }
                        if (ChangeValueToInt(ACbits, 108, 108) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B109;
                        }
                        if (ChangeValueToInt(ACbits, 109, 109) == 0)
                        {
                            AreaInfo.Value += " " + AreaInfoResource.B110;
                        }
                        if (ChangeValueToInt(ACbits, 110, 110) == 0)
                        {
                            // The last area bit checked is index 110. Bits from 111 to 202 are not
                            // used for area info.
                            AreaInfo.Value += " " + AreaInfoResource.B111;
                        }
                    }

                    else
                    {
                        // calculate earthquake information bits

                        EarthquakeInfoNumBits.Value = ChangeValueToString(ACbits, 55, 55);
                        // Earthquake branch. Index 55 selects between one and two earthquake
                        // reports in total, and index 56 (next) tells which of them this block
                        // carries.
                        switch (EarthquakeInfoNumBits.Value)
                        {
                            case "0":
                                EarthquakeInfoNum.Value = "1 earthquake info in total";
                                break;
                            case "1":
                                EarthquakeInfoNum.Value = "2 earthquake info in total";
                                break;
                            default:
                                EarthquakeInfoNum.Value = "---";
                                break;
                        }

                        // "0" means the first report and "1" means the second. Together with the
                        // previous bit this describes a sequence of up to two reports.
                        EarthquakeInfoIDBits.Value = ChangeValueToString(ACbits, 56, 56);
                        switch (EarthquakeInfoIDBits.Value)
                        {
                            case "0":
                                EarthquakeInfoIdentification.Value = "First earthquake info is transmitted";
                                break;
                            case "1":
                                EarthquakeInfoIdentification.Value = "Second earthquake info is transmitted";
                                break;
                            default:
                                EarthquakeInfoIdentification.Value = "---";
                                break;
                        }

                        // Bits 57 to 65 (9 bits) hold a count that is shown as minutes and
                        // seconds; its largest value is 511.
                        AlarmIDBits.Value = ChangeValueToString(ACbits, 57, 65);
                        // Example: 125 gives min 2 and sec 5, shown as "2 min 5 sec". The min and
                        // sec variables declared in the time split above are reused here.
                        int AlarmTime = ChangeValueToInt(ACbits, 57, 65);
                        min = AlarmTime / 60;
                        sec = AlarmTime % 60;
                        AlarmIdentification.Value = min.ToString() + " min " + sec.ToString() + " sec";

                        // A 0 bit at index 66 means the alarm is generated, and only then are
                        // position, depth and time decoded. A 1 bit replaces those results with
                        // "---".
                        AlarmStateBits.Value = ChangeValueToString(ACbits, 66, 66);
                        switch (AlarmStateBits.Value)
                        {
                            case "0":
                                AlarmState.Value = "Alarm is generated";
                                break;
                            case "1":
                                AlarmState.Value = "Alarm is cancelled";
                                break;
                            default:
                                AlarmState.Value = "---";
                                break;
                        }

                        // This tests the raw bit string and not the AlarmState text, so it follows
                        // the same bit as the switch above.
                        if (AlarmStateBits.Value.Equals("0"))
                        {
                            // The 23 position bits, indices 67 to 89, contain two sign bits and
                            // two magnitudes: latitude uses 68 to 77 and longitude uses 79 to 89.
                            PositionBits.Value = ChangeValueToString(ACbits, 67, 89);
                            // The sign bit for latitude (index 67) and the one for longitude
                            // (index 78) are joined into a two-character key. For example, "01"
                            // selects north and west.
                            String Postion1bit = ChangeValueToString(ACbits, 67, 67) + ChangeValueToString(ACbits, 78, 78);
                            // Magnitudes are stored in tenths of a degree. A 10-bit latitude value
                            // of 356 becomes 35.6 and is shown with F2 as "35.60". Longitude has
                            // 11 bits, so it can reach 204.7.
                            float latitude = ChangeValueToInt(ACbits, 68, 77) / 10.0f;
                            float longitude = ChangeValueToInt(ACbits, 79, 89) / 10.0f;

                            // The first character picks north (0) or south (1), and the second
                            // picks east (0) or west (1).
                            switch (Postion1bit)
                            {
                                case "00":
                                    Position.Value = latitude.ToString("F2") + " deg north, " + longitude.ToString("F2") + " deg east";
                                    break;
                                case "01":
                                    Position.Value = latitude.ToString("F2") + " deg north, " + longitude.ToString("F2") + " deg west";
                                    break;
                                case "10":
                                    Position.Value = latitude.ToString("F2") + " deg south, " + longitude.ToString("F2") + " deg east";
                                    break;
                                case "11":
                                    Position.Value = latitude.ToString("F2") + " deg south, " + longitude.ToString("F2") + " deg west";
                                    break;
                                // Two single-bit strings always form one of the four keys above,
                                // so an empty Position appears only if the helper returns
                                // something unexpected.
                                default:
                                    Position.Value = "";
                                    break;

                            }

                            // Ten depth bits, indices 90 to 99, are shown as a whole number of
                            // kilometres from 0 to 1023.
                            EarthquakeDepthBits.Value = ChangeValueToString(ACbits, 90, 99);
                            // The integer is used as is, with no scaling, so a raw value of 30 is
                            // shown as "30 km".
                            EarthquakeDepth.Value = ChangeValueToInt(ACbits, 90, 99).ToString() + " km";

                            // Bits 100 to 109 hold another second count, split into minutes and
                            // seconds. Example: 75 gives "1 min 15 sec".
                            OccurTimeBits.Value = ChangeValueToString(ACbits, 100, 109);
                            // Index 110 is not read in this branch, so the earthquake layout ends
                            // at index 109.
                            int Waittime = ChangeValueToInt(ACbits, 100, 109);
                            min = Waittime / 60;
                            sec = Waittime % 60;
                            OccurTime.Value = min.ToString() + " min " + sec.ToString() + " sec elapsed from ref time";
                        }
                        else
                        {
                            // When the alarm is cancelled, both the raw strings and the texts for
                            // these three fields are set to "---", while the earlier earthquake
                            // fields keep their decoded values.
                            PositionBits.Value = "---";
                            Position.Value = "---";
                            EarthquakeDepthBits.Value = "---";
                            EarthquakeDepth.Value = "---";
                            OccurTimeBits.Value = "---";
                            OccurTime.Value = "---";
                        }
                    }
                }
                else
                {
                    // Sync mismatch. Raw field bits are still published at the same positions so
                    // the user can inspect them, but no field is interpreted.
                    StartStopFlagBits.Value = ChangeValueToString(ACbits, 16, 17);
                    UpdateFlagBits.Value = ChangeValueToString(ACbits, 18, 19);
                    IdentificationBits.Value = ChangeValueToString(ACbits, 20, 22);
                    CurrTimeBits.Value = ChangeValueToString(ACbits, 23, 53);
                    InfoTypeBits.Value = ChangeValueToString(ACbits, 54, 54);
                    EarthquakeInfoNumBits.Value = ChangeValueToString(ACbits, 55, 55);
                    EarthquakeInfoIDBits.Value = ChangeValueToString(ACbits, 56, 56);
                    AlarmIDBits.Value = ChangeValueToString(ACbits, 57, 65);
                    AlarmStateBits.Value = ChangeValueToString(ACbits, 66, 66);
                    PositionBits.Value = ChangeValueToString(ACbits, 67, 89);
                    EarthquakeDepthBits.Value = ChangeValueToString(ACbits, 90, 99);
                    OccurTimeBits.Value = ChangeValueToString(ACbits, 100, 109);
                    // Every decoded text is reset here, including the signal type set before the
                    // sync check. AreaInfo is not assigned in this branch.
                    SignalType.Value = "---";
                    StartStopFlag.Value = "---";
                    UpdateFlag.Value = "---";
                    Identification.Value = "---";
                    CurrTime.Value = "---";
                    InfoType.Value = "---";
                    EarthquakeInfoNum.Value = "---";
                    EarthquakeInfoIdentification.Value = "---";
                    AlarmIdentification.Value = "---";
                    AlarmState.Value = "---";
                    Position.Value = "---";
                    EarthquakeDepth.Value = "---";
                    OccurTime.Value = "---";
                }
            }
            else
            {
                // Too few or no AC bits. Only the decoded texts are reset, while the raw bit
                // strings, AreaInfo and both list results are not assigned.
                SignalType.Value = "---";
                StartStopFlag.Value = "---";
                UpdateFlag.Value = "---";
                Identification.Value = "---";
                CurrTime.Value = "---";
                InfoType.Value = "---";
                EarthquakeInfoNum.Value = "---";
                EarthquakeInfoIdentification.Value = "---";
                AlarmIdentification.Value = "---";
                AlarmState.Value = "---";
                Position.Value = "---";
                EarthquakeDepth.Value = "---";
                OccurTime.Value = "---";
            }
        }
    }
}
