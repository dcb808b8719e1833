// Stand-in for the host platform's data model: DataObjDepInfo (Common.DR), a dependency rule
// bound to one data object: a change of that object's value starts a resolution with this rule.
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace Common.DR
{
    public class DataObjDepInfo : BriroDor.InstInterfaces.Instigator
    {
        public DataObjDepInfo() : this((object)null) { }
        public DataObjDepInfo(object externalObj) : this(externalObj, (IDataDictionary)null, (IEnumerable)null, null) { }
        public DataObjDepInfo(object externalObj, IDataDictionary data) : this(externalObj, data, (IEnumerable)null, null) { }
        public DataObjDepInfo(object externalObj, IDataDictionary data, IEnumerable superiors) : this(externalObj, data, superiors, null) { }
        public DataObjDepInfo(object externalObj, IDataDictionary data, params System.Type[] superiors) : this(externalObj, data, superiors, null) { }
        public DataObjDepInfo(object externalObj, IEnumerable superiors) : this(externalObj, null, superiors, null) { }
        public DataObjDepInfo(object externalObj, params System.Type[] superiors) : this(externalObj, null, superiors, null) { }
        public DataObjDepInfo(object externalObj, IEnumerable superiors, string name) : this(externalObj, null, superiors, name) { }
        public DataObjDepInfo(object externalObj, IDataDictionary data, string name) : this(externalObj, data, (IEnumerable)null, name) { }
        public DataObjDepInfo(object externalObj, IDataDictionary data, object superiors, string name)
            : base(ToSuperiors(superiors), name)
        {
            _data = _dic = data;
            SetExternalObject(externalObj as IDataObject);
            Connect(ExternalObject, false);
        }
    }
}
