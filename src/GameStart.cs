using UnityEngine;

/// <summary>
/// The start script that the first scene holds: it plays the background music, opens the main menu
/// and ticks the timers every frame.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        Singleton<ComputeManager>.Instance.BackGroundSound();
        LoginUI.Instance.Open();
    }

    void Update()
    {
        Singleton<TimerManager>.Instance.Update();
    }
}
