/// <summary>
/// Build name and version drawn by IntroPanel in a corner of the title screen.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string codeName = "release";
	public static readonly string bundleVersion = "1.0.0";
	public static readonly string bundleVersionCode = "1";
}
