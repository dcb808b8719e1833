// Stand-in for the host platform's data model: IEnumParameter (Keysight.SA.Data).
using System;

namespace Keysight.SA.Data
{
    public interface IEnumParameter : IParameter
    {
        // The code compares the selection with its enum members and assigns it to enum variables
        // without casts, whatever the parameter's enum type: the value is late-bound.
        new dynamic Value { get; set; }
        new dynamic PreviousValue { get; }
        EnumMemberInfoHashtable Members { get; set; }
        Keysight.Ccl.Api.UI.EnumDataElement DataElement { get; }
        bool WrapAround { get; set; }
        Type EnumType { get; }
        EnumMemberInfo GetEnumMemberInfo(object enumValue);
        TEnum GetSelection<TEnum>();
    }

    public interface IEnumParameter<T> : IEnumParameter, IParameter<T>
    {
        new T Value { get; set; }
        new T PreviousValue { get; }
    }
}
