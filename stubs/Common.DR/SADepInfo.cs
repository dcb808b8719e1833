// Stand-in for the host platform's data model: SADepInfo (Common.DR), the base of the analyzer's
// dependency rules.
using System.Collections;

namespace Common.DR
{
    public class SADepInfo : DataObjDepInfo
    {
        public SADepInfo(object externalObj) : base(externalObj) { }
        public SADepInfo(IEnumerable superiors, string name) : base(null, null, superiors, name) { }
    }
}
