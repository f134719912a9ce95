#if UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        // No gender selected.
        Unknown,
        // Male gender selected.
        Male,
        // Female gender selected.
        Female
    };
}
#endif
