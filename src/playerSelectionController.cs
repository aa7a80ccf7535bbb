/*
 * Shows only the character whose index is stored under "playerIndex" and hands that character and
 * its idle animator controller to gamePlayScript. Awake hides every entry in players and then
 * activates the chosen one. Start runs after the scene's Awake calls, and it assigns the same
 * index into the parallel lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class playerSelectionController : MonoBehaviour
{
    public static playerSelectionController instance;

    [Header("Idle Animations")]
    public List<RuntimeAnimatorController> player_IdleAnimation;
    [Header("Death Animations")]
    public List<RuntimeAnimatorController> player_deathAnimation;
    [Header("Players")]
    public List<GameObject> players;
    [Header("Players Walking Animators")]
    public List<Animator> playersWalkingAnimators;
    [Header("Players Shooting Animators")]
    public List<Animator> playersShootingAnimators;
    [Header("Players Bullet Spawning Point")]
    public List<GameObject> playersSpawningpoints;

    private int playerIndex;

    void Awake()
    {
        instance = this;
        foreach (var p in players)
        {
            p.SetActive(false);
        }
        // A missing key reads as 0, which selects the first player; an index outside the list
        // throws.
        playerIndex = PlayerPrefs.GetInt("playerIndex");
        players[playerIndex].SetActive(true);
    }
	void Start ()
    {
        // Every list is indexed by the same stored index, so all of them must hold one entry per
        // character in the same order.
        gamePlayScript.instance.idleAnimation = player_IdleAnimation[PlayerPrefs.GetInt("playerIndex")];
        gamePlayScript.instance.GameController = players[PlayerPrefs.GetInt("playerIndex")];
        gamePlayScript.instance.GameController.GetComponent<Animator>().runtimeAnimatorController = instance.player_IdleAnimation[PlayerPrefs.GetInt("playerIndex")];
    }
    void Update ()
    {
		
	}
}
