/*
 * Recomputes the upper limit of the S-CCPCH Sync Code Number from the current S-CCPCH Sync Symbol
 * Rate, so the code number's allowed range follows the symbol rate. Both parameters are looked up
 * by name in the data dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Adjust the maximum acceptable value for the S-CCPCH Code Number
    /// </summary>
    public class ScchcpCodeNumberBtsDepInfo : DataObjDepInfo
    {
        #region Constructors

        //************************************************************************
        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        public ScchcpCodeNumberBtsDepInfo(IDataDictionary data)
             : base((IParameter)(IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Code Number"), data, _superiors)
        {
            _sccpchCodeNumber = (IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Code Number");
            _sccpchSymbolRate = (IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Symbol Rate");
        }

        #endregion

        public override void Adjust()
        {
            // Integer division truncates before subtracting one: a symbol rate of 15000 gives
            // 3840000 / 15000 - 1 = 255.
            _sccpchCodeNumber.MaxValue = 3840000 / _sccpchSymbolRate.Value - 1;
        }

        #region Fields/Parameters

        IIntParameter _sccpchCodeNumber;
        IIntParameter _sccpchSymbolRate;
        /// <summary>
        /// Names the symbol-rate node as this node's superior, so the maximum tracks symbol-rate
        /// changes.
        /// </summary>
        static System.Type[] _superiors = { typeof(SccpchSymbolRateBtsDepInfo) };
        #endregion Fields/Parameters
    }
}
