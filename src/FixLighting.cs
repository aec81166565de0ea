using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dark room's flicker: its image dims and brightens until the light is fixed.
/// </summary>
public class FixLighting : MonoBehaviour
{
    private Image m_Image;

    void Start()
    {
        m_Image = GetComponent<Image>();
        InvokeRepeating("Flicker", 0.5f, 0.5f);
    }

    void Flicker()
    {
        Color c = m_Image.color;
        m_Image.color = new Color(c.r, c.g, c.b, c.a < 1 ? 1 : 0.7f);
    }

    public void CancelInvokeFunction()
    {
        CancelInvoke();
    }
}
