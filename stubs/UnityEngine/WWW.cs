// Stand-in for the engine's WWW: real HTTP in the background (GET, or POST with a WWWForm). The setting
// WWW_REDIRECT (e.g. http://127.0.0.1:8088) replaces the scheme and host of every http(s) URL, so the
// scripts reach stubs/Servers on this machine; with NETWORK=off every http(s) request fails. file:// URLs
// read the file. Frames run faster than real time, so a frame that asks isDone waits up to its own length
// (1/60 s) for the reply. Like the engine's, a request has no time-out of its own: the caller ends one that hangs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
		readonly Task task;
		byte[] body;
		string errorText;
		public readonly string url;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Redirect(url);
			task = Task.Run(async () =>
			{
				try
				{
					if (target.StartsWith("file://")) { body = File.ReadAllBytes(target.Substring(7)); return; }
					if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("network unreachable");
					HttpResponseMessage r = form == null ? await client.GetAsync(target) : await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
					body = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) errorText = ((int)r.StatusCode) + " " + r.ReasonPhrase;
				}
				catch (Exception e) { errorText = e.GetBaseException().Message; body = new byte[0]; }
			});
		}

		public static string Redirect(string url)
		{
			string to = Settings.Get("WWW_REDIRECT", null);
			if (to == null || !(url.StartsWith("http://") || url.StartsWith("https://"))) return url;
			int start = url.IndexOf("://") + 3, slash = url.IndexOf('/', start);
			return to.TrimEnd('/') + (slash < 0 ? "/" : url.Substring(slash));
		}

		public bool isDone { get { return task.Wait(TimeSpan.FromSeconds(Engine.Step)); } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { task.Wait(); return errorText; } }
		public byte[] bytes { get { task.Wait(); return body ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { task.Wait(); return new Texture2D { name = url }; } }
		public AudioClip audioClip { get { task.Wait(); return new AudioClip { name = url }; } }
		public AudioClip GetAudioClip(bool threeD) { return audioClip; }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}
}
