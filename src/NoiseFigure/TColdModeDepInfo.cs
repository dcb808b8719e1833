/*
 * Sets the cold-temperature mode from a boolean flag: true selects User and false selects Default.
 * It pairs with TColdOnOffDepInfo, which derives the flag from the mode, and each names the other
 * in its type array.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // TColdModeDepInfo
    class TColdModeDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_TColdMode;
        private IBooleanParameter m_BWCC_TColdOnOff;

        #endregion

        public TColdModeDepInfo(IDataDictionary info)
            : base(info[NameStrings.TColdMode], info, sups)
        {
            // Direct casts throw if an entry has another type, unlike the as lookups used by the
            // loss-compensation infos.
            m_TColdMode = (IEnumParameter)info[NameStrings.TColdMode];
            m_BWCC_TColdOnOff = (IBooleanParameter)info[NameStrings.BWCC_TColdOnOff];
        }
        public override void Adjust()
        {
            // choose user first
            if (m_BWCC_TColdOnOff.Value)
            {
                // Flag on gives User mode, as TColdOnOffDepInfo sets the flag on for User mode.
                m_TColdMode.Value = NoiseFigureEnums.TColdMode.User;
            }
            else
            {
                // choose default
                m_TColdMode.Value = NoiseFigureEnums.TColdMode.Default;
            }
        }

        #region ---- Statics ----
        /// <summary>
        /// TColdOnOffDepInfo is the info that writes the flag read here.
        /// </summary>
        static Type[] sups = {   
			typeof(TColdOnOffDepInfo)
        };
        #endregion
    }
}
