// Stand-in for the Java side of the Lobi ranking SDK (the device is not on this machine): its ranking screen
// is printed from the scores that the Lobi stand-in (stubs/Plugins) holds.
using System.Linq;
using UnityEngine;

namespace com.kayac.lobi.sdk.ranking.unity
{
    public class LobiRankingBridge
    {
        public static void presentRanking()
        {
            EngineHost.Print("ranking board:");
            var scores = global::Kayac.Lobi.SDK.LobiRankingAPIBridge.Scores;
            if (scores.Count == 0) EngineHost.Print("  (no scores)");
            foreach (var entry in scores.OrderBy(e => e.Key, System.StringComparer.Ordinal))
                EngineHost.Print("  " + entry.Key + ": " + entry.Value);
        }
    }
}
