using System;
using System.Net;
using System.Net.Sockets;

/// <summary>The game server stand-in in this process on a free loopback port, GAME_SERVER_URL at it.</summary>
public sealed class TestServer : IDisposable
{
	public readonly GameServer.Server server = new GameServer.Server(null);

	public TestServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Start(port);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/rest");
	}

	public void Dispose()
	{
		server.Dispose();
	}
}
