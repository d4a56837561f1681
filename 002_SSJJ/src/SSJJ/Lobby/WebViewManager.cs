using System;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>
    /// The in-game web page panel (news, activities). It keeps the page history for back and
    /// forward and tells onComplete when a page has been (re)loaded. The PC player has no embedded
    /// web view, so IsOpenWithWebView stays false and the screens offer the external browser.
    /// </summary>
    public class WebViewManager
    {
        private static WebViewManager instance;

        public static WebViewManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new WebViewManager();
                return instance;
            }
        }

        public bool isOpen;
        public string url = "";
        public event Action onComplete;

        private readonly List<string> history = new List<string>();
        private int current = -1;
        private RectTransform viewRect;

        /// <summary>True when the page is shown inside the game; never on this platform.</summary>
        public bool IsOpenWithWebView
        {
            get { return false; }
        }

        public void setViewRectByRectTransform(RectTransform rect)
        {
            viewRect = rect;
        }

        public void OpenUrl(string newUrl)
        {
            // Opening a page drops the pages ahead of the current one, as a browser does.
            if (current < history.Count - 1)
                history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(newUrl);
            current = history.Count - 1;
            url = newUrl;
            isOpen = true;
            Loaded();
        }

        public bool canBack()
        {
            return current > 0;
        }

        public bool canForward()
        {
            return current >= 0 && current < history.Count - 1;
        }

        public void Back()
        {
            if (!canBack()) return;
            current--;
            url = history[current];
            Loaded();
        }

        public void Forward()
        {
            if (!canForward()) return;
            current++;
            url = history[current];
            Loaded();
        }

        public void Reflash()
        {
            if (current >= 0)
                Loaded();
        }

        public void Close()
        {
            isOpen = false;
            history.Clear();
            current = -1;
        }

        public void CleanCache()
        {
        }

        public void CleanCookie()
        {
        }

        private void Loaded()
        {
            if (onComplete != null)
                onComplete();
        }
    }
}
