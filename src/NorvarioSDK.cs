using UnityEngine;

/// <summary>
/// The SDK's root object: AdUtil adds itself to it, and its start starts the ads.
/// </summary>
public class NorvarioSDK : MonoBehaviour
{
    public static NorvarioSDK Instance { get; private set; }

    /// <summary>
    /// The root canvas, whose scale sizes the square banner.
    /// </summary>
    public Canvas m_RootCanvas;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        AdUtil.Instance.Init();
    }
}
