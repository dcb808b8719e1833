using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    ///Dependency group for Xscale auto parameter for Evm measurements
    /// </summary>
    public class XScaleAutoEvmDepInfo : AutoSwitchDepInfo
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public XScaleAutoEvmDepInfo(IBooleanParameter xScaleAuto)
             : base(xScaleAuto, new Type[] { typeof(XScaleDivEvmDepInfo),
                                             typeof(XScaleRefEvmDepInfo) })
        {
        }

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Division setting for Evm measurements
    /// </summary>
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto,
                                   SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs)
             : base(xScaleDiv, new Type[] { typeof(XScaleAutoEvmDepInfo),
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
                // The division is the index span over the division count. For example, 2560
                // symbols over 10 divisions gives 2559 / 10 = 255.9.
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
    /// Dependency group for calculations related to XScale Reference setting for Evm measurements
    /// </summary>
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto,
                                          SAListParameterArray<double> traceArray, int traceIndex)
             : base(xScaleRef, new Type[] { typeof(XScaleAutoEvmDepInfo),
                                            typeof(TraceUpdatedDepInfo),
                                            typeof(XScaleRefPosEvmDepInfo) })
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
                // The reference is taken from the current trace length. For example, 2560 symbols
                // gives 0 for left, 1280.0 for center, and 2559 for right.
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

                // A position that matches none of the cases keeps the reference at 0.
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
    /// Dependency group for Xscale reference position parameter for Evm measurements
    /// </summary>
    public class XScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
             : base(xScaleRefPos)
        {
        }

        #endregion
    }
}
