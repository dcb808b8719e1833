using BriroDor.Vsa;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    #region View Dependency Infos

    /// <summary>
    /// This class links the ViewEnumDepInfo and ViewNumDepInfo as their
    /// respective parameters effectively mirror the same state.
    /// </summary>
    public class ViewSwitchDepResolver : DependencyResolver
    {
        /// <summary>
        /// The two views mirror one state, so each dep info is given both parameters.
        /// </summary>
        private ViewEnumDepInfo m_viewEnumDepInfo;
        private ViewNumDepInfo m_viewNumDepInfo;
        /// <summary>
        /// Constructor to the ViewSwitchDepResolver.
        /// </summary>
        public ViewSwitchDepResolver(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
        {
            m_viewEnumDepInfo = new ViewEnumDepInfo(viewSwitch, viewSwitchNum);
            m_viewNumDepInfo = new ViewNumDepInfo(viewSwitchNum, viewSwitch);
            
            // Both are added to this resolver so a change to either view parameter is resolved
            // together.
            this.Add(m_viewEnumDepInfo);
            this.Add(m_viewNumDepInfo);
        }

        /// <summary>
        /// Getter to access the ViewEnumDepInfo instance.
        /// </summary>
        public ViewEnumDepInfo ViewEnumDepInfo
        {
            get { return m_viewEnumDepInfo; }
        }

        /// <summary>
        /// Getter to access the ViewNumDepInfo instance.
        /// </summary>
        public ViewNumDepInfo ViewNumDepInfo
        {
            get { return m_viewNumDepInfo; }
        }
    }

    #endregion
}
