// Stand-in for UnityEngine.WWW: an HTTP GET or POST run on a background task with System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static int inFlight;

		public static bool anyInFlight { get { return Volatile.Read(ref inFlight) > 0; } }
		readonly object sync = new object();
		volatile bool done;
		byte[] data = new byte[0];
		string errorText;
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
				Finish(new byte[0], e.Message);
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
			Interlocked.Increment(ref inFlight);
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Finish(body, response.IsSuccessStatusCode ? null : "HTTP " + (int)response.StatusCode);
				}
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message);
			}
			finally
			{
				request.Dispose();
			}
		}

		void Finish(byte[] body, string error)
		{
			lock (sync)
			{
				data = body;
				errorText = error;
			}
			done = true;
			Interlocked.Decrement(ref inFlight);
		}

		public bool isDone
		{
			get { return done; }
		}

		public override bool keepWaiting
		{
			get { return !done; }
		}

		public string error
		{
			get { lock (sync) return errorText; }
		}

		public byte[] bytes
		{
			get { lock (sync) return data; }
		}

		public Texture2D texture
		{
			get
			{
				// The texture is built once and then cached here, while in Unity each read of
				// texture allocates a new Texture2D.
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

		/// <summary>
		/// Dispose does nothing in this stub, while Unity's Dispose aborts a download that is still
		/// running.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
