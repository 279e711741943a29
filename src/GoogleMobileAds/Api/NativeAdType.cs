/*
 * Kinds of native ad; only a custom template, numbered 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
