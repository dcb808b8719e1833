// Stand-in for the host platform's data model: ParameterArrayDepInfo (Common.DR), a dependency rule
// bound to a parameter array: ChangedIndex tells which element's change started the resolution; a
// direct change of an element leaves the array as it is.
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace Common.DR
{
    public class ParameterArrayDepInfo : BriroDor.InstInterfaces.Instigator
    {
        protected new IParameterArray _externalObj;

        public ParameterArrayDepInfo() : this((IParameterArray)null) { }
        public ParameterArrayDepInfo(IParameterArray array) : this(array, null, (IEnumerable)null, null) { }
        // The second argument is the data dictionary or the superiors (a rule type or a list of them).
        public ParameterArrayDepInfo(IParameterArray array, object dataOrSuperiors)
            : this(array, dataOrSuperiors as IDataDictionary, dataOrSuperiors is IDataDictionary ? null : ToSuperiors(dataOrSuperiors), null) { }
        public ParameterArrayDepInfo(IParameterArray array, object dataOrSuperior, params System.Type[] superiors)
            : this(array, dataOrSuperior as IDataDictionary, dataOrSuperior is System.Type t ? System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Prepend(superiors, t)) : superiors, null) { }
        public ParameterArrayDepInfo(IParameterArray array, IDataDictionary data, IEnumerable superiors) : this(array, data, superiors, null) { }
        public ParameterArrayDepInfo(IParameterArray array, IDataDictionary data, params System.Type[] superiors) : this(array, data, superiors, null) { }
        public ParameterArrayDepInfo(IDataDictionary data, string arrayName, IEnumerable superiors) : this(data, arrayName, superiors, null) { }
        public ParameterArrayDepInfo(IDataDictionary data, string arrayName, IEnumerable superiors, string name)
            : this(data?.SafeGet<IParameterArray>(arrayName), data, superiors, name) { }
        public ParameterArrayDepInfo(IParameterArray array, IDataDictionary data, IEnumerable superiors, string name)
            : base(superiors, name)
        {
            _data = _dic = data;
            _externalObj = array;
            SetExternalObject(array);
            Connect(array, false);
        }

        public new IParameterArray ExternalObject { get { return _externalObj; } }
        // Before any element changed (the resolver's first pass), the first element.
        public int ChangedIndex { get; protected set; }

        public override void OnChanged(object sender, System.EventArgs e)
        {
            if (_externalObj != null) ChangedIndex = _externalObj.FindIndex(sender);
            base.OnChanged(sender, e);
        }

        public override void FirstChange()
        {
            if (ChangedIndex < 0) { Adjust(); return; }
            ElementChanged(ChangedIndex);
            ElementFirstChanged(ChangedIndex);
        }

        public virtual void ElementChanged(int indexThatChanged) { }
        public virtual void ElementFirstChanged(int indexThatChanged) { }
    }
}
