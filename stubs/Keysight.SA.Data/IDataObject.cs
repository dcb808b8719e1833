// Stand-in for the host platform's data model: IDataObject (Keysight.SA.Data).
using System;

namespace Keysight.SA.Data
{
    public interface IDataObject : ISetting
    {
        string DisplayName { get; set; }
        object Value { get; set; }
        int IntegerValue { get; }
        Keysight.Ccl.Api.ScpiStatusNumber DisabledErrorNumber { get; set; }
        object DefaultValue { get; set; }
        object PreviousValue { get; }
        string FormatString { get; set; }
        IFormatProvider FormatProvider { get; set; }
        bool AllowReentrantCalls { get; set; }
        bool DefaultEnableState { get; set; }
        bool Enabled { get; set; }
        string DisabledErrorMessage { get; set; }
        global::BriroDor.Application.ResourceCatalog.DisplayNameDelegate DisplayNameGetMethod { get; set; }
        event EventHandler DefaultValueChanged;
        event EventHandler ValueChanged;
        event EventHandler AfterValueChanged;
        event EventHandler DataTouched;
    }
}
