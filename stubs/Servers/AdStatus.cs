// Stand-in for the ad-status server's page (md.admob_status.php): tells the ad system which system shows
// ads, as {"status":{"admobmed":"..."}}: "0" for the older system, "1" for mediation. The setting AD_STATUS
// (mediation, the default, or old) is the status the server answers with.
using System;
using System.Net;

public static partial class Server
{
	static void AdStatus(HttpListenerContext context)
	{
		string status = Environment.GetEnvironmentVariable("AD_STATUS") == "old" ? "0" : "1";
		Reply(context, 200, "{\"status\":{\"admobmed\":\"" + status + "\"}}");
	}
}
