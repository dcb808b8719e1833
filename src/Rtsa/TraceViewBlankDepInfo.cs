/*
 * Enables or disables the "TraceViewBlank" entries according to RtsaViewMenu. The entries are
 * disabled when the Trace menu is shown outside a user view and enabled in every other case.
 */
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

using DR = Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    public class TraceViewBlankDepInfo : DR.ParameterArrayDepInfo
    {
        private static string[] m_sups = new string[] { "ViewTypeDepInfo",
                                                          "RtsaViewMenuDepInfo",
                                                          "DensityResultState",
                                                          "WpfSimpleViewSwitchDepInfo"};
        
        private IEnumParameterArray m_viewBlank;
        private IEnumParameter m_viewMenu;

        public TraceViewBlankDepInfo(IDataDictionary info)
            : base(info, "TraceViewBlank", m_sups, "TraceViewBlank")
        {
            m_viewBlank = _externalObj as IEnumParameterArray;
            m_viewMenu = _data.SafeGet<IEnumParameter>("RtsaViewMenu");
        }

        public override void Adjust()
        {
            base.Adjust();
            bool enable = true;
            RtsaViewMenu menu = (RtsaViewMenu)m_viewMenu.Value;

            if (menu == RtsaViewMenu.Trace && !ViewUtil.IsUserView())
            {
                enable = false;
            }

            int halfCount = m_viewBlank.Size / 2;

            // Starting at 1 and stopping at half the size leaves element 0 and the upper half
            // untouched; a size of 12 updates elements 1 to 5.
            for (int i = 1; i < halfCount; ++i)
            {
                 m_viewBlank[i].Enabled = enable;
            }
        }
    }
}
