using UnityEngine;

/// <summary>
/// Shows one screen per game state.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;

    // One screen per GameManager.GameState, in the enum's order.
    public GameObject[] screens;

    void Awake()
    {
        Instance = this;
    }

    public void PushMenu(GameManager.GameState state)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(i == (int)state);
        }
        GameManager.Instance.currentState = state;
    }
}
