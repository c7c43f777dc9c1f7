/*
 * Shows the ranking screen by calling the static Java method presentRanking through Unity's
 * Android bridge.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK {
    public class LobiRankingBridge {
        public static void PresentRanking() {
            AndroidJavaClass cls = new AndroidJavaClass("com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge");
            cls.CallStatic("presentRanking");
        }
    }
}
