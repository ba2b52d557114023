/*
 * Sends one POST of raw bytes, with extra headers, to a URL built by a factory. It runs as a
 * coroutine the caller steps until done, after which error and response hold the outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkRequest : IRequest {
	private string url;
	private float timeout;
	private Dictionary<string, string> headers = new Dictionary<string, string>();

	public byte[] response {get; private set;}
	public string error {get; private set;}

	public static NetworkRequest create(IRequestUrlFactory urlFactory, float timeout, string[] headers) {
		NetworkRequest request = new NetworkRequest {url = urlFactory.createUrl().ToString(), timeout = timeout};
		// headers is read as name/value pairs: an odd trailing name is dropped, and a repeated
		// name keeps its last value.
		for (int i = 0; i + 1 < headers.Length; i += 2) {
			request.headers[headers[i]] = headers[i + 1];
		}
		return request;
	}

	public IEnumerator send(byte[] data) {
		Debug.Log(string.Format("--->>> POST {0} ({1} bytes)", url, data.Length));
		WWW www = new WWW(url, data, headers);
		DateTime deadline = DateTime.UtcNow.AddSeconds(timeout);
		while (!www.isDone) {
			// A timeout of zero or less waits without limit. On timeout, response stays null.
			if (timeout > 0 && DateTime.UtcNow > deadline) {
				error = "timeout";
				yield break;
			}
			yield return null;
		}
		error = www.error;
		response = www.bytes;
	}
}
