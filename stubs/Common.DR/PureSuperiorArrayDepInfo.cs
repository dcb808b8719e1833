// Stand-in for the host platform's data model: PureSuperiorArrayDepInfo (Common.DR), a rule with no
// adjustment of its own that starts the rules that follow a parameter array.
using BriroDor.InstInterfaces;

namespace Common.DR
{
    public class PureSuperiorArrayDepInfo : ParameterArrayDepInfo
    {
        public PureSuperiorArrayDepInfo(IDataDictionary data, string arrayName) : base(data, arrayName, null, null) { }
        public PureSuperiorArrayDepInfo(IDataDictionary data, string arrayName, string name) : base(data, arrayName, null, name) { }
        public override void ElementFirstChanged(int indexThatChanged) { }
    }
}
