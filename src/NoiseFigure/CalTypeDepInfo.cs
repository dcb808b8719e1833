/*
 * Keeps the calibration type enum consistent with system downconversion and with whether internal
 * calibration is valid. Adjust runs the base Adjust first. When downconversion is both set and
 * enabled, it forces the selected calibration and disables the internal member with an empty
 * message. Otherwise the internal member is enabled only when
 * NoiseFigureFunctions.IsInternalCalValid reports true.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    public class CalTypeDepInfo : DataObjDepInfo
    {
        #region privates
        private IBooleanParameter m_SystemDownconv;
        private IEnumParameter m_CalType;
        #endregion

        public CalTypeDepInfo(IDataDictionary info)
            : base(info[NameStrings.CalibrationType], info, sups)
        {
            m_SystemDownconv = _data.SafeGet<IBooleanParameter>("SysDownConv");
            m_CalType = _data.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
        }

        public override void Adjust()
        {
            base.Adjust();
            // Both Value and Enabled must be true; a flag that is set but disabled takes the else
            // branch.
            if (m_SystemDownconv.Value && m_SystemDownconv.Enabled)
            {
                m_CalType.Value = CalType.UseSelectedCal;
                m_CalType.Members[CalType.Internal].Enabled = false;
                m_CalType.Members[CalType.Internal].DisabledErrorMessage = "";
            }
            else
            {
                 m_CalType.Members[CalType.Internal].Enabled = NoiseFigureFunctions.IsInternalCalValid(_data);
                 m_CalType.Members[CalType.Internal].DisabledErrorMessage = "Internal Cal is only avaiable when you get the NFE license!";
            }
            // This check runs after either branch, so even without downconversion an internal
            // selection that is no longer valid is replaced by UseSelectedCal.
            if (!NoiseFigureFunctions.IsInternalCalValid(_data))
            {
                m_CalType.Value = CalType.UseSelectedCal;
                m_CalType.Members[CalType.Internal].Enabled = false;
            }
        }

        #region ---- Statics ----
        /// <summary>
        /// Lists the downconversion and USB preamp connection infos alongside this one.
        /// </summary>
        static Type[] sups = { typeof(SysDownconvDepInfo), typeof(UsbPreampConnectionDepInfo) };
        #endregion

    }

}
