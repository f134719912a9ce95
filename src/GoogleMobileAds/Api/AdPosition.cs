#if UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
}

#endif
