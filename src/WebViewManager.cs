/*
 * Loads a remote page into a UniWebView kept in one static field that all the static methods
 * share. loadPage builds the view on a GameObject named WebView, sets its display options and
 * callbacks, and starts loading. OnLoadComplete then reports the result to Main, and showWebView
 * displays the view, so loadPage must run before it. When the page sends a message with the path
 * close, the view is torn down and control goes back to Main.
 */
using UnityEngine;
using System;
    
    public class WebViewManager : MonoBehaviour
    {
        private static UniWebView webView;

        public static void loadPage()
        {
            GameObject wvGameObject = GameObject.Find("WebView");

            // An existing WebView GameObject is reused and only its view component is replaced; a
            // new object is created only when none is found.
            if (wvGameObject == null)
            {
                wvGameObject = new GameObject("WebView");
            }
            else
            {
                Destroy(webView);
                webView = null;
            }
            
            webView = wvGameObject.AddComponent<UniWebView>();

            // Enable wider viewport for website display
            webView.SetUseWideViewPort(true);
            webView.immersiveMode = true;
            webView.zoomEnable = true;
            
            // Clear cache for updated content
            webView.CleanCache();

            // Add Callbacks.
            webView.OnLoadComplete += OnLoadComplete;
            webView.OnReceivedMessage += OnReceivedMessage;
            webView.InsetsForScreenOreitation += InsetsForScreenOreitation;

            // unique number for new content.
            Guid guid = Guid.NewGuid();
            // Each call builds a new GUID, so each load requests a different URL.
            webView.url = "https://www.kids-apps.example/MoreApps/index.html?id=" + guid;
            webView.Load();
            
        }

        /// <summary>
        /// Only the close path is handled; any other message is ignored.
        /// </summary>
        private static void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            // Close WebView
            if (message.path == "close")
            {
                Destroy(webView.gameObject);
                webView = null;

                Main.showFrameWork();
            }
        }
        /// <summary>
        /// On failure, the view's GameObject is destroyed before Main.resetStartpage runs, so no
        /// failed page stays in the scene.
        /// </summary>
        private static void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
        {
            if (success)
            {
                Main.onMoreAppsComplete();
            }
            else
            {
                Destroy(webView.gameObject);
                webView = null;
                Main.resetStartpage();
            }
        }

        /// <summary>
        /// Needs loadPage to have run first; until then webView is null.
        /// </summary>
        public static void showWebView()
        {
            webView.Show();
        }


        private static UniWebView CreateWebView()
        {
            GameObject wvGameObject = GameObject.Find("WebView");
            if (wvGameObject == null)
            {
                wvGameObject = new GameObject("WebView");
            }

            UniWebView wv = wvGameObject.AddComponent<UniWebView>();
            wv.toolBarShow = false;
            return wv;
        }

        private static UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
        {
            // Both orientations get zero insets, so the view fills the whole screen either way.
            if (orientation == UniWebViewOrientation.Portrait)
            {
                return new UniWebViewEdgeInsets(0, 0, 0, 0);
            }
            else
            {
                return new UniWebViewEdgeInsets(0, 0, 0, 0);
            }
        }

    }
