// Stand-in for Unity's web requests (UnityEngine.Networking): SendWebRequest really fetches the URL,
// and finishes before it returns.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient();
		private readonly string _url;

		public UnityWebRequest (string url)
		{
			_url = url;
		}

		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; private set; }

		/// <summary>
		/// Unity's SendWebRequest returns an asynchronous operation to wait on. This one returns
		/// the request itself.
		/// </summary>
		public UnityWebRequest SendWebRequest ()
		{
			try
			{
				var response = _client.GetAsync(_url).GetAwaiter().GetResult();
				isHttpError = !response.IsSuccessStatusCode;
				if (isHttpError)
				{
					error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				else
				{
					downloadHandler = new DownloadHandlerTexture(new Texture2D(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult()));
				}
			}
			catch (HttpRequestException e)
			{
				isNetworkError = true;
				error = e.Message;
			}
			return this;
		}

		public void Dispose ()
		{
			downloadHandler = null;
		}
	}

	public class DownloadHandler
	{
	}

	public class DownloadHandlerTexture : DownloadHandler
	{
		public DownloadHandlerTexture (Texture2D newTexture)
		{
			texture = newTexture;
		}

		public Texture2D texture { get; private set; }
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture (string url)
		{
			return new UnityWebRequest(url);
		}
	}
}
