// Stand-in for the host platform's data model: ActiveDatabaseDepInfo (Keysight.SA.Data), a rule
// that follows some values of the active database ("ActiveDB" in its dictionary): a change of one
// of them runs ActiveValueChanged.
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public class ActiveDatabaseDepInfo : global::Common.DR.DependencyInfo
    {
        private readonly string[] _activeKeys;

        public ActiveDatabaseDepInfo(string[] activeKeys, IDataDictionary dic)
        {
            _dic = _data = dic;
            _activeKeys = activeKeys ?? new string[0];
            var db = dic?.SafeGet<ActiveDatabase>("ActiveDB");
            if (db != null) db.ValueChanged += OnActiveValueChanged;
        }

        private void OnActiveValueChanged(object sender, ActiveDatabase.ActiveDatabaseEventArgs args)
        {
            if (System.Array.IndexOf(_activeKeys, args.Key) >= 0) ActiveValueChanged(args);
        }

        public virtual void ActiveValueChanged(ActiveDatabase.ActiveDatabaseEventArgs args) { }
    }
}
