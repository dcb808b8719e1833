/*
 * Ties the MCBtsClassAutoDet flag to GsmMCBtsClassDepInfo as its superior type; whenever Adjust
 * runs with an instigator set, the auto-detect flag is switched off.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmMCBtsClassAutoDetDepInfo : DataObjDepInfo
    {
        private IDataDictionary _dic;

        public GsmMCBtsClassAutoDetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("MCBtsClassAutoDet"), typeof(GsmMCBtsClassDepInfo))
        {
            _dic = dict;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            IBooleanParameter data = _dic.SafeGet<IBooleanParameter>("MCBtsClassAutoDet");
            // There is no null check here, so the MCBtsClassAutoDet parameter must exist.
            data.Value = false;
        }
    }
}
