// Stand-in for UnityEngine.WWW: an HTTP GET or POST run on a background task with System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly object sync = new object();
		volatile bool done;
		byte[] data = new byte[0];
		string errorText;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		Texture2D loadedTexture;

		public string url { get; private set; }

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message, new Dictionary<string, string>());
				return;
			}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> header in headers)
				{
					if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(header.Key);
						request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					else
						request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> received = new Dictionary<string, string>();
					received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					Finish(body, response.IsSuccessStatusCode ? null : "HTTP " + (int)response.StatusCode, received);
				}
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message, new Dictionary<string, string>());
			}
			finally
			{
				request.Dispose();
			}
		}

		void Finish(byte[] body, string error, Dictionary<string, string> received)
		{
			lock (sync)
			{
				data = body;
				errorText = error;
				headers = received;
			}
			done = true;
		}

		public bool isDone
		{
			get { return done; }
		}

		public override bool keepWaiting
		{
			get { return !done; }
		}

		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		public string error
		{
			get { lock (sync) return errorText; }
		}

		public byte[] bytes
		{
			get { lock (sync) return data; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Dictionary<string, string> responseHeaders
		{
			get { lock (sync) return headers; }
		}

		public Texture2D texture
		{
			get
			{
				if (loadedTexture == null)
				{
					loadedTexture = new Texture2D(8, 8);
					loadedTexture.name = url;
					loadedTexture.LoadImage(bytes);
				}
				return loadedTexture;
			}
		}

		public static string EscapeURL(string s)
		{
			return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8);
		}

		public void Dispose()
		{
		}
	}
}
