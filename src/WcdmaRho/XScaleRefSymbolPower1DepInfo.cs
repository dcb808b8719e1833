using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements.WcdmaEnums;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 1 Tab
    /// This class is to handle the logic when Xscale Ref has to be changed
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleRefSymbolPower1DepInfo : DataObjDepInfo
    {
        #region Member Variables
        /// <summary>
        /// Represents the Depender for this DataObject
        /// </summary>
        private readonly IDoubleParameter m_xScaleRef;
        /// <summary>
        /// Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by XscaleAuto
        /// </summary> 
        private readonly IEnumParameter m_xScaleRefPos;
        /// <summary>
        /// Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by XscaleAuto
        /// </summary> 
        private readonly IBooleanParameter m_xScaleAuto;
        /// <summary>
        /// Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by TraceUpdatedsDepInfo
        /// </summary>
        private readonly SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Represents the Trace Index for calculating the exact value of Xscale Ref. 
        /// As the number after Trace word. Therefore Trace 2 will have Trace2Index as 1.
        /// </summary>
        private readonly int m_traceIndex;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleRef">Represents the Depender for this DataObject</param>
        /// <param name="xScaleRefPos">Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by XscaleAuto</param>
        /// <param name="xScaleAuto">Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by XscaleAuto</param>
        /// <param name="traceArray">Auxillary Dependee for calculating the exact value of Xscale Ref</param>
        /// <param name="traceIndex">Represents the Trace Index for calculating the exact value. 
        /// As the number after Trace word. Therefore Trace 2 will have Trace2Index as 1.</param>
        public XScaleRefSymbolPower1DepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos,
                                        IBooleanParameter xScaleAuto, SAListParameterArray<double> traceArray,
                                        int traceIndex)
            : base(xScaleRef, typeof(XScaleAutoEvmDepInfo),
                              typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosSymbolPower1DepInfo))
        {
            // Only stores the references. The trace length is read again on every Adjust.
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
        }

        #endregion

        #region Protected Methods
        #region Adjust
        /// <summary>
        /// Performs Forward Propagation
        /// If Auto Scale exists, it will calculate a new Xscale Ref
        /// </summary>
        public override void Adjust()
        {
            // With no instigator there is no change to react to, so the stored reference is left
            // untouched.
            if (_dependencyResolver.Instigator == null)
            { // No instigator and so, no directive
                return;
            }

            // With auto scale off, a reference the user set by hand is kept as it is.
            if (m_xScaleAuto.Value) // AutoScale is ON
            {
                // For 601 points, Left gives 0, Center gives 300.5 and Right gives 600. An empty
                // trace gives -1 for Right.
                int arraySize = m_traceArray[m_traceIndex].Value.Length; // Size of array
                double autoXScaleRef = 0.0;

                // depends on Axis Refernce Position, 
                // Xscale Ref will be set to different val
                if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Left)
                {
                    autoXScaleRef = 0;
                }
                else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Center)
                {
                    // Dividing by 2.0 keeps the half point. If none of the positions matches, the
                    // reference stays 0.
                    autoXScaleRef = arraySize / 2.0;
                }
                else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Right)
                {
                    autoXScaleRef = arraySize - 1;
                }

                // Set XScale Ref
                m_xScaleRef.Value = autoXScaleRef;
            }
        }
        #endregion
        #endregion
    }
}
