// Stand-in for the engine's WWW and WWWForm: real HTTP (HttpClient, started in the background on
// construction). Every address goes to WWW_HOST (environment variable, default http://127.0.0.1:8787):
// its scheme and host(+port) are replaced, path and query kept. A failed or unreachable request sets error.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		StringBuilder fields = new StringBuilder ();

		public void AddField (string fieldName, string value) {
			if (fields.Length > 0) fields.Append ('&');
			fields.Append (Uri.EscapeDataString (fieldName)).Append ('=').Append (Uri.EscapeDataString (value ?? ""));
		}


		public byte[] data { get { return Encoding.UTF8.GetBytes (fields.ToString ()); } }
	}

	public class WWW : CustomYieldInstruction {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		public readonly string url;
		string err;
		byte[] body = new byte[0];
		volatile bool done;
		public static int inFlight; // requests not yet answered (the device stand-in and the tests wait for them)

		public WWW (string url) : this (url, (byte[])null) { }
		public WWW (string url, WWWForm form) : this (url, form.data) { }

		public WWW (string url, byte[] postData) {
			this.url = Rewrite (url);
			Interlocked.Increment (ref inFlight);
			Task.Run (() => Fetch (postData));
		}

		public static string Rewrite (string url) {
			string host = Environment.GetEnvironmentVariable ("WWW_HOST");
			if (string.IsNullOrEmpty (host)) host = "http://127.0.0.1:8787";
			int s = url.IndexOf ("://");
			int p = url.IndexOf ('/', s < 0 ? 0 : s + 3);
			return host.TrimEnd ('/') + (p < 0 ? "/" : url.Substring (p));
		}

		async Task Fetch (byte[] postData) {
			try {
				HttpResponseMessage r;
				if (postData == null) r = await client.GetAsync (url);
				else {
					ByteArrayContent c = new ByteArrayContent (postData);
					c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue ("application/x-www-form-urlencoded");
					r = await client.PostAsync (url, c);
				}
				body = await r.Content.ReadAsByteArrayAsync ();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				err = e.Message;
			}
			done = true;
			Interlocked.Decrement (ref inFlight);
		}

		public string error { get { return done ? err : null; } }
		public string text { get { return Encoding.UTF8.GetString (body); } }
		public override bool keepWaiting { get { return !done; } }
	}
}
