using System;

/// <summary>
/// Settings: the store page that "rate us" opens, from the APP_STORE_LINK environment variable or the
/// default page.
/// </summary>
public class Constant
{
    public static readonly Constant Get = new Constant();

    public string AppStoreLink = Environment.GetEnvironmentVariable("APP_STORE_LINK") ?? "https://play.google.com/store/apps/details?id=com.example.game";
}
