using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    ///Dependency group for Xscale auto parameter for Magnitude Error measurements
    /// </summary>
    public class XScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public XScaleAutoMagErrorDepInfo(IBooleanParameter xScaleAuto)
             : base(xScaleAuto, new Type[] { typeof(XScaleDivMagErrorDepInfo),
                                             typeof(XScaleRefMagErrorDepInfo) })
        {
        }

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Division setting for Magnitude Error measurements
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto,
                                        SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs)
             : base(xScaleDiv, new Type[] { typeof(XScaleAutoMagErrorDepInfo),
                                            typeof(TraceUpdatedDepInfo) })
        {
            _xScaleDiv = xScaleDiv;
            _xScaleAuto = xScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
        }

        #endregion

        public override void Adjust()
        {
            // Wait until trigger causes a dependency change
            if (_dependencyResolver.Instigator == null)
                return;

            // Automatically calculate div and ref parameters if Xscale Auto is true  
            if (_xScaleAuto.Value)
            {
                // The span runs from the first symbol index to the last. For example, 2560 symbols
                // over 10 divisions gives 2559 / 10 = 255.9 per division. An empty trace gives a
                // negative division.
                int totSymbols = _traceArray[_traceIndex].Value.Length;
                double start = 0.0;
                double stop = totSymbols - 1;

                _xScaleDiv.Value = (stop - start) / (_numOfDivs);
            }
        }

        #region Private

        private readonly IDoubleParameter _xScaleDiv;
        private readonly IBooleanParameter _xScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        private readonly double _numOfDivs;

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Reference setting for Magnitude Error measurements
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto,
                                        SAListParameterArray<double> traceArray, int traceIndex)
             : base(xScaleRef, new Type[] { typeof(XScaleAutoMagErrorDepInfo),
                                            typeof(TraceUpdatedDepInfo),
                                            typeof(XScaleRefPosMagErrorDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xScaleAuto = xScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
        }

        #endregion

        public override void Adjust()
        {
            // Wait until trigger causes a dependency change
            if (_dependencyResolver.Instigator == null)
                return;

            // Automatically calculate div and ref parameters if Xscale Auto is true  
            if (_xScaleAuto.Value)
            {
                // The reference is computed from the current trace length. Its position enum picks
                // the left edge, the middle, or the last index.
                int totSymbols = _traceArray[_traceIndex].Value.Length;
                double start = 0.0;

                // Set ref value to zero if position is left
                if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Left)
                    start = 0;

                // Set ref value to half of symbol length if position is center
                if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Center)
                    start = totSymbols / 2.0;

                // Set ref value to symbol length - 1 if position is right
                else if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Right)
                    start = totSymbols - 1;

                // Any position value that matches none of these cases leaves the reference at 0.
                _xScaleRef.Value = start;
            }
        }

        #region Private

        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;

        #endregion
    }

    /// <summary>
    /// Dependency group for Xscale reference position parameter for Magnitude Error measurements
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
             : base(xScaleRefPos)
        {
        }

        #endregion
    }
}
