/*
 * Derives the cold-temperature on/off flag from the cold mode enum, the reverse of
 * TColdModeDepInfo; each names the other in its type array.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // TColdOnOffDepInfo
    class TColdOnOffDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_TColdMode;
        private IBooleanParameter m_BWCC_TColdOnOff;

        #endregion

        public TColdOnOffDepInfo(IDataDictionary info)
            : base(info[NameStrings.BWCC_TColdOnOff], info, sups)
        {
            m_TColdMode = (IEnumParameter)info[NameStrings.TColdMode];
            m_BWCC_TColdOnOff = (IBooleanParameter)info[NameStrings.BWCC_TColdOnOff];
        }
        public override void Adjust()
        {
            // User mode gives true and any other mode gives false.
            if ((NoiseFigureEnums.TColdMode)m_TColdMode.Value == NoiseFigureEnums.TColdMode.User)
            {
                // Trace: User gives true, which TColdModeDepInfo maps back to User. Default gives
                // false and maps back to Default. Any other mode also gives false and would come
                // back as Default.
                m_BWCC_TColdOnOff.Value = true;
            }else
               m_BWCC_TColdOnOff.Value = false;
        }


        #region ---- Statics ----
        /// <summary>
        /// TColdModeDepInfo writes the mode that this info reads.
        /// </summary>
        static Type[] sups = {   
			typeof(TColdModeDepInfo)
        };
        #endregion
    }
}
