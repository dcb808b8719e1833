/*
 * Builds a state factory whose constructor creates one enum parameter keyed "DemodType". Its
 * default and its current value are both DemodType.Ret.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Dictionary filled with the default demod parameters.
    /// </summary>
    [DesignerCategory("")]
    public class ADemodParamFactory : StateFactoryBase
    {
        private IEnumParameter m_demodType;

        public ADemodParamFactory() : base("ADemodParamFactory")
        {
            // Ret is the one DemodType value that the analog-out dependency classes in
            // DemodTypeDepInfoDan.cs handle on a branch of its own.
            m_demodType = new EnumParameter<DemodType>()
                {
                    Key = "DemodType",
                    DefaultValue = DemodType.Ret, 
                    Value = DemodType.Ret,
                };
        }
    }
}
