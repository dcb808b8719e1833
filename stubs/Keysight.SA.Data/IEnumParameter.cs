// Stand-in for the host platform's data model: IEnumParameter (Keysight.SA.Data).
using System;

namespace Keysight.SA.Data
{
    public interface IEnumParameter : IParameter
    {
        EnumMemberInfoHashtable Members { get; set; }
        bool WrapAround { get; set; }
        Type EnumType { get; }
        EnumMemberInfo GetEnumMemberInfo(object enumValue);
        TEnum GetSelection<TEnum>();
    }

    public interface IEnumParameter<T> : IEnumParameter, IParameter<T>
    {
    }
}
