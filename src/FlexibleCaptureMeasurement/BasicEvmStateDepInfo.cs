using BriroDor.MAC.MiscEnums;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;
    using Keysight.SA.Scpi;

    /// <summary>
    /// Dependency Information  for Basic EVM Active State 
    /// </summary>
    internal class BasicEvmStateDepInfo : DataObjDepInfo
    {
        private static Type[] sups = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicEvmStateDepInfo"/> class.
        /// </summary>
        /// <param name="data">The Data dictionary.</param>    
        public BasicEvmStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic EVM Active State"), data, sups)
        { }

        #region Public Functions

        /// <summary>
        /// Applys the first change.
        /// </summary>
        public override void FirstChange()
        {
            // Turning the state on is refused only when neither license is present; either one
            // alone is enough. Turning it off is never blocked.
            if ((OnOff)_externalObj.Value == OnOff.On && !FlexCapCommonFunctions.isSeqAnZigBeeLicensed() && !FlexCapCommonFunctions.isSeqAnZWaveLicensed())
            {
                // Rolls back to the previous value before posting the error, and returns early so
                // the base rule never propagates the rejected value.
                _externalObj.Value = _externalObj.PreviousValue;
                BriroDor.InstInterfaces.IMessageService sc = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                sc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Feature not licensed");
                return;
            }

            base.FirstChange();
        }
        #endregion Public Functions
    }
}
