using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    ///Dependency group for Xscale auto parameter for Symbol Power 1 measurements
    /// </summary>
    public class XScaleAutoSymbolPower1DepInfo : AutoSwitchDepInfo
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public XScaleAutoSymbolPower1DepInfo(IBooleanParameter xScaleAuto)
             : base(xScaleAuto, new Type[] { typeof(XScaleDivSymbolPower1DepInfo),
                                             typeof(XScaleRefSymbolPower1DepInfo) })
        {
        }

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Division setting for Symbol Power 1 measurements
    /// </summary>
    public class XScaleDivSymbolPower1DepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleDivSymbolPower1DepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto,
                                   SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs)
             : base(xScaleDiv, new Type[] { typeof(XScaleAutoSymbolPower1DepInfo),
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
                int totSymbols = _traceArray[_traceIndex].Value.Length;
                double start = 0.0;
                // Unlike the error and EVM traces, the span here is the full length rather than
                // the last index. For example, 2560 symbols over 10 divisions gives 256.0 per
                // division.
                double stop = totSymbols;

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
    /// Dependency group for calculations related to XScale Reference setting for Symbol Power 1 measurements
    /// </summary>
    public class XScaleRefSymbolPower1DepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefSymbolPower1DepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto,
                                            SAListParameterArray<double> traceArray, int traceIndex)
             : base(xScaleRef, new Type[] { typeof(XScaleAutoEvmDepInfo),
                                            typeof(TraceUpdatedDepInfo),
                                            typeof(XScaleRefPosSymbolPower1DepInfo) })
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
                // The reference follows the position enum. For example, 2560 symbols gives 0 for
                // left, 1280.0 for center, and 2559 for right.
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

                // Any position other than the three handled keeps the reference at 0.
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
    /// Dependency group for Xscale reference position parameter for Symbol Power 1 measurements
    /// </summary>
    public class XScaleRefPosSymbolPower1DepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefPosSymbolPower1DepInfo(IEnumParameter xScaleRefPos)
             : base(xScaleRefPos)
        {
        }

        #endregion
    }

    /// <summary>
    ///Dependency group for Xscale auto parameter for Symbol Power 2 measurements
    /// </summary>
    public class XScaleAutoSymbolPower2DepInfo : AutoSwitchDepInfo
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public XScaleAutoSymbolPower2DepInfo(IBooleanParameter xScaleAuto)
             : base(xScaleAuto, new Type[] { typeof(XScaleDivSymbolPower2DepInfo),
                                             typeof(XScaleRefSymbolPower2DepInfo) })
        {
        }

        #endregion
    }
}
