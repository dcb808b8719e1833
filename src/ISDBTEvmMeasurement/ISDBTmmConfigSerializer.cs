/*
 * Saves and loads an ISDB-Tmm demodulation setup as a comma separated text file in which each line
 * is a key followed by its values. Export takes the entries named by the key list from the data
 * dictionary, sorts them by key and writes one line per entry through ConvertCollectionToString.
 * Import reads the same file in three passes, so the order of lines in the file does not matter.
 * The first pass takes the scalar settings, the second the per-super-segment vectors, and the
 * third the vectors whose lengths are derived from the second. Parsed values are held in the
 * private arrays and copied into the dictionary only when the file was judged valid, after which
 * the measurement is restarted.
 */
using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;
using Keysight.SA.Data;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using System.Collections.Generic;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class ISDBTmmConfigSerializer : DataSerializerBase
    {
        protected const String RET = "\r\n"; // line return
        protected const String COMMA = ",";

        /// <summary>
        /// Measurement that DoImport restarts once a file has been read to the end.
        /// </summary>
        private ISDBTEvmMeasurement m_meas;

        /// <summary>
        /// Dictionary that export reads from and import writes to; its boolean "Import File Valid"
        /// entry carries the running result of each parse step.
        /// </summary>
        private DataDictionary m_data;

        /// <summary>
        /// Names of the dictionary entries written by DoExport.
        /// </summary>
        private String[] m_keys;

        /// <summary>
        /// Super-segment count from the "SuperSeg Num" line; it sizes the arrays allocated in the
        /// first import pass and bounds the loops in ParseDemodVecInfo.
        /// </summary>
        private int m_SuperSegNum;
        /// <summary>
        /// Stored from the "TypeA Num" line and copied to its parameter; nothing else in this class
        /// reads it.
        /// </summary>
        private int m_TypeANum;

        /// <summary>
        /// Per-super-segment type codes: 0 for "A" or "0", 1 for "B" or "1".
        /// </summary>
        private int[] m_superSegTypeV;
        private int[] m_segNumPerSuperSegV;
        private int[] m_ctrSubChanV;
        private float[] m_ctrFreqDiffV;
        private int[] m_segNumPerLayerV;
        /// <summary>
        /// Per-layer modulation codes: 1 for QPSK, 2 for 16QAM, 3 for 64QAM, the same codes used by
        /// m_modPerSegV.
        /// </summary>
        private int[] m_modPerLayerV;
        private bool[] m_partialRecepV;
        private int[] m_modPerSegV;

        /// <summary>
        /// These three arrays keep the entry text exactly as read, kept beside the numeric codes
        /// and stored under the "Vector-" parameter names.
        /// </summary>
        private string[] m_superSegTypeVtoExp;
        private string[] m_modPerLayerVtoExp;
        private string[] m_modPerSegVtoExp;

        /// <summary>
        /// Sets up the file dialog settings of the base class; for appName "App" and measName "EVM"
        /// the dialog starts in "App\data\EVM".
        /// </summary>
        public ISDBTmmConfigSerializer(ISDBTEvmMeasurement meas, String[] keys, DataDictionary dic,
            string appName, String measName)
        {
            this.m_meas = meas;
            this.m_data = dic;
            this.m_keys = keys;

            this.FileNameFilter = "ISDB-Tmm Config(*.csv)|*.csv";
            this.FileExtension = "csv";
            this.FilePrefix = "ISDBTmmConfig";
            this.InitialDirectory = appName + "\\data\\" + measName;
        }

        /// <summary>
        /// Perform the export of the configuration. This method should open a file,
        /// write the configuration to it, and close the file.
        /// </summary>
        /// <param name="path">the path to the file where to export the configuration</param>
        protected override bool DoExport(string path, int index)
        {
            try
            {
                // Collects the entries named by m_keys with their values unconverted and works on
                // a copy of that table.
                Hashtable data = (Hashtable)DataDictionary.GetDataCollectionWithNoConversion(this.m_data, this.m_keys, null).Clone();

                // The false argument overwrites any existing file instead of appending to it.
                StreamWriter sw = new StreamWriter(path, false);
                // SortedList orders the entries by key, so for example "Guard Interval" is written
                // before "Mode".
                SortedList sortedList = new SortedList(data);

                this.ConvertCollectionToString(sw, sortedList, "");
                // Adds an empty line at the end; import skips it because it splits into fewer than
                // two fields.
                sw.WriteLine();

                sw.Close();
                // Any exception while collecting or writing lands in the catch below and is
                // reported as false.
                return true;
            }
            catch { return false; }
            
        }

        /// <summary>
        /// Perform the import of the configuration. This method should open the provided file,
        /// parse its contents and place the configuration in the data dictionary, and close the file.
        /// </summary>
        /// <param name="path">the path to the file from where to import the configuration</param>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // Declared outside the try so the finally block can close whichever reader is open
            // when a return or exception leaves the try.
            StreamReader sr = null;
            try
            {
                string readLine;
                // Counts recognised scalar lines so the first pass can stop after five of them.
                int parameterNum = 0;

                sr = new StreamReader(path);
                while ((readLine = sr.ReadLine()) != null)
                {
                    // Only the two ends of the line are trimmed; a space after a comma stays in
                    // the value, which is why ParseDemodInfo also accepts " 1/4" and similar.
                    readLine = readLine.TrimStart(new char[] { '\t', ' ' });
                    readLine = readLine.TrimEnd(new char[] { '\t', ' ' });
                    // A comma has no special meaning in a regular expression, so this splits on
                    // every comma; "Mode,Mode1" gives the key "Mode" and the value "Mode1".
                    string[] words = Regex.Split(readLine, COMMA);
                    // Blank lines and lines without a comma give one field and are skipped.
                    if (words.Length >= 2)
                    {
                        string key = words[0];
                        string val = words[1];
                        if (key.Equals("Mode"))
                        {
                            // The parse result becomes the import flag; an unknown mode text ends
                            // the import at once.
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                            parameterNum++;
                        }
                        else if (key.Equals("Guard Interval"))
                        {
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                            parameterNum++;
                        }
                        else if (key.Equals("Segment Num"))
                        {
                            // Both segment count parameters get the same value; "Segment Num" is
                            // later compared with the sum of the per-super-segment counts.
                            m_data.SafeGet<IIntParameter>("Segment Num").Value = Convert.ToInt32(val);
                            m_data.SafeGet<IIntParameter>("SegNumTmm").Value = Convert.ToInt32(val);
                            parameterNum++;
                        }
                        else if (key.Equals("SuperSeg Num"))
                        {
                            // Arrays for the two super-segment vectors are sized here, so this
                            // line must be read before the second pass fills them.
                            m_SuperSegNum = Convert.ToInt32(val);
                            m_data.SafeGet<IIntParameter>("SuperSeg Num").Value = m_SuperSegNum;
                            parameterNum++;

                            m_superSegTypeV = new int[m_SuperSegNum];
                            m_superSegTypeVtoExp = new string[m_SuperSegNum];
                            m_segNumPerSuperSegV = new int[m_SuperSegNum];
                        }
                        else if (key.Equals("TypeA Num"))
                        {
                            m_TypeANum = Convert.ToInt32(val);
                            m_data.SafeGet<IIntParameter>("TypeA Num").Value = m_TypeANum;
                            parameterNum++;
                        }
                    }
                    // A key that appears twice is counted twice, so five recognised lines end the
                    // pass even if one key was never seen.
                    if (parameterNum >= 5)
                        break;
                }
                sr.Close();

                // With no super segments there is nothing to size the vectors by, so the import
                // stops.
                if (m_SuperSegNum == 0)
                    return false;

				parameterNum = 0;
				// Second pass: reopens the file from the start because the vector lines may come
				// before the scalar ones.
				sr = new StreamReader(path);
                while ((readLine = sr.ReadLine()) != null)
                {
                    readLine = readLine.TrimStart(new char[] { '\t', ' ' });
                    readLine = readLine.TrimEnd(new char[] { '\t', ' ' });
                    string[] words = Regex.Split(readLine, COMMA);
                    if (words.Length >= 2)
                    {
                        string key = words[0];
                        if (key.Equals("Vector-SuperSeg Type") || key.Equals("Vector-Seg Num Per SuperSeg"))
                        {
                            // These rows must hold exactly one value per super segment; with
                            // SuperSeg Num 3 the line needs four fields including the key.
                            if (words.Length != m_SuperSegNum + 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            // Copies the values that follow the key into their own array.
                            string[] val = new string[words.Length - 1];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                            parameterNum++;
                        }
                        // Stops once both super-segment vectors have been parsed.
                        if (parameterNum >= 2)
                            break;
                    }
                }
                sr.Close();

                // Type A super segments are counted in partialRepNum while the segment counts of
                // the other types are summed; types A,B,B with counts 1,6,6 give partialRepNum 1
                // and segNumPerSuperSeg 12.
                int segNumPerSuperSeg = 0;
                int partialRepNum = 0;
                for (int vecPos = 0; vecPos < m_superSegTypeV.Length; vecPos++ )
                {
                    if (m_superSegTypeV[vecPos] == 0)
                        partialRepNum++;
                    else
                        segNumPerSuperSeg += m_segNumPerSuperSegV[vecPos];
                }

                // Third pass reads the whole file; if a key appears twice, its later line is
                // parsed again and replaces the earlier array.
                sr = new StreamReader(path);
                while ((readLine = sr.ReadLine()) != null)
                {
                    readLine = readLine.TrimStart(new char[] { '\t', ' ' });
                    readLine = readLine.TrimEnd(new char[] { '\t', ' ' });
                    string[] words = Regex.Split(readLine, COMMA);
                    if (words.Length >= 2)
                    {
                        string key = words[0];
                        if (key.Equals("Vector-Center SubChannel"))
                        {
                            // Needs at least one value per summed segment; extra values after
                            // those are ignored. With the example above, 12 values are needed.
                            if (segNumPerSuperSeg > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            // Each target array is allocated to the derived count before
                            // ParseDemodVecInfo writes into it.
                            m_ctrSubChanV = new int[segNumPerSuperSeg];
                            string[] val = new string[segNumPerSuperSeg];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                        if (key.Equals("Vector-Center Frequency Difference"))
                        {
                            // One value per summed segment plus one per type A super segment; the
                            // example above needs 12 + 1 = 13 values.
                            if (segNumPerSuperSeg + partialRepNum > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            m_ctrFreqDiffV = new float[segNumPerSuperSeg + partialRepNum];
                            string[] val = new string[segNumPerSuperSeg + partialRepNum];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                        if (key.Equals("Vector-Seg Num Per Layer"))
                        {
                            // Three values per type A super segment, so one type A super segment
                            // needs three values.
                            if (partialRepNum * 3 > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            m_segNumPerLayerV = new int[partialRepNum * 3];
                            string[] val = new string[partialRepNum * 3];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                        if (key.Equals("Vector-Modulation Per Layer"))
                        {
                            if (partialRepNum * 3 > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            m_modPerLayerV = new int[partialRepNum * 3];
                            m_modPerLayerVtoExp = new string[partialRepNum * 3];
                            string[] val = new string[partialRepNum * 3];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                        if (key.Equals("Vector-Partial Reception"))
                        {
                            // One true or false per type A super segment.
                            if (partialRepNum > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            m_partialRecepV = new bool[partialRepNum];
                            string[] val = new string[partialRepNum];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                        if (key.Equals("Vector-Modulation Per Seg"))
                        {
                            // One modulation name per summed segment, 12 in the example above.
                            if (segNumPerSuperSeg > words.Length - 1)
                            {
                                m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = false;
                                return false;
                            }
                            m_modPerSegV = new int[segNumPerSuperSeg];
                            m_modPerSegVtoExp = new string[segNumPerSuperSeg];
                            string[] val = new string[segNumPerSuperSeg];
                            for (int i = 0; i < val.Length; i++)
                            {
                                val[i] = words[i + 1];
                            }
                            m_data.SafeGet<IBooleanParameter>("Import File Valid").Value = this.ParseDemodVecInfo(key, val);
                            if (!m_data.SafeGet<IBooleanParameter>("Import File Valid").Value)
                                return false;
                        }
                    }
                }
                sr.Close();
            }
            catch
            {
                // Any exception, such as a number Convert cannot parse or a missing file, ends the
                // import with false.
                return false;
            }
            finally
            {
                // Runs on every exit from the try, including the early returns; a second Close on
                // a reader already closed has no further effect.
                if (sr != null)
                    sr.Close();
            }

            // Only a valid import pushes the parsed arrays into the dictionary.
            if (m_data.SafeGet<IBooleanParameter>("Import File Valid").Value == true)
            {
                // The numeric code arrays go to "SuperSeg Type", "Modulation Per Layer" and
                // "Modulation Per Seg", the other vectors to their "Vector-" names.
                m_data.SafeGet<SAListParameter<int>>("SuperSeg Type").Value = new SAListValue<int>(m_superSegTypeV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg").Value = new SAListValue<int>(m_segNumPerSuperSegV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Center SubChannel").Value = new SAListValue<int>(m_ctrSubChanV);
                m_data.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference").Value = new SAListValue<float>(m_ctrFreqDiffV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer").Value = new SAListValue<int>(m_segNumPerLayerV);
                m_data.SafeGet<SAListParameter<int>>("Modulation Per Layer").Value = new SAListValue<int>(m_modPerLayerV);
                m_data.SafeGet<SAListParameter<bool>>("Vector-Partial Reception").Value = new SAListValue<bool>(m_partialRecepV);
                m_data.SafeGet<SAListParameter<int>>("Modulation Per Seg").Value = new SAListValue<int>(m_modPerSegV);

                // The text arrays keep the spelling found in the file, such as "qpsk" rather than
                // "QPSK".
                m_data.SafeGet<SAListParameter<String>>("Vector-SuperSeg Type").Value = new SAListValue<String>(m_superSegTypeVtoExp);
                m_data.SafeGet<SAListParameter<String>>("Vector-Modulation Per Layer").Value = new SAListValue<String>(m_modPerLayerVtoExp);
                m_data.SafeGet<SAListParameter<String>>("Vector-Modulation Per Seg").Value = new SAListValue<String>(m_modPerSegVtoExp);
            }
            // Reached only when all three passes finish; the early returns above skip the restart.
            m_meas.AbortAndRestart();
            return m_data.SafeGet<IBooleanParameter>("Import File Valid").Value;
        }

        /// <summary>
        /// Writes each entry of the collection as one comma separated line: the header and key,
        /// followed by the value or, for list and array values, by each element.
        /// </summary>
        /// <param name="tw">the writer of the file to save the configuration to</param>
        /// <param name="d">the entries to write</param>
        /// <param name="header">the text written in front of each key</param>
        protected virtual void ConvertCollectionToString(TextWriter tw, IDictionary d, String header)
        {
            // Without a writer nothing is written.
            if (tw == null)
                return;

            foreach (DictionaryEntry vDE in d)
            {
                // The header is written straight in front of the key with no separator; DoExport
                // passes an empty header.
                tw.Write(header + vDE.Key);

                // Each branch writes a comma before every element and ends the line with RET, so a
                // list [A,B] under "Vector-SuperSeg Type" becomes "Vector-SuperSeg Type,A,B"; an
                // empty list leaves just the key.
                if (vDE.Value is IParameterArray)
                {
                    IParameterArray vA = (IParameterArray)vDE.Value;
                    foreach (IParameter vP in vA)
                    {
                        tw.Write(COMMA);
                        // Writes the value held by each parameter of the array, not the parameter
                        // object itself.
                        tw.Write(((IDataObject)vP).Value);
                    }
                    tw.Write(RET);
                }
                else if (vDE.Value is ListValue)
                {
                    ListValue lv = (ListValue)vDE.Value;
                    // The list value is turned into an array and written element by element.
                    Array array = lv.ToArray();
                    foreach (object v in array)
                    {
                        tw.Write(COMMA);
                        tw.Write(v);
                    }
                    tw.Write(RET);
                }
                else if (vDE.Value is Array)
                {
                    Array v = (Array)vDE.Value;
                    foreach (object item in v)
                    {
                        tw.Write(COMMA);
                        tw.Write(item);
                    }
                    tw.Write(RET);
                }
                else if (vDE.Value is Agilent.Common.MemoryManager.ArraySegmentEx<float>)
                {
                    Agilent.Common.MemoryManager.ArraySegmentEx<float> v = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)vDE.Value;
                    foreach (float v2 in v)
                    {
                        object v3 = v2;
                        tw.Write(COMMA);
                        tw.Write(v3);
                    }
                    tw.Write(RET);
                }
                else if (vDE.Value is Agilent.Common.MemoryManager.ArraySegmentEx<double>)
                {
                    Agilent.Common.MemoryManager.ArraySegmentEx<double> v = (Agilent.Common.MemoryManager.ArraySegmentEx<double>)vDE.Value;
                    foreach (double v2 in v)
                    {
                        object v3 = v2;
                        tw.Write(COMMA);
                        tw.Write(v3);
                    }
                    tw.Write(RET);
                }
                else
                {
                    // Any other value is written as a single field after the key.
                    tw.Write(COMMA);
                    tw.Write(vDE.Value);
                    tw.Write(RET);
                }
            }
        }

        /// <summary>
        /// Parses the mode and guard interval demodulation parameters.
        /// </summary>
        /// <param name="key">The extracted configuration key</param>
        /// <param name="val">The extracted configuration value</param>
        protected bool ParseDemodInfo(String key, String val)
        {
            // Stays true only when both the key and the value are recognised.
            bool isValid = true;
            switch (key)
            {
                case "Mode":
                    // Matching is exact and case sensitive; "Mode1" and "1" both select Mode1.
                    switch (val)
                    {
                        case "Mode1":
                        case "1":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value = ISDBTModeParamStateFactory.enumMode.Mode1;
                            break;
                        case "Mode2":
                        case "2":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value = ISDBTModeParamStateFactory.enumMode.Mode2;
                            break;
                        case "Mode3":
                        case "3":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value = ISDBTModeParamStateFactory.enumMode.Mode3;
                            break;
                        default:
                            isValid = false;
                            break;
                    }
                    break;
                case "Guard Interval":
                    switch (val)
                    {
                        // Each fraction is accepted with or without one leading space, because the
                        // space after the comma is not trimmed on import.
                        case "1/4":
                        case " 1/4":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_4;
                            // Stores the text as read, leading space included, next to the enum
                            // choice on "GI".
                            m_data.SafeGet<IStringParameter>("Guard Interval").Value = val;
                            break;
                        case "1/8":
                        case " 1/8":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_8;
                            m_data.SafeGet<IStringParameter>("Guard Interval").Value = val;
                            break;
                        case "1/16":
                        case " 1/16":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_16;
                            m_data.SafeGet<IStringParameter>("Guard Interval").Value = val;
                            break;
                        case "1/32":
                        case " 1/32":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_32;
                            m_data.SafeGet<IStringParameter>("Guard Interval").Value = val;
                            break;
                        default:
                            isValid = false;
                            break;
                    }
                    break;
                // A key other than the two handled here is reported as invalid.
                default:
                    isValid = false;
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Parses the Vector Info parameters.
        /// </summary>
        /// <param name="key">The extracted configuration key</param>
        /// <param name="val">The extracted configuration value</param>
        protected bool ParseDemodVecInfo(String key, String[] val)
        {
            // Walks the entries of the given vector, sets its array from them and returns false if
            // any entry is not recognised.
            int iContVec = 0;
            bool isValid = true;
            switch (key)
            {
                case "Vector-SuperSeg Type":
                    iContVec = 0;
                    // Loops over m_SuperSegNum entries; DoImport has already checked that val
                    // holds exactly that many.
                    while (iContVec < m_SuperSegNum)
                    {
                        // ToUpper makes the match case insensitive, so "a" counts as type A.
                        switch (val[iContVec].ToUpper())
                        {
                            case "A":
                            case "0":
                                m_superSegTypeV[iContVec] = 0;
                                m_superSegTypeVtoExp[iContVec] = val[iContVec];
                                break;
                            case "B":
                            case "1":
                                m_superSegTypeV[iContVec] = 1;
                                m_superSegTypeVtoExp[iContVec] = val[iContVec];
                                break;
                            default:
                                // An unknown entry marks the result invalid but the loop still
                                // parses the rest.
                                isValid = false;
                                break;
                        }
                        iContVec++;
                    }
                    break;
                case "Vector-Seg Num Per SuperSeg":
                    // The counts must add up to "Segment Num" from the first pass; counts 1,6,6
                    // are valid only when Segment Num is 13.
                    int segNumPerSuperSeg = 0;
                    iContVec = 0;
                    while (iContVec < m_SuperSegNum)
                    {
                        m_segNumPerSuperSegV[iContVec] = Convert.ToInt32(val[iContVec]);
                        segNumPerSuperSeg += m_segNumPerSuperSegV[iContVec];
                        iContVec++;
                    }
                    if (segNumPerSuperSeg != m_data.SafeGet<IIntParameter>("Segment Num").Value)
                        isValid = false;
                    break;
                // The target arrays for this and the following keys were sized by DoImport to
                // val.Length.
                case "Vector-Center SubChannel":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        m_ctrSubChanV[iContVec] = Convert.ToInt32(val[iContVec]);
                        iContVec++;
                    }
                    break;
                case "Vector-Center Frequency Difference":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        m_ctrFreqDiffV[iContVec] = (float)Convert.ToDouble(val[iContVec]);
                        iContVec++;
                    }
                    break;
                case "Vector-Seg Num Per Layer":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        m_segNumPerLayerV[iContVec] = Convert.ToInt32(val[iContVec]);
                        iContVec++;
                    }
                    break;
                case "Vector-Modulation Per Layer":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        // Names are matched case insensitively and coded 1 for QPSK, 2 for 16QAM
                        // and 3 for 64QAM.
                        switch (val[iContVec].ToUpper())
                        {
                            case "QPSK":
                                m_modPerLayerV[iContVec] = 1;
                                m_modPerLayerVtoExp[iContVec] = val[iContVec];
                                break;
                            case "16QAM":
                                m_modPerLayerV[iContVec] = 2;
                                m_modPerLayerVtoExp[iContVec] = val[iContVec];
                                break;
                            case "64QAM":
                                m_modPerLayerV[iContVec] = 3;
                                m_modPerLayerVtoExp[iContVec] = val[iContVec];
                                break;
                            default:
                                isValid = false;
                                break;
                        }
                        iContVec++;
                    }
                    break;
                case "Vector-Partial Reception":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        // Accepts "true" or "false" in any letter case; any other text makes the
                        // result invalid.
                        if (val[iContVec].ToLower().Equals("true"))
                            m_partialRecepV[iContVec] = true;
                        else if (val[iContVec].ToLower().Equals("false"))
                            m_partialRecepV[iContVec] = false;
                        else
                            isValid = false;
                        iContVec++;
                    }
                    break;
                case "Vector-Modulation Per Seg":
                    iContVec = 0;
                    while (iContVec < val.Length)
                    {
                        // Uses the same codes as the per-layer modulation, one entry per summed
                        // segment.
                        switch (val[iContVec].ToUpper())
                        {
                            case "QPSK":
                                m_modPerSegV[iContVec] = 1;
                                m_modPerSegVtoExp[iContVec] = val[iContVec];
                                break;
                            case "16QAM":
                                m_modPerSegV[iContVec] = 2;
                                m_modPerSegVtoExp[iContVec] = val[iContVec];
                                break;
                            case "64QAM":
                                m_modPerSegV[iContVec] = 3;
                                m_modPerSegVtoExp[iContVec] = val[iContVec];
                                break;
                            default:
                                isValid = false;
                                break;
                        }
                        iContVec++;
                    }
                    break;
                // A key other than the seven handled here is reported as invalid.
                default:
                    isValid = false;
                    break;
            }
            return isValid;
        }

    }
}
