/*
 * Maintains ACLRChannel3 as a copy of element 2 of the ACLR array for the selected power class,
 * from 1 to 5. The constructor resolves the power class, target and five arrays from the
 * dictionary. Adjust runs the same five guarded blocks as the sibling channel classes, differing
 * only in the index read. No copy happens when the instigator is an array for a different class
 * than the current one, or when the power class is outside 1 to 5.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class ACLRChannel3DepInfo : DataObjDepInfo
    {
        IIntParameter m_powerClass;
		 IRelativeAmplitudeParameter m_aclrChan3;
		 /// <summary>
		 /// Index 2 is read from each of these arrays, so each array needs at least three elements.
		 /// </summary>
		 IRelativeAmplitudeParameterArray m_pclass1AclrArray;
         IRelativeAmplitudeParameterArray m_pclass2AclrArray;
         IRelativeAmplitudeParameterArray m_pclass3AclrArray;
         IRelativeAmplitudeParameterArray m_pclass4AclrArray;
         IRelativeAmplitudeParameterArray m_pclass5AclrArray;
    
       

        public ACLRChannel3DepInfo(IDataDictionary dd)
            : base((IParameter)dd["ACLRChannel3"], dd, sups)

        {
			m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");
            m_pclass1AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            m_pclass2AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass2AclrArray");
            m_pclass3AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass3AclrArray");
            m_pclass4AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass4AclrArray");
            m_pclass5AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass5AclrArray");
            

        }

        public override void Adjust()
        {
            base.Adjust();
            // The condition lets a power class change refresh the value from whichever array
            // matches, while a change to one class's array only matters when that class is active.
            // For example, power class 5 with a PowerClassDepInfo instigator falls through four
            // blocks and copies m_pclass5AclrArray[2].
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass1AclrDepInfo)
            {
                if (m_powerClass.Value == 1)
                {
                    m_aclrChan3.Value = m_pclass1AclrArray[2].Value;
                    // Exits after the copy so no further blocks are tested.
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass2AclrDepInfo)
            {
                if (m_powerClass.Value == 2)
                {
                    m_aclrChan3.Value = m_pclass2AclrArray[2].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass3AclrDepInfo)
            {
                if (m_powerClass.Value == 3)
                {
                    m_aclrChan3.Value = m_pclass3AclrArray[2].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass4AclrDepInfo)
            {
                if (m_powerClass.Value == 4)
                {
                    m_aclrChan3.Value = m_pclass4AclrArray[2].Value;
                    return;
                }
            }
            if (_dependencyResolver.Instigator is PowerClassDepInfo || _dependencyResolver.Instigator is PClass5AclrDepInfo)
            {
                if (m_powerClass.Value == 5)
                {
                    m_aclrChan3.Value = m_pclass5AclrArray[2].Value;
                }
            }

        }

        /// <summary>
        /// These are the dependency types whose changes can drive Adjust, and they match the
        /// instigator tests above.
        /// </summary>
        private static Type[] sups = new Type[]{typeof(PowerClassDepInfo),
                                               typeof(PClass1AclrDepInfo),
                                                typeof(PClass2AclrDepInfo),
                                                typeof(PClass3AclrDepInfo),
                                                typeof(PClass4AclrDepInfo),
                                                typeof(PClass5AclrDepInfo)};

    }
}
