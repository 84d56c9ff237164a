// Stand-in for the Google Analytics v4 plugin: it sends nothing, and logs each screen hit with its
// campaign name.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	// function LogScreen
	public void LogScreen(AppViewHitBuilder builder) {
		Debug.Log("analytics: screen hit, campaign " + builder.campaignName);
	}
}

public class AppViewHitBuilder {
	public string campaignName;

	// function SetCampaignName
	public AppViewHitBuilder SetCampaignName(string campaignName) {
		this.campaignName = campaignName;
		return this;
	}
}
