namespace TalroLor.Ads {
	/// <summary>
	/// Where a banner sits on screen. CKAdMobPlatform maps each value to an AdMob location; the
	/// three middle ones share one.
	/// </summary>
	public enum BannerPosition
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}
}
