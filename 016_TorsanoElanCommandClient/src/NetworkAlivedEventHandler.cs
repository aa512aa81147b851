/*
 * Four delegates share the standard sender and EventArgs signature, for network alive, dead and
 * reconnect failure or success.
 */
using System;

namespace Torsano.Elan.CommandClient {
	public delegate void NetworkAlivedEventHandler(object sender, EventArgs e);
	public delegate void NetworkDeadEventHandler(object sender, EventArgs e);
	public delegate void ReconnectingFailedEventHandler(object sender, EventArgs e);
	public delegate void ReconnectingSucceededEventHandler(object sender, EventArgs e);
}
