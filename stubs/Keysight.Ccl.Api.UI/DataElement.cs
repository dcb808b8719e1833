// Stand-in for the host platform's command (SCPI) and UI layer: DataElement (Keysight.Ccl.Api.UI).
using System;
using System.Globalization;

namespace Keysight.Ccl.Api.UI
{
    // A value that SCPI parameters and UI actions share; SetText/GetText carry it to and from the command text.
    public abstract class DataElement : IScpiSetting
    {
        public event EventHandler ValueChanged;
        public abstract object ObjectValue { get; set; }
        protected void OnValueChanged() { ValueChanged?.Invoke(this, EventArgs.Empty); }

        internal virtual void SetText(string text) { ObjectValue = text; }
        internal virtual string GetText() { return Convert.ToString(ObjectValue, CultureInfo.InvariantCulture); }
    }
}
