// Shared by the ad plug-in stand-ins (the Java side of AdServe, Amazon ads and the mediation plug-in, and
// Prime31's AdMob): the banner and interstitial they are told, and their answers to the manager object,
// sent through UnitySendMessage and so delivered on the next frame. A request fails when its id is empty
// or when the setting ADS_FAIL names the network (admob, adserve, amazon, mediation; comma-separated).
// The setting DEVICE_SIZE (phone, tablet or xlarge; default phone) is the device's screen class.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Android
{
	public class AdPlugin
	{
		static readonly List<AdPlugin> all = new List<AdPlugin>();
		readonly string network, manager;
		/// <summary>The banner showing, null when none.</summary>
		public string Banner;
		public bool InterstitialLoaded, InterstitialShowing;

		public AdPlugin(string network, string manager)
		{
			this.network = network;
			this.manager = manager;
			all.Add(this);
		}

		/// <summary>Forgets every plug-in's banner and interstitial.</summary>
		public static void ResetAll()
		{
			foreach (AdPlugin p in all) { p.Banner = null; p.InterstitialLoaded = p.InterstitialShowing = false; }
		}

		public static bool Large { get { return Settings.Get("DEVICE_SIZE", "phone") == "tablet"; } }
		public static bool XLarge { get { return Settings.Get("DEVICE_SIZE", "phone") == "xlarge"; } }

		public bool Fails(string id) { return string.IsNullOrEmpty(id) || Settings.Get("ADS_FAIL", "").Split(',').Contains(network); }

		public void Log(string text) { Debug.Log(network + " plug-in: " + text); }

		public void Answer(string method, string arg = "") { UnityPlayer.UnitySendMessage(manager, method, arg); }

		/// <summary>Replaces the banner: the new one shows on the next frame (even if removed before), unless the request fails.</summary>
		public void RequestBanner(string id, string banner, string loaded, string failed, string info = "")
		{
			Banner = null;
			if (Fails(id)) { Log("no banner for " + banner); Answer(failed, "no fill"); return; }
			Engine.NextFrame(delegate { Banner = banner; Log("banner " + banner); });
			Answer(loaded, info);
		}

		public void DestroyBanner()
		{
			if (Banner != null) Log("banner removed");
			Banner = null;
		}

		public void RequestInterstitial(string id, string loaded, string failed)
		{
			InterstitialLoaded = !Fails(id);
			Log((InterstitialLoaded ? "interstitial loaded for " : "no interstitial for ") + id);
			Answer(InterstitialLoaded ? loaded : failed, InterstitialLoaded ? "" : "no fill");
		}

		public void ShowInterstitial(string shown)
		{
			if (!InterstitialLoaded) { Log("no interstitial to show"); return; }
			InterstitialLoaded = false;
			InterstitialShowing = true;
			Log("interstitial shown");
			Answer(shown);
		}
	}
}
