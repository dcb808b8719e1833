using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class listens to "ModScheme" and affects "ModSchemeAuto" by setting
    /// it to false when "ModScheme" is changed.
    /// </summary>
    public class GsmModSchemeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Kept so FirstChange can fetch "ModSchemeAuto" from the same dictionary the watched
        /// parameter came from.
        /// </summary>
        IDataDictionary _dic;

        public GsmModSchemeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("ModScheme"))
        {
            _dic = dict;

            ConnectDataTouchedEvent(); // Needed for first change to occur
        }

        /// <summary>
        /// Runs on the first change of "ModScheme", so any manual choice turns automatic modulation
        /// scheme selection off.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter param = _dic.SafeGet<IBooleanParameter>("ModSchemeAuto");
            param.Value = false;
        }
    }
}
