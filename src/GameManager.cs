using UnityEngine.SceneManagement;

/// <summary>
/// The game's root: it loads the saved game when it wakes, and changes scenes.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    protected override void Awake()
    {
        base.Awake();
        GameDataManager.Load();
    }

    /// <summary>
    /// 跳转场景: loads the scene of that index, in the background when isAsync.
    /// </summary>
    public void GoTo(int index, bool isAsync)
    {
        if (isAsync)
        {
            SceneManager.LoadSceneAsync(index);
        }
        else
        {
            SceneManager.LoadScene(index);
        }
    }
}
