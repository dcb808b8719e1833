// Stand-in for the host platform's data model: DependencyInfo (Common.DR), a rule that runs when
// what it depends on changes. Superiors name the rules (by name or type) it follows; a resolver
// runs FirstChange on the rule whose object changed and Adjust on the rules that follow it.
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace Common.DR
{
    public class DependencyInfo
    {
        // The instigator is also read as its rule's type (compared by type name).
        public static implicit operator Type(DependencyInfo info) { return info?.GetType(); }
        protected string _name;
        protected DependencyResolver _dependencyResolver;
        protected IDataDictionary _data;
        protected IDataDictionary _dic;
        protected IParameter _externalObj;
        private IDataObject _obj;

        public DependencyInfo() : this((IEnumerable)null, null) { }
        public DependencyInfo(IEnumerable superiors) : this(superiors, null) { }
        public DependencyInfo(params Type[] superiors) : this(superiors, null) { }
        public DependencyInfo(params string[] superiors) : this((IEnumerable)superiors, null) { }
        public DependencyInfo(IEnumerable superiors, string name)
        {
            SuperiorList = new List<string>(ToNames(superiors));
            _name = name;
        }

        public virtual string Name { get { return _name ?? GetType().Name; } }
        public List<string> SuperiorList { get; protected set; }
        public bool Visited { get; set; }
        public BriroDor.Types.DependencyResolveType ResolveType { get { return _dependencyResolver?.ResolveType ?? default(BriroDor.Types.DependencyResolveType); } }
        public DependencyResolver DependencyResolver { get { return _dependencyResolver; } }
        public DependencyInfo Instigator { get { return _dependencyResolver?.Instigator; } }
        public IDataObject ExternalObject { get { return _obj; } protected set { DisconnectEvents(); SetExternalObject(value); Connect(value, false); } }

        protected IDataObject ExternalObj { get { return _obj; } }

        protected void SetExternalObject(IDataObject obj) { _obj = obj; _externalObj = obj as IParameter; }

        internal void Attach(DependencyResolver resolver) { _dependencyResolver = resolver; }

        public virtual void FirstChange() { }
        public virtual void Adjust() { }

        public virtual void OnChanged(object sender, EventArgs e)
        {
            _dependencyResolver?.Changed(this, sender);
        }

        protected void Connect(IDataObject obj, bool touched)
        {
            if (obj == null) return;
            obj.ValueChanged -= OnChanged;
            obj.DataTouched -= OnChanged;
            if (touched) obj.DataTouched += OnChanged; else obj.ValueChanged += OnChanged;
        }

        public virtual void ConnectDataTouchedEvent() { Connect(_obj, true); }

        public virtual void DisconnectEvents()
        {
            if (_obj == null) return;
            _obj.ValueChanged -= OnChanged;
            _obj.DataTouched -= OnChanged;
        }

        public static string[] GenerateMergedSuperiors(IEnumerable first, IEnumerable second)
        {
            var names = new List<string>(ToNames(first));
            foreach (var n in ToNames(second)) if (!names.Contains(n)) names.Add(n);
            return names.ToArray();
        }

        public static T[] GenerateMergedSuperiors<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            var merged = new List<T>();
            foreach (var list in new[] { first, second })
                if (list != null) foreach (var s in list) if (!merged.Contains(s)) merged.Add(s);
            return merged.ToArray();
        }

        // Superiors given as one rule type or name, or as a list of them.
        protected static IEnumerable ToSuperiors(object superiors)
        {
            if (superiors is Type || superiors is string) return new[] { superiors };
            return superiors as IEnumerable;
        }

        internal static string[] ToNames(IEnumerable superiors)
        {
            var names = new List<string>();
            if (superiors != null)
                foreach (var s in superiors)
                    if (s is Type t) names.Add(t.Name);
                    else if (s != null) names.Add(s.ToString());
            return names.ToArray();
        }

        public override string ToString() { return Name; }
        // True when the resolution was started directly by one of this rule's superiors.
        protected bool IsInstigator() { var i = Instigator; return i != null && SuperiorList != null && SuperiorList.Contains(i.Name); }
    }
}
