/*
 * Owns one native web view placed under this object, plus the top banner objects. Each WebViewInit
 * call destroys the previous web view, builds a fresh one and loads url. It then pins the view
 * with pixel margins computed by setMargin for the chosen style and records that style in
 * NowStyle. setActive shows or hides the top banner, wrapping topBN_ENABLE with the banner
 * component's init and finalize calls.
 */
using UnityEngine;

/// <summary>
/// 母さんのかーさん表示を行うクラス
/// </summary>
public class WebViewManager : Singleton<WebViewManager>
{
	private string url = string.Empty;
	private WebViewObject webViewObject;
	[SerializeField]
	private GameObject topBNObj;
	[SerializeField]
	private GameObject topBN_BG;
	/// <summary>
	/// 各々のタプル、ボトムバナーの表示 _isActive = true
	/// </summary>
	private void topBN_ENABLE(bool _isActive)
	{
		topBNObj.SetActive(_isActive);
		topBNObj.GetComponent<topBanner>().setURL();
		// On iOS iPad devices the background is always hidden, and the method returns before the
		// final line whatever _isActive is. Other iOS devices get the banner resized first.
		if(Singleton<GameBase>.Instance.isIos())
		{
			if(Singleton<GameBase>.Instance.getIOSDEVICE() == GameBase.IOS_DEVICE.iPad)
			{
				topBN_BG.SetActive(false);
				return ;
			}
			else
			{
				topBNObj.GetComponent<topBanner>().BannerReSize();
			}
		}
		topBN_BG.SetActive(_isActive);
		
	}
	private bool isWebView = false;
	public bool getIsWebView()
	{
		return isWebView;
	}
	[SerializeField]
	private GameObject FullViewHedder;

	private int left = 0;
	private int top = 0;
	private int right = 0;
	private int bottom = 0;
	/// <summary>
	/// 上下左右のMargin表示位置を設定
	/// マーカーサイズと書いているが実質マージン
	/// </summary>
	/// <param name="_style">Style.</param>
	private void setMargin(WebViewStyle _style)
	{
		switch (_style)
		{
			//上部
		case WebViewStyle.STYLE_TOP:
				//iPadPhone4対策
				if (Singleton<GameBase>.Instance.isIos())
				{
					if(SystemInfo.deviceModel.Contains("iPad"))
					{
						// Screen.width / 10 is integer division done before the float multiply. A
						// width of 1536 gives 153 * 2.8 = 428.4, cast to 428 px on each side.
						left = (int)((Screen.width / 10) * 2.8f);
						top = 0;
						right = (int)((Screen.width / 10) * 2.8f);
						bottom = (int)((Screen.height / 10) * 9.5f);
					}
					else if(Singleton<GameBase>.Instance.getIOSDEVICE() == GameBase.IOS_DEVICE.iPhoneLong)
					{
						left = 0;
						top = 0;
						right = 0;
						bottom = (int)((Screen.height / 10) * 9.2f);
					}
					else
					{
						left = 0;
						top = 0;
						right = 0;
						bottom = (int)((Screen.height / 10) * 9.2f);
					}
				}
				else
				{
					left = 0;
					top = 0;
					right = 0;
					// A 1920 px screen gives 192 * 9.2 = 1766.4, so bottom is 1766 and the view
					// keeps a strip of about 154 px at the top.
					bottom = (int)((Screen.height / 10) * 9.2f);
				}
				break;
		//下部
		case WebViewStyle.STYLE_BOTTOM:
				left = 0;
				// Leaves only the bottom tenth for the view: a height of 1920 gives top 1728.
				top = Screen.height / 10 * 9;
				right = 0;
				bottom = 0;
				break;
		//全体
		case WebViewStyle.STYLE_FULLVIEW:
				left = 0;
				// Leaves only the top tenth uncovered, for example 192 px of a 1920 px screen.
				top = Screen.height / 10 * 1;
				right = 0;
				bottom = 0;
				break;
		//デフォルト
		default:
				left = 0;
				top = 0;
				right = 0;
				bottom = Screen.height / 10 * 9;
				break;
		}
	}

	[SerializeField]
	private WebViewStyle style;
	private WebViewStyle NowStyle;
	/// <summary>
	/// WebViewの初期化 _styleは表示位置
	/// </summary>
	/// <param name="_style">表示位置に関する値</param>
	public void WebViewInit(WebViewStyle _style)
	{
		WebViewCreate(_style);
	}
	/// <summary>
	/// WebView作成
	/// </summary>
	private void WebViewCreate(WebViewStyle _style)
	{
		if(webViewObject != null)
		{
			// Unity destroys objects at the end of the frame, so the old view may still exist
			// briefly beside the new one.
			Destroy(webViewObject.gameObject);
		}
		webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
		// As a child of this manager, the web view is destroyed along with it.
		webViewObject.transform.parent = this.transform;
		webViewObject.Init(msg => {
			callBack(msg);
		});
		
		webViewObject.LoadURL(url);
		//マージン設定呼び出し
		setMargin(_style);
		webViewObject.SetMargins(left, top, right, bottom);
		webViewObject.SetVisibility(true);
		NowStyle = _style;
	}
	/// <summary>
	/// WebView表示位置
	/// </summary>
	public enum WebViewStyle
	{
		STYLE_TOP,
		STYLE_BOTTOM,
		STYLE_FULLVIEW
	};
	private void callBack(string _msg)
	{
	}
	/// <summary>
	/// サイズの調整用？
	/// 母さんのかーさん用 不要
	/// </summary>
	/// <param name="_isActive">true = 拡大、false = 縮小</param>
	public void setActive(bool _isActive)
	{
		//YES = 拡大 　NO = 元サイズ
		if (_isActive)
		{
			//母さんのかーさんの表示
			topBN_ENABLE(_isActive);
			// The banner object is made active before ChangeBannerInit. On hide,
			// ChangeBannerFinalize runs before the object is deactivated.
			topBNObj.GetComponent<topBanner>().ChangeBannerInit();
		}
		else
		{
			topBNObj.GetComponent<topBanner>().ChangeBannerFinalize();
			//母さんのかーさんの非表示	
			topBN_ENABLE(_isActive);			
		}
	}
	/// <summary>
	/// WebViewクローズ
	/// </summary>
	private void closeWebView()
	{
		//今はまだ設定していないので無意味
		isWebView = false;
		if (webViewObject != null)
		{
			webViewObject.SetVisibility(false);
		}
	}
}
