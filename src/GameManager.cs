using UnityEngine;

/// <summary>
/// The makeover's state and the counts that the tools raise as they work.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum GameState
    {
        SOAPMODE, Story2
    }
    public GameState currentState;

    public int pimplecount, splashcount, cubeCount, darkcircle, eyehaircount;

    public GameObject startParticle;

    void Awake()
    {
        Instance = this;
    }
}
