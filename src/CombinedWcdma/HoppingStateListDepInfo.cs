using System;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IListParameter = Keysight.SA.Data.IListParameter;

namespace BriroDor.Measurements.CombinedWcdma
{
    using Keysight.Ccl.Api.UI;

    /// <summary>
    /// Keeps the first hopping state on, and all others off when hopping is disabled.
    /// </summary>
    public class HoppingStateListDepInfo : FixedLengthListParameterDepInfo
    {
        private readonly bool _enableFreqHopping = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="HoppingStateListDepInfo"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="enableFreqHopping"></param>
        public HoppingStateListDepInfo(IDataDictionary data,bool enableFreqHopping)            
            :      base(data.SafeGet<IListParameter>("Hopping State List"))
        { _enableFreqHopping = enableFreqHopping; }

        /// <summary>
        /// The first change.
        /// </summary>
        public override void FirstChange()
        {
            // Runs the length preservation first so the checks below see the full list.
            base.FirstChange();
            IListParameter param = _externalObj as IListParameter;
            // The first frequency is always active, so a false first entry is forced back to true.
            if ((bool)param.Value[0] == false) 
            {
                Array array = param.Value.ToArray();
                array.SetValue(true, 0);
                param.Value = new ListValue(array); 
            }
            CheckFreqHoppingAndAdjustStateArray();
        }

        /// <summary>
        /// The adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            CheckFreqHoppingAndAdjustStateArray();
        }

        /// <summary>
        /// Checks FreqHopping and clears all but the first element of the array if no hopping
        /// </summary>
        private void CheckFreqHoppingAndAdjustStateArray()
        {
            // With hopping enabled the list is left as the user set it.
            if (!_enableFreqHopping)
            {
                IListParameter param = _externalObj as IListParameter;
                bool needsChange = false;
                // at least one non-first element is true?
                for (int i = 1; i < param.Value.Length; ++i)
                {
                    if ((bool)param.Value[i])
                    {
                        needsChange = true;
                        break;
                    }
                }
                // set all elements false except first 
                if (needsChange)
                {
                    Array array = param.Value.ToArray();
                    for (int i = 1; i < array.Length; ++i)
                    {
                        array.SetValue(false, i);
                    }
                    param.Value = new ListValue(array);
                }
            }
        }

    }
}
