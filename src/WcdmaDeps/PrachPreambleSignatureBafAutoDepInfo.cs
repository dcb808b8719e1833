/*
 * Binds the preamble signature auto flag, found by key, to PrachPreambleSignatureBafDepInfo, so
 * any change that node instigates switches the flag off.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.WcdmaDeps
{
    public class PrachPreambleSignatureBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public PrachPreambleSignatureBafAutoDepInfo(IDataDictionary data, String keyPreambleSignatureAuto) 
            :base((IBooleanParameter)DDUtil.NullCheck(data, keyPreambleSignatureAuto), typeof(PrachPreambleSignatureBafDepInfo)) 
        {
        }
    }

}
