/*
 * Leaderboard contract that is initialized with a user id and exposes its node list and a change
 * signal. It takes the player's best score, nickname and integer avatar, together or separately.
 */
using System.Collections.Generic;
using CalsaLio.Leaderboards.API.Data;
using CalsaLio.Leaderboards.API.Signals;

namespace CalsaLio.Leaderboards.API.Models
{
    public interface ILeaderboardModel
    {
        List<LeaderboardNodeData> LeaderboardData { get;  }
        OnLeaderboardChangeSignal OnLeaderboardChange { get; }
        void Init(string uid);
        void SetMyBestScore(int score, string nickname, int avatar);
        void SetMyNickname(string nickname);
        void SetMyAvatar(int avatar);
    }
}
