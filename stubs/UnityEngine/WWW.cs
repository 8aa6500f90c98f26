// Stand-in for Unity's WWW and WWWForm, which can't be had outside Unity: posts the form to the
// address for real over HTTP. A coroutine that yields it goes on once the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url, WWWForm form)
		{
			text = "";
			request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
		}

		/// <summary>Waits for the answer (the engine clock doesn't move meanwhile); true once it is in.</summary>
		internal bool Finish()
		{
			if (text != "" || error != null) return true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException != null ? e.InnerException.Message : e.Message; }
			return true;
		}

		public void Dispose() { }
	}
}
