// Stand-in for the game's servers (remote config, purchase check, connectivity test): a small HttpListener
// on 127.0.0.1 at the WWW_HOST port. "?palou/v1/..." answers config.json encrypted the way XmlSaver.Decrypt
// reads it; "?NewIAP/makeAuthCode/..." gives an auth number; "?NewIAP/verify/..." fails unless a test set
// AcceptVerify; any other address answers 200 (the connectivity test). A test's own call may set Config
// (JSON) to answer in place of config.json.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public static class GameServer {
	public static bool AcceptVerify;
	public static string Config;
	static HttpListener listener;
	static readonly byte[] key = Encoding.UTF8.GetBytes ("k3Vq8ZpL2mXw9RtB6nYc4HdJ7sFa1GeU");

	public static void Start () {
		lock (key) {
			if (listener != null) return;
			string host = Environment.GetEnvironmentVariable ("WWW_HOST");
			if (string.IsNullOrEmpty (host)) host = "http://127.0.0.1:8787";
			listener = new HttpListener ();
			listener.Prefixes.Add ("http://127.0.0.1:" + new Uri (host).Port + "/");
			listener.Start ();
			HttpListener l = listener;
			Task.Run (() => Serve (l));
		}
	}

	public static void Stop () {
		lock (key) {
			if (listener == null) return;
			listener.Close ();
			listener = null;
		}
	}

	static async Task Serve (HttpListener l) {
		while (true) {
			HttpListenerContext c;
			try { c = await l.GetContextAsync (); } catch { return; }
			string raw = c.Request.RawUrl;
			int i = raw.IndexOf ('?');
			string q = i < 0 ? "" : raw.Substring (i + 1);
			string answer = "ok";
			if (q.StartsWith ("palou/v1/")) answer = Encrypt (Config ?? File.ReadAllText (Path.Combine (Path.GetDirectoryName (typeof (GameServer).Assembly.Location), "config.json")));
			else if (q.StartsWith ("NewIAP/makeAuthCode/")) answer = "{\"status\":true,\"authNumber\":\"" + Random.Shared.Next (100000, 1000000) + "\"}";
			else if (q.StartsWith ("NewIAP/verify/")) answer = AcceptVerify ? "{\"status\":\"ok\"}" : "{\"status\":\"fail\"}";
			byte[] b = Encoding.UTF8.GetBytes (answer);
			c.Response.ContentLength64 = b.Length;
			c.Response.OutputStream.Write (b, 0, b.Length);
			c.Response.Close ();
		}
	}

	static string Encrypt (string json) {
		Aes aes = Aes.Create ();
		aes.Key = key;
		return Convert.ToBase64String (aes.EncryptEcb (Encoding.UTF8.GetBytes (json), PaddingMode.PKCS7));
	}
}
