// Stand-in for the host platform: the stand-in host program (stubs/Host) joins the measurements' commands
// through the command layer's own data elements.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
