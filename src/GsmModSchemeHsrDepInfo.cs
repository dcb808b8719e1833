using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class listens to "ModSchemeHsr" and affects "ModSchemeHsrAuto" by setting
    /// it to false when "ModSchemeHsr" is changed.
    /// </summary>
    public class GsmModSchemeHsrDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Kept so FirstChange can fetch "ModSchemeHsrAuto" from the same dictionary.
        /// </summary>
        IDataDictionary _dic;

        public GsmModSchemeHsrDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("ModSchemeHsr"))
        {
            _dic = dict;

            ConnectDataTouchedEvent(); // Needed for first change to occur
        }

        /// <summary>
        /// Any manual change of the HSR modulation scheme turns its auto mode off.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter param = _dic.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
            param.Value = false;
        }
    }
}
