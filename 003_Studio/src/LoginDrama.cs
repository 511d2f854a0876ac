using System.Collections;
/// <summary>
/// Fetches and plays the story scene shown at login.
/// </summary>
public class LoginDrama
{
    private string drama_name = string.Empty;
    public void PlayDrama()
    {
        if (!string.IsNullOrEmpty(this.drama_name))
        {
            SingletonBase<DramaDataManager>.Instance.Load(this.drama_name, true);
        }
    }
    public bool IsDone()
    {
        return DramaDataManager.IsFinished;
    }
    public static bool Check()
    {
        return UserDataManager.HasLoginDrama;
    }
    /// <summary>
    /// Waits until the server answers the scene name request. If the request fails or returns an
    /// empty name, the name stays empty, so callers should only start it after Check returns true.
    /// </summary>
    public IEnumerator GetDramaName()
    {
        ConnectBase _conn = new ConnectBase();
        bool requestDone = false;
        _conn.Request(GameGetLoginDramaRequest.Create(), delegate(bool success, ServerWebResponse resp)
        {
            if (success)
            {
                GameGetLoginDramaResponse gameGetLoginDramaResponse = (GameGetLoginDramaResponse)((object)resp);
                this.drama_name = gameGetLoginDramaResponse.drama_name;
            }
            requestDone = true;
        }, false, true, null, null);
        while (!requestDone)
        {
            yield return null;
        }
        yield break;
    }
    public static string GetValidDramaName()
    {
        return string.Empty;
    }
}
