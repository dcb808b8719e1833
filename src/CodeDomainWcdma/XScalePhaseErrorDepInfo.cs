using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;
using WcdmaCommonUtil = BriroDor.Measurements.DemodMeasUtil.WcdmaCommonUtil;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Dependency group for Xscale auto parameter for Phase Error measurements
    /// </summary>
    public class XScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public XScaleAutoPhaseErrorDepInfo(IBooleanParameter xScaleAuto)
             : base(xScaleAuto, new Type[] { typeof(XScaleDivPhaseErrorDepInfo),
                                             typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Division setting for Phase Error measurements
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto,
                                        SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs)
             : base(xScaleDiv, new Type[] { typeof(XScaleAutoPhaseErrorDepInfo),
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
                // The trace is copied into a reusable buffer and only its length is used. That
                // gives the same span rule as the other traces, which is last index over
                // divisions.
                WcdmaCommonUtil.CopyToArray(_traceArray[_traceIndex].Value, ref _trace);
                double start = 0.0;
                double stop = _trace.Length - 1;
                // For example, 2560 symbols over 10 divisions gives 2559 / 10 = 255.9 per
                // division.
                _xScaleDiv.Value = (stop - start) / (_numOfDivs);
            }
        }

        #region Private

        private readonly IDoubleParameter _xScaleDiv;
        private readonly IBooleanParameter _xScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        private readonly double _numOfDivs;

        private double[] _trace;

        #endregion
    }

    /// <summary>
    /// Dependency group for calculations related to XSCale Reference setting for Phase Error measurements
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto,
                                          SAListParameterArray<double> traceArray, int traceIndex)
             : base(xScaleRef, new Type[] { typeof(XScaleAutoPhaseErrorDepInfo),
                                            typeof(TraceUpdatedDepInfo),
                                            typeof(XScaleRefPosPhaseErrorDepInfo) })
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
                // The reference is placed at 0, at length / 2, or at length - 1, depending on the
                // position enum. For example, 2560 symbols gives 0, 1280.0 or 2559.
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


                // Any other position value leaves the reference at 0.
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
    /// Dependency group for Xscale reference position parameter for Phase Error measurements
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        #region Constructors and Destructor

        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
             : base(xScaleRefPos)
        {
        }

        #endregion
    }
}
