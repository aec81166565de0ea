using UnityEngine;

/// <summary>
/// 音效名称; 0 is no sound.
/// </summary>
public enum SoundName
{
    None = 0,
    button,
    rotateSwitch,
    TurnSwithch,
}

/// <summary>
/// Plays the game's sound effects; created on first use.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager m_Instance;

    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }

    public AudioSource m_EffectSource;

    void Awake()
    {
        m_EffectSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放音效: the clip of the same name.
    /// </summary>
    public void PlayEffect(SoundName name)
    {
        m_EffectSource.clip = Resources.Load<AudioClip>(name.ToString());
        m_EffectSource.Play();
    }
}
