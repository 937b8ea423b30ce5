/*
 * Holds a settable current score and a read-only best score, each with a change signal;
 * TryUpdateBestScore returns a bool.
 */
using UnityEngine;

namespace CalsaLio.Score
{
    public interface IScoreModel
    {
        int CurrentScore { get; set; }
        int BestScore { get; }
        OnCurrentScoreChangeSignal OnCurrentScoreChange { get; }
        OnBestScoreChangeSignal OnBestScoreChange { get; }
        bool TryUpdateBestScore();
    }
}
