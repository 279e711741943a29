namespace ChartboostSDK
{
    /// <summary>
    /// Specifies the kind of level being reported.
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no member. Explicit values keep each
        /// member's number fixed if the list is reordered. New kinds should take unused numbers so
        /// existing values stay the same.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    };

    /// <summary>
    /// Specifies how the SDK treats the status bar.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Don't take any action.
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// Activate immersive status bar only if the hardware has navigation buttons.
        /// </summary>
        RespectButtons = 1,

        /// <summary>
        /// Activate the immersive status bar always.
        /// </summary>
        Respect = 2
    };

    /// <summary>
    /// Specifies a problem encountered by the SDK when user clicked on the ad.
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// The URI associated with the click is not valid.
        /// </summary>
        UriInvalid = 0,

        /// <summary>
        /// The URI associated with the click cannot be handled by the system.
        /// </summary>
        UriUnrecognized = 1,

        /// <summary>
        /// Age gate confirmation error.
        /// </summary>
        AgeGateFailure = 2,

        /// <summary>
        /// Internal error.
        /// </summary>
        Internal = 3,
    };
}
