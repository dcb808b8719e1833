/*
 * Checks the spot hot temperature against the cold temperature and posts a settings-conflict error
 * when the hot value is lower. The check runs after base processing in both Adjust and
 * FirstChange, and only while the ENR mode is Spot. It reports the conflict but changes no
 * parameter value.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.NoiseFigure
{
    internal class SpotTHotDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_ENRMode;
        private IEnumParameter m_SpotState;
        private ITemperatureParameter m_SpotThot;
        #endregion

        public SpotTHotDepInfo(IDataDictionary info)
            : base(info[NameStrings.SpotTHot], info, sups)
        {
            m_ENRMode = _data.SafeGet<IEnumParameter>(NameStrings.ENRMode);
            m_SpotState = _data.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
            m_SpotThot = _data.SafeGet<ITemperatureParameter>(NameStrings.SpotTHot);
        }

        public override void Adjust()
        {
            base.Adjust();
            CheckValidTHot();
        }
        public override void FirstChange()
        {
            base.FirstChange();
            CheckValidTHot();
        }
        /// <summary>
        /// Cryo/Spot mode the Hot temperature must be greater than cold temperature
        /// </summary>
        private void CheckValidTHot()
        {
            // The cold value comes from NoiseFigureFunctions.GetTColdValue. Only a strictly
            // smaller hot value triggers the error, so equal temperatures pass.
            if ((NoiseFigureEnums.ENRMode)m_ENRMode.Value == NoiseFigureEnums.ENRMode.Spot
                && m_SpotThot.Value < NoiseFigureFunctions.GetTColdValue(_data))
            {
                // The message service is fetched each time a conflict is found rather than held in
                // a field.
                IMessageService messager = InstrumentServiceProvider.GetService<IMessageService>();
                messager.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.Exec_Error_Settings_Conflict, NoiseFigureResources.THotMustBeGreaterThanTcold);
            }
        }


        #region ---- Statics ----
        /// <summary>
        /// Lists the SNS and user cold-temperature infos and the cold-mode info.
        /// </summary>
        static Type[] sups = { typeof(SNSTColdDepInfo), typeof(UserTColdDepInfo), typeof(TColdModeDepInfo) };
        #endregion
    }
}
