/*
 * Keeps BurstSearchLength at or above a floor of MeasInterval / SymbolRate * 1.2. FirstChange
 * checks the floor against the current search length, posts a warning and raises the length.
 * Adjust repeats the check only when SymbolRate or MeasInterval started the dependency pass, and
 * only while burst search or sync search is on. Both paths write the floor itself, unrounded, into
 * BurstSearchLength.
 */
namespace BriroDor.Measurements.DDemod
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    
    /// <summary>
    /// The BurstSearchLength is adjusted automatically when:
    /// 1) it is set below the minimum derived from MeasInterval and SymbolRate, or
    /// 2) MeasInterval or SymbolRate changes while burst or sync search is on and
    ///    the BurstSearchLength falls below that minimum.
    /// </summary>
    public class BurstSearchLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Superior parameter names passed to the base class. Adjust compares the instigator
        /// against these same two strings, so renaming one means editing both places.
        /// </summary>
        static private string[] _sups = new string[] { "MeasInterval", "SymbolRate" };

        private IIntParameter _measInterval;
        private IFrequencyParameter _symbolRate;
        private IDoubleParameter _burstSearchLength;
        private IBooleanParameter _burstSearchState;
        private IBooleanParameter _syncSearchState;

        public BurstSearchLengthDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("BurstSearchLength"), _sups, "BurstSearchLength")
        {
            _measInterval = dict["MeasInterval"] as IIntParameter;
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _burstSearchLength = dict["BurstSearchLength"] as IDoubleParameter;
            _burstSearchState = dict["BurstSearchState"] as IBooleanParameter;
            _syncSearchState = dict["SyncSearchState"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // Example: MeasInterval 100 and SymbolRate 1e6 give 100 / 1e6 * 1.2 = 1.2e-4, so any
            // search length below 1.2e-4 is raised to exactly that value.
            double adjustingValue = _measInterval.Value / _symbolRate.Value * 1.2;
            if (_burstSearchLength.Value < adjustingValue)
            {
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
                    "Search Length is not allowed to set less than " + DDemodScaleUtils.AdjustTimeUnit(adjustingValue) + " !");

                _burstSearchLength.Value = adjustingValue;
            }

        }

        public override void Adjust()
        {
            // A pass with no instigator leaves the length alone. The floor is recomputed only for
            // the two superiors, and a length already at or above it is never lowered.
            if (_dependencyResolver.Instigator != null)
            {
                if (_dependencyResolver.Instigator.Name == "SymbolRate"
                    || _dependencyResolver.Instigator.Name == "MeasInterval")
                {
                    double adjustingValue = _measInterval.Value / _symbolRate.Value * 1.2;
                    if (_burstSearchState.Value || _syncSearchState.Value)
                    {
                        if (_burstSearchLength.Value < adjustingValue)
                        {
                            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
                                "Search Length is changed!");

                            _burstSearchLength.Value = adjustingValue;
                        }
                    }
                }
            }
        }
    }
}
