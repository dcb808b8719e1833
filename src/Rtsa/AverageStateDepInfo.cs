namespace BriroDor.Measurements.Rtsa
{
    using BriroDor.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// AverageStateDepInfo
    /// </summary>
    public class AverageStateDepInfo : BriroDor.GPSA.Deps.AverageStateDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AverageStateDepInfo(IDataDictionary info)
            : base(info, "RtsaViewMenu", typeof(AverageStateDepInfo).Name)
        { }

        /// <summary>
        /// Don't turn average state on in clear write if the Density result state is on
        /// or the spectrogram view is shown outside a user view
        /// </summary>
        protected override bool DoNotTurnAverStateOn()
        {
            bool isUserView = BriroDor.Utils.ViewUtil.IsUserView();
            IBooleanParameter densityResultState = _data.SafeGet<IBooleanParameter>("DensityResultState");
            // The suppression holds only when trace 1 is in clear write and either the density
            // result is on or the spectrogram view is shown outside a user view.
            return (densityResultState.Value
                || (_viewType.Value.Equals(GpsaViewType.SPECTROGRAM) && !isUserView))
                && _traceType[0].Value.Equals(BriroDor.GPSA.TraceType.Clear_Write);

        }
    }
}
