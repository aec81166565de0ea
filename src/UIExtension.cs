using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers the scripts call on images and strings. They change only the image's alpha; taps are
/// governed by raycastTarget.
/// </summary>
public static class UIExtension
{
    /// <summary>
    /// 立即显示
    /// </summary>
    public static void Visiable(this Image image)
    {
        SetAlpha(image, 1);
    }

    /// <summary>
    /// 立即隐藏
    /// </summary>
    public static void InVisiable(this Image image)
    {
        SetAlpha(image, 0);
    }

    /// <summary>
    /// 缓缓显示, over that many seconds.
    /// </summary>
    public static void Show(this Image image, float time = 0.5f)
    {
        image.DOKill();
        image.DOFade(1, time);
    }

    /// <summary>
    /// 缓缓隐藏
    /// </summary>
    public static void Hide(this Image image)
    {
        image.DOKill();
        image.DOFade(0, 0.5f);
    }

    private static void SetAlpha(Image image, float alpha)
    {
        image.DOKill();
        Color c = image.color;
        image.color = new Color(c.r, c.g, c.b, alpha);
    }

    public static bool IsNull(this string text)
    {
        return string.IsNullOrEmpty(text);
    }
}
