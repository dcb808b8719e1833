/*
 * Builds per-cell resource-type and modulation maps for a custom OFDM frame from a table of
 * allocation rows, and keeps a saved copy of that table. Apply walks the rows and checks each
 * row's symbol and subcarrier index strings through ResourceMappingUtil. It then turns them into
 * flat cell positions with CalculateIndexArray and marks those cells. Afterwards it fills
 * untouched cells with defaults and publishes both maps plus the boost-level list. Each successful
 * Apply ends by copying the editable arrays into their Saved twins; IsChanged compares the two and
 * RestoreMapping copies the snapshot back, so edits can be detected and undone.
 */
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmResourceMapping : CustomOfdmResourceMappingBase
    {
        /// <summary>
        /// Output list parameter that Apply overwrites with the per-cell modulation codes; the
        /// per-cell resource codes go to the base class's _resourceMap.
        /// </summary>
        readonly IListParameter _modulationMap;
        /// <summary>
        /// Output list parameter that receives every slot of _modBoostLvlArray as a double.
        /// </summary>
        readonly IListParameter _qamBoostLevel;

        /// <summary>
        /// Editable allocation table with one slot per row: row i's resource type, modulation and
        /// boost level sit at index i, next to the base class's symbol and subcarrier index strings
        /// at the same index.
        /// </summary>
        readonly IEnumParameterArray<OfdmResourceType> _resourceTypeArray;
        readonly IEnumParameterArray<OfdmModulationType> _modulationArray;
        readonly IDoubleParameterArray _modBoostLvlArray;

        /// <summary>
        /// Snapshot of the table as of the last successful Apply; IsChanged compares against it and
        /// RestoreMapping copies it back.
        /// </summary>
        readonly IEnumParameterArray<OfdmResourceType> _resourceTypeArraySaved;
        readonly IEnumParameterArray<OfdmModulationType> _modulationArraySaved;
        readonly IDoubleParameterArray _modBoostLvlArraySaved;

        public override bool IsChanged()
        {
            // A different row count is a change on its own, so the per-row comparison only runs
            // when the counts match.
            if (_allocCount.Value != _allocCountSaved.Value)
            {
                return true;
            }

            // Only the first count rows are compared; stale values in slots beyond the count never
            // mark the table as changed.
            for (int i = 0; i < _allocCount.Value; i++)
            {
                if (_resourceTypeArray[i].Value != _resourceTypeArraySaved[i].Value)
                {
                    return true;
                }

                if (_modulationArray[i].Value != _modulationArraySaved[i].Value)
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

                if (_modBoostLvlArray[i].Value != _modBoostLvlArraySaved[i].Value)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The base class receives the names of the count, symbol-index and subcarrier-index
        /// parameters; the three arrays specific to this mapping are appended to
        /// _mappingParamArrayNames below.
        /// </summary>
        public CustomOfdmResourceMapping(IDataDictionary dataDictionary) :
            base(dataDictionary,
                new[]
                {
                    "DemodFlexOfdmResourceAllocCount", "DemodFlexOfdmSymbolIndexArray",
                    "DemodFlexOfdmSubcarrIndexArray"
                })
        {
            _modulationMap = dataDictionary.SafeGet<IListParameter>("DemodFlexOfdmRUMod");
            _qamBoostLevel = dataDictionary.SafeGet<IListParameter>("DemodFlexOfdmBoostQAMModIDs");

            _resourceTypeArray =
                dataDictionary.SafeGet<IEnumParameterArray<OfdmResourceType>>("DemodFlexOfdmResourceTypeArray");
            _modulationArray =
                dataDictionary.SafeGet<IEnumParameterArray<OfdmModulationType>>("DemodFlexOfdmModulationArray");
            _modBoostLvlArray = dataDictionary.SafeGet<IDoubleParameterArray>("DemodFlexOfdmModBoostLvlArray");

            _resourceTypeArraySaved =
                dataDictionary.SafeGet<IEnumParameterArray<OfdmResourceType>>("DemodFlexOfdmResourceTypeArraySaved");
            _modulationArraySaved =
                dataDictionary.SafeGet<IEnumParameterArray<OfdmModulationType>>("DemodFlexOfdmModulationArraySaved");
            _modBoostLvlArraySaved =
                dataDictionary.SafeGet<IDoubleParameterArray>("DemodFlexOfdmModBoostLvlArraySaved");

            _mappingParamArrayNames.Add("DemodFlexOfdmResourceTypeArray");
            _mappingParamArrayNames.Add("DemodFlexOfdmModulationArray");
            _mappingParamArrayNames.Add("DemodFlexOfdmModBoostLvlArray");
        }


        public override void Apply()
        {
            int allocationCount = _allocCount.Value;
            // With no rows nothing is published and the snapshot is left as it was, so IsChanged
            // still reports an emptied table as changed.
            if (allocationCount == 0)
            {
                return;
            }

            // Usable subcarriers exclude both guard bands: e.g. FFT size 64 with guards 6 and 5
            // leaves 53 subcarriers, and a result length of 10 gives 53 * 10 = 530 cells.
            int subcarrierNum = _fftSize.Value - _guardLower.Value - _guardUpper.Value;
            int dataLength = _resultLength.Value;
            int mapSize = subcarrierNum * dataLength;

            int[] resourceMap = new int[mapSize];
            int[] modulationMap = new int[mapSize];
            // -1 marks a cell no row has claimed yet; AddAllocation relies on it to spot overlaps,
            // since an enum value of 0 can be a real assignment.
            for (int i = 0; i < resourceMap.Length; i++)
            {
                resourceMap[i] = -1;
                modulationMap[i] = -1;
            }

            for (int rowIndex = 0; rowIndex < allocationCount; rowIndex++)
            {
                // The first invalid or overlapping row aborts the whole Apply after its warning:
                // the partly filled local arrays are dropped, and the published maps and saved
                // snapshot keep their earlier values.
                if (!AddAllocation(rowIndex, resourceMap, modulationMap, subcarrierNum))
                    return;
            }

            for (int i = 0; i < resourceMap.Length; i++)
            {
                // Cells no row claimed get resource code 4 and modulation code 0, so the published
                // maps hold no -1 entries.
                if (resourceMap[i] == -1)
                {
                    resourceMap[i] = 4;
                }

                if (modulationMap[i] == -1)
                {
                    modulationMap[i] = 0;
                }
            }

            _resourceMap.Value = new ListValue(resourceMap);
            _modulationMap.Value = new ListValue(modulationMap);


            // Boost levels are copied for every slot of the array, not just the first count rows,
            // so the list length follows the array size.
            double[] qamBoostLevel = new double[_modBoostLvlArray.Size];
            for (int i = 0; i < _modBoostLvlArray.Size; i++)
            {
                qamBoostLevel[i] = _modBoostLvlArray[i].Value;
            }

            _qamBoostLevel.Value = new ListValue(qamBoostLevel);

            // Snapshotting only after publishing means IsChanged returns false until the table is
            // edited again.
            SaveMapping();
        }

        private void SaveMapping()
        {
            // The count is saved first because it sets how many rows CopyArray carries into each
            // saved array.
            _allocCountSaved.Value = _allocCount.Value;
            int allocationCount = _allocCountSaved.Value;

            CopyArray(_resourceTypeArray, _resourceTypeArraySaved, allocationCount);
            CopyArray(_symbolIndexArray, _symbolIndexArraySaved, allocationCount);
            CopyArray(_subcarrIndexArray, _subcarrIndexArraySaved, allocationCount);
            CopyArray(_modulationArray, _modulationArraySaved, allocationCount);
            CopyArray(_modBoostLvlArray, _modBoostLvlArraySaved, allocationCount);
        }

        /// <summary>
        /// Reverts the editable table to the last applied snapshot; the count is restored first
        /// because it bounds each row copy.
        /// </summary>
        public override void RestoreMapping()
        {
            _allocCount.Value = _allocCountSaved.Value;
            int allocationCount = _allocCount.Value;

            CopyArray(_resourceTypeArraySaved, _resourceTypeArray, allocationCount);
            CopyArray(_symbolIndexArraySaved, _symbolIndexArray, allocationCount);
            CopyArray(_subcarrIndexArraySaved, _subcarrIndexArray, allocationCount);
            CopyArray(_modulationArraySaved, _modulationArray, allocationCount);
            CopyArray(_modBoostLvlArraySaved, _modBoostLvlArray, allocationCount);
        }

        /// <summary>
        /// Writes one row into both maps, or posts a settings-conflict warning with a 1-based row
        /// number and returns false at the first problem. Cells written before a failure stay
        /// written, but Apply discards the arrays in that case.
        /// </summary>
        private bool AddAllocation(int rowIndex, int[] resourceMap, int[] modulationMap,
            int subcarrierNum)
        {
            OfdmResourceType resourceType = _resourceTypeArray[rowIndex].Value;

            string symbolIndexStr = _symbolIndexArray[rowIndex].Value;
            string subcarrIndexStr = _subcarrIndexArray[rowIndex].Value;
            OfdmModulationType modulationType = _modulationArray[rowIndex].Value;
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

            // The positions CalculateIndexArray returns are not trusted: each one is range-checked
            // against the map below before it is written.
            int[] indexArray = CalculateIndexArray(symbolIndexStr, subcarrIndexStr, subcarrierNum);
            for (int i = 0; i < indexArray.Length; i++)
            {
                // Any position outside the map rejects the row before that cell is written, so a
                // bad index cannot land past the arrays.
                if (indexArray[i] < 0 || indexArray[i] >= resourceMap.Length ||
                    indexArray[i] >= modulationMap.Length)
                {
                    int postRow = rowIndex + 1;
                    _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                        $"Index out of range. Row index: {postRow}\nAllocation not applied!");
                    return false;
                }

                // A cell that is no longer -1 was claimed by an earlier row, or by an earlier
                // position of this same row if the strings repeat one; either case rejects the
                // row.
                if (resourceMap[indexArray[i]] != -1 ||
                    modulationMap[indexArray[i]] != -1)
                {
                    int postRow = rowIndex + 1;
                    _msg.PostWarningMsg(ScpiStatusNumber.ExeSettingsConflict,
                        $"Row {postRow} conflicts with previous rows!\nAllocation not applied!");
                    return false;
                }

                // Both maps store the enum's integer value, so the published codes follow the enum
                // numbering.
                resourceMap[indexArray[i]] = (int) resourceType;
                modulationMap[indexArray[i]] = (int) modulationType;
            }

            return true;
        }
    }
}
