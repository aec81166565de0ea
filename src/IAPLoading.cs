/*
 * Shows a spinning icon and turns on an input-blocking mask between StartLoading and StopLoading,
 * and starts IAPManager in Awake. Start must run before StartLoading, since it fetches the mask
 * Image.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;
using UnityEngine.UI;

public class IAPLoading : MonoBehaviour
{
    public static IAPLoading Instance {get;private set;}

    public Image loadingIcon;
    Image maskImage;
	void Awake () 
    {
        Instance = this;
        IAPManager.Instance.Init();
	}

    // Use this for initialization
    void Start ()
    {
        maskImage = gameObject.GetComponent<Image>();
        maskImage.raycastTarget = false;
        // The tween is built once as an endless linear spin, kept alive and paused; StartLoading
        // restarts it and StopLoading pauses it.
        loadingIcon.transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetAutoKill(false).Pause();
        loadingIcon.gameObject.SetActive(false);
    }

    public void StartLoading()
    {
        loadingIcon.gameObject.SetActive(true);
        loadingIcon.transform.DORestart(true);
        maskImage.raycastTarget = true;
    }

    public void StopLoading()
    {
        loadingIcon.gameObject.SetActive(false);
        loadingIcon.transform.DOPause();
        maskImage.raycastTarget = false;
    }
}
