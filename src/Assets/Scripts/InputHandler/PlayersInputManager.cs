/*
 * Wraps the PlayerInputManager on the same object, keeping joining disabled from Awake until
 * StartSelection enables it. Join and leave callbacks keep the list of players in game and raise
 * PlayerJoined or PlayerLefts. CompleteMinimunSelection fires when the count reaches
 * playersMinimumAmount.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayersInputManager : MonoBehaviour
{
    [Header("Player spawn points")]
    [SerializeField] private Transform[] blueSpawnPoints;
    [SerializeField] private Transform[] yellowSpawnPoints;
    
    [Header("Settings")]
    [Tooltip("Valor minimo de jugadores para iniciar")]
    [SerializeField] private int playersMinimumAmount = 2;

    //Callbacks para el GameManager
    public UnityAction CompleteMinimunSelection;
    public UnityAction PlayerJoined;
    public UnityAction PlayerLefts;

    private List<PlayerInput> playersInGame;
    private PlayerInputManager playerInputManager;

    private int yellowPlayers;
    private int bluePlayers;

    private void Awake()
    {
        // Needs a PlayerInputManager on this GameObject.
        playerInputManager = GetComponent<PlayerInputManager>();
        playersInGame = new List<PlayerInput>();
        SetDefault();
    }

    public void SetDefault() => StopSelection();

    public void StartSelection() => playerInputManager.EnableJoining();

    public void StopSelection() => playerInputManager.DisableJoining();

    private void OnPlayerJoined(PlayerInput currentPlayer)
    {
        print($"El player {currentPlayer.name} ha entrado como {currentPlayer.playerIndex}");
        playersInGame.Add(currentPlayer);

        PlayerJoined?.Invoke();
        // Exact equality fires each time the count lands on the minimum: with the default of 2,
        // the second join fires it, a third does not, and a leave followed by a rejoin fires it
        // again.
        if (playersInGame.Count == playersMinimumAmount)
        {
            CompleteMinimunSelection?.Invoke();
        }
    }

    private void OnPlayerLeft(PlayerInput currentPlayer)
    {
        print($"El player {currentPlayer.name} ha salido como {currentPlayer.playerIndex}");
        playersInGame.Remove(currentPlayer);
        PlayerLefts?.Invoke();
    }
}
