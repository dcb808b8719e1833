/*
 * Copies the measured preamble signature result into the signature parameter when its auto flag is
 * switched off. Paired with PrachPreambleSignatureBafAutoDepInfo: editing the signature clears
 * auto, and clearing auto pulls the result in.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class PrachPreambleSignatureBafDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// The auto node is the only superior type listed.
        /// </summary>
        private static Type[] m_superiors = 
            {
                typeof(PrachPreambleSignatureBafAutoDepInfo),
            };
        public PrachPreambleSignatureBafDepInfo(IDataDictionary data, String keyPreambleSignature, String keyPreambleSignatureAuto, String keyPreambleSignatureResult)
            : base((IParameter)(IIntParameter)DDUtil.NullCheck(data, keyPreambleSignature),
                   data, m_superiors)
        {
            m_prachPreambleSignatureAuto = (IBooleanParameter)DDUtil.NullCheck(data, keyPreambleSignatureAuto);
            m_prachPreambleSignatureResult = (IIntParameter)DDUtil.NullCheck(data, keyPreambleSignatureResult);
        }
        
        public override void Adjust()
        {
            // Only resolutions started by the auto node act here; switching auto off with result 5
            // sets the signature to 5, while switching it on leaves the signature as it was.
            if(_dependencyResolver.Instigator is PrachPreambleSignatureBafAutoDepInfo)
            {
                if(!m_prachPreambleSignatureAuto.Value)
                {
                    // _externalObj is the signature parameter handed to the base constructor.
                    _externalObj.Value = m_prachPreambleSignatureResult.Value;
                }
            }
        }
        IBooleanParameter m_prachPreambleSignatureAuto;
        IIntParameter m_prachPreambleSignatureResult;

    }
}
