// Stand-in for the host platform's data model: ActiveDatabase (Keysight.SA.Data), the values the
// platform works out for the active instrument set-up (frequency limits and the like), by name.
// Setting a different value raises ValueChanged with its name.
using System;
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public class ActiveDatabase : IActiveDatabase
    {
        public class ActiveDatabaseEventArgs : EventArgs
        {
            public ActiveDatabaseEventArgs() { }
            public ActiveDatabaseEventArgs(string key) { Key = key; }
            public string Key { get; }
            public bool IsFreqBandChanged { get; set; }
            public bool IsRecalling { get; set; }
        }

        private readonly Dictionary<string, double> _values = new Dictionary<string, double>();
        public event EventHandler<ActiveDatabaseEventArgs> ValueChanged;

        public double this[string key]
        {
            get { double v; return key != null && _values.TryGetValue(key, out v) ? v : double.NaN; }
            set
            {
                double old;
                if (_values.TryGetValue(key, out old) && old.Equals(value)) return;
                _values[key] = value;
                ValueChanged?.Invoke(this, new ActiveDatabaseEventArgs(key));
            }
        }
    }
}
