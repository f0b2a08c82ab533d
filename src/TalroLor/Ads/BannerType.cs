namespace TalroLor.Ads {
	/// <summary>
	/// The banner size asked for. Smart lets the network fit the banner to the screen.
	/// </summary>
	public enum BannerType
	{
		Phone,
		Tablet,
		Smart
	}
}
