/*
 * Runs up to three coroutines on one effect object. ScaleChange resizes this transform, FadeOut
 * dims the SpriteRenderer on spObj, and AutoDelete counts down DeleteTime. Scale and fade start
 * only if spObj has a SpriteRenderer, but the countdown runs regardless. Whichever of FadeOut and
 * AutoDelete ends first calls delete, so a finished fade destroys the object even when DeleteTime
 * is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Optional scale change and fade-out on a sprite, then destroys the whole GameObject after
/// DeleteTime; with DeleteTime 0 it is not destroyed by time.
/// </summary>
public class SpriteEffect : MonoBehaviour {

    //使用法
    //消去するまでの時間、しなければ０を設定完了するとコンポーネント破棄
    [SerializeField] private float DeleteTime;
    //徐々に透明度を無くしていく場合は、isFadeOutをオンにして
    //フェードアウトを開始する時間指定
    [SerializeField] private bool isFadeOut;
    [SerializeField] private float FadeOutStartTime;

    /// <summary>
    /// StartScale is applied at once; the scale steps begin after ScaleChangeStartTime seconds.
    /// </summary>
    [SerializeField] private bool isScaleChange;
    [SerializeField] private float StartScale;
    [SerializeField] private float EndScale;
    [SerializeField] private float ScaleChangeStartTime;
    [SerializeField] private GameObject spObj;

    /// <summary>
    /// Taken from spObj rather than this object; FadeOut writes its colour.
    /// </summary>
    private SpriteRenderer spr;

	void Start () {
        spr = spObj.GetComponent<SpriteRenderer>();
        if (spr != null) { 
            //拡大
            if (isScaleChange == true) {
                StopCoroutine("ScaleChange");
                StartCoroutine("ScaleChange");
            }
            //フェードアウト
            if (isFadeOut == true)
            {
                StopCoroutine("FadeOut");
                StartCoroutine("FadeOut");
            }
        }

        //一定時間で消去
        if (DeleteTime > 0.0f)
        {
            StopCoroutine("AutoDelete");
            StartCoroutine("AutoDelete");
        }
	}

    IEnumerator ScaleChange()
    {
        bool isScaleChangeTimer = true;

        //拡大開始時の大きさ
        float ss = StartScale;
        //拡大終了時の大きさ
        float es = EndScale;
        //現在の大きさ
        float thisScale = StartScale;

        //初期化
        transform.localScale = new Vector3(ss, ss, 1f);

        float timer = 0f;


        //拡大か縮小の判断
        bool isScaleUp = false;

        // Equal start and end scales count as growing; the first step overshoots and clamps to
        // EndScale, so the change ends at once.
        if (StartScale > es)
        {
            isScaleUp = false;
        }
        else
        {
            isScaleUp = true;
        }

        while (isScaleChangeTimer) {
            timer += Time.deltaTime;

            if (timer >= ScaleChangeStartTime) {

                if (isScaleUp == true)
                {
                    // Step is per frame. Growing from 1 to an EndScale of 2 takes 15 frames, since
                    // 1.05^14 is about 1.98 and 1.05^15 about 2.08.
                    thisScale *= 1.05f;

                    if (thisScale >= es)
                    {
                        thisScale = es;
                        // The final size goes to this object's transform, as the intermediate
                        // steps do.
                        this.transform.localScale = new Vector3(es, es, 1f);              
                        isScaleChangeTimer = false;
                    }
                    else
                    {
                        this.transform.localScale = new Vector3(thisScale, thisScale, 1f);
                    }
                }
                else
                {
                    // Shrinking mirrors growing and clamps to EndScale once a 0.95 step passes it.
                    thisScale *= 0.95f;

                    if (thisScale <= es)
                    {
                        thisScale = es;
                        this.transform.localScale = new Vector3(es, es, 1f);
                        isScaleChangeTimer = false;
                    }
                    else
                    {
                        this.transform.localScale = new Vector3(thisScale, thisScale, 1f);
                    }

                }
            }
            yield return null;
        }

        ScaleChangeFinalize();
    }

    void ScaleChangeFinalize()
    {
        StopCoroutine("ScaleChange");
    }

    //消去タイムが指定されていたらこちら
    IEnumerator AutoDelete()
    {
        bool isDeleteTimer = true;
        float timer = 0f;
        while (isDeleteTimer)
        {
            timer += Time.deltaTime;
            // The frame that passes DeleteTime still yields once, so the object goes one frame
            // later.
            if (timer >= DeleteTime)
            {
                isDeleteTimer = false;

            }
            yield return null;
        }
        delete();
    }

    void delete()
    {
        // Called from AutoDelete or at the end of FadeOut. It stops all three coroutines, then
        // destroys the whole GameObject, not just this component.
        StopCoroutine("AutoDelete");
        StopCoroutine("ScaleChange");
        StopCoroutine("FadeOut");
        Destroy(gameObject);
    }

    //フェードアウト
    IEnumerator FadeOut()
    {
        bool isFadeOutTimer = true;
        // Starts from the renderer's current alpha, so a sprite already at 0.5 fades from 0.5.
        float alpha = spr.color.a;

        float timer = 0;
        while (isFadeOutTimer) {
            timer += Time.deltaTime;

            // Starts only once the timer is strictly past FadeOutStartTime. From alpha 1, the 0.95
            // steps reach 0.1 after 45 frames, and then alpha snaps to 0.
            if (timer > FadeOutStartTime)
            {
                alpha *= 0.95f;

                if (alpha <= 0.1)
                {
                    alpha = 0f;
                    spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, alpha);
                    isFadeOutTimer = false;

                }else
                {
                    spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, alpha);
                }
            }
            yield return null;
        }

    // Finishing the fade destroys the object through delete.
    FadeOutFinalize();

    }

    void FadeOutFinalize()
    {
        delete();
    }
}
