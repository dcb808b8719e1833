/*
 * Makes SyncSearchState follow DecodeState, its only superior. Adjust runs the base first, then
 * copies DecodeState's boolean into SyncSearchState only when the resolver's instigator is
 * DecodeState. Changes instigated by anything else, or a null instigator, leave the sync search
 * state unchanged.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class SyncSearchStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static string[] _sups = new string[1] { "DecodeState" };
        private IBooleanParameter _syncSearchState;
        private IBooleanParameter _decodeState;
        public SyncSearchStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("SyncSearchState"), _sups, "SyncSearchState")
        {
            _syncSearchState = (dict["SyncSearchState"]) as IBooleanParameter;
            _decodeState = (dict["DecodeState"]) as IBooleanParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator != null)
            {
                if (_dependencyResolver.Instigator.Name == "DecodeState")
                {
                    _syncSearchState.Value = _decodeState.Value;
                }
            }
        }
    }
}
