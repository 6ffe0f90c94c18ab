using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Program.Tests.Platform
{
	/// <summary>An HTTP server on 127.0.0.1 that answers each form POST with the JSON the test computes (null: HTTP 503);
	/// UNITY_WWW_BASE points at it while it lives.</summary>
	sealed class TestBackend : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Func<string, Dictionary<string, string>, string> answer;

		public TestBackend(Func<string, Dictionary<string, string>, string> answer)
		{
			this.answer = answer;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string address = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(address);
			listener.Start();
			Environment.SetEnvironmentVariable("UNITY_WWW_BASE", address.TrimEnd('/'));
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				Dictionary<string, string> form = new Dictionary<string, string>();
				string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					int eq = pair.IndexOf('=');
					form[WWW.UnEscapeURL(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WWW.UnEscapeURL(pair.Substring(eq + 1));
				}
				string reply = answer(ctx.Request.Url.AbsolutePath, form);
				if (reply == null)
					ctx.Response.StatusCode = 503;
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply ?? "");
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		/// <summary>Also ends the offline mode that a failed request may have started, so later tests start online.</summary>
		public void Dispose()
		{
			SystemGlobal.offlineMode = false;
			Environment.SetEnvironmentVariable("UNITY_WWW_BASE", null);
			listener.Close();
		}
	}
}
