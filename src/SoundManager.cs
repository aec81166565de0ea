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
/// Plays the game's sound effects.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource m_EffectSource;

    protected override void Awake()
    {
        base.Awake();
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
