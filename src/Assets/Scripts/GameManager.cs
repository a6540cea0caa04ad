/*
 * Runs a match as a small state machine. From None it moves to player selection and waits for the
 * input manager to report that enough players joined. It then enters gameplay by hooking every
 * rocket's repair event and spawning a spare part. Each repair raises the repairing team's score:
 * a team reaching amountForWin switches to Score, which disables joining, and otherwise a new part
 * is spawned. Each transition sets currentGameState first and then calls UpdateState, which acts
 * on the new state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [Header("Current States")]
    [SerializeField] private CurrentGameState currentGameState;
    [SerializeField] private int scoreYellow;
    [SerializeField] private int scoreBlue;


    [Header("Managers")]
    [SerializeField] private PlayersInputManager inputManager;

    [Header("Match settings")]
    [SerializeField] private int amountForWin = 1;

    [Header("Main components")]
    [SerializeField] private Rocket[] rockets;
    [SerializeField] private SparePartsPool sparePool;
    private Teams winnerTeam;

    private void Start()
    {
        UpdateState();
    }

    private void UpdateState()
    {
        print($"Estoy en {currentGameState}");
        switch (currentGameState)
        {
            // None only forwards, so the recursive call sets up selection within Start.
            case CurrentGameState.None:
                currentGameState = CurrentGameState.PlayerSelection;
                UpdateState();
                break;

            case CurrentGameState.PlayerSelection:
                // Subscribed before joining is enabled, so reaching the minimum is not missed; the
                // handler advances to Gameplay.
                inputManager.CompleteMinimunSelection += () =>
                {
                    currentGameState = CurrentGameState.Gameplay;
                    UpdateState();
                };
                inputManager.StartSelection();
                break;

            case CurrentGameState.Gameplay:
                StartGameplay();
                break;

            case CurrentGameState.Score:
                inputManager.StopSelection();
                break;
        }
    }

    private void StartGameplay()
    {
        //Asignacion de Rockets en escena
        for (int i = 0; i < rockets.Length; i++)
        {
            rockets[i].PartRepair += OnPartRepair;
        }

        //Agregar parte en el mundo
        sparePool.SetPartInScene();
    }

    /// <summary>
    /// For example, with amountForWin 3 and scoreYellow 2, a yellow repair makes 3 and moves to
    /// Score; from 1 it would become 2 and spawn another part instead.
    /// </summary>
    private void OnPartRepair(Teams lastPartRepairTeam)
    {
        switch (lastPartRepairTeam)
        {
            case Teams.Yellow:
                scoreYellow++;
                if(scoreYellow >= amountForWin)
                {
                    winnerTeam = Teams.Yellow;
                    currentGameState = CurrentGameState.Score;
                    UpdateState();
                }
                else
                {
                    sparePool.SetPartInScene();
                }
                break;

            case Teams.Blue:
                scoreBlue++;
                if(scoreBlue >= amountForWin)
                {
                    winnerTeam = Teams.Blue;
                    currentGameState = CurrentGameState.Score;
                    UpdateState();
                }
                else
                {
                    sparePool.SetPartInScene();
                }
                break;
        }
    }
}
