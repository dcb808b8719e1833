/*
 * Maintains a list of resource allocations in which each row holds a symbol-index string and a
 * subcarrier-index string. The row count lives in a separate integer parameter. The three
 * parameter keys come from the subclass; each has a "Saved" counterpart for the cached state that
 * subclasses compare, apply and restore. Add, Delete and Clear keep the row count and the two
 * string arrays in step. CalculateIndexArray turns a row's strings into flat indices that are
 * bounded by the FFT size, guard bands and result length.
 */
using System.Collections.Generic;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public abstract class CustomOfdmResourceMappingBase : IMapping
    {
        protected IDataDictionary _data;
        protected IMessageService _msg;

        //Inputs
        protected IIntParameter _fftSize;
        protected IIntParameter _guardLower;
        protected IIntParameter _guardUpper;
        protected IIntParameter _resultLength;
        protected IListParameter _resourceMap;

        // outputs
        protected IIntParameter _allocCount;
        protected IStringParameterArray _symbolIndexArray;
        protected IStringParameterArray _subcarrIndexArray;

        // Cached states
        protected IIntParameter _allocCountSaved;
        protected IStringParameterArray _symbolIndexArraySaved;
        protected IStringParameterArray _subcarrIndexArraySaved;

        protected List<string> _mappingParamArrayNames;

        /// <summary>
        /// keys must hold exactly three names: the allocation count, the symbol index array and the
        /// subcarrier index array, in that order.
        /// </summary>
        public CustomOfdmResourceMappingBase(IDataDictionary dataDictionary, string[] keys)
        {
            _data = dataDictionary;
            _msg = InstrumentServiceProvider.GetService<IMessageService>();
            AssertUtil.DebugAssert("Should contains three keys", keys.Length == 3);
            _fftSize = dataDictionary.SafeGet<IIntParameter>("DemodFlexOfdmFFTLen");
            _guardLower = dataDictionary.SafeGet<IIntParameter>("DemodFlexOfdmGuardSubcarsLower");
            _guardUpper = dataDictionary.SafeGet<IIntParameter>("DemodFlexOfdmGuardSubcarsUpper");
            _resultLength = dataDictionary.SafeGet<IIntParameter>("DemodFlexOfdmResLen");
            _resourceMap = dataDictionary.SafeGet<IListParameter>("DemodFlexOfdmRUMap");
            _allocCount = dataDictionary.SafeGet<IIntParameter>(keys[0]);
            _symbolIndexArray = dataDictionary.SafeGet<IStringParameterArray>(keys[1]);
            _subcarrIndexArray = dataDictionary.SafeGet<IStringParameterArray>(keys[2]);

            _allocCountSaved = dataDictionary.SafeGet<IIntParameter>(keys[0] + "Saved");
            _symbolIndexArraySaved = dataDictionary.SafeGet<StringParameterArray>(keys[1] + "Saved");
            _subcarrIndexArraySaved = dataDictionary.SafeGet<IStringParameterArray>(keys[2] + "Saved");

            // Only the two array keys are listed, so Delete and Clear shift or preset the arrays
            // while the count is changed directly.
            _mappingParamArrayNames = new List<string>();
            _mappingParamArrayNames.Add(keys[1]);
            _mappingParamArrayNames.Add(keys[2]);
        }

        public void Add()
        {
            _allocCount.Value++;
        }

        public void Delete(int index)
        {
            AssertUtil.DebugAssert("CustomOFDM Resource Mapping", index < _allocCount.Value, "Deleting an invalid row.");
            // A negative index deletes the last row.
            if (index < 0)
            {
                index = _allocCount.Value - 1;
            }

            // The count is decremented before the shift. For example, with 3 rows and index 0, the
            // count becomes 2, rows 1 and 2 move to 0 and 1, and row 2 is preset. With 3 rows and
            // index -1, the index becomes 2, the shift loop does nothing, and row 2 is preset.
            _allocCount.Value--;
            foreach (var name in this._mappingParamArrayNames)
            {
                ParameterArrayDeleteAction(name, index, _allocCount.Value);
            }
        }

        public void Clear()
        {
            // Every allocated row in both arrays is preset before the count drops to zero, so no
            // stale strings remain past the count.
            for (int index = 0; index < _allocCount.Value; index++)
            {
                foreach (var paramName in _mappingParamArrayNames)
                {
                    IParameterArray paramArray = _data.SafeGet<IParameterArray>(paramName);
                    paramArray[index].Preset();
                }
            }

            _allocCount.Value = 0;
        }

        public virtual void AutoFill()
        {
        }

        public abstract bool IsChanged();
        public abstract void Apply();
        public abstract void RestoreMapping();

        protected int[] CalculateIndexArray(string symbolIndex, string subcarrIndex, int subcarrierNum)
        {
            int[] symbolsIndex = ResourceMappingUtil.ParseIndex(symbolIndex);
            int[] subcarriersIndex = ResourceMappingUtil.ParseIndex(subcarrIndex);
            // The usable subcarriers run symmetrically around zero, minus the guard bands. For
            // example, FFT 64 with lower guard 6 and upper guard 5 gives a range from -26 to 26.
            int lowerBound = -_fftSize.Value / 2 + _guardLower.Value;
            int upperBound = _fftSize.Value / 2 - 1 - _guardUpper.Value;
            int maxSymbol = _resultLength.Value - 1;

            var lst = new List<int>();
            for (int i = 0; i < symbolsIndex.Length; i++)
            {
                if (symbolsIndex[i] <= maxSymbol)
                {
                    for (int j = 0; j < subcarriersIndex.Length; j++)
                    {
                        if (subcarriersIndex[j] <= upperBound && subcarriersIndex[j] >= lowerBound)
                        {
                            // Subcarriers are offset so lowerBound maps to 0. With the bounds
                            // above, subcarrierNum 53, symbol 2 and subcarrier -26 give 2*53 +
                            // (-26) + 26 = 106. Indices out of range are skipped silently rather
                            // than rejected.
                            lst.Add(symbolsIndex[i] * subcarrierNum + subcarriersIndex[j] - lowerBound);
                        }
                    }
                }
            }

            return lst.ToArray();
        }

        protected void ParameterArrayDeleteAction(string paramName, int index, int count)
        {
            IParameterArray array = _data.SafeGet<IParameterArray>(paramName);
            // Shifts rows index+1 through count down by one, then presets the slot at count, which
            // is the old last row. count is the already-decremented row count.
            for (int i = index; i < count; ++i)
            {
                array[i].Value = array[i + 1].Value;
            }

            array[count].Preset();
        }

        protected void CopyArray(IParameterArray source, IParameterArray dest, int count)
        {
            for (int i = 0; i < count; i++)
            {
                dest[i].Value = source[i].Value;
            }
        }
    }
}
