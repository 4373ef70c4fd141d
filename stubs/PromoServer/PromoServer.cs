// Stand-in for the game's promo-code web service: answers app_promocheck.php?code=CODE on 127.0.0.1
// from a table file (one code and its payload a line), and "false" for a code not in it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class PromoServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string table;

	/// <summary>The address to map the service to, e.g. http://127.0.0.1:40123</summary>
	public string Address { get; }

	public PromoServer(string tableFile)
	{
		table = tableFile;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Address + "/");
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>The payload of a code in the table, or "false". The table is read on every request.</summary>
	public string Answer(string code)
	{
		if (!File.Exists(table) || string.IsNullOrEmpty(code)) return "false";
		var line = File.ReadLines(table).Select(l => l.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries))
			.FirstOrDefault(p => p.Length == 2 && !p[0].StartsWith("#") && p[0] == code);
		return line == null ? "false" : line[1].Trim();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			bool known = context.Request.Url.AbsolutePath.EndsWith("/app_promocheck.php");
			byte[] body = Encoding.UTF8.GetBytes(known ? Answer(context.Request.QueryString["code"]) : "not found");
			context.Response.StatusCode = known ? 200 : 404;
			context.Response.ContentType = "text/plain; charset=utf-8";
			await context.Response.OutputStream.WriteAsync(body);
			context.Response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
