/*
 * Exposes the DemodLTELinkType parameter as a dependency node and sets its _name to
 * LinkTypeDepInfo after the base constructor runs.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class LinkTypeDepInfo : DataObjDepInfo
    {
        public LinkTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("DemodLTELinkType"), data)
        {
            _name = "LinkTypeDepInfo";
        }
    }
}
