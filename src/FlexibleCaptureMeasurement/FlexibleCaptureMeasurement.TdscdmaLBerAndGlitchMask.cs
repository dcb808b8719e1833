/*
 * Converts Long Bit Error Rate (LBER) reference bit patterns between forms, and maps glitch-mask
 * settings onto the trigger holdoff parameters of the flexible capture measurement. Patterns
 * arrive as hexadecimal strings, which are expanded to 244 bits and stored in parameter arrays, or
 * as key=value files, which are read into a measurement's bit array. Query methods turn the stored
 * bits back into uppercase hex. Each load command sets a data-dictionary update flag and then
 * calls AbortAndRestart so the new pattern takes effect. Glitch-mask commands and queries read and
 * write the shared holdoff state, type and time fields.
 */
using System;
using System.Text;

using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Dsp;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using System.Diagnostics;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Flexible Capture Measurement.
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Status number posted with every pattern-loading error in this file, both from files and
        /// from SCPI strings.
        /// </summary>
        private const Keysight.Ccl.Api.ScpiStatusNumber InvalidPatternStatus = (Keysight.Ccl.Api.ScpiStatusNumber)(-232);

        #region TDSCDMA

        /// <summary>
        /// Stores the parse result as the update flag, so a rejected string leaves the flag false.
        /// The restart still happens after a failure.
        /// </summary>
        private void LoadWcdmaLBerBitPatternStringCommand(string patternString)
        {
            //Update the flag for data preparation.
            DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Update Pattern Flag").Value = LoadWcdmaBitPatternFromSCPI(patternString);

            //Restart to make the command affect.
            AbortAndRestart();
        }

        /// <summary>
        /// Builds the WCDMA pattern query reply. The bits are first written out as a '0'/'1'
        /// string, then each group of 4 bits becomes one hex digit, most significant bit first.
        /// </summary>
        private string LoadWcdmaLBerBitPatternStringQuery()
        {
            string retVal = string.Empty;
            string binaryString = string.Empty;
            StringBuilder sb = new StringBuilder();

            // Each stored boolean becomes one character, so the string has exactly Size
            // characters.
            for (int i = 0; i < m_WcdmaLBerPatternBits.Size; i++)
            {
                if (m_WcdmaLBerPatternBits[i].Value)
                {
                    sb.Append('1');
                }
                else
                {
                    sb.Append('0');
                }
            }
            binaryString = sb.ToString();

            StringBuilder hexSB = new StringBuilder();
            // Reads the first 244 bits as 61 groups of four (i = 0, 4, …, 240), so the array must
            // hold at least 244 bits. Any bits after index 243 are left out of the reply. Example:
            // bits 1010 0011 give "A3".
            for (int i = 0; i < 244; i = i + 4)
            {
                switch (binaryString.Substring(i, 4))
                {
                    case "0000":
                        hexSB.Append('0');
                        break;
                    case "0001":
                        hexSB.Append('1');
                        break;
                    case "0010":
                        hexSB.Append('2');
                        break;
                    case "0011":
                        hexSB.Append('3');
                        break;
                    case "0100":
                        hexSB.Append('4');
                        break;
                    case "0101":
                        hexSB.Append('5');
                        break;
                    case "0110":
                        hexSB.Append('6');
                        break;
                    case "0111":
                        hexSB.Append('7');
                        break;
                    case "1000":
                        hexSB.Append('8');
                        break;
                    case "1001":
                        hexSB.Append('9');
                        break;
                    case "1010":
                        hexSB.Append('A');
                        break;
                    case "1011":
                        hexSB.Append('B');
                        break;
                    case "1100":
                        hexSB.Append('C');
                        break;
                    case "1101":
                        hexSB.Append('D');
                        break;
                    case "1110":
                        hexSB.Append('E');
                        break;
                    case "1111":
                        hexSB.Append('F');
                        break;
                    // Unreachable in practice, because every 4-character chunk is built only from
                    // '0' and '1' and so matches one of the cases above.
                    default:
                        break;
                }
            }
            retVal = hexSB.ToString();
            return retVal;
        }

        /// <summary>
        /// Fills bitPattern in place from a text file of KEY=VALUE lines. A null, blank or missing
        /// path makes the method return without doing anything and without posting an error.
        /// </summary>
        private void LoadTdBitPatternFromFile(string patternPath, bool[] bitPattern)
        {
            if (patternPath != null && patternPath.Trim().Length > 0 && System.IO.File.Exists(patternPath))
            {
                bool successful = true;
                string errMessage = "";
                // -1 means no LENGTH line has been read yet. A PATTERN line checks this value, so
                // LENGTH must come first in the file.
                int length = -1;

                try
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(patternPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs))
                    {
                        try
                        {
                            string line = sr.ReadLine();

                            while (line != null)
                            {
                                // Blank lines and lines starting with '#' are skipped. Every other
                                // line must split on '=' into exactly two parts.
                                line = line.Trim();
                                if (line != null && line.Length > 0 && !line.StartsWith("#"))
                                {
                                    string[] keyValue = line.Split('=');
                                    if (keyValue.Length != 2)
                                    {
                                        successful = false;
                                        errMessage = "Pattern file is not in valid format";
                                        break;
                                    }

                                    // Keys are upper-cased, so "length" and "Pattern" are
                                    // accepted. Any key other than LENGTH or PATTERN is rejected
                                    // as an invalid format.
                                    string key = keyValue[0].ToUpper().Trim();
                                    string value = keyValue[1].Trim();
                                    if (key == "LENGTH")
                                    {
                                        try
                                        {
                                            // A non-numeric LENGTH value makes Convert.ToInt32
                                            // throw. That is caught here, turned into a length
                                            // error, and reading stops.
                                            length = Convert.ToInt32(value);
                                        }
                                        catch
                                        {
                                            successful = false;
                                            length = -1;
                                            errMessage = "Pattern Length is not correct";
                                            break;
                                        }
                                    }
                                    else if (key == "PATTERN")
                                    {
                                        if (length == -1)
                                        {
                                            successful = false;
                                            errMessage = "Pattern Length is not correct";
                                            break;
                                        }
                                        // The PATTERN text must have exactly the declared number
                                        // of characters. Example: LENGTH=8 with PATTERN=10110010
                                        // passes, while a 7-character pattern is rejected.
                                        if (length != value.Length)
                                        {
                                            successful = false;
                                            errMessage = "Pattern Length is not correct";
                                            break;
                                        }
                                        // Bits are written one by one as they are read. If an
                                        // invalid character is found, the bits already written
                                        // stay in bitPattern. A length larger than bitPattern
                                        // throws here, and the inner catch reports it as an
                                        // invalid format.
                                        for (int i = 0; i < length; i++)
                                        {
                                            if (value[i] == '0')
                                            {
                                                bitPattern[i] = false;
                                            }
                                            else if (value[i] == '1')
                                            {
                                                bitPattern[i] = true;
                                            }
                                            else
                                            {
                                                successful = false;
                                                errMessage = string.Format("Bit Pattern is not correct");
                                                // This break leaves only the bit loop, not the line
                                                // loop, so later lines are still read. successful
                                                // stays false either way.
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        successful = false;
                                        errMessage = "Pattern file is not in valid format";
                                        break;
                                    }
                                }

                                line = sr.ReadLine();
                            }
                        }
                        catch
                        {
                            successful = false;
                            errMessage = "Pattern file is not in valid format";
                        }
                    }
                }
                catch (System.UnauthorizedAccessException exc)
                {
                    successful = false;
                    errMessage = "The file requires permissions greater than the application provides";
                    Trace.WriteLine(exc.ToString());
                }
                catch (Exception exc)
                {
                    successful = false;
                    errMessage = "The file is invalid";
                    Trace.WriteLine(exc.ToString());
                }

                // Only one message is posted per load, and it is the last error message assigned.
                if (!successful)
                {
                    this._messageServiceRef.PostErrorMsg(InvalidPatternStatus, errMessage);
                }
            }
        }

        /// <summary>
        /// Loads a pattern file straight into the LBER measurement's reference DTCH bit array. It
        /// sets the update flag to true whatever the outcome of the load, then restarts.
        /// </summary>
        private void LoadTdscdmaLBerBitPatternCommand(string patternPath)
        {
            FlexCapTdscdmaLBerMeasurement measurement = m_TdscdmaMode.GetMeas("LBER") as FlexCapTdscdmaLBerMeasurement;

            LoadTdBitPatternFromFile(patternPath, measurement.ReferenceDTCHBitsPattern);

            DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Update Pattern Bits Flag").Value = true;

            //Restart to make the command affect.
            AbortAndRestart();
        }

        /// <summary>
        /// Checks and expands a 61-character hex string into the 244 TD-SCDMA pattern bits. It
        /// posts an error and returns false when the string is rejected.
        /// </summary>
        private bool LoadTdscdmaBitPatternFromSCPI(string str)
        {
            bool success = true;
            string errorMessage = string.Empty;

            const int BitPerSlot = 244;
            // 244 bits / 4 bits per hex digit = 61 characters.
            const int HexCharPerSlot = BitPerSlot / 4;

            // A wrong length does not stop the method here. The string is still expanded, and
            // success stays false, so the stored bits are not changed.
            if (str == null || str.Length != HexCharPerSlot)
            {
                errorMessage = "The length of input pattern is not correct!";
                success = false;
            }

            string binaryStr = string.Empty;
            StringBuilder sb = new StringBuilder();

            // Lowercase and uppercase hex digits expand to the same bits, so "a3" and "A3" both
            // give 10100011. The query always returns uppercase.
            foreach (char c in str)
            {
                if (c >= '0' && c <= '9')
                {
                    switch (c)
                    {
                        case '0':
                            sb.Append("0000");
                            break;
                        case '1':
                            sb.Append("0001");
                            break;
                        case '2':
                            sb.Append("0010");
                            break;
                        case '3':
                            sb.Append("0011");
                            break;
                        case '4':
                            sb.Append("0100");
                            break;
                        case '5':
                            sb.Append("0101");
                            break;
                        case '6':
                            sb.Append("0110");
                            break;
                        case '7':
                            sb.Append("0111");
                            break;
                        case '8':
                            sb.Append("1000");
                            break;
                        case '9':
                            sb.Append("1001");
                            break;
                        default:
                            break;
                    }
                }
                else if (c >= 'A' && c <= 'F')
                {
                    switch (c)
                    {
                        case 'A':
                            sb.Append("1010");
                            break;
                        case 'B':
                            sb.Append("1011");
                            break;
                        case 'C':
                            sb.Append("1100");
                            break;
                        case 'D':
                            sb.Append("1101");
                            break;
                        case 'E':
                            sb.Append("1110");
                            break;
                        case 'F':
                            sb.Append("1111");
                            break;
                        default:
                            break;
                    }
                }
                else if (c >= 'a' && c <= 'f')
                {
                    switch (c)
                    {
                        case 'a':
                            sb.Append("1010");
                            break;
                        case 'b':
                            sb.Append("1011");
                            break;
                        case 'c':
                            sb.Append("1100");
                            break;
                        case 'd':
                            sb.Append("1101");
                            break;
                        case 'e':
                            sb.Append("1110");
                            break;
                        case 'f':
                            sb.Append("1111");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    errorMessage = "The valid character is '0'~'9', 'A'~'F' or 'a'~'f'.";
                    break;
                }
            }

            binaryStr = sb.ToString();
            // Catches both short input and early stops. Example: 60 valid digits give 240 bits,
            // and an invalid character at index 10 leaves 40 bits, so both are rejected.
            if (binaryStr.Length != BitPerSlot) //Something wrong, like the input String contains invalid characters.
            {
                binaryStr = string.Empty;
                success = false;
            }

            // The stored bits are overwritten only when all 244 bits were produced. A rejected
            // string leaves the previous pattern unchanged.
            if (success)
            {
                for (int i = 0; i < binaryStr.Length; i++)
                {
                    if (binaryStr[i] == '1')
                    {
                        m_TdscdmaLBerPatternBits[i].Value = true;
                    }
                    else
                    {
                        m_TdscdmaLBerPatternBits[i].Value = false;
                    }
                }
            }
            else
            {
                // If the only problem was the length, the length message is posted. If an invalid
                // character was found, the character message is posted.
                this._messageServiceRef.PostErrorMsg(InvalidPatternStatus, errorMessage);
            }

            return success;
        }

        /// <summary>
        /// Stores whether the parse succeeded as the update flag, then restarts even when the
        /// string was rejected.
        /// </summary>
        private void LoadTdscdmaLBerBitPatternStringCommand(string patternString)
        {
            //Update the flag for data preparation.
            DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Update Pattern Flag").Value = LoadTdscdmaBitPatternFromSCPI(patternString);

            //Restart to make the command affect.
            AbortAndRestart();
        }

        /// <summary>
        /// Builds the TD-SCDMA pattern query reply by turning the stored bits into a '0'/'1' string
        /// and then into uppercase hex.
        /// </summary>
        private string LoadTdscdmaLBerBitPatternStringQuery()
        {
            string retVal = string.Empty;
            string binaryString = string.Empty;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_TdscdmaLBerPatternBits.Size; i++)
            {
                if (m_TdscdmaLBerPatternBits[i].Value)
                {
                    sb.Append('1');
                }
                else
                {
                    sb.Append('0');
                }
            }
            binaryString = sb.ToString();

            StringBuilder hexSB = new StringBuilder();
            // Turns bits 0–243 into 61 hex digits, four bits each, most significant first, so
            // m_TdscdmaLBerPatternBits must hold at least 244 bits. Giving a loaded string back to
            // this query returns it with letters in uppercase.
            for (int i = 0; i < 244; i = i + 4)
            {
                switch (binaryString.Substring(i, 4))
                {
                    case "0000":
                        hexSB.Append('0');
                        break;
                    case "0001":
                        hexSB.Append('1');
                        break;
                    case "0010":
                        hexSB.Append('2');
                        break;
                    case "0011":
                        hexSB.Append('3');
                        break;
                    case "0100":
                        hexSB.Append('4');
                        break;
                    case "0101":
                        hexSB.Append('5');
                        break;
                    case "0110":
                        hexSB.Append('6');
                        break;
                    case "0111":
                        hexSB.Append('7');
                        break;
                    case "1000":
                        hexSB.Append('8');
                        break;
                    case "1001":
                        hexSB.Append('9');
                        break;
                    case "1010":
                        hexSB.Append('A');
                        break;
                    case "1011":
                        hexSB.Append('B');
                        break;
                    case "1100":
                        hexSB.Append('C');
                        break;
                    case "1101":
                        hexSB.Append('D');
                        break;
                    case "1110":
                        hexSB.Append('E');
                        break;
                    case "1111":
                        hexSB.Append('F');
                        break;
                    default:
                        break;
                }
            }
            retVal = hexSB.ToString();
            return retVal;
        }
        #endregion

        #region GlitchMask local functions
        /// <summary>
        /// Maps a glitch-mask choice onto the trigger holdoff fields: Off turns holdoff off, SQ
        /// turns it on with type SQT, and FSTate turns it on with type FST.
        /// </summary>
        private void GlitchMaskTypeCommand(BriroDor.Types.ListSequencerTrigGlitchMaskType glitchMaskType)
        {
            if (glitchMaskType == ListSequencerTrigGlitchMaskType.Off)
            {
                // Off leaves the holdoff type as it was, so the next SQ or FSTate command sets it
                // again.
                this.m_trigHoldoffState.Value = false;
                return;
            }

            // The type is written through IDataObject.Value, and the query reads it back the same
            // way.
            if (glitchMaskType == ListSequencerTrigGlitchMaskType.SQ)
            {
                this.m_trigHoldoffState.Value = true;
                ((IDataObject)this.m_trigHoldoffType).Value = ListSequencerTrigHoldoffType.SQT;
                return;
            }

            // Any other enum value changes neither holdoff field.
            if (glitchMaskType == ListSequencerTrigGlitchMaskType.FSTate)
            {
                this.m_trigHoldoffState.Value = true;
                ((IDataObject)this.m_trigHoldoffType).Value = ListSequencerTrigHoldoffType.FST;
            }
        }

        /// <summary>
        /// Always overwrites the ref argument, deriving the mask from the holdoff fields in the
        /// reverse order of the command.
        /// </summary>
        private void GlitchMaskTypeQuery(ref BriroDor.Types.ListSequencerTrigGlitchMaskType glitchMaskType)
        {
            // A disabled holdoff reports Off, whatever the stored type.
            if (!this.m_trigHoldoffState.Value)
            {
                glitchMaskType = ListSequencerTrigGlitchMaskType.Off;
                return;
            }
            if (((ListSequencerTrigHoldoffType)((IDataObject)this.m_trigHoldoffType).Value) == ListSequencerTrigHoldoffType.SQT)
            {
                glitchMaskType = ListSequencerTrigGlitchMaskType.SQ;
                return;
            }
            // Any enabled holdoff type other than SQT is reported as FSTate, so it does not have
            // to be FST.
            glitchMaskType = ListSequencerTrigGlitchMaskType.FSTate;
        }

        /// <summary>
        /// The glitch-mask time is the trigger holdoff time itself, and this method passes the
        /// value through without checking or converting it.
        /// </summary>
        private void GlitchMaskTimeCommand(double glitchMaskTime)
        {
            this.m_trigHoldoffTime.Value = glitchMaskTime;
        }

        /// <summary>
        /// Returns the holdoff time whether or not the glitch mask is on.
        /// </summary>
        private void GlitchMaskTimeQuery(ref double glitchMaskTime)
        {
            glitchMaskTime = this.m_trigHoldoffTime.Value;
        }
    #endregion

}

}
