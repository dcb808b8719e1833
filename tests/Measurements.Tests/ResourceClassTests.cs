using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class ResourceClassTests
{
    // Every strongly typed resource class finds each entry it reads in the resources embedded in the assembly.
    [Fact]
    public void EveryResourceClassFindsItsEntries()
    {
        var assembly = Assembly.Load("BriroDor.Measurements");
        // A resource class is named after its embedded .resources file.
        var resourceClasses = assembly.GetManifestResourceNames()
            .Where(n => n.EndsWith(".resources"))
            .Select(n => assembly.GetType(n.Substring(0, n.Length - ".resources".Length)))
            .Where(t => t != null && t.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.PropertyType == typeof(ResourceManager))
            .ToList();
        Assert.True(resourceClasses.Count >= 7);
        foreach (var type in resourceClasses)
        {
            var strings = type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)).ToList();
            Assert.NotEmpty(strings);
            foreach (var property in strings)
                Assert.True(property.GetValue(null) != null, type.Name + "." + property.Name);
        }
    }
}
