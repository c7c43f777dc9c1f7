using UnityEngine;

/// <summary>
/// ゲーム入力 (InGameManager.getGameInput が返すコンポーネント)
/// </summary>
public class GameInput : MonoBehaviour
{
}
