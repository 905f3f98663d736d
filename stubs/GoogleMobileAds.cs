// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service: a plain stand-in; the last
// loaded banner is what the player's screen shows.
namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest(); }
		}
	}

	public class BannerView {
		public static BannerView shown;
		readonly string unitId;
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView (string unitId, AdSize size, AdPosition position) {
			this.unitId = unitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd (AdRequest request) { shown = this; }
		public override string ToString () { return size + " at " + position + " (" + unitId + ")"; }
	}
}
