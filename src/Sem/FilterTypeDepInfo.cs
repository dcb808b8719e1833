/*
 * Wraps the SemRbwShape enum parameter as a dependency node with no superiors, so other nodes can
 * name it to react to shape changes.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
namespace BriroDor.Measurements.Sem
{
    public class FilterTypeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[0];

        public FilterTypeDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("SemRbwShape"), dic, m_superiors)
        {
        }
    }
}
