/*
 * Two abstract dependency bases follow center-frequency clip limits in the active database and
 * pass the current min and max to a subclass hook. Each reads the limits once in its constructor
 * and again on every change notification. The EXM variant also passes a flag that tells the
 * subclass whether to update the frequency value itself.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public abstract class ActiveCFMinMaxDepInfo : ActiveDatabaseDepInfo
    {
        protected abstract void CurrentCFMinMaxChanged(double clipMin, double clipMax);

        public ActiveCFMinMaxDepInfo(IDataDictionary dic)
            : base(new string[] { "CurrentCfUiClipMin", "CurrentCfUiClipMax" }, dic)
        {
            var ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            // The hook runs from the base constructor, so a subclass gets the stored limits before
            // any event arrives, but its own constructor body has not run yet.
            CurrentCFMinMaxChanged((double)ActiveDB["CurrentCfUiClipMin"], (double)ActiveDB["CurrentCfUiClipMax"]);
        }

        public sealed override void ActiveValueChanged(ActiveDatabase.ActiveDatabaseEventArgs args)
        {
            var ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            CurrentCFMinMaxChanged((double)ActiveDB["CurrentCfUiClipMin"], (double)ActiveDB["CurrentCfUiClipMax"]);
        }
    }

    public abstract class ActiveEXMCFMinMaxDepInfo : ActiveDatabaseDepInfo
    {
        protected abstract void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue);

        public ActiveEXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(new string[] { "ExmCfUiClipMin", "ExmCfUiClipMax", "ExmCfUiMin", "ExmCfUiMax" }, dic)
        {
            var ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            CurrentEXMCFMinMaxChanged((double)ActiveDB["ExmCfUiClipMin"], (double)ActiveDB["ExmCfUiClipMax"], true);
        }

        public sealed override void ActiveValueChanged(ActiveDatabase.ActiveDatabaseEventArgs args)
        {
            var ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            // The update flag is true only for a frequency-band change that is not part of a
            // recall, so recalled values stay as stored; the constructor always passes true.
            CurrentEXMCFMinMaxChanged((double)ActiveDB["ExmCfUiClipMin"], (double)ActiveDB["ExmCfUiClipMax"], (!args.IsRecalling && args.IsFreqBandChanged));
        }
    }
}
