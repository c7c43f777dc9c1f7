// Stand-in for the Lobi ranking SDK's C# bridge (LobiRankingAPIBridge): keeps the best score per
// ranking (the Java stand-in's presentRanking reads it) and calls back by SendMessage.
using System.Collections.Generic;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
    public static class LobiRankingAPIBridge
    {
        public static IDictionary<string, long> Scores = new Dictionary<string, long>();

        public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
        {
            if (!Scores.TryGetValue(rankingId, out long best) || score > best) Scores[rankingId] = score;
            EngineHost.Print($"ranking sent: {rankingId} {score}");
            GameObject.Find(gameObjectName).SendMessage(callbackMethodName);
        }

        public static void Reset() => Scores.Clear();
    }
}
