/*
 * Supplies the text for one displayed result. The constructor ties enable flags to a
 * MeasurementInfo and registers GetResult, which looks the value up in Scalar Results n=1. The EVM
 * Vector maps each enabled hopping frequency to the start of its block in that list, and results
 * selected ahead of this one are skipped. An out-of-range lookup or a set DirtyMarker gives -999.
 */
using System;
using System.Collections.Generic;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IParameter = Keysight.SA.Data.IParameter;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;

namespace BriroDor.Measurements.CombinedWcdma
{
    public class MeasurementInfoMediator {
        private int m_freqIndex;
        private int m_measIndex;
        private int m_resultIndex;

        private string m_unitString;
        private string m_formatString;
        private string m_resultSelectionArrayKey;

        private MeasurementInfo m_measInfo;
        private IDataDictionary m_data;

        public MeasurementInfo MeasurementInfo {
            get {
                return m_measInfo;
            }
        }

        /// <summary>
        /// keys[0] is the per-frequency enable array, read at freqIndex. keys[1] is the result
        /// selection array, read at resultIndex now and kept for GetResult.
        /// </summary>
        public MeasurementInfoMediator(string categoryName, string itemName, string unit, string formatString, IDataDictionary data, string[] keys, string limitKey, int freqIndex, int measIndex, int resultIndex) {
            if (categoryName == null || itemName == null || data == null || keys == null) {
                throw new ArgumentNullException();
            }
            if (keys.Length < 2) {
                throw new ArgumentException("Length of Keys is insufficient.");
            }

            m_freqIndex = freqIndex;
            m_measIndex = measIndex;
            m_resultIndex = resultIndex;

            m_unitString = unit;
            m_formatString = formatString;
            m_resultSelectionArrayKey = keys[1];
            m_data = data;

            m_measInfo = new MeasurementInfo(categoryName, itemName);
            m_measInfo.CategoryEnableData = data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>(keys[0])[freqIndex];
            m_measInfo.MeasEnableData = data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>(keys[1])[resultIndex];
            m_measInfo.UpdateResultHandler = GetResult;
        }

        private string GetResult(MeasurementInfo info) {
            Keysight.SA.Data.IListParameter errorVector = m_data.SafeGet<Keysight.SA.Data.IListParameter>("EVM Vector");
            Keysight.SA.Data.IListParameter hoppingStateList = m_data.SafeGet<Keysight.SA.Data.IListParameter>("Hopping State List");

            // Counts only enabled hopping frequencies before this one, so disabled frequencies
            // take no block. For example, states [true, false, true] with m_freqIndex 2 give block
            // 1.
            int numActiveFreqsActiveAtThisFreq = 0;
            for (int i = 0; i < m_freqIndex; i++) {
                if ((bool)hoppingStateList.Value[i])
                {
                    numActiveFreqsActiveAtThisFreq++;
                }
            }

            int index = GetFirstIndexOfBlock(numActiveFreqsActiveAtThisFreq, errorVector);
            if (index < 0 || DDUtil.ExtractBoolVal(m_data, "DirtyMarker")) {
                return GetFormattedString(-999);
            }

            Keysight.SA.Data.IListParameter resultInfoList = m_data.SafeGet<Keysight.SA.Data.IListParameter>("Scalar Results n=1");
            Keysight.SA.Data.IBooleanParameterArray selectionArray = m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>(m_resultSelectionArrayKey);
            // Skips one entry for each result selected before this one. For example, a block start
            // of 10 with two earlier selections gives index 12.
            for (int i = 0; i < m_resultIndex; i++) {
                if (selectionArray[i].Value) {
                    index += 1;
                }
            }
                        
            if (index < ((ListValue)resultInfoList.Value).Length)
            {
                return GetFormattedString(((ListValue)resultInfoList.Value)[index]);
            }

            return GetFormattedString(-999);
        }

        private string GetFormattedString(object value) {
            string retVal = null;
            if (string.IsNullOrEmpty(m_formatString)) {
                retVal = value.ToString();
            } else {
                retVal = Convert.ToDouble(value).ToString(m_formatString);
            }

            if (!string.IsNullOrEmpty(m_unitString)) {
                retVal += " " + m_unitString;
            }

            return retVal;
        }

        private int GetFirstIndexOfBlock(int freqIndex, Keysight.SA.Data.IListParameter resultInfoList) {
            // Entry 0 is a header count, and the blocks that follow hold three entries each. For
            // example, header 2, block 1 and m_measIndex 0 give 2 + 1 + 3 + 0 = 6, and EVM
            // Vector[6] is returned as the index into the scalar results.
            int ret = Convert.ToInt32(((ListValue)resultInfoList.Value)[0]) + 1 + 3 * freqIndex + m_measIndex;
            if (((ListValue)resultInfoList.Value).Length > ret)
            {
                return Convert.ToInt32(((ListValue)resultInfoList.Value)[ret]);
            }
            return -1;
        }
    }
}
