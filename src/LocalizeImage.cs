/*
 * Swaps each Image in LocalizableImages to the sprite at the same index in JP_sprites when
 * DataManager reports a Japanese OS language, and in EN_sprites for any other language, logging
 * each sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image取得
/// </summary>
public class LocalizeImage : MonoBehaviour
{
    [SerializeField]
    private Image[] LocalizableImages;
    [SerializeField]
    private Sprite[] JP_sprites;
    [SerializeField]
    private Sprite[] EN_sprites;


    public void ChangeImage()
    {
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.NO_STYLE, "ChangeImage");
        if( Singleton<DataManager>.Instance.OS_LANGUAGE == DataManager.OS_LANGUAGE_TYPES.JP )
        {
            for (int i = 0; i < LocalizableImages.Length; i++)
            {
				// Both sprite arrays need at least as many entries as LocalizableImages, or the
				// loop throws an IndexOutOfRangeException.
				LocalizableImages[i].sprite = JP_sprites[i];
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.NO_STYLE, LocalizableImages[i].sprite.name );
            }
        }else{
            for (int i = 0; i < LocalizableImages.Length; i++)
            {
				LocalizableImages[i].sprite = EN_sprites[i];
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.NO_STYLE, LocalizableImages[i].sprite.name );
            }
        }
    }
}
