/*
 * Add only calls the generator's Generate on the given tree, so the generator adds its commands
 * there.
 */
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public static class NoiseFigureScpiGeneratorManager
    {
        public static void Add(NoiseFigureScpiGeneratorBase generator, ScpiTree tree)
        {
            generator.Generate(tree);
        }
    }
}
