/// <summary>
/// Holds fixed strings: a stored-preference key, asset bundle download addresses for iOS, Android
/// and PC, a bundle version file address, and the game API's base address.
/// </summary>
public static class Config
{
	public const string PPref_HasAssets = "AmoebaAttacksHasAssets";

	public const string URL_AssetBundle_IOS = "https://assets.example/prod/GameDataBundle_ios.unity3d";

	public const string URL_AssetBundle_ANDROID = "https://assets.example/prod/GameDataBundle_android.unity3d";

	public const string URL_AssetBundle_PC = "https://assets.example/prod/GameDataBundle_pc.unity3d";

	public const string URL_AssetBundle_Version = "https://assets.example/prod/AABundleVersion.txt";

	public const string API_URL = "https://game-api.example/api/";
}
