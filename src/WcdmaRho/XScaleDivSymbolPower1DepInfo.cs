using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 1 Tab
    /// This class is to handle the logic when Xscale Div has to be changed
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleDivSymbolPower1DepInfo : DataObjDepInfo
    {
        #region Member Variables
        /// <summary>
        /// Represents the Depender for this DataObject
        /// </summary>
        private readonly IDoubleParameter m_xScaleDiv;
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
        /// Represents the Trace Index for calculating the exact value of Xscale Div. 
        /// As the number after Trace word. Therefore Trace 2 will have Trace2Index as 1.
        /// </summary>
        private readonly int m_traceIndex;
        /// <summary>
        /// Represents the constant for the number of Xscale Div
        /// </summary>
        private readonly double m_numOfDivs;
        #endregion 

        #region Constructors
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleDiv">Represents the Depender for this DataObject</param>
        /// <param name="xScaleAuto">Auxillary Dependee for calculating the exact value of Xscale Ref
        /// when the change was caused by XscaleAuto</param>
        /// <param name="traceArray">Auxillary Dependee for calculating the exact value of Xscale Ref</param>
        /// <param name="traceIndex">Represents the Trace Index for calculating the exact value. </param>
        /// <param name="numOfDivs">Represents the constant for the number of Xscale Div</param>
        public XScaleDivSymbolPower1DepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto,
                                          SAListParameterArray<double> traceArray, int traceIndex,
                                          double numOfDivs)
            : base(xScaleDiv, typeof(XScaleAutoSymbolPower1DepInfo),
                   typeof(TraceUpdatedDepInfo))
        {
            // Only stores the references. The trace length is read again on every Adjust.
            m_xScaleDiv = xScaleDiv;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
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
            // With no instigator there is no change to react to, so the division width is left
            // untouched.
            if (_dependencyResolver.Instigator == null)
            { // No instigator and so, no directive
                return;
            }

            // With auto scale off, a division width the user set by hand is kept.
            if (m_xScaleAuto.Value) // AutoScale is ON
            {
                // For 1000 points and 10 divisions the width is 999 / 10 = 99.9. An empty trace
                // gives a negative width. Zero divisions give infinity, because this is double
                // division.
                int arraySize = m_traceArray[m_traceIndex].Value.Length; // Size of array
                double autoXScaleMin = 0.0;
                double autoXScaleMax = arraySize - 1;

                // Calcualte the new Xscale Div and Set it
                m_xScaleDiv.Value = (autoXScaleMax - autoXScaleMin) / m_numOfDivs;
            }
        }
        #endregion
        #endregion
    }
}
