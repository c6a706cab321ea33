// Stand-in for the three ad plugin types that IAdLoaderClient names: empty, no ad is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest {
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}
}
