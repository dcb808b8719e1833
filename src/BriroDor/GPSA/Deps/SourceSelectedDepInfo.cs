namespace BriroDor.Measurements;

/// <summary>
/// A dependency info of the external source selection; the sweep and source mode rules test an
/// instigator against it, and nothing in the project builds one.
/// </summary>
public class SourceSelectedDepInfo
{
}
