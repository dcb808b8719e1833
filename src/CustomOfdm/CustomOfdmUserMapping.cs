/*
 * Assigns named users to cells of the same OFDM grid and adds each cell's user number into the
 * resource map. It also holds the ResourceMappingUtil helpers that check and expand index strings.
 * CustomOfdmUserMapping keeps its own row table (user name, symbol and subcarrier strings, boost
 * level) with a saved snapshot, using the same Apply, IsChanged and RestoreMapping pattern as the
 * resource mapping; AutoFill can seed its rows from the resource table. Apply rejects duplicate
 * names and numbers users by their position in a list that starts with USER0. It marks cells
 * through AddAllocation, adds the shifted user number to each resource-map entry, and publishes
 * the user names and boost levels.
 */
using System;
using System.Collections.Generic;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmUserMapping : CustomOfdmResourceMappingBase
    {
        readonly IListParameter _userBoostLevel;

        /// <summary>
        /// Rebuilt by each Apply: USER0 at index 0, then each row's user in row order, so a user's
        /// position here is the number written into its cells.
        /// </summary>
        List<string> _userList;
        /// <summary>
        /// Output string that receives _userList joined with commas, so the name order matches the
        /// user numbers stored in the map.
        /// </summary>
        readonly IStringParameter _userNames;

        /// <summary>
        /// Editable table: row i's user name and boost level, paired with the base class's index
        /// strings at the same index; the Saved pair is the snapshot from the last successful
        /// Apply.
        /// </summary>
        readonly IStringParameterArray _userArray;
        readonly IDoubleParameterArray _userBoostLvlArray;
        readonly IStringParameterArray _userArraySaved;
        readonly IDoubleParameterArray _userBoostLvlArraySaved;

        /// <summary>
        /// Count and index strings of the resource allocation table, read only by AutoFill to seed
        /// this table.
        /// </summary>
        readonly IIntParameter _resAllocCount;
        readonly IStringParameterArray _resSymbolIndexArray;
        readonly IStringParameterArray _resSubcarrIndexArray;

        public override bool IsChanged()
        {
            if (_allocCount.Value != _allocCountSaved.Value)
            {
                return true;
            }

            // Only the first count rows are compared; a count mismatch has already returned true
            // above.
            for (int i = 0; i < _allocCount.Value; i++)
            {
                if (_userArray[i].Value != _userArraySaved[i].Value)
                {
                    return true;
                }

                if (_symbolIndexArray[i].Value != _symbolIndexArraySaved[i].Value)
                {
                    return true;
                }

                if (_subcarrIndexArray[i].Value != _subcarrIndexArraySaved[i].Value)
                {
                    return true;
                }

                if (_userBoostLvlArray[i].Value != _userBoostLvlArraySaved[i].Value)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The base class gets this table's count and index-string parameter names; the user-name
        /// and user-boost arrays are appended to _mappingParamArrayNames.
        /// </summary>
        public CustomOfdmUserMapping(IDataDictionary dataDictionary) :
            base(dataDictionary,
                new[]
                {
                    "DemodFlexOfdmUserAllocCount", "DemodFlexOfdmUserSymbolIndexArray",
                    "DemodFlexOfdmUserSubcarrIndexArray"
                })
        {
            _userBoostLevel = dataDictionary.SafeGet<IListParameter>("DemodFlexOfdmBoostUsers");
            _userNames = dataDictionary.SafeGet<IStringParameter>("DemodFlexOfdmUserNames");

            _userArray = dataDictionary.SafeGet<IStringParameterArray>("DemodFlexOfdmUsersArray");
            // This takes its own UserBoostLvl parameter names, separate from the resource mapping's
            // boost array and saved copy.
            _userBoostLvlArray = dataDictionary.SafeGet<IDoubleParameterArray>("DemodFlexOfdmUserBoostLvlArray");
            _userArraySaved = dataDictionary.SafeGet<IStringParameterArray>("DemodFlexOfdmUsersArraySaved");
            _userBoostLvlArraySaved =
                dataDictionary.SafeGet<IDoubleParameterArray>("DemodFlexOfdmUserBoostLvlArraySaved");

            _resAllocCount = dataDictionary.SafeGet<IIntParameter>("DemodFlexOfdmResourceAllocCount");
            _resSymbolIndexArray = dataDictionary.SafeGet<IStringParameterArray>("DemodFlexOfdmSymbolIndexArray");
            _resSubcarrIndexArray =
                dataDictionary.SafeGet<IStringParameterArray>("DemodFlexOfdmSubcarrIndexArray");

            _mappingParamArrayNames.Add("DemodFlexOfdmUsersArray");
            _mappingParamArrayNames.Add("DemodFlexOfdmUserBoostLvlArray");
        }

        public override void AutoFill()
        {
            // Copies the resource table's row count and, row by row, its index strings; boost
            // levels and slots past the count are not touched.
            _allocCount.Value = _resAllocCount.Value;

            for (int i = 0; i < _allocCount.Value; i++)
            {
                // Generated names run User1, User2 and so on, each distinct and different from
                // USER0, so an Apply right after AutoFill passes the duplicate check.
                _userArray[i].Value = "User" + (i + 1);
                _symbolIndexArray[i].Value = _resSymbolIndexArray[i].Value;
                _subcarrIndexArray[i].Value = _resSubcarrIndexArray[i].Value;
            }
        }

        public override void Apply()
        {
            // Check empty resource
            int allocationCount = _allocCount.Value;
            if (allocationCount == 0)
            {
                return;
            }

            // Add USER0
            _userList = new List<string>();
            // Reserving index 0 gives real users numbers from 1, so a zero cell in userMapping can
            // only mean unassigned, which AddAllocation's conflict test depends on.
            _userList.Add("USER0");

            // Check duplicate user
            for (int rowIndex = 0; rowIndex < _allocCount.Value; rowIndex++)
            {
                string user = _userArray[rowIndex].Value;
                // List.Contains compares exactly and case-sensitively: a row named USER0 or
                // repeating an earlier row is rejected, but User0 is not. All rows are checked
                // before any map is built, so a duplicate leaves everything unpublished.
                if (_userList.Contains(user))
                {
                    _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict, $"Duplicate User. Row index: {rowIndex + 1}");
                    return;
                }

                _userList.Add(user);
            }

            // Same grid size as the resource mapping: usable subcarriers (FFT size minus both
            // guards) times result length.
            int subcarrierNum = _fftSize.Value - _guardLower.Value - _guardUpper.Value;
            int dataLength = _resultLength.Value;
            int mapSize = subcarrierNum * dataLength;

            int[] userMapping = new int[mapSize];
            // Zero marks a free cell; since user numbers start at 1, any claimed cell holds at
            // least 8 after the shift in AddAllocation.
            for (int i = 0; i < userMapping.Length; i++)
            {
                userMapping[i] = 0;
            }

            for (int rowIndex = 0; rowIndex < allocationCount; rowIndex++)
            {
                // One bad row stops Apply with nothing published and no snapshot taken.
                if (!AddAllocation(rowIndex, userMapping, subcarrierNum))
                    return;
            }

            // integrate user mapping with existing resource mapping
            int[] resourceMapping = new int[_resourceMap.Value.Length];
            // Each resource code gets the cell's shifted user number added: e.g. resource code 4
            // in a cell owned by the user at list index 2 becomes 4 + 16 = 20. The loop runs over
            // the resource map's length and reads userMapping at the same position.
            for (int i = 0; i < _resourceMap.Value.Length; i++)
            {
                resourceMapping[i] = (int) _resourceMap.Value[i] + userMapping[i];
            }

            _resourceMap.Value = new ListValue(resourceMapping);


            // Written only after the map succeeds, so the names and the numbers in the map come
            // from the same _userList.
            _userNames.Value = string.Join(",", _userList);

            double[] userBoostLevel = new double[_userBoostLvlArray.Size];
            // Every slot of the boost array is published, regardless of the row count.
            for (int i = 0; i < _userBoostLvlArray.Size; i++)
            {
                userBoostLevel[i] = _userBoostLvlArray[i].Value;
            }

            _userBoostLevel.Value = new ListValue(userBoostLevel);

            // The snapshot is taken last, once all outputs are written.
            SaveMapping();
        }

        private void SaveMapping()
        {
            // The count goes first because it sets how many rows each CopyArray call carries.
            _allocCountSaved.Value = _allocCount.Value;
            int allocationCount = _allocCountSaved.Value;

            CopyArray(_userArray, _userArraySaved, allocationCount);
            CopyArray(_symbolIndexArray, _symbolIndexArraySaved, allocationCount);
            CopyArray(_subcarrIndexArray, _subcarrIndexArraySaved, allocationCount);
            CopyArray(_userBoostLvlArray, _userBoostLvlArraySaved, allocationCount);
        }

        public override void RestoreMapping()
        {
            // Reverts to the last applied snapshot; the restored count bounds the row copies that
            // follow.
            _allocCount.Value = _allocCountSaved.Value;
            int allocationCount = _allocCount.Value;

            CopyArray(_userArraySaved, _userArray, allocationCount);
            CopyArray(_symbolIndexArraySaved, _symbolIndexArray, allocationCount);
            CopyArray(_subcarrIndexArraySaved, _subcarrIndexArray, allocationCount);
            CopyArray(_userBoostLvlArraySaved, _userBoostLvlArray, allocationCount);
        }

        /// <summary>
        /// Works like the resource version, but a free cell holds 0 rather than -1 and the value
        /// written is the user's list position shifted left by three bits.
        /// </summary>
        private bool AddAllocation(int rowIndex, int[] userMapping, int subcarrierNum)
        {
            string user = _userArray[rowIndex].Value;

            string symbolIndexStr = _symbolIndexArray[rowIndex].Value;
            string subcarrIndexStr = _subcarrIndexArray[rowIndex].Value;
            if (!ResourceMappingUtil
                .PreviewIndexString(symbolIndexStr, ResourceMappingUtil.IndexType.Symbol))
            {
                int postRow = rowIndex + 1;
                _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                    $"Invalid symbol index string. Row index: {postRow}\nAllocation not applied!");
                return false;
            }

            if (!ResourceMappingUtil.PreviewIndexString(subcarrIndexStr,
                ResourceMappingUtil.IndexType.Subcarrier))
            {
                int postRow = rowIndex + 1;
                _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                    $"Invalid subcarrier index string. Row index: {postRow}\nAllocation not applied!");
                return false;
            }

            int[] indexArray = CalculateIndexArray(symbolIndexStr, subcarrIndexStr, subcarrierNum);
            for (int i = 0; i < indexArray.Length; i++)
            {
                // The row is rejected before any out-of-range write.
                if (indexArray[i] < 0 || indexArray[i] >= userMapping.Length)
                {
                    int postRow = rowIndex + 1;
                    _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                        $"Index out of range. Row index: {postRow}\nAllocation not applied!");
                    return false;
                }

                // Non-zero means an earlier row, or a repeated position in this row, already owns
                // the cell.
                if (userMapping[indexArray[i]] != 0)
                {
                    int postRow = rowIndex + 1;
                    _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                        $"Row {postRow} conflicts with previous rows!\nAllocation not applied!");
                    return false;
                }

                // Shifting by 3 multiplies by 8 and keeps the user number out of the low three
                // bits: the user at list index 1 writes 8, the one at index 3 writes 24.
                userMapping[indexArray[i]] = _userList.IndexOf(user) << 3;
            }

            return true;
        }
    }

    /// <summary>
    /// Stateless helpers: PreviewIndexString checks an index string's form, and ParseIndex expands
    /// a string into integers.
    /// </summary>
    public static class ResourceMappingUtil
    {
        public enum IndexType
        {
            Symbol,
            Subcarrier
        };

        /// <summary>
        /// Symbol strings allow only digits, colons and commas; the subcarrier pattern also allows
        /// '-', so subcarrier entries can carry a minus sign.
        /// </summary>
        private static string SymbolRegexPattern = "^[0-9:,]+$";

        private static string SubcarrierRegexPattern = "^[0-9:,-]+$";

        public static bool PreviewIndexString(string indexString, IndexType type)
        {
            // The whole-string check comes first: spaces, letters or an empty string fail here
            // before any splitting.
            if (!System.Text.RegularExpressions.Regex.IsMatch(indexString, GetRegexPattern(type)))
            {
                return false;
            }

            string[] indexList = indexString.Split(',');
            foreach (string singleString in indexList)
            {
                string trimmedStr = singleString.Trim();
                // An empty piece comes from a leading, trailing or doubled comma, e.g. 1,,3, and
                // rejects the whole string.
                if (string.IsNullOrEmpty(trimmedStr))
                {
                    return false;
                }

                if (!VerifySimpleIndexString(trimmedStr))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Any other IndexType value falls back to the subcarrier pattern.
        /// </summary>
        private static string GetRegexPattern(IndexType indexType)
        {
            switch (indexType)
            {
                case IndexType.Symbol:
                    return SymbolRegexPattern;
                case IndexType.Subcarrier:
                    return SubcarrierRegexPattern;
                default:
                    return SubcarrierRegexPattern;
            }
        }

        /// <summary>
        /// Accepts start:end or start:step:end with integer parts, start strictly below end and a
        /// positive step: e.g. 0:2:10 passes, 5:5 and 10:0 fail, and 1:2:3:4 fails on its part
        /// count.
        /// </summary>
        private static bool VerifySimpleIndexString(string indexStr)
        {
            // An entry with no colon is accepted here without being parsed as a number.
            if (!indexStr.Contains(":"))
            {
                // simple index
                return true;
            }

            // split ':'
            string[] numList = indexStr.Split(':');
            if (numList.Length > 3)
            {
                return false;
            }

            int first;
            if (!int.TryParse(numList[0], out first))
            {
                return false;
            }

            int last;
            // The last part is always the end, so it is numList[1] for two parts and numList[2]
            // for three; with three parts the middle one is the step.
            if (!int.TryParse(numList[numList.Length - 1], out last))
            {
                return false;
            }

            if (first >= last)
            {
                return false;
            }

            if (numList.Length == 3)
            {
                int step;
                if (!int.TryParse(numList[1], out step) || step <= 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Expands a string such as 0,4:6,8:2:12 into 0, 4, 5, 6, 8, 10, 12, in entry order and
        /// keeping duplicates; int.Parse throws FormatException on a part that is not an integer.
        /// </summary>
        public static int[] ParseIndex(string indexString)
        {
            List<int> indexList = new List<int>();
            string[] indexStringList = indexString.Split(',');
            for (int i = 0; i < indexStringList.Length; i++)
            {
                // single index
                if (!indexStringList[i].Contains(":"))
                {
                    indexList.Add(int.Parse(indexStringList[i]));
                    continue;
                }

                string[] indexEntry = indexStringList[i].Split(':');
                int start = int.Parse(indexEntry[0]);
                int end = int.Parse(indexEntry[indexEntry.Length - 1]);
                // With two parts the step defaults to 1, so 4:6 yields 4, 5, 6.
                int step = 1;
                if (indexEntry.Length == 3)
                {
                    step = int.Parse(indexEntry[1]);
                }

                // A zero or negative step would never reach the end, so it is rejected with
                // FormatException instead of looping.
                if (step <= 0)
                {
                    throw new FormatException("Index step must be positive.");
                }

                // The end is inclusive; a long counter lets j += step go past int.MaxValue without
                // wrapping, so a range ending near the top of int still terminates.
                for (long j = start; j <= end; j += step)
                {
                    indexList.Add((int) j);
                }
            }

            return indexList.ToArray();
        }
    }
}
