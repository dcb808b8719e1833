using System;
using System.Collections;
using System.Linq;
using Common.DR;
using System.Reflection;
using System.Collections.Generic;

namespace BriroDor.SmiTools
{
/// <summary>
/// Utility class to construct dependency objects from types in a namespace. 
/// </summary>
public class DependencyBuilder
{
	/// <summary>
	/// Use reflection to search all dependency classes with common constructor argument pattern.
    /// Add those to the root object.
	/// </summary>
	/// <param name="resolver">Dependency Resolver to add objects</param>
	/// <param name="mainAssembly">Main Object Assembly</param>
	/// <param name="referenceAssembly">Reference object assembly, to be removed when object creation done in one place, may be null</param>
	/// <param name="constructParms">Construction Arguments</param>
	public static void BuildDependencies(DependencyResolver resolver, Assembly mainAssembly, Assembly referenceAssembly, object [] constructParms)
	{
		// Note that an object in main assembly overrides reference assembly
		ArrayList objList = new ArrayList();
		Type[] mainTypes = mainAssembly.GetTypes();
		// A null reference assembly just contributes no types.
		Type[] referenceTypes = (referenceAssembly != null) ? referenceAssembly.GetTypes() : new Type[] {};
		Type[] ctrParmTypes = new Type[constructParms.Length];

		// Constructor lookup uses the exact runtime types of the arguments, so a null argument
		// throws here.
		for (int i = 0; i < constructParms.Length; i++)
			ctrParmTypes[i] = constructParms[i].GetType();

		foreach (Type type in mainTypes)
		{
			if (IsDependency(type, ctrParmTypes))
				objList.Add(type);
		}

		foreach (Type type in referenceTypes)
		{
			if (IsDependency(type, ctrParmTypes))
			{
				bool add = true;
				for (int i = 0; i < objList.Count; i++)
				{
					Type test = (Type) objList[i];
					// Matching is by simple type name only, so a main type hides a reference type
					// of the same name in any namespace.
					if (test.Name == type.Name)
					{
						add = false;
						break;
					}
				}
				if (add)
					objList.Add(type);
			}
		}

		// Now construct them all with the standard argument list
		foreach (Type type in objList)
		{
			// IsDependency already confirmed this constructor exists, so ctor is not null here.
			ConstructorInfo ctor = type.GetConstructor(ctrParmTypes);
			DependencyInfo dependObj = (DependencyInfo) ctor.Invoke(constructParms);
			resolver.Add(dependObj);
		}
	}

	/// <summary>
	/// Use reflection to search all dependency classes with common constructor argument pattern in a specific namespace.
	/// Add those to the root object.  If a class is found in the primary namespace, don't search the secondary namespace
	/// for a conflicting name.
	/// </summary>
	/// <param name="resolver">Dependency Resolver to add objects</param>
	/// <param name="mainAssembly">Main Object Assembly</param>
	/// <param name="constructParms">Construction Arguments</param>
	/// <param name="primaryNs">Primary Namespace</param>
	/// <param name="secondaryNs">Secondary Namespace</param>
	public static void BuildDependencies(DependencyResolver resolver, Assembly mainAssembly, object[] constructParms, string primaryNs, string secondaryNs)
	{
		// Note that an object in the primary namespace overrides the secondary namespace
		ArrayList objList = new ArrayList();
		List<Type> primaryTypes = GetTypesFromNamespace(mainAssembly, primaryNs);
		List<Type> secondaryTypes = GetTypesFromNamespace(mainAssembly, secondaryNs);
		Type[] ctrParmTypes = new Type[constructParms.Length];

		for (int i = 0; i < constructParms.Length; i++)
			ctrParmTypes[i] = constructParms[i].GetType();

		foreach (Type type in primaryTypes)
		{
			if (IsDependency(type, ctrParmTypes))
				objList.Add(type);
		}

		foreach (Type type in secondaryTypes)
		{
			if (IsDependency(type, ctrParmTypes))
			{
				bool add = true;
				for (int i = 0; i < objList.Count; i++)
				{
					Type test = (Type)objList[i];
					if (test.Name == type.Name)
					{
						add = false;
						break;
					}
				}
				if (add)
					objList.Add(type);
			}
		}

		// Now construct them all with the standard argument list
		foreach (Type type in objList)
		{
			ConstructorInfo ctor = type.GetConstructor(ctrParmTypes);
			DependencyInfo dependObj = (DependencyInfo)ctor.Invoke(constructParms);
			resolver.Add(dependObj);
		}
	}

	/// <summary>
	/// Gets types in asm matching namespac exactly, ignore other name spaces
	/// </summary>
	/// <param name="asm">find type in this assembly</param>
	/// <param name="ns">find namespace that are this namespace or null</param>
	/// <returns>Classes in the given namespace, empty if asm or ns is null</returns>
	private static List<Type> GetTypesFromNamespace(Assembly asm, string ns)
	{
		if (asm == null || ns == null)
		{
			return new List<Type>();
		}

		// Only classes whose namespace matches exactly are returned; nested namespaces are
		// excluded.
		var types = (from t in asm.GetTypes()
					 where t.IsClass && t.Namespace == ns
					 select t);
		return types.ToList();
	}

	/// <summary>
	/// Check if a construction object Type meets basic requirements.
	/// Is object a DependencyInfo subclass?
	/// Does it have constructor in case specific format?
	/// </summary>
	/// <param name="obj">Test Class</param>
	/// <param name="ctrParmTypes">Array of constructor object argument types</param>
	/// <returns>True if the object should be added to the
	/// dependency resolver.</returns>
	private static bool IsDependency(Type obj, Type[] ctrParmTypes)
	{
		// Check it is a dependency info struture
		if (!obj.IsSubclassOf(typeof(DependencyInfo)))
			return false;
		// Does it have the expected constructor arugments
		ConstructorInfo ctr = obj.GetConstructor(ctrParmTypes);
		if (ctr == null)
			return false;

		return true;
	}

}
}
