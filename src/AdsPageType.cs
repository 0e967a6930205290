/// <summary>
/// Page kinds for ads. With none, showRotationAds keeps the page it last had.
/// </summary>
public enum AdsPageType
{
    none,
    menu,
    ingame,
    lc
}
