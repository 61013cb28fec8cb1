// Stand-in for the two web servers that More Apps reads, and for WWW and UniWebView: a URL
// http(s)://host/path is read from the folder Stubs.Web.root (setting CYRALIA_WEB, default the
// web/ folder copied from stubs/); a file the folder lacks answers with an error, as a server would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Stubs
{
	public static class Web
	{
		public static string root = Environment.GetEnvironmentVariable("CYRALIA_WEB") ?? Path.Combine(AppContext.BaseDirectory, "web");

		/// <summary>The file behind a URL, or null where the web folder lacks it.</summary>
		internal static string file(string url)
		{
			Match m = Regex.Match(url ?? "", @"^https?://([^/?#]+)(/[^?#]*)?");
			if (!m.Success) return null;
			string path = Path.Combine(root, m.Groups[1].Value, m.Groups[2].Value.TrimStart('/'));
			return File.Exists(path) ? path : null;
		}
	}
}

namespace UnityEngine
{
	/// <summary>Downloads on the next frame; a PNG's texture has the image's width and height.</summary>
	public class WWW : Player.Wait
	{
		bool done;

		public WWW(string url)
		{
			Player.onUpdateOnce(() =>
			{
				string path = Web.file(url);
				if (path == null) error = "404 Not Found";
				else
				{
					byte[] bytes = File.ReadAllBytes(path);
					text = System.Text.Encoding.UTF8.GetString(bytes);
					if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
					{
						texture = new Texture2D(bigEndian(bytes, 16), bigEndian(bytes, 20), TextureFormat.RGBA32, false) { name = Path.GetFileName(path) };
					}
				}
				done = true;
			});
		}

		static int bigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		public string error { get; private set; }
		public string text { get; private set; } = "";
		public Texture2D texture { get; private set; }
		bool Player.Wait.done { get { return done; } }
	}
}

public enum UniWebViewOrientation { Portrait, LandScape }

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
}

public struct UniWebViewMessage
{
	public string path;
}

/// <summary>A web view: Load reads the page, Show shows its title and text, and each link of the
/// uniwebview:// scheme becomes a child object named by its href, so that pressing it sends the message.</summary>
public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

	public string url;
	public bool immersiveMode, zoomEnable, toolBarShow = true;
	internal string page, title, text;
	internal bool shown;

	public void SetUseWideViewPort(bool use) { }

	public void CleanCache() { }

	public void Load()
	{
		Player.onUpdateOnce(() =>
		{
			string path = Web.file(url);
			page = path == null ? null : File.ReadAllText(path);
			if (page != null)
			{
				title = Regex.Match(page, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value.Trim();
				string body = Regex.Replace(Regex.Replace(page, "<title>.*?</title>", "", RegexOptions.Singleline), "<[^>]+>", " ");
				text = Regex.Replace(body, @"\s+", " ").Trim();
			}
			OnLoadComplete?.Invoke(this, page != null, page == null ? "404 Not Found" : null);
		});
	}

	public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
	{
		shown = true;
		foreach (Match link in Regex.Matches(page ?? "", "href=\"uniwebview://([^\"]*)\""))
		{
			GameObject go = new GameObject("uniwebview://" + link.Groups[1].Value);
			go.transform.SetParent(transform);
			go.AddComponent<Link>().path = link.Groups[1].Value;
		}
		finishAction?.Invoke();
	}

	/// <summary>A link of the shown page: a tap sends its path as a message.</summary>
	internal class Link : MonoBehaviour, IPointerUpHandler
	{
		public string path;

		public void OnPointerUp(PointerEventData data)
		{
			UniWebView view = transform.parent.GetComponent<UniWebView>();
			view.OnReceivedMessage?.Invoke(view, new UniWebViewMessage { path = path });
		}
	}
}
