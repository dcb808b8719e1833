/*
 * Command and query handlers for the Flexible Capture measurement. They cover per-acquisition slow
 * IQ decimation factors, the diagnostic log level, readback of acquisition channel, frequency and
 * gains, the discrete PAvT center-time and width lists, GSM PVT time offsets, initiate resume and
 * armed state, and the LBER reference bit patterns for GSM, EDGE and WCDMA. Commands write into
 * parameters held as members or looked up by name in DataDictionary, and the matching queries read
 * those parameters back as float lists or hex text. Acquisition and pattern numbers arrive 1-based
 * and are turned into 0-based indexes. Problems these handlers detect are posted through
 * _messageServiceRef.PostErrorMsg rather than thrown, and every pattern-loading command ends with
 * AbortAndRestart.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;

using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using Agilent.TMFrameworkInternal.InstrumentIO;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

using Keysight.SA.Data;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that implements support for the Flexible Capture Measurement in
    /// VSA
    /// </summary>
    public partial class FlexibleCaptureMeasurement
        : MeasurementBase, ISAMMeasurement, BriroDor.InstInterfaces.IFlexCaptureMeasurement, BriroDor.InstInterfaces.IDataContainer
    {
        /// <summary>
        /// Number of GSM PVT time offsets handled by both the setup command and the setup query.
        /// Each loop runs exactly this many times, so an incoming offset list must hold at least 12
        /// values.
        /// </summary>
        const int MAX_PVT_PULSES = 12;

        #region Groups

        /// <summary>
        /// acqNumber is 1-based, so acquisition 1 is stored in slot 0 of the per-acquisition
        /// decimation factor array. Nothing here checks the range, so callers must pass a value
        /// from 1 to FlexCapConstants.MAX_NUM_OF_ACQUISITIONS.
        /// </summary>
        private void SlowIQAcquisitionDFactorCommand(int acqNumber, int acqDFactor)
        {
            m_SlowIQAcqDecimationFactor[acqNumber - 1].Value = acqDFactor;
        }

        /// <summary>
        /// Reads back the value written by SlowIQAcquisitionDFactorCommand, using the same 1-based
        /// to 0-based shift.
        /// </summary>
        private void SlowIQAcquisitionDFactorQuery(int acqNumber, ref int acqDFactor)
        {
            acqDFactor = m_SlowIQAcqDecimationFactor[acqNumber - 1].Value;
        }

        /// <summary>
        /// Applies one decimation factor to every acquisition slot up to MAX_NUM_OF_ACQUISITIONS,
        /// whether or not that acquisition is in use.
        /// </summary>
        private void SlowIQAllDFactorCommand(int acqDFactor)
        {
            // The restart-pending parameter is set true before the first write and false only
            // after the last one. Keep all the per-slot writes between these two assignments.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < FlexCapConstants.MAX_NUM_OF_ACQUISITIONS; i++)
                m_SlowIQAcqDecimationFactor[i].Value = acqDFactor;
            m_RestartPendingState.Value = false;
        }


        #endregion

        #region DIAGNOSTIC TIME STAMP Tree
        /// <summary>
        /// Sets the shared DiagHelper log level, which is used by everything that reads DiagHelper
        /// and not only by this measurement. The level is not range-checked here.
        /// </summary>
        private void DiagnosticTimeStampCommand(int level)
        {
            DiagHelper.LogLevel = level;
        }

        private void DiagnosticTimeStampQuery(ref int level)
        {
            level = DiagHelper.LogLevel;
        }

        #endregion

        #region DIAGNOSTIC:ACQUISITION Tree
        /// <summary>
        /// Reports the channel stored for a 1-based acquisition number, for example acquisition 2
        /// reads slot 1. No range check is made.
        /// </summary>
        private void DiagnosticAcqChannelNumberQuery(int acqNumber, ref int channelNumber)
        {
            channelNumber = m_AcqChannel[acqNumber - 1].Value;
        }

        /// <summary>
        /// Reports the frequency stored for the acquisition, using the same 1-based indexing as the
        /// channel query.
        /// </summary>
        private void DiagnosticAcqFrequencyQuery(int acqNumber, ref double frequency)
        {
            frequency = m_AcqFrequency[acqNumber - 1].Value;
        }
        #endregion

        #region AUTO FRONT END Gain

        /// <summary>
        /// Get the instrument Acqusition Gain value.
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <param name="actualAcqInstrumentGain">The return value of instrument Acquisition Gain</param>
        private void ActualAcqInstrumentGainQuery(int acqNumber, ref double actualAcqInstrumentGain)
        {
            // If CheckAcqExist rejects the number, the ref argument is left exactly as the caller
            // passed it in. In that case the caller's starting value is what gets reported.
            if (FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                // A valid acquisition number that has no entry in the current sequence reports -1
                // instead of a gain.
                if (m_Sequence.Acquisition(acqNumber - 1) != null)
                    actualAcqInstrumentGain = m_Sequence.Acquisition(acqNumber - 1).InputGain;
                else
                    actualAcqInstrumentGain = -1;
            }
        }

        /// <summary>
        /// Get the Actual acquisition frontend gain value
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <param name="actualAcqFrontEndGain">The return value of Actual Acquisition Front-End Gain</param>
        private void ActualAcqAutoFrontEndGainQuery(int acqNumber, ref double actualAcqFrontEndGain)
        {
            // Follows the same pattern as the instrument gain query. An unknown number leaves the
            // ref value untouched, and a missing sequence entry gives -1.
            if (FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                if (m_Sequence.Acquisition(acqNumber - 1) != null)
                    actualAcqFrontEndGain = m_Sequence.Acquisition(acqNumber - 1).ActualFeGain;
                else
                    actualAcqFrontEndGain = -1;
            }
        }

        /// <summary>
        /// Reports "None", "On" or "Off". The result stays "None" when the acquisition number is
        /// rejected, when the sequence entry is missing, or when the MP adapter is not in use.
        /// </summary>
        private void ActualAcqMPAdapterPreampQuery(int acqNumber, ref string actualAcqMPAdapterPreamp)
        {
            actualAcqMPAdapterPreamp = "None";
            if (FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                // When the sequence entry is missing, an error naming the acquisition is posted
                // and the result stays "None".
                if (m_Sequence.Acquisition(acqNumber - 1) != null)
                {
                    // m_macMeas is cast to MacLseqMeasBase here, so this query depends on the
                    // measurement object being of that type.
                    if (((MacLseqMeasBase)m_macMeas).UseMPAdapter)
                    {
                        // When automatic RF range is available, the query reports the preamp state
                        // the acquisition actually ran with. Otherwise it reports the configured
                        // MPAdapterPreamp setting.
                        if (IoUtils.AutoRFRangeAvailable())
                        {
                            actualAcqMPAdapterPreamp = m_Sequence.Acquisition(acqNumber - 1).ActualMPAdapterPreampOn ? "On" : "Off";
                        }
                        else
                        {
                            actualAcqMPAdapterPreamp = m_Sequence.Acquisition(acqNumber - 1).MPAdapterPreamp ? "On" : "Off";
                        }
                    }
                }
                else
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_GET_REQUESTED_RESULTS, "Acquisition " + acqNumber + " not init");
            }
        }

        #endregion

        #region PHASE CALIBRATION Tree
        /// <summary>
        /// Writes the discrete PAvT interval center times. The list must be non-decreasing, and it
        /// is padded with its last value up to the configured step count.
        /// </summary>
        private void PhaseCalibrationCenterTimeSetupCommand(ListValue centerTimeList)
        {
            // The number of slots written is the larger of the stored step count and the list
            // length. For example, a step count of 4 with a 6-entry list writes 6 slots.
            var stepCount = Math.Max(DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value, centerTimeList.Length);
            // More than 512 slots is rejected as a whole, and no entry is written.
            if (stepCount > 512)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_DATA_OUT_OF_RANGE, "");
            }
            else
            {
                var array = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Center Time");
                // Seeding the previous value with element 0 makes the first comparison always
                // pass.
                var firstEntry = (double)centerTimeList[0];
                var nextEntry = (double)centerTimeList[0];
                var entries = centerTimeList.Length;
                for (var i = 0; i < stepCount; i++)
                {
                    if (i < entries)
                    {
                        nextEntry = (double)centerTimeList[i];
                        // A value smaller than the one before it posts an out-of-range error and
                        // stops the loop. Slots already written keep their new values, and later
                        // slots keep their old values.
                        if (nextEntry < firstEntry)
                        {
                            _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_DATA_OUT_OF_RANGE, "");
                            break;
                        }
                        array[i].Value = nextEntry;
                        firstEntry = nextEntry;
                    }
                    else
                    {
                        // Pads the remaining slots with the last list value. For example, a step
                        // count of 4 with a list of 1, 2, 3 stores 1, 2, 3, 3.
                        array[i].Value = (double)centerTimeList[entries - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Returns exactly step-count entries of the center-time array, narrowed from double to
        /// float. Slots beyond the step count are not returned.
        /// </summary>
        private ListValue PhaseCalibrationCenterTimeSetupQuery()
        {
            var stepCount = DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value;
            var array = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Center Time").Value;
            // The cast to float can round the stored double values, so a value written and then
            // queried may differ slightly.
            float[] tempFloatArray = new float[stepCount];
            for (int i = 0; i < stepCount; i++)
            {
                tempFloatArray[i] = (float)(array[i] as ITimeParameter).Value;
            }
            return new SAListValue(tempFloatArray);
        }

        /// <summary>
        /// Writes the PAvT interval widths. It uses the same step count, 512 limit and last-value
        /// padding as the center times, but it does not check ordering.
        /// </summary>
        private void PhaseCalibrationIntervalWidthSetupCommand(ListValue intervalWidthList)
        {
            var stepCount = Math.Max(DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value, intervalWidthList.Length);
            if (stepCount > 512)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_DATA_OUT_OF_RANGE, "");
            }
            else
            {
                var array = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Width");
                var entries = intervalWidthList.Length;
                // For example, a step count of 3 with a list of 5, 7 stores 5, 7, 7.
                for (var i = 0; i < stepCount; i++)
                {
                    if (i < entries)
                    {
                        array[i].Value = (double)intervalWidthList[i];
                    }
                    else
                    {
                        array[i].Value = (double)intervalWidthList[entries - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Returns step-count widths as floats, mirroring the center-time query.
        /// </summary>
        private ListValue PhaseCalibrationIntervalWidthSetupQuery()
        {
            var stepCount = DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value;
            var array = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Width").Value;
            float[] tempFloatArray = new float[stepCount];
            for (int i = 0; i < stepCount; i++)
            {
                tempFloatArray[i] = (float)(array[i] as ITimeParameter).Value;
            }
            return new SAListValue(tempFloatArray);
        }
        #endregion

        #region GSM PVT Tree

        /// <summary>
        /// Copies exactly MAX_PVT_PULSES values from the list into the GSM PVT time offset array.
        /// Entries after the twelfth are ignored.
        /// </summary>
        private void PVTTimeOffsetsSetupCommand(ListValue timeOffsetsList)
        {
            var array = DataDictionary.SafeGet<ITimeParameterArray>("Gsm PVT Time Offsets");
            for (var i = 0; i < MAX_PVT_PULSES; i++)
            {
                array[i].Value = (double)timeOffsetsList[i];
            }
        }

        /// <summary>
        /// Returns all twelve stored offsets as floats, no matter how many pulses are in use.
        /// </summary>
        private ListValue PVTTimeOffsetsSetupQuery()
        {
            var array = DataDictionary.SafeGet<ITimeParameterArray>("Gsm PVT Time Offsets").Value;
            // The literal 12 sizes this buffer and must stay equal to MAX_PVT_PULSES, which drives
            // the loop.
            float[] tempFloatArray = new float[12];
            for (int i = 0; i < MAX_PVT_PULSES; i++)
            {
                tempFloatArray[i] = (float)(array[i] as ITimeParameter).Value;
            }
            return new SAListValue(tempFloatArray);
        }

        #endregion

        #region INIT Tree

        /// <summary>
        /// Resumes the measurement first and only then clears the preparing status.
        /// </summary>
        private void InitiateResumeCommand()
        {
            m_macMeas.InitResume();
            m_PreparingStatus.Value = false;
        }

        /// <summary>
        /// Reports armed only when initiation succeeded and no critical error has been recorded.
        /// Either condition alone gives false.
        /// </summary>
        private void InitiateArmedQuery(ref bool initSuccessful)
        {
            initSuccessful = (m_macMeas.InitSuccessfully && !m_HasCriticalError);
        }

        #endregion

        #region GSM LBER Tree

        /// <summary>
        /// Load GSM LBER Bit Pattern from file as a specific bit pattern
        /// </summary>
        /// <param name="patternPath">Bit Pattern Path</param>
        /// <param name="bitPattern">The Bit Pattern</param>
        /// <param name="maxPatternNum">The maximal number of patterns</param>
        private void LoadBitPatternFromFile(string patternPath, bool[][] bitPattern, int maxPatternNum)
        {

            // First clear
            for (int k = 0; k < maxPatternNum; k++)
            {
                // Every slot up to maxPatternNum is set to null before anything is read. An empty
                // path, a missing file or a failed load therefore leaves no pattern from an
                // earlier load.
                bitPattern[k] = null;
            }
            // A null path, a blank path or a file that does not exist returns quietly with all
            // slots null and no error posted.
            if (patternPath != null &&
                patternPath.Trim().Length != 0 &&
                File.Exists(patternPath))
            {
                // bFlag records success. patternLen stays at -1 until a LENGTH line is parsed.
                // patternNum counts the patterns stored so far.
                bool bFlag = true;
                string strErrInfo = "";
                int patternLen = -1;
                int patternNum = 0;

                // This outer try covers opening the file, and its handlers choose a message by
                // exception type.
                try
                {
                    using (FileStream fs = new FileStream(patternPath, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            // Errors thrown while reading lines land in this inner catch and are
                            // reported as a format error.
                            try
                            {
                                string str = sr.ReadLine();
                                while (str != null)
                                {
                                    // Each line is trimmed, and blank lines and lines starting
                                    // with # are skipped.
                                    str = str.Trim();
                                    if (str != null &&
                                        str.Length != 0 &&
                                        !str.StartsWith("#"))
                                    {
                                        // Each remaining line must be exactly NAME=VALUE. A line
                                        // with no '=' or with more than one '=' ends parsing with
                                        // a format error.
                                        string[] strArray = str.Split('=');
                                        if (strArray.Length != 2)
                                        {
                                            // Format error
                                            bFlag = false;
                                            strErrInfo = "Pattern file is not in valid format";
                                            break;
                                        }

                                        // Names are upper-cased, so "length" and "Length" are
                                        // accepted as well as "LENGTH".
                                        string Name = strArray[0].ToUpper().Trim();
                                        string Value = strArray[1].Trim();
                                        if (Name == "LENGTH")
                                        {
                                            // Get Pattern Length
                                            try
                                            {
                                                // A LENGTH value that is not an integer ends
                                                // parsing. A later LENGTH line replaces the earlier
                                                // one for the PATTERN lines that follow it.
                                                patternLen = Convert.ToInt32(Value);
                                            }
                                            catch
                                            {
                                                bFlag = false;
                                                patternLen = -1;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }
                                        }
                                        else if (Name == "PATTERN")
                                        {
                                            // A PATTERN line that comes before any LENGTH line is
                                            // rejected.
                                            if (patternLen == -1)
                                            {
                                                bFlag = false;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }

                                            // Every pattern must be exactly as long as the current
                                            // LENGTH. For example, LENGTH=4 accepts "0110" but
                                            // rejects "011".
                                            if (patternLen != Value.Length)
                                            {
                                                bFlag = false;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }

                                            // Patterns beyond maxPatternNum still have their
                                            // length checked but are not stored, and they raise no
                                            // error.
                                            if (patternNum < maxPatternNum)
                                            {
                                                bitPattern[patternNum] = new bool[patternLen];
                                                for (int k = 0; k < patternLen; k++)
                                                {
                                                    // Each character becomes one bool. For example,
                                                    // "0110" is stored as false, true, true, false.
                                                    if (Value[k] == '0')
                                                    {
                                                        bitPattern[patternNum][k] = false;
                                                    }
                                                    else if (Value[k] == '1')
                                                    {
                                                        bitPattern[patternNum][k] = true;
                                                    }
                                                    else
                                                    {
                                                        // This break leaves only the bit loop, so patternNum
                                                        // still advances and later lines are still read.
                                                        // Because bFlag is false, all stored patterns are
                                                        // cleared at the end anyway.
                                                        bFlag = false;
                                                        strErrInfo = string.Format("Bit Pattern {0} is not correct", patternNum + 1);
                                                        break;
                                                    }
                                                }
                                                patternNum++;
                                            }
                                        }
                                        else
                                        {
                                            // Any key other than LENGTH or PATTERN is treated as a
                                            // format error.
                                            bFlag = false;
                                            strErrInfo = "Pattern file is not in valid format";
                                            break;
                                        }
                                    }

                                    str = sr.ReadLine();
                                }
                            }
                            catch
                            {
                                // Read failures are reported with the same message as a malformed
                                // file.
                                bFlag = false;
                                strErrInfo = "Pattern file is not in valid format";
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException e)
                {
                    // A permission failure gets its own message, and the exception text is written
                    // to the trace output.
                    bFlag = false;
                    strErrInfo = "The file requires permissions greater than the application provides";
                    Trace.WriteLine(e.ToString());
                }
                catch (Exception e)
                {
                    // Any other exception while opening the file is reported as an invalid file
                    // and also traced.
                    bFlag = false;
                    strErrInfo = "The file is invalid";
                    Trace.WriteLine(e.ToString());
                }

                // On success, slots that no PATTERN line filled stay null. On failure, every slot
                // is cleared again and one error is posted with the first problem found.
                if(!bFlag)
                {
                    //clear bit pattern
                    for (int i = 0; i < maxPatternNum; i++)
                    {
                        bitPattern[i] = null;
                    }

                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_READ_FILE, strErrInfo);
                }
            }
        }

        private void LoadGsmLBerBitPatternCommand(string patternPath)
        {
            // Loads up to four GSM LBER patterns into the BitPattern array of the LBER
            // measurement. The cast assumes m_GsmMode returns an FlexCapGsmLBerMeasurement for
            // "LBER".
            LoadBitPatternFromFile(patternPath, (this.m_GsmMode.GetMeas("LBER") as FlexCapGsmLBerMeasurement).BitPattern, 4);
            // The update flag is set true even when the load failed and cleared the patterns.
            DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern Bits Flag").Value = true;
            // The restart runs after the patterns and the flag are updated.
            AbortAndRestart();
        }

        /// <summary>
        /// Load Gsm Bit Pattern from SCPI Input
        /// </summary>
        /// <param name="index">The index of pattern</param>
        /// <param name="str">Bit Pattern in String</param>
        private bool LoadGsmBitPatternFromSCPI(int index, string str)
        {
            // hasError starts true and is set false on any failure, so the method returns true
            // when the pattern was stored.
            bool hasError = true;
            string errorString = string.Empty;


            // A GSM pattern is 114 + 2 = 116 bits, which requires exactly 116 / 4 = 29 hex digits.
            int maxLength = 114;
            // maxLength: 114 + 2
            int stringLength = (maxLength + 2) / 4;
            // A wrong length records the error but does not return here. Conversion continues, and
            // the result stays false.
            if (str == null || str.Length != stringLength)
            {
                errorString = "The length of input pattern is not correct!";
                hasError = false;
            }

            string newStr = string.Empty;
            StringBuilder strFormatBuilder = new StringBuilder();
            // Each hex digit expands to four bits, most significant first. For example, "A3"
            // becomes 1010 0011.
            foreach (char element in str)
            {
                if (element >= '0' && element <= '9')
                {
                    switch (element)
                    {
                        case '0':
                            strFormatBuilder.Append("0000");
                            break;
                        case '1':
                            strFormatBuilder.Append("0001");
                            break;
                        case '2':
                            strFormatBuilder.Append("0010");
                            break;
                        case '3':
                            strFormatBuilder.Append("0011");
                            break;
                        case '4':
                            strFormatBuilder.Append("0100");
                            break;
                        case '5':
                            strFormatBuilder.Append("0101");
                            break;
                        case '6':
                            strFormatBuilder.Append("0110");
                            break;
                        case '7':
                            strFormatBuilder.Append("0111");
                            break;
                        case '8':
                            strFormatBuilder.Append("1000");
                            break;
                        case '9':
                            strFormatBuilder.Append("1001");
                            break;
                    }
                }
                else if (element >= 'A' && element <= 'F')
                {
                    switch (element)
                    {
                        case 'A':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'B':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'C':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'D':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'E':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'F':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else if (element >= 'a' && element <= 'f')
                {
                    switch (element)
                    {
                        case 'a':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'b':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'c':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'd':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'e':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'f':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else
                {
                    // An invalid character stops the conversion. The message set here is the one
                    // posted later.
                    errorString = "The valid character is '0'~'9', 'A'~'F' or 'a'~'f'.";
                    break;
                }
            }

            newStr = strFormatBuilder.ToString();
            // This check also catches an early stop. For example, 28 valid digits followed by 'G'
            // give 112 bits, not 116, so the pattern is rejected.
            if (newStr.Length != maxLength + 2)
            {
                newStr = string.Empty;
                hasError = false;
            }

            if (hasError)
            {
                // The buffer is filled from the stored pattern and then overwritten bit by bit
                // from the 116 converted characters.
                bool[] tempBool = new bool[maxLength + 2];
                ((ListValue)m_GsmLBerPatternBits[index].Value).CopyTo(tempBool, 0);
                for (int i = 0; i < newStr.Length; i++)
                {
                    if (newStr[i] == '1')
                    {
                        tempBool[i] = true;
                    }
                    else
                    {
                        tempBool[i] = false;
                    }
                }
                // The new list replaces the whole stored value for this pattern index.
                m_GsmLBerPatternBits[index].Value = new SAListValue<bool>(tempBool);
            }
            else
            {
                // Every failure is posted with the same status number, whatever its cause.
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_READ_FILE, errorString);
            }
            // The return value becomes the pattern's update flag in
            // LoadGsmLBerBitPatternStringCommand.
            return hasError;
        }

        private void LoadGsmLBerBitPatternStringCommand(int patternIndex, string patternString)
        {
            // Pattern numbers 1 to 4 each set their own update flag to the load result. Any other
            // number loads nothing and sets no flag.
            switch (patternIndex)
            {
                case 1:
                    DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern I  Flag").Value = LoadGsmBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 2:
                    DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern II  Flag").Value = LoadGsmBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 3:
                    DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern III  Flag").Value = LoadGsmBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 4:
                    DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern IV  Flag").Value = LoadGsmBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
            }

            // The restart runs for every pattern number, including ones that loaded nothing.
            AbortAndRestart();
        }

        private string LoadGsmLBerBitPatternStringQuery(int patternIndex)
        {
            string patternString1 = string.Empty;
            string patternString2 = string.Empty;
            // The query always reads all 116 stored bits of the chosen pattern. patternIndex is
            // 1-based.
            bool[] patternBits = new bool[116];
            ((ListValue)m_GsmLBerPatternBits[patternIndex - 1].Value).CopyTo(patternBits, 0);
            StringBuilder tempStrBuilder1 = new StringBuilder();

            for (int i = 0; i < patternBits.Length; i++)
            {
                if (patternBits[i])
                {
                    tempStrBuilder1.Append('1');
                }
                else
                {
                    tempStrBuilder1.Append('0');
                }
            }

            patternString2 = tempStrBuilder1.ToString();
            StringBuilder tempStrBuilder2 = new StringBuilder();

            // Each group of four bits becomes one upper-case hex digit, 29 in all. Lower-case
            // input therefore comes back upper-case, for example "a3..." returns "A3...".
            for (int i = 0; i < 116; i += 4)
            {
                string tempString = patternString2.Substring(i, 4);
                switch (tempString)
                {
                    case "0000":
                        tempStrBuilder2.Append('0');
                        break;
                    case "0001":
                        tempStrBuilder2.Append('1');
                        break;
                    case "0010":
                        tempStrBuilder2.Append('2');
                        break;
                    case "0011":
                        tempStrBuilder2.Append('3');
                        break;
                    case "0100":
                        tempStrBuilder2.Append('4');
                        break;
                    case "0101":
                        tempStrBuilder2.Append('5');
                        break;
                    case "0110":
                        tempStrBuilder2.Append('6');
                        break;
                    case "0111":
                        tempStrBuilder2.Append('7');
                        break;
                    case "1000":
                        tempStrBuilder2.Append('8');
                        break;
                    case "1001":
                        tempStrBuilder2.Append('9');
                        break;
                    case "1010":
                        tempStrBuilder2.Append('A');
                        break;
                    case "1011":
                        tempStrBuilder2.Append('B');
                        break;
                    case "1100":
                        tempStrBuilder2.Append('C');
                        break;
                    case "1101":
                        tempStrBuilder2.Append('D');
                        break;
                    case "1110":
                        tempStrBuilder2.Append('E');
                        break;
                    case "1111":
                        tempStrBuilder2.Append('F');
                        break;
                }
            }

            patternString1 = tempStrBuilder2.ToString();
            return patternString1;
        }


        private void LoadEdgeLBerBitPatternCommand(string patternPath)
        {
            // EDGE counterpart of the GSM file load. Up to four patterns go into the BitPattern
            // array of the "ELBER" measurement.
            LoadBitPatternFromFile(patternPath, (this.m_GsmMode.GetMeas("ELBER") as FlexCapEdgeLBerMeasurement).BitPattern, 4);
            // The EDGE update flag is set true whether or not the file loaded.
            DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern Bits Flag").Value = true;
            // The restart follows the pattern and flag update, as in the GSM command.
            AbortAndRestart();
        }

        /// <summary>
        /// Load Edge Bit Pattern from SCPI Input
        /// </summary>
        /// <param name="index">The index of pattern</param>
        /// <param name="str">Bit Pattern in String</param>
        private bool LoadEdgeBitPatternFromSCPI(int index, string str)
        {
            // hasError is true on success and is cleared on any failure, matching the GSM version.
            bool hasError = true;
            string errorString = string.Empty;

            // An EDGE pattern is 306 + 2 = 308 bits, which requires exactly 308 / 4 = 77 hex
            // digits.
            int maxLength = 306;
            // maxLength: 306 + 2
            int stringLength = (maxLength + 2) / 4;
            // A wrong length is recorded here, but conversion continues and the result stays
            // false.
            if (str == null || str.Length != stringLength)
            {
                errorString = "The length of input pattern is not correct!";
                hasError = false;
            }

            string newStr = string.Empty;
            StringBuilder strFormatBuilder = new StringBuilder();
            // Hex digits expand to four bits each, most significant first, with upper- and
            // lower-case letters accepted.
            foreach (char element in str)
            {
                if (element >= '0' && element <= '9')
                {
                    switch (element)
                    {
                        case '0':
                            strFormatBuilder.Append("0000");
                            break;
                        case '1':
                            strFormatBuilder.Append("0001");
                            break;
                        case '2':
                            strFormatBuilder.Append("0010");
                            break;
                        case '3':
                            strFormatBuilder.Append("0011");
                            break;
                        case '4':
                            strFormatBuilder.Append("0100");
                            break;
                        case '5':
                            strFormatBuilder.Append("0101");
                            break;
                        case '6':
                            strFormatBuilder.Append("0110");
                            break;
                        case '7':
                            strFormatBuilder.Append("0111");
                            break;
                        case '8':
                            strFormatBuilder.Append("1000");
                            break;
                        case '9':
                            strFormatBuilder.Append("1001");
                            break;
                    }
                }
                else if (element >= 'A' && element <= 'F')
                {
                    switch (element)
                    {
                        case 'A':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'B':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'C':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'D':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'E':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'F':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else if (element >= 'a' && element <= 'f')
                {
                    switch (element)
                    {
                        case 'a':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'b':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'c':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'd':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'e':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'f':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else
                {
                    // An invalid character stops conversion, and the shortened bit string then
                    // fails the length check below.
                    errorString = "The valid character is '0'~'9', 'A'~'F' or 'a'~'f'.";
                    break;
                }
            }

            newStr = strFormatBuilder.ToString();
            // Anything other than exactly 308 bits is rejected. For example, 76 valid digits give
            // only 304 bits.
            if (newStr.Length != maxLength + 2)
            {
                newStr = string.Empty;
                hasError = false;
            }

            if (hasError)
            {
                // The stored pattern fills the buffer, and all 308 positions are then overwritten
                // from the converted string.
                bool[] tempBool = new bool[maxLength + 2];
                ((ListValue)m_EdgeLBerPatternBits[index].Value).CopyTo(tempBool, 0);
                for (int i = 0; i < newStr.Length; i++)
                {
                    if (newStr[i] == '1')
                    {
                        tempBool[i] = true;
                    }
                    else
                    {
                        tempBool[i] = false;
                    }
                }
                // The whole stored EDGE pattern at this index is replaced by the new list.
                m_EdgeLBerPatternBits[index].Value = new SAListValue<bool>(tempBool);
            }
            else
            {
                // Every failure, whether bad length or bad character, is posted with the same
                // status number.
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_READ_FILE, errorString);
            }
            return hasError;
        }

        private void LoadEdgeLBerBitPatternStringCommand(int patternIndex, string patternString)
        {
            // Pattern numbers 1 to 4 map to zero-based indexes 0 to 3 and their own update flags.
            // Other numbers change nothing.
            switch (patternIndex)
            {
                case 1:
                    DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern I  Flag").Value = LoadEdgeBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 2:
                    DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern II  Flag").Value = LoadEdgeBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 3:
                    DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern III  Flag").Value = LoadEdgeBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
                case 4:
                    DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern IV  Flag").Value = LoadEdgeBitPatternFromSCPI(patternIndex - 1, patternString);
                    break;
            }

            // AbortAndRestart runs whatever the pattern number or load result.
            AbortAndRestart();
        }

        private string LoadEdgeLBerBitPatternStringQuery(int patternIndex)
        {
            string patternString1 = string.Empty;
            string patternString2 = string.Empty;
            // All 308 stored bits of the 1-based pattern index are read.
            bool[] patternBits = new bool[308];
            ((ListValue)m_EdgeLBerPatternBits[patternIndex - 1].Value).CopyTo(patternBits, 0);
            StringBuilder tempStrBuilder1 = new StringBuilder();

            for (int i = 0; i < patternBits.Length; i++)
            {
                if (patternBits[i])
                {
                    tempStrBuilder1.Append('1');
                }
                else
                {
                    tempStrBuilder1.Append('0');
                }
            }

            patternString2 = tempStrBuilder1.ToString();
            StringBuilder tempStrBuilder2 = new StringBuilder();

            // The 308 bits are packed four at a time into 77 upper-case hex digits.
            for (int i = 0; i < 308; i += 4)
            {
                string tempString = patternString2.Substring(i, 4);

                switch (tempString)
                {
                    case "0000":
                        tempStrBuilder2.Append('0');
                        break;
                    case "0001":
                        tempStrBuilder2.Append('1');
                        break;
                    case "0010":
                        tempStrBuilder2.Append('2');
                        break;
                    case "0011":
                        tempStrBuilder2.Append('3');
                        break;
                    case "0100":
                        tempStrBuilder2.Append('4');
                        break;
                    case "0101":
                        tempStrBuilder2.Append('5');
                        break;
                    case "0110":
                        tempStrBuilder2.Append('6');
                        break;
                    case "0111":
                        tempStrBuilder2.Append('7');
                        break;
                    case "1000":
                        tempStrBuilder2.Append('8');
                        break;
                    case "1001":
                        tempStrBuilder2.Append('9');
                        break;
                    case "1010":
                        tempStrBuilder2.Append('A');
                        break;
                    case "1011":
                        tempStrBuilder2.Append('B');
                        break;
                    case "1100":
                        tempStrBuilder2.Append('C');
                        break;
                    case "1101":
                        tempStrBuilder2.Append('D');
                        break;
                    case "1110":
                        tempStrBuilder2.Append('E');
                        break;
                    case "1111":
                        tempStrBuilder2.Append('F');
                        break;
                }
            }

            patternString1 = tempStrBuilder2.ToString();
            return patternString1;
        }

        #endregion

        #region WCDMA  LBER Tree (WLBER)

        /// <summary>
        /// WCDMA overload that reads a single pattern. It writes straight into the caller's array,
        /// and unlike the multi-pattern version it does not clear the array first.
        /// </summary>
        private void LoadBitPatternFromFile(string patternPath, bool[] bitPattern)
        {
            if (patternPath != null &&
                patternPath.Trim().Length != 0 &&
                File.Exists(patternPath))
            {
                // patternLen stays -1 until a LENGTH line is parsed.
                bool bFlag = true;
                string strErrInfo = "";
                int patternLen = -1;

                try
                {
                    using (FileStream fs = new FileStream(patternPath, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            try
                            {
                                // Lines are trimmed, and blank lines and # lines are skipped, as
                                // in the multi-pattern loader.
                                string str = sr.ReadLine();
                                while (str != null)
                                {
                                    str = str.Trim();
                                    if (str != null &&
                                        str.Length != 0 &&
                                        !str.StartsWith("#"))
                                    {
                                        // A line that does not split into exactly one name and one
                                        // value on '=' ends parsing with a format error.
                                        string[] strArray = str.Split('=');
                                        if (strArray.Length != 2)
                                        {
                                            // Format error
                                            bFlag = false;
                                            strErrInfo = "Pattern file is not in valid format";
                                            break;
                                        }

                                        // Names are compared upper-case, and values are trimmed
                                        // before use.
                                        string Name = strArray[0].ToUpper().Trim();
                                        string Value = strArray[1].Trim();
                                        if (Name == "LENGTH")
                                        {
                                            // Get Pattern Length
                                            try
                                            {
                                                // A non-numeric LENGTH ends parsing. A later LENGTH
                                                // line changes the length expected of the next
                                                // PATTERN line.
                                                patternLen = Convert.ToInt32(Value);
                                            }
                                            catch
                                            {
                                                bFlag = false;
                                                patternLen = -1;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }
                                        }
                                        else if (Name == "PATTERN")
                                        {
                                            // A PATTERN line without an earlier LENGTH line is
                                            // rejected.
                                            if (patternLen == -1)
                                            {
                                                bFlag = false;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }

                                            // The pattern text must match LENGTH exactly, for
                                            // example LENGTH=244 needs 244 characters of 0 or 1.
                                            if (patternLen != Value.Length)
                                            {
                                                bFlag = false;
                                                strErrInfo = "Pattern Length is not correct";
                                                break;
                                            }

                                            // Bits are written in place from index 0. Each further
                                            // PATTERN line overwrites the same array. A LENGTH
                                            // larger than the array ends in the inner catch as a
                                            // format error.
                                            for (int k = 0; k < patternLen; k++)
                                            {
                                                if (Value[k] == '0')
                                                {
                                                    bitPattern[k] = false;
                                                }
                                                else if (Value[k] == '1')
                                                {
                                                    bitPattern[k] = true;
                                                }
                                                else
                                                {
                                                    // This break leaves only the bit loop, so reading
                                                    // continues, but bFlag stays false and the error is
                                                    // still posted.
                                                    bFlag = false;
                                                    strErrInfo = string.Format("Bit Pattern is not correct");
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Keys other than LENGTH or PATTERN end parsing with a
                                            // format error.
                                            bFlag = false;
                                            strErrInfo = "Pattern file is not in valid format";
                                            break;
                                        }

                                    }

                                    str = sr.ReadLine();
                                }
                            }
                            catch
                            {
                                // Read errors, including an index past the end of the array, are
                                // reported as a format error.
                                bFlag = false;
                                strErrInfo = "Pattern file is not in valid format";
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException e)
                {
                    // Permission failures get their own message, and the exception text is traced.
                    bFlag = false;
                    strErrInfo = "The file requires permissions greater than the application provides";
                    Trace.WriteLine(e.ToString());
                }
                catch (Exception e)
                {
                    bFlag = false;
                    strErrInfo = "The file is invalid";
                    Trace.WriteLine(e.ToString());
                }

                // On failure an error is posted, but bits already written before the problem stay
                // in the array.
                if (!bFlag)
                {
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_READ_FILE, strErrInfo);
                }
            }
        }



        private void LoadWcdmaLBerBitPatternCommand(string patternPath)
        {
            // Loads the reference DTCH bit pattern of the WCDMA LBER measurement from a file. The
            // cast assumes m_WcdmaMode returns a FlexCapWcdmaLBerMeasurement for "LBER".
            LoadBitPatternFromFile(patternPath, (this.m_WcdmaMode.GetMeas("LBER") as FlexCapWcdmaLBerMeasurement).ReferenceDTCHBitsPattern);
            // The update flag is set true even when the load failed.
            DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Update Pattern Bits Flag").Value = true;
            // The restart follows the pattern and flag update.
            AbortAndRestart();
        }

        /// <summary>
        /// Load Wcdma Bit Pattern from SCPI Input
        /// </summary>
        /// <param name="str">Bit Pattern in String</param>
        private bool LoadWcdmaBitPatternFromSCPI(string str)
        {
            // hasError is true on success and is cleared on any failure.
            bool hasError = true;
            string errorString = string.Empty;

            // The WCDMA pattern is 244 bits with no extra two, so it requires exactly 244 / 4 = 61
            // hex digits.
            int maxLength = 244;
            // maxLength: 244
            int stringLength = (maxLength) / 4;
            // A wrong length is recorded, but conversion continues and the result stays false.
            if (str == null || str.Length != stringLength)
            {
                errorString = "The length of input pattern is not correct!";
                hasError = false;
            }

            string newStr = string.Empty;
            StringBuilder strFormatBuilder = new StringBuilder();
            // Each hex digit becomes four bits, most significant first. For example, "F0" gives
            // 1111 0000.
            foreach (char element in str)
            {
                if (element >= '0' && element <= '9')
                {
                    switch (element)
                    {
                        case '0':
                            strFormatBuilder.Append("0000");
                            break;
                        case '1':
                            strFormatBuilder.Append("0001");
                            break;
                        case '2':
                            strFormatBuilder.Append("0010");
                            break;
                        case '3':
                            strFormatBuilder.Append("0011");
                            break;
                        case '4':
                            strFormatBuilder.Append("0100");
                            break;
                        case '5':
                            strFormatBuilder.Append("0101");
                            break;
                        case '6':
                            strFormatBuilder.Append("0110");
                            break;
                        case '7':
                            strFormatBuilder.Append("0111");
                            break;
                        case '8':
                            strFormatBuilder.Append("1000");
                            break;
                        case '9':
                            strFormatBuilder.Append("1001");
                            break;
                    }
                }
                else if (element >= 'A' && element <= 'F')
                {
                    switch (element)
                    {
                        case 'A':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'B':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'C':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'D':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'E':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'F':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else if (element >= 'a' && element <= 'f')
                {
                    switch (element)
                    {
                        case 'a':
                            strFormatBuilder.Append("1010");
                            break;
                        case 'b':
                            strFormatBuilder.Append("1011");
                            break;
                        case 'c':
                            strFormatBuilder.Append("1100");
                            break;
                        case 'd':
                            strFormatBuilder.Append("1101");
                            break;
                        case 'e':
                            strFormatBuilder.Append("1110");
                            break;
                        case 'f':
                            strFormatBuilder.Append("1111");
                            break;
                    }
                }
                else
                {
                    // An invalid character stops conversion, and the short result fails the
                    // 244-bit check.
                    errorString = "The valid character is '0'~'9', 'A'~'F' or 'a'~'f'.";
                    break;
                }
            }

            newStr = strFormatBuilder.ToString();
            // Anything other than exactly 244 bits is rejected, which also covers a stop at an
            // invalid character.
            if (newStr.Length != maxLength)
            {
                newStr = string.Empty;
                hasError = false;
            }

            if (hasError)
            {
                // Each bit is written to its own element of m_WcdmaLBerPatternBits, so all 244
                // elements are updated in order.
                for (var i = 0; i < newStr.Length; i++)
                    m_WcdmaLBerPatternBits[i].Value = newStr[i] == '1';
            }
            else
            {
                // Failures are posted with the same status number used by the GSM and EDGE string
                // loaders.
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ADJ_COULD_NOT_READ_FILE, errorString);
            }
            // True means all 244 bits were written. False means none were changed by this call.
            return hasError;
        }

        #endregion


    }
}
