/*
 * Registers the phase noise optimization dependencies with the resolver: the plain one first, then
 * the auto one, both on the same dictionary.
 */
using Common.DR;
using BriroDor.Measurements;

using BriroDor.InstInterfaces;


namespace BriroDor.Measurements
{
    public static class PhNoiseOptDepFactory
    {
        public static void AddDeps(DependencyResolver dr, IDataDictionary dict)
        {
            dr.Add(new PhaseNoiseOptDepInfo(dict));
            dr.Add(new PhaseNoiseOptAutoDepInfo(dict));
        }
    }
}
