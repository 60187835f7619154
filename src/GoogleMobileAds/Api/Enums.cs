using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// The specified AdPosition is one of the predefined positions for where an ad should be
    /// placed within its container.

    public enum NativeAdType
    {
        CustomTemplate
    };

    public enum AdPosition
    {
        /// <summary>
        /// Values follow declaration order, Top = 0 through Center = 6, so reordering changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    };

    /// Describes a user's gender.
    public enum Gender
    {
        /// Gender is unknown.
        Unknown,
        /// Corresponds to an identified gender of male.
        Male,
        /// Corresponds to an identified gender of female.
        Female
    };
}
