using System;
using System.Diagnostics;

namespace Program.Tests.Backend
{
	/// <summary>The backend stand-in, started once for the test run as its own process on a free 127.0.0.1 port; every WWW
	/// request goes there.</summary>
	static class RunningServer
	{
		static string address;

		public static void Use()
		{
			if (address == null)
			{
				ProcessStartInfo start = new ProcessStartInfo("dotnet");
				start.ArgumentList.Add(typeof(global::Server.Program).Assembly.Location);
				start.ArgumentList.Add("0");
				start.RedirectStandardOutput = true;
				start.UseShellExecute = false;
				Process server = Process.Start(start);
				AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (Exception) { } };
				string line;
				while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on "))
				{
				}
				if (line == null)
					throw new InvalidOperationException("the backend stand-in did not start");
				address = line.Substring("listening on ".Length).TrimEnd('/');
				new System.Threading.Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
			}
			Environment.SetEnvironmentVariable("UNITY_WWW_BASE", address);
		}
	}
}
