/*
 * Registers the AutoPreamp boolean parameter as a dependency node, adding nothing beyond the
 * DataObjDepInfo base.
 */
using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class AutoPreampDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoPreampDepInfo(BriroDor.InstInterfaces.IDataDictionary data) 
            :
            base(data.SafeGet<IBooleanParameter>(Names.AutoPreamp))
        {
        }
    }
}
