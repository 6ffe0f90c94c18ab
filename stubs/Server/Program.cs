// Stand-in for the app's backend and CDN: listens on 127.0.0.1:<port>, answers the API paths from Backend and serves the CDN files of the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535)
			{
				Console.Error.WriteLine("usage: Server <port> [stateFolder]   (0 picks a free port; without a state folder the state is kept in memory only)");
				return 2;
			}
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}

			ServerData data = ServerData.Load(DataFolder());
			string stateFolder = args.Length > 1 ? Path.GetFullPath(args[1]) : null;
			Backend backend = new Backend(data, stateFolder);
			if (stateFolder != null)
				Console.WriteLine("state in " + stateFolder);

			HttpListener listener = new HttpListener();
			string address = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(address);
			listener.Start();
			Console.WriteLine("listening on " + address);

			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { break; }
				try { Serve(ctx, backend, data); }
				catch (Exception e)
				{
					Console.Error.WriteLine("error on " + ctx.Request.Url.AbsolutePath + ": " + e);
					try { Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes("server error")); } catch (Exception) { }
				}
			}
			return 0;
		}

		/// <summary>The data folder next to the project (recorded at build time), else one next to the program.</summary>
		static string DataFolder()
		{
			foreach (AssemblyMetadataAttribute a in typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
				if (a.Key == "DataFolder" && Directory.Exists(a.Value))
					return a.Value;
			return Path.Combine(AppContext.BaseDirectory, "data");
		}

		static void Serve(HttpListenerContext ctx, Backend backend, ServerData data)
		{
			string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
			string name = path.TrimStart('/');

			if (backend.Knows(name))
			{
				byte[] body;
				using (MemoryStream m = new MemoryStream())
				{
					ctx.Request.InputStream.CopyTo(m);
					body = m.ToArray();
				}
				FormData form = FormData.Parse(ctx.Request.ContentType, body);
				form.Add(ctx.Request.QueryString);
				string host = ctx.Request.Headers["Host"] ?? ctx.Request.Url.Authority;
				string json = backend.Handle(name, form, host);
				Console.WriteLine(ctx.Request.HttpMethod + " " + path + " -> " + Backend.ResOf(json));
				Reply(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
				return;
			}

			byte[] content;
			string type;
			if (backend.TryGetProfileImage(name, out content))
				type = "image/png";
			else if (data.TryGetBundle(name, out content))
				type = "application/octet-stream";
			else if (data.TryGetCdnFile(name, out content))
				type = name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8"
					: name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "application/octet-stream";
			else
			{
				Console.WriteLine(ctx.Request.HttpMethod + " " + path + " -> 404");
				Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			Console.WriteLine(ctx.Request.HttpMethod + " " + path + " -> 200");
			Reply(ctx, 200, type, content);
		}

		static void Reply(HttpListenerContext ctx, int status, string type, byte[] content)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = content.Length;
			ctx.Response.OutputStream.Write(content, 0, content.Length);
			ctx.Response.Close();
		}
	}
}
