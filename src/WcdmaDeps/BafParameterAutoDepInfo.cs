/*
 * Clears an auto flag whenever dependency resolution was started by a node of the given superior
 * type, so editing the driven value turns auto off.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class BafParameterAutoDepInfo : DataObjDepInfo
    {
        public BafParameterAutoDepInfo(IBooleanParameter isAuto, Type superior) : base(isAuto, superior)
        {
            m_isAuto = isAuto;
            m_superior = superior;
        }

        public override void Adjust()
        {
            bool isInstigator = false;
            if (_dependencyResolver.Instigator != null)
            {
                // Matches on the type's short Name only; with no instigator the flag stays as it
                // is.
                isInstigator |= _dependencyResolver.Instigator.Name == m_superior.Name;
            }
            if(isInstigator)
			{
				m_isAuto.Value = false;
            }
        }
		IBooleanParameter m_isAuto;
        Type              m_superior;
    }
}
