using UnityEngine.UI;
using UnityEngine;
#if UNITY_EDITOR_OSX
using UnityEditor;
#elif UNITY_IPHONE
#elif UNITY_ANDROID
using UnityEngine.Networking;
#endif

public class WebViewScript : MonoBehaviour {

    private WebViewObject webViewObject;
    
    static System.Action<string> pj;
    void OnEnable()
    {
        StartWebView();
    }

    void OnDisable()
    {
        Destroy(webViewObject.gameObject);
    }

    public void StartWebView()
    {
        string device = "AOS";
        string appname = "pororobubble";
        string url = "http://game.example/gamead/index.aspx?device=" + device + "&appname=" + appname;

        webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        webViewObject.Init(
            (string msg) =>
            {
                return;
            },
            false,
            "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
            null,
            null,
            false);

        webViewObject.LoadURL(url);
        webViewObject.SetVisibility(true);

        webViewObject.SetMargins(Screen.width / 4, (int)(Screen.height / 3.4f), Screen.width / 4, (int)(Screen.height / 2.7f));
    }
}
