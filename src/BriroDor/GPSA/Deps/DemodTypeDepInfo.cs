/*
 * This file is dependency information for Demod Type.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps the demod type and the BWCDemodState flag in step: type Off goes with the flag false,
    /// any other type with the flag true.
    /// </summary>
    public class DemodTypeDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = { typeof(BWCDemodStateDepInfo) };
        private IBooleanParameter _bwcDemodState;

        public DemodTypeDepInfo(IDataDictionary info)
            : base(info["DemodType"], info, _superiors, null)
        {
            _bwcDemodState = _data["BWCDemodState"] as IBooleanParameter;
        }

        /// <summary>
        /// A user change of the demod type drives the flag: Off sets it false, any other type sets
        /// it true; base.FirstChange is not called.
        /// </summary>
        public override void FirstChange()
        {
            if ((DemodType)_externalObj.Value == DemodType.Off)
            {
                _bwcDemodState.Value = false;                
            }
            else
            {
                _bwcDemodState.Value = true;
            }
        }

        /// <summary>
        /// During adjustment the flag wins: flag on with type Off selects AM, flag off forces Off,
        /// and a type that already agrees is not rewritten.
        /// </summary>
        public override void Adjust()
        {

            if (_bwcDemodState.Value)
            {
                if (_externalObj.Value.Equals(DemodType.Off))
                {
                    _externalObj.Value = DemodType.AM;
                }
            }
            else
            {
                if (!_externalObj.Value.Equals(DemodType.Off))
                {
                    _externalObj.Value = DemodType.Off;
                }
            }
        }      
    }
}
