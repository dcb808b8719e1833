namespace BriroDor.Measurements
{
    /// <summary>
    /// Handles an error raised while the auto state factory parses its input
    /// </summary>
    public delegate void AutoStateFactoryParsingErrorEventHandler(object sender, AutoStateFactoryParsingErrorEventArgs e);
}
