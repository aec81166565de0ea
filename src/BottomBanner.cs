/*
 * Cycles a banner image through a set of sprites, advancing one step on each ShowBanner call, and
 * hides it on HiddenBanner. On click it plays a button sound and opens a store page chosen by the
 * current index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomBanner : MonoBehaviour
{
    public Image m_BannerImage;
    public Sprite[] m_BannerSprite;
    /// <summary>
    /// Starts at -1 so the first ShowBanner call shows sprite 0.
    /// </summary>
    int bannerIndex = -1;
    public void ShowBanner()
    {
        bannerIndex++;
        // Wraps around, so with 5 sprites the sixth call shows sprite 0 again.
        if (bannerIndex >= m_BannerSprite.Length) { bannerIndex = 0; }
        m_BannerImage.raycastTarget = true;
        m_BannerImage.Visiable();
        m_BannerImage.sprite = m_BannerSprite[bannerIndex];
    }
    public void HiddenBanner()
    {
        // Turning off raycastTarget keeps the hidden banner from receiving clicks.
        m_BannerImage.raycastTarget = false;
        m_BannerImage.InVisiable();
    }
    public void Btn_AdClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Only indices 0 to 4 map to a page, so any other index, including -1 before the first
        // ShowBanner call, passes an empty string to OpenURL.
        string _URL = string.Empty;
        if (bannerIndex == 0)
        {
            _URL = "https://play.google.com/store/apps/details?id=com.norvario.room17.ggplay";
        }
        else if (bannerIndex == 1)
        {
            _URL = "https://play.google.com/store/apps/details?id=com.norvario.room14.ggplay";
        }
        else if (bannerIndex == 2)
        {
            _URL = "https://play.google.com/store/apps/details?id=com.norvario.room12.ggplay";
        }
        else if (bannerIndex == 3)
        {
            _URL = "https://play.google.com/store/apps/details?id=com.norvario.room16.ggplay";
        }
        else if (bannerIndex == 4)
        {
            _URL = "https://play.google.com/store/apps/details?id=com.norvario.room15.ggplay";
        }
        Application.OpenURL(_URL);
    }
}
