/*
 * Registers the MarkerXPointBase array as a dependency node with no superiors and no Adjust logic
 * of its own. MarkerXPtsDepInfo lists it as a superior and reads the array.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class MarkerXPtsBaseDepInfo : ParameterArrayDepInfo
    {
        private static Type[] _sups = new Type[0] ;

        public MarkerXPtsBaseDepInfo(IDataDictionary info) : base((IDoubleParameterArray)info["MarkerXPointBase"], info, _sups)
        {
            base.ConnectDataTouchedEvent();
        }
    }
}
