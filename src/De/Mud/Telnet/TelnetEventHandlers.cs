namespace De.Mud.Telnet
{
    using System;
    using Net.Graphite.Telnet;

    /// <summary>
    /// Handles notification that data has arrived on the telnet connection.
    /// </summary>
    public delegate void DataAvailableEventHandler(object sender, DataAvailableEventArgs e);

    /// <summary>
    /// Handles notification that the telnet connection was closed.
    /// </summary>
    public delegate void DisconnectedEventHandler(object sender, EventArgs e);
}
