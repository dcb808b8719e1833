// Stand-in for the host platform's data model: DependencyResolver (Common.DR). Holds the rules;
// when a rule's object changes it runs that rule's FirstChange, then Adjust on every rule that
// names it (directly or through others) as a superior, in the order they were added. Changes made
// by the rules while resolving start no new resolution: the rules that follow the changed object's
// rule run in the same pass. While deferred, changes are kept and run
// by Resolve. Before Init (the rules may still be being added) a resolution that reaches what the measurement is not yet
// joined to is left there. Init adjusts every rule once with no instigator (a rule that fails for what the measurement
// is not yet joined to is left for later changes); then each rule whose superiors are all outside the
// resolver instigates the rules that follow it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.DR
{
    public class DependencyResolver : IDependencyResolver
    {
        private readonly List<DependencyInfo> _infos = new List<DependencyInfo>();
        private readonly List<DependencyInfo> _pending = new List<DependencyInfo>();
        private bool _resolving;
        private int _disabled;
        private bool _initialized;

        public DependencyInfo Instigator { get; private set; }
        public bool IsDeferResolve { get; private set; }
        public bool IsDisabled { get { return _disabled > 0; } }
        public bool IsResolving { get { return _resolving; } }
        // The lock callers take around a deferred resolve: the resolver's own until one is given.
        public object StateLock { get; set; } = new object();
        public BriroDor.Types.DependencyResolveType ResolveType { get; set; }
        public event EventHandler DoneResolvingEvent;

        public void Add(DependencyInfo info)
        {
            if (info == null || _infos.Contains(info)) return;
            _infos.Add(info);
            info.Attach(this);
        }

        public void Remove(DependencyInfo info) { _infos.Remove(info); _pending.Remove(info); }
        public void Remove(string name) { var info = GetDependencyInfo(name); if (info != null) Remove(info); }
        public bool Contains(DependencyInfo info) { return _infos.Contains(info); }
        public bool Contains(string name) { return _infos.Exists(i => i.Name == name); }
        public DependencyInfo GetDependencyInfo(Type type) { return GetDependencyInfo(type, false); }
        public DependencyInfo GetDependencyInfo(Type type, bool includeDerived) { return _infos.Find(i => includeDerived ? type.IsInstanceOfType(i) : i.GetType() == type); }
        public DependencyInfo GetDependencyInfo(string name) { return _infos.Find(i => i.Name == name); }
        public DependencyInfo GetDependencyInfo(string name, bool includeDerived) { return GetDependencyInfo(name); }
        public void Enable() { if (_disabled > 0) _disabled--; }
        public void Disable() { _disabled++; }
        public void TracingOn() { }
        public void TracingOff() { }
        public void DeferResolve() { IsDeferResolve = true; }
        public void DeferResolve(BriroDor.Types.DependencyDeferType deferType) { DeferResolve(); }

        // Adjusts every rule once, superiors before the rules that follow them, with no change being resolved.
        public void Init()
        {
            _initialized = true;
            _resolving = true;
            Instigator = null;
            try
            {
                var left = new List<DependencyInfo>(_infos);
                var pending = new HashSet<string>(left.Select(i => i.Name));
                while (left.Count > 0)
                {
                    var next = left.FirstOrDefault(i => !(i.SuperiorList?.Any(n => n != i.Name && pending.Contains(n)) ?? false)) ?? left[0];
                    left.Remove(next);
                    if (!left.Any(i => i.Name == next.Name)) pending.Remove(next.Name);
                    // A rule that reaches what is joined to the measurement after it is built (its engine) is left
                    // for the changes that follow.
                    try { next.Adjust(); } catch (NullReferenceException) { }
                }
            }
            finally { _resolving = false; }
            // A rule whose superiors are none of this resolver's follows settings changed outside it: it instigates the
            // rules that follow it, as a change of those settings would; a pass that reaches what is joined to the
            // measurement after it is built (its engine, a restart) is left there, as above.
            foreach (var info in _infos.ToArray())
                if (info.SuperiorList != null && info.SuperiorList.Count > 0 && !info.SuperiorList.Any(Contains))
                    try { Run(info, false); } catch (NullReferenceException) { }
            DoneResolvingEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Resolve() { Resolve(ResolveType); }

        // Runs the changes kept while deferred; NoFireOnCompletion leaves out the done event.
        public void Resolve(BriroDor.Types.DependencyResolveType resolveType)
        {
            ResolveType = resolveType;
            IsDeferResolve = false;
            while (_pending.Count > 0)
            {
                var info = _pending[0];
                _pending.RemoveAt(0);
                Run(info, true);
            }
            if (resolveType != BriroDor.Types.DependencyResolveType.NoFireOnCompletion) DoneResolvingEvent?.Invoke(this, EventArgs.Empty);
        }

        // The rules whose object a rule changed while the resolver runs.
        private readonly HashSet<string> _changedWhileResolving = new HashSet<string>();

        internal void Changed(DependencyInfo info, object sender)
        {
            if (_resolving) { _changedWhileResolving.Add(info.Name); return; }
            if (IsDisabled) return;
            if (IsDeferResolve) { if (!_pending.Contains(info)) _pending.Add(info); return; }
            try { Run(info, true); }
            catch (NullReferenceException) when (!_initialized) { return; }
            DoneResolvingEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Run(DependencyInfo instigator, bool firstChange)
        {
            _resolving = true;
            try
            {
                foreach (var i in _infos) i.Visited = false;
                Instigator = null;
                _changedWhileResolving.Clear();
                if (firstChange) instigator.FirstChange(); else instigator.Adjust();
                instigator.Visited = true;
                var done = new HashSet<string>(_changedWhileResolving) { instigator.Name };
                var doneOrder = new List<string>(done);
                var adjustedAt = new Dictionary<DependencyInfo, int>();
                Instigator = instigator;
                bool more = true;
                while (more)
                {
                    more = false;
                    foreach (var info in _infos.ToArray())
                    {
                        if (info.Visited || !Follows(info, done)) continue;
                        // A rule that cleared its Visited to be visited again runs again once another of its superiors has changed.
                        if (adjustedAt.TryGetValue(info, out int at) && !info.SuperiorList.Any(n => doneOrder.IndexOf(n) >= at)) continue;
                        info.Visited = true;
                        _changedWhileResolving.Clear();
                        info.Adjust();
                        adjustedAt[info] = doneOrder.Count;
                        // A rule that watches an object and left it as it was changes nothing for the rules that follow it;
                        // an object a rule changed starts the rules that follow that object's rule.
                        if (info.ExternalObject == null && done.Add(info.Name)) doneOrder.Add(info.Name);
                        foreach (var name in _changedWhileResolving) if (done.Add(name)) doneOrder.Add(name);
                        more = true;
                    }
                }
            }
            finally
            {
                Instigator = null;
                _resolving = false;
            }
        }

        private static bool Follows(DependencyInfo info, HashSet<string> done)
        {
            foreach (var s in info.SuperiorList) if (done.Contains(s)) return true;
            return false;
        }
    }
}
