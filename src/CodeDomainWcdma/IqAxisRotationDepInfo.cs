using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Changing the IQ axis rotation FP will change the SCPI value for IQ Axis Rotation.
    /// </summary>
    public class IqAxisRotationFpDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// Changing the FP will change the SCPI.
        /// </summary>
        public IqAxisRotationFpDepInfo(IEnumParameter iqAxisRotationFp,
                                       IDoubleParameter iqAxisRotationScpi)
               : base(iqAxisRotationFp, typeof(IqAxisRotationScpiDepInfo))
        {
            _iqAxisRotationFp = iqAxisRotationFp;
            _iqAxisRotationScpi = iqAxisRotationScpi;
        }

        #endregion

        /// <summary>
        /// Adjusts the parameter.
        /// </summary>
        public override void Adjust()
        {
            // The raw value is captured before it is rounded. The enum is then derived from this
            // unrounded value, not from the rounded one.
            double iqAxisRotation = _iqAxisRotationScpi.Value;
            // The remote value is snapped to a rounded rotation before the front-panel selector is
            // set from it.
            _iqAxisRotationScpi.Value = CalculateUtil.RoundupIqRotation(iqAxisRotation);
            _iqAxisRotationFp.Value = CalculateUtil.GetIqRotationType(iqAxisRotation);
        }

        #region Fields

        private IEnumParameter _iqAxisRotationFp;
        private IDoubleParameter _iqAxisRotationScpi;

        #endregion
    }

    /// <summary>
    /// If the SCPI value for IQ Axis Rotation changes the IQ axis rotation FP should be updated.
    /// </summary>
    public class IqAxisRotationScpiDepInfo : DataObjDepInfo
    {
        #region Constructors

        public IqAxisRotationScpiDepInfo(IEnumParameter iqAxisRotationFp,
                                         IDoubleParameter iqAxisRotationScpi)
               : base(iqAxisRotationScpi, typeof(IqAxisRotationFpDepInfo))
        {
            _iqAxisRotationFp = iqAxisRotationFp;
            _iqAxisRotationScpi = iqAxisRotationScpi;
        }

        #endregion

        /// <summary>
        /// Adjusts the parameter.
        /// </summary>
        public override void Adjust()
        {
            // The front-panel enum is the source here, and the remote value is replaced with the
            // matching rotation value. Each node lists the other as its superior, so the two stay
            // in step.
            _iqAxisRotationScpi.Value = CalculateUtil.GetIqAxisRotationValue((IqAxisRotationType)_iqAxisRotationFp.Value);
        }

        #region Fields

        private IEnumParameter _iqAxisRotationFp;
        private IDoubleParameter _iqAxisRotationScpi;

        #endregion
    }
}
