// The game's settings that the scripts read; plain sample values.
public static class AdIDs {
	public const string GameName = "Sample Game";
	public const string GamePackageName = "com.example.samplegame";
	public const string GameUrl = "https://example.com/samplegame";
	public const string Description = "A sample game.";
	public const string ClientID = "sample-client-id";
}
