/*
 * Screen anchors for placing ads, with explicit values that keep each number fixed whatever the
 * member order.
 */
namespace GoogleMobileAds.Api {
    #region Helper classes.

    using GoogleMobileAds.Common;

    #endregion

    public enum AdPosition {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    }
}
