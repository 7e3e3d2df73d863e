using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an ad at a win, a loss and a pause, through the Instance that the scene's object sets.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowUnityAdmobHeyzap()
    {
        Advertisement.Show();
    }
}
