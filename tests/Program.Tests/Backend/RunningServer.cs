using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Program.Tests.Backend
{
	/// <summary>The backend stand-in, started once for the test run on a free 127.0.0.1 port; every WWW request goes there.</summary>
	static class RunningServer
	{
		static string address;

		public static void Use()
		{
			if (address == null)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Thread thread = new Thread(() => global::Server.Program.Main(new[] { port.ToString() }));
				thread.IsBackground = true;
				thread.Start();
				for (int i = 0; i < 100 && !Accepts(port); i++)
					Thread.Sleep(50);
				address = "http://127.0.0.1:" + port;
			}
			Environment.SetEnvironmentVariable("UNITY_WWW_BASE", address);
		}

		static bool Accepts(int port)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, port);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}
	}
}
