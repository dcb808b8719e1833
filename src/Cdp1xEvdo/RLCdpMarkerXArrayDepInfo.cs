/*
 * Forces a marker's X to NaN whenever that marker is off. This happens when an element of the X
 * array changes, and also when the resolver adjusts this node after an array instigator such as
 * the state array changes.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerXArrayDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameterArray m_markerStateArray;
        protected IDoubleParameterArray m_markerXArray;
        public RLCdpMarkerXArrayDepInfo(IBooleanParameterArray markerStateArray, IDoubleParameterArray markerXArray)
            : base(markerXArray, null, new System.Type[] { typeof(RLCdpMarkerStateArrayDepInfo) })
        {
            m_markerStateArray = markerStateArray;
            m_markerXArray = markerXArray;
        }

        #region Overrides

        /// <summary>
        /// Only the changed index is checked; markers that are on keep whatever X was written.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            if (!m_markerStateArray[indexThatChanged].Value)
            {
                m_markerXArray[indexThatChanged].Value = double.NaN;
            }            
        }      

        public override void Adjust()
        {
            ParameterArrayDepInfo arrayInstigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            // Non-array instigators carry no changed index, so they are skipped.
            if (arrayInstigator!= null)
            {
                if (!m_markerStateArray[arrayInstigator.ChangedIndex].Value)
                {
                    m_markerXArray[arrayInstigator.ChangedIndex].Value = double.NaN;
                }            
            }
        }

        #endregion
    }
}
