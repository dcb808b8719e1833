/*
 * Serializes DVB-T2 EVM measurement results, saves and loads a PLP configuration as
 * comma-separated "key,value..." text lines against a shared DataDictionary, and supplies a step
 * provider for a scale-division control. The result serializer emits the fetched result vectors by
 * index, with slot 0 skipped and slot 1 taken from the measurement's scalar results. The config
 * serializer exports the values of its keys as sorted rows and imports them in two passes over the
 * file. The first pass sets the scalar demodulation parameters and the PLP count, which sizes a
 * set of per-PLP field arrays. The second pass fills those arrays from "Vector-" rows through
 * ParsePLPConfigInfo. When the "Import File Valid" flag survives both passes, DoImport copies the
 * arrays into list parameters and restarts the measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BriroDor.Application;
using BriroDor.BackusDsp;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    #region Class T2EvmMeasResultSerializer
    public class T2EvmMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// The "MeasReadFetch" list parameter array; its Size decides how many result indices
        /// AddResults visits.
        /// </summary>
        private SAListParameterArray<float> m_resultsVectors;
        private T2EVMMeasurement m_meas;

        public T2EvmMeasResultSerializer(object measSyncObject, string[] keys,
                                      DataDictionary dic, T2EVMMeasurement theMeas, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Looked up once at construction and reused by every AddResults call.
            m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_meas = theMeas;
        }

        /// <summary>
        /// Emits one result per index of the fetched array, except index 0, which is skipped. Index
        /// 1 is not read from the array but recomputed by the measurement. Example: Size 4 adds
        /// indices 1, 2 and 3, with 1 coming from UpdateScalarResults and 2 and 3 from the stored
        /// vectors. A Size of 0 or 1 adds nothing.
        /// </summary>
        protected override void AddResults()
        {
            for (int i = 0; i < m_resultsVectors.Size; i++)
            {
                if (i == 0)
                {
                    continue;
                }
                else if (i == 1)
                {
                    // The scalar results are produced by the measurement when serialization runs,
                    // not read from the stored vector at index 1.
                    object result = m_meas.UpdateScalarResults();                    
                    AddMeasResult(1, result);
                    continue;
                }
                AddMeasResult(i, m_resultsVectors[i].Value);
            }
        }

    }
    #endregion


#region Class T2PLPConfigSerializer
    /// <summary>
    /// Writes the dictionary values for its keys to a CSV file and reads such a file back into
    /// demodulation and per-PLP parameters. The m_ arrays are working state that DoImport and
    /// ParsePLPConfigInfo share during an import.
    /// </summary>
    public class T2PLPConfigSerializer : DataSerializerBase
    {
        /// <summary>
        /// RET ends each exported row. COMMA separates the fields on export and is also the
        /// Regex.Split pattern on import, where a comma has no special regex meaning.
        /// </summary>
        protected const string RET = "\r\n";
        protected const string COMMA = ",";
        private T2EVMMeasurement m_meas;
        private DataDictionary m_data;
        private string[] m_keys;
        /// <summary>
        /// PLP count read from the "PLP Num" row. It sizes every per-PLP array and fixes the field
        /// count that each vector row must have (count + 1).
        /// </summary>
        int m_PLPNum;
        /// <summary>
        /// Numeric codes per PLP, indexed 0..m_PLPNum-1 and filled by ParsePLPConfigInfo during the
        /// second import pass.
        /// </summary>
        int[] m_IDV;
        int[] m_TypeV;
        int[] m_StartV;
        int[] m_modV;
        bool[] m_rotV;
        int[] m_codV;
        bool[] m_FECTypeV;
        int[] m_FECBlockV;
        int[] m_TimeILLenV;

        /// <summary>
        /// The text of each enum-like entry exactly as it appeared in the file, later stored in the
        /// string "Vector-" list parameters.
        /// </summary>
        string[] m_TypeVtoExp;
        string[] m_modVtoExp;
        string[] m_codVtoExp;
        string[] m_FECTypeVtoExp;

        public T2PLPConfigSerializer(T2EVMMeasurement meas, string[] keys, DataDictionary dic, string appName, string measName)
        {
            m_meas = meas;
            m_data = dic;
            m_keys = keys;

            // File dialog settings; the initial folder is appName + "\data\" + measName.
            FileNameFilter = "DVBT2 Config(*.csv)|*.csv";
            FileExtension = "csv";
            FilePrefix = "DVBT2Config";
            InitialDirectory = appName + "\\data\\" + measName;
        }

        /// <summary>
        /// Takes a cloned snapshot of the values for m_keys and writes one row per key through
        /// ConvertCollectionToString. Any exception makes the method return false.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            try
            {
                //get the data we want to save
                Hashtable keyValues = (Hashtable)DataDictionary.GetDataCollectionWithNoConversion(m_data, m_keys, null).Clone();

                StreamWriter sw = new StreamWriter(path, false);

                // SortedList orders the rows by key with the default comparer, so the file lists
                // keys in a fixed order and not in hash order.
                SortedList ordered = new SortedList(keyValues);
                ConvertCollectionToString(sw, ordered, "");
                sw.WriteLine();

                sw.Close();
                return true;
            }
            catch
            {
                return false;

            }
        }
        /// <summary>
        /// Auto tune is switched off and the L1 results are marked invalid before the file is read,
        /// so these two changes remain even when the import fails. The file is read twice so that
        /// the per-PLP arrays are already sized when vector rows are parsed, whatever the row
        /// order. The result is false on any exception or a zero PLP count; otherwise it is the
        /// final "Import File Valid" flag.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag")).Value = false;
            m_meas.L1ResultsInvalid = true;
            try
            {
                StreamReader sr = new StreamReader(path);
                string s;
                int found = 0;
                bool setVersion = false;
                bool setTransMode = false;

                while ((s = sr.ReadLine()) != null)
                {
                    // Only tabs and spaces at the ends of the line are removed. Fields inside the
                    // line keep their spaces, so "Guard Interval, 1/4" yields the value " 1/4".
                    s = s.TrimStart(new char[] { '\t', ' ' });
                    s = s.TrimEnd(new char[] { '\t', ' ' });
                    // A line "FFT Size,8K" splits into ["FFT Size", "8K"]. Lines with fewer than
                    // two fields are ignored, and any fields past the second are ignored in this
                    // pass.
                    string[] temp = Regex.Split(s, COMMA);

                    if (temp.Length >= 2)
                    {
                        string key = temp[0];
                        string value = temp[1];
                        // Each enum-parsed key overwrites "Import File Valid" with its own result.
                        // After this pass the flag therefore reflects only the last such key that
                        // was read.
                        if (key.Equals("Version"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                            setVersion = true;
                        }
                        else if (key.Equals("Transmission Mode"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                            setTransMode = true;
                        }
                        else if (key.Equals("Carrier Mode"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("Data Symbols"))
                        {
                            ((IParameter<int>)m_data.SafeGet<IIntParameter>("Data Symbols")).Value = Convert.ToInt32(value);
                            found++;
                        }
                        else if (key.Equals("FFT Size"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("Guard Interval"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("L1Post Modulation"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("PAPR"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("Pilot Pattern"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, value);
                            found++;
                        }
                        else if (key.Equals("PLP Num"))
                        {
                            // Every per-PLP array is reallocated here at the new count. A negative
                            // count makes array creation throw, which ends in the outer catch.
                            m_PLPNum = Convert.ToInt32(value);

                            ((IParameter<int>)m_data.SafeGet<IIntParameter>("PLP Num")).Value = m_PLPNum;

                            m_IDV = new int[m_PLPNum];
                            m_TypeV = new int[m_PLPNum];
                            m_StartV = new int[m_PLPNum];
                            m_modV = new int[m_PLPNum];
                            m_rotV = new bool[m_PLPNum];
                            m_codV = new int[m_PLPNum];
                            m_FECTypeV = new bool[m_PLPNum];
                            m_FECBlockV = new int[m_PLPNum];
                            m_TimeILLenV = new int[m_PLPNum];
                            m_TypeVtoExp = new string[m_PLPNum];
                            m_modVtoExp = new string[m_PLPNum];
                            m_codVtoExp = new string[m_PLPNum];
                            m_FECTypeVtoExp = new string[m_PLPNum];
                            found++;

                        }
                        else if (key.Equals("SubSlices Num"))
                        {
                            ((IParameter<int>)m_data.SafeGet<IIntParameter>("SubSlices Num")).Value = Convert.ToInt32(value);
                            found++;
                        }
                        else if (key.Equals("SubSlice Interval"))
                        {
                            ((IParameter<int>)m_data.SafeGet<IIntParameter>("SubSlice Interval")).Value = Convert.ToInt32(value);
                            found++;
                        }
                    }

                    // There are twelve recognized keys, so a file that lists each once ends the
                    // scan right after the last of them. A repeated key also counts, so duplicates
                    // can end the pass earlier.
                    if (found >= 12)
                        break;
                }
                sr.Close();

                // Defaults are applied when the file has no such row: Version111 for the version
                // and SISO for the transmission mode.
                if (!setVersion)
                {
                    ((IDataObject)m_data.SafeGet<IEnumParameter>("Version")).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version111;
                }

                if (!setTransMode)
                {
                    ((IDataObject)m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value = StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO;
                }

                // Without a PLP count there is nothing to size the vector rows against. The method
                // returns here without the restart that runs at the end.
                if (m_PLPNum == 0)
                {
                    return false;
                }

                // The second pass reopens the file from the start, so vector rows placed before
                // "PLP Num" are still read.
                sr = new StreamReader(path);

                while ((s = sr.ReadLine()) != null)
                {
                    s = s.TrimStart(new char[] { '\t', ' ' });
                    s = s.TrimEnd(new char[] { '\t', ' ' });
                    string[] temp = Regex.Split(s, COMMA);

                    if (temp.Length >= 2)
                    {
                        string key = temp[0];
                        if (key.Equals("Vector-FEC Block Num") || key.Equals("Vector-FEC Type") || key.Equals("Vector-PLP ID") || key.Equals("Vector-PLP Modulation") ||
                            key.Equals("Vector-PLP Rotation") || key.Equals("Vector-PLP Start") || key.Equals("Vector-PLP Type") || key.Equals("Vector-Time IL Length") || key.Equals("Vector-PLP Code Rate"))
                        {
                            // A row needs exactly one value per PLP after its key. Example: with a
                            // count of 2, "Vector-PLP ID,0,1" has 3 fields and passes; "Vector-PLP
                            // ID,0" fails and marks the import invalid.
                            if (temp.Length == m_PLPNum + 1)
                            {
                                string[] tempval = new string[temp.Length - 1];
                                for (int i = 0; i < tempval.Length; i++)
                                {
                                    tempval[i] = temp[i + 1];
                                }
                                ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParsePLPConfigInfo(key, tempval);
                            }
                            else
                            {
                                ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = false;
                            }
                        }
                    }

                    // The pass stops at the first line where the flag is false. If the first pass
                    // already left it false, the loop stops after one line.
                    if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == false)
                    {
                        break;
                    }
                }
                sr.Close();


            }
            catch
            {
                return false;
            }

            // Parameters are updated only for a valid import. Numeric codes for type, modulation,
            // code rate and FEC type go to the "... Vec" keys, and their file text goes to the
            // matching "Vector-" keys. ID, start, rotation, time IL length and FEC block count go
            // straight to their "Vector-" keys.
            if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == true)
            {
                m_data.SafeGet<SAListParameter<int>>("Vector-PLP ID").Value = new SAListValue<int>(m_IDV);
                m_data.SafeGet<SAListParameter<int>>("PLP Type Vec").Value = new SAListValue<int>(m_TypeV);
                m_data.SafeGet<SAListParameter<int>>("Vector-PLP Start").Value = new SAListValue<int>(m_StartV);
                m_data.SafeGet<SAListParameter<int>>("PLP Modulation Vec").Value = new SAListValue<int>(m_modV);
                m_data.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation").Value = new SAListValue<bool>(m_rotV);
                m_data.SafeGet<SAListParameter<int>>("PLP Code Rate Vec").Value = new SAListValue<int>(m_codV);
                m_data.SafeGet<SAListParameter<bool>>("FEC Type Vec").Value = new SAListValue<bool>(m_FECTypeV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Time IL Length").Value = new SAListValue<int>(m_TimeILLenV);
                m_data.SafeGet<SAListParameter<int>>("Vector-FEC Block Num").Value = new SAListValue<int>(m_FECBlockV);

                m_data.SafeGet<SAListParameter<string>>("Vector-PLP Type").Value = new SAListValue<string>(m_TypeVtoExp);
                m_data.SafeGet<SAListParameter<string>>("Vector-PLP Modulation").Value = new SAListValue<string>(m_modVtoExp);
                m_data.SafeGet<SAListParameter<string>>("Vector-PLP Code Rate").Value = new SAListValue<string>(m_codVtoExp);
                m_data.SafeGet<SAListParameter<string>>("Vector-FEC Type").Value = new SAListValue<string>(m_FECTypeVtoExp);

                // With a single PLP, its values are also copied into the scalar parameters. The
                // FEC type flag becomes 1 for short and 0 for normal.
                if (m_PLPNum == 1)
                {
                    ((IDataObject)m_data.SafeGet<IEnumParameter>("PLP Mod")).Value = m_modV[0];
                    ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PLP Rotation")).Value = m_rotV[0];
                    ((IDataObject)m_data.SafeGet<IEnumParameter>("PLP Cod")).Value = m_codV[0];
                    ((IParameter<int>)m_data.SafeGet<IIntParameter>("FEC Block Num")).Value = m_FECBlockV[0];
                    ((IDataObject)m_data.SafeGet<IEnumParameter>("FEC Type")).Value = m_FECTypeV[0] ? 1 : 0;
                    ((IParameter<int>)m_data.SafeGet<IIntParameter>("Time IL Len")).Value = m_TimeILLenV[0];
                    
                }

            }

            // Runs for valid and invalid imports alike, but is never reached after an exception or
            // a zero PLP count.
            m_meas.AbortAndRestart();
            return ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value;

        }
        /// <summary>
        /// Writes each entry as header + key, then ", value" for every element, then CRLF. This is
        /// the row format DoImport reads back. Example: a scalar 2 under "PLP Num" gives "PLP
        /// Num,2", and an array {0,1} under "Vector-PLP ID" gives "Vector-PLP ID,0,1". The type
        /// tests run in order, so a value matching more than one kind is written by the first
        /// branch that fits.
        /// </summary>
        protected virtual void ConvertCollectionToString(TextWriter tw, IDictionary d, string header)
        {
            // Ensure that the textwriter is valid
            if (tw == null)
                return;

            foreach (DictionaryEntry de in d)
            {
                tw.Write(header + de.Key);
                // Parameter arrays write each element's Value and not the parameter object itself.
                if (de.Value is IParameterArray)
                {
                    foreach (IParameter p in (IParameterArray)de.Value)
                    {
                        tw.Write(COMMA);
                        tw.Write(((IDataObject)p).Value);
                    }
                }
                else if (de.Value is Keysight.Ccl.Api.UI.ListValue)
                {
                    Keysight.Ccl.Api.UI.ListValue list = (Keysight.Ccl.Api.UI.ListValue)de.Value;
                    foreach (object v in list.ToArray())
                    {
                        tw.Write(COMMA);
                        tw.Write(v);
                    }
                }
                else if (de.Value is Array)
                {
                    foreach (object v in (Array)de.Value)
                    {
                        tw.Write(COMMA);
                        tw.Write(v);
                    }
                }
                else if (de.Value is Agilent.Common.MemoryManager.ArraySegmentEx<float>)
                {
                    foreach (float v in (Agilent.Common.MemoryManager.ArraySegmentEx<float>)de.Value)
                    {
                        object temp = (object)v;
                        tw.Write(COMMA);
                        tw.Write(temp);
                    }
                }
                else if (de.Value is Agilent.Common.MemoryManager.ArraySegmentEx<double>)
                {
                    foreach (double v in (Agilent.Common.MemoryManager.ArraySegmentEx<double>)de.Value)
                    {
                        object temp = (object)v;
                        tw.Write(COMMA);
                        tw.Write(temp);
                    }
                }
                else
                {
                    tw.Write(COMMA);
                    tw.Write(de.Value);
                }

                tw.Write(RET);
            }
        }

        /// <summary>
        /// Maps one demodulation text value onto its enum parameter and returns false when the key
        /// or the value is not recognized, leaving the parameter unchanged. Values are compared in
        /// upper case, so "8k" and "8K" are both accepted. Some dictionary keys differ from the
        /// file keys: FFT Size goes to "FFTSize", Guard Interval to "GI" and L1Post Modulation to
        /// "L1Post Mod".
        /// </summary>
        protected bool ParseDemodInfo(string key, string val)
        {
            bool ret = true;
            switch (key)
            {
                case "Version":
                    // Three spellings are accepted for each version, for example "V111", "1.1.1"
                    // or "version111".
                    switch (val.ToUpper())
                    {
                        case "VERSION111":
                        case "V111":
                        case "1.1.1":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Version")).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version111;
                            break;
                        case "VERSION121":
                        case "V121":
                        case "1.2.1":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Version")).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version121;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "Transmission Mode":
                    switch (val.ToUpper())
                    {
                        case "SISO":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value = StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO;
                            break;
                        case "MISO":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value = StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "Carrier Mode":
                    switch (val.ToUpper())
                    {
                        case "NORMAL":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Carrier Mode")).Value = enumCarrierMode.Normal;
                            break;
                        case "EXTENDED":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Carrier Mode")).Value = enumCarrierMode.Extended;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "FFT Size":
                    switch (val.ToUpper())
                    {
                        case "1K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num1k;
                            break;
                        case "2K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num2k;
                            break;
                        case "4K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num4k;
                            break;
                        case "8K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num8k;
                            break;
                        case "16K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num16k;
                            break;
                        case "32K":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("FFTSize")).Value = enumFFTSize.car_num32k;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "Guard Interval":
                    // Guard intervals are compared on the raw text, which has no letters to fold.
                    // The leading-space variants cover rows written as "Guard Interval, 1/8",
                    // since fields are not trimmed after the split.
                    switch (val)
                    {
                        case "1/4":                            
                        case " 1/4":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_4;
                            break;
                        case "1/8":
                        case " 1/8":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_8;
                            break;
                        case "1/16":
                        case " 1/16":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_16;
                            break;
                        case "1/32":
                        case " 1/32":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_32;
                            break;
                        case "1/128":
                        case " 1/128":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_128;
                            break;
                        case "19/128":
                        case " 19/128":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_19_128;
                            break;
                        case "19/256":
                        case " 19/256":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("GI")).Value = enumGaurdInterval.GI_19_256;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "L1Post Modulation":
                    switch (val.ToUpper())
                    {
                        case "BPSK":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("L1Post Mod")).Value = enumL1PostMod.BPSK;
                            break;
                        case "QPSK":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("L1Post Mod")).Value = enumL1PostMod.QPSK;
                            break;
                        case "16QAM":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("L1Post Mod")).Value = enumL1PostMod.QAM16;
                            break;
                        case "64QAM":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("L1Post Mod")).Value = enumL1PostMod.QAM64;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "PAPR":
                    switch (val.ToUpper())
                    {
                        case "OFF":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("PAPR")).Value = enumPAPR.OFF;
                            break;
                        case "ACE":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("PAPR")).Value = enumPAPR.ACE;
                            break;
                        case "TR":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("PAPR")).Value = enumPAPR.TR;
                            break;
                        case "ACE_TR":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("PAPR")).Value = enumPAPR.ACE_TR;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                case "Pilot Pattern":
                    switch (val.ToUpper())
                    {
                        case "PP1":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP1;
                            break;
                        case "PP2":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP2;
                            break;
                        case "PP3":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP3;
                            break;
                        case "PP4":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP4;
                            break;
                        case "PP5":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP5;
                            break;
                        case "PP6":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP6;
                            break;
                        case "PP7":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP7;
                            break;
                        case "PP8":
                            ((IDataObject)m_data.SafeGet<IEnumParameter>("Pilot Pattern")).Value = enumPilotPattern.PP8;
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    break;
                // An unknown key reports failure without touching any parameter.
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Fills element i of the array chosen by the key for every PLP index 0..m_PLPNum-1. val
        /// needs at least m_PLPNum entries, which the caller's field-count check guarantees. For
        /// enum-like rows, the text is kept alongside the numeric code. An unrecognized element
        /// sets the result to false, but the loop goes on, and that slot keeps whatever it held
        /// before.
        /// </summary>
        protected bool ParsePLPConfigInfo(string key, string[] val)
        {
            int i = 0;
            bool ret = true;
            switch (key)
            {
                case "Vector-PLP ID":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        m_IDV[i] = Convert.ToInt32(val[i]);
                    }
                    break;
                case "Vector-PLP Type":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        // Codes: COMMON is 0, DATA TYPE 1 is 1 and DATA TYPE 2 is 2. For example,
                        // "Data Type 2" stores 2 and keeps its original casing in m_TypeVtoExp.
                        switch (val[i].ToUpper())
                        {
                            case "COMMON":
                                m_TypeV[i] = 0;
                                m_TypeVtoExp[i] = val[i];
                                break;
                            case "DATA TYPE 1":
                                m_TypeV[i] = 1;
                                m_TypeVtoExp[i] = val[i];
                                break;
                            case "DATA TYPE 2":
                                m_TypeV[i] = 2;
                                m_TypeVtoExp[i] = val[i];
                                break;
                            default:
                                ret = false;
                                break;
                        }
                    }
                    break;
                case "Vector-PLP Start":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        m_StartV[i] = Convert.ToInt32(val[i]);
                    }
                    break;
                case "Vector-PLP Modulation":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        // Codes: QPSK is 0, 16QAM is 1, 64QAM is 2 and 256QAM is 3. This is an
                        // index order distinct from the L1Post modulation enum.
                        switch (val[i].ToUpper())
                        {
                            case "QPSK":
                                m_modV[i] = 0;
                                m_modVtoExp[i] = val[i];
                                break;
                            case "16QAM":
                                m_modV[i] = 1;
                                m_modVtoExp[i] = val[i];
                                break;
                            case "64QAM":
                                m_modV[i] = 2;
                                m_modVtoExp[i] = val[i];
                                break;
                            case "256QAM":
                                m_modV[i] = 3;
                                m_modVtoExp[i] = val[i];
                                break;
                            default:
                                ret = false;
                                break;
                        }
                    }
                    break;
                case "Vector-PLP Rotation":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        // Only "true" or "false" in any case are accepted. Rotation has no text
                        // array, so only the flag is stored.
                        if (val[i].ToLower().Equals("true"))
                        {
                            m_rotV[i] = true;
                        }
                        else if (val[i].ToLower().Equals("false"))
                        {
                            m_rotV[i] = false;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    break;
                case "Vector-PLP Code Rate":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        // Codes: CR1/2 is 0, CR3/5 is 1, CR2/3 is 2, CR3/4 is 3, CR4/5 is 4 and
                        // CR5/6 is 5, following the order listed here.
                        switch (val[i].ToUpper())
                        {
                            case "CR1/2":
                                m_codV[i] = 0;
                                m_codVtoExp[i] = val[i];
                                break;
                            case "CR3/5":
                                m_codV[i] = 1;
                                m_codVtoExp[i] = val[i];
                                break;
                            case "CR2/3":
                                m_codV[i] = 2;
                                m_codVtoExp[i] = val[i];
                                break;
                            case "CR3/4":
                                m_codV[i] = 3;
                                m_codVtoExp[i] = val[i];
                                break;
                            case "CR4/5":
                                m_codV[i] = 4;
                                m_codVtoExp[i] = val[i];
                                break;
                            case "CR5/6":
                                m_codV[i] = 5;
                                m_codVtoExp[i] = val[i];
                                break;
                            default:
                                ret = false;
                                break;
                        }
                    }
                    break;
                case "Vector-FEC Type":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        // "short" stores true and "normal" stores false, case-insensitively. This
                        // is the flag DoImport later turns into 1 or 0 for a single PLP.
                        if (val[i].ToLower().Equals("short"))
                        {
                            m_FECTypeV[i] = true;
                            m_FECTypeVtoExp[i] = val[i];
                        }
                        else if (val[i].ToLower().Equals("normal"))
                        {
                            m_FECTypeV[i] = false;
                            m_FECTypeVtoExp[i] = val[i];
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    break;
                case "Vector-Time IL Length":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        m_TimeILLenV[i] = Convert.ToInt32(val[i]);
                    }
                    break;
                case "Vector-FEC Block Num":
                    for (i = 0; i < m_PLPNum; i++)
                    {
                        m_FECBlockV[i] = Convert.ToInt32(val[i]);
                    }
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }
    }
#endregion

#region ScaleDivStepProvider
    /// <summary>
    /// Supplies increment and decrement steps for a numeric control, using the current value of a
    /// scale-division parameter as the step size.
    /// </summary>
    [DesignerCategory("")]
    public class ScaleDivStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        private IDoubleParameter m_ScaleDiv;
        public ScaleDivStepProvider(IDoubleParameter scaleDiv)
        {
            // The parameter is kept rather than its value, so a changed scale takes effect on the
            // next step.
            m_ScaleDiv = scaleDiv;
        }

        /// <summary>
        /// Moves by exactly one scale division per call; only the sign of stepCount matters, not
        /// its size. Example: with curVal 10 and scale 2, stepCount -3 gives 8, while stepCount 0
        /// or 5 gives 12.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {

            double scale = ((IParameter<double>)m_ScaleDiv).Value;
            double ret = 0;
            if (stepCount < 0)
            {
                ret = curVal - scale;
            }
            else
            {
                ret = curVal + scale;
            }

            return ret;


        }


    }
#endregion
}
