/*
 * Keeps game state in static fields that any code can reach on the class itself, plus one position
 * field held by the single object that Instance creates on first use.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Rendering.VirtualTexturing.Debugging;

public class GameManager
{
    /// <summary>
    /// Runs once before the class is first used, so the level flags start false and skipCounter
    /// starts at zero.
    /// </summary>
    static GameManager()
    {
        isLevelStarted = false;
        isGameRestart = false;
        isNextLevelStarted = false;
        skipCounter = 0;
    }

    private static GameManager instance;

    private GameManager()
    {

    }
    public static GameManager Instance
    {
        get
        {
            // The first access creates the object, and every later access returns that same
            // object.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;

        }
    }
    public static bool isLevelStarted ;
    public static int selectedPlaneIndex ;
    public static bool isGameRestart ;
    public static bool isNextLevelStarted ;
    public static int skipCounter ;
    public static int bulletHittingPoint;
    public static float currentLevelOfLevelbar;
    public static int currentGameScore;
    public static bool IsUserSecondChance;
    /// <summary>
    /// Unlike the static fields above, this belongs to the object returned by Instance.
    /// </summary>
    public Vector3 is_old_position;

    void Start()
    {
        
    }


}
