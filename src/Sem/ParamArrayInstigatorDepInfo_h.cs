/*
 * Provides two parameter-array dep infos that are registered with no superiors. The second one,
 * when the "CoptMsToBts" flag is set and the MS element (index 1) is edited, copies that enum
 * value into the BTS element (index 0).
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class ParamArrayInstigatorDepInfo : ParameterArrayDepInfo
    {
        public ParamArrayInstigatorDepInfo(IDataDictionary dictionary, string paramArrayKeyName, string depInfoName) :
            base(dictionary, paramArrayKeyName, null, depInfoName)
        {
        }
    }

    public class SaModeOffsetFreqDefineArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly IBooleanParameter _copyMsToBts;
        public SaModeOffsetFreqDefineArrayDepInfo(IDataDictionary dictionary, string paramArrayKeyName, string depInfoName) :
            base(dictionary, paramArrayKeyName, null, depInfoName)
        {
            _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
        }

        /// <summary>
        /// Only an edit of index 1 is copied. Editing index 0 leaves index 1 unchanged, even with
        /// the flag on.
        /// </summary>
        public override void ElementFirstChanged(int index)
        {
            if (_copyMsToBts.Value && index == 1)
            {
                var param = (IEnumParameterArray)_externalObj;
                param[0].Value = param[1].Value;
            }
        }
    }
}
