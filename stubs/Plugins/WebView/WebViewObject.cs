// Stands in for the web-view plugin's WebViewObject: keeps what it is given (URL, post data, visibility, margins, alpha, cookie, script, callbacks); shows no page and fires no callback itself.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	public Action<string> callback;
	public Action<string> startLoadCallback;
	public Action<string> finishLoadCallback;
	public Action<string> cookieNotificationCallback;
	public string url;
	public string postData;
	public bool visibility;
	public int marginLeft, marginTop, marginRight, marginBottom;
	public float alpha = 1f;
	public string cookie, cookieName, cookieDomain;
	public string js;

	public void Init(Action<string> cb) {
		callback = cb;
	}

	public void setStartLoadCallback(Action<string> cb) {
		startLoadCallback = cb;
	}

	public void setFinishLoadCallback(Action<string> cb) {
		finishLoadCallback = cb;
	}

	public void setCookieNotificationCallback(Action<string> cb) {
		cookieNotificationCallback = cb;
	}

	public void LoadURL(string url) {
		this.url = url;
	}

	public void SetPostData(string data) {
		postData = data;
	}

	/// <summary>
	/// Keeps only the last script given, which a later call replaces, and nothing runs it; the
	/// plugin's EvaluateJS runs the script in the page.
	/// </summary>
	public void EvaluateJS(string js) {
		this.js = js;
	}

	public void SetVisibility(bool v) {
		visibility = v;
	}

	public void SetMargins(int left, int top, int right, int bottom) {
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetAlpha(float a) {
		alpha = a;
	}

	public void SetCookie(string cookie, string name, string domain) {
		this.cookie = cookie;
		cookieName = name;
		cookieDomain = domain;
	}

	public string GetCookie() {
		return cookie;
	}
}
