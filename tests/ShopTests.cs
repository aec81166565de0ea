/*
 * Drives the bottom house banner and the purchase loading spinner through the shared test engine,
 * checking which sprite shows, whether each blocks taps, how the banner fades and which store page
 * a click opens.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void HouseBannerCyclesSpritesAndOpensTheStorePageOfTheOneShown()
    {
        Image image = Make<Image>("Banner");
        Sprite[] sprites = { Resources.Load<Sprite>("B0"), Resources.Load<Sprite>("B1") };
        BottomBanner banner = Make<BottomBanner>("BottomBanner", b => { b.m_BannerImage = image; b.m_BannerSprite = sprites; });
        // Starts hidden and untappable so that ShowBanner's effect on both is visible.
        image.raycastTarget = false;
        image.color = new Color(1, 1, 1, 0);

        banner.ShowBanner();
        Assert.Same(sprites[0], image.sprite);
        Assert.True(image.raycastTarget);
        Assert.Equal(1, image.color.a);
        // The second show moves to the next sprite, so the click opens that sprite's page; the
        // third show wraps back to the first.
        banner.ShowBanner();
        banner.Btn_AdClick();
        Assert.Contains("[sound] button\n[open url] https://play.google.com/store/apps/details?id=com.norvario.room14.ggplay", Said());
        banner.ShowBanner();
        Assert.Same(sprites[0], image.sprite);

        banner.HiddenBanner();
        Assert.False(image.raycastTarget);
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void IapSpinnerInitialisesTheStoreAndSpinsWhileLoading()
    {
        Image icon = Make<Image>("LoadingIcon");
        Image maskImage = null;
        // The mask Image sits on the loader's own object and blocks taps while loading.
        IAPLoading loading = Make<IAPLoading>("IAPLoading", l => { maskImage = l.gameObject.AddComponent<Image>(); l.loadingIcon = icon; });
        Assert.Equal(new[] { "planc_coin_1", "planc_giftcoin", "planc_coin2", "planc_coin3" }, IAPManager.Instance.m_Controller.products.all.Select(p => p.id));
        // One frame lets startup hide the icon and release the mask.
        Engine.Frame(0.02f);
        Assert.False(icon.gameObject.activeSelf);
        Assert.False(maskImage.raycastTarget);

        loading.StartLoading();
        Assert.True(icon.gameObject.activeSelf);
        Assert.True(maskImage.raycastTarget);
        Engine.Run(0.5f);
        Assert.Equal(-180, icon.transform.eulerAngles.z, 1);
        // The same angle a second later shows the spin loops.
        Engine.Run(1f);
        Assert.Equal(-180, icon.transform.eulerAngles.z, 1);

        loading.StopLoading();
        // After stopping, the angle holds; starting again resets it to zero.
        Engine.Run(0.25f);
        Assert.Equal(-180, icon.transform.eulerAngles.z, 1);
        Assert.False(icon.gameObject.activeSelf);
        Assert.False(maskImage.raycastTarget);
        loading.StartLoading();
        Assert.Equal(0, icon.transform.eulerAngles.z, 1);
    }
}
