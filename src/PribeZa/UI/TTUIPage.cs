namespace PribeZa.UI {
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Base of the prefab-backed pages. One instance per page class is kept: the first ShowPage
    /// builds it and loads its prefab (uiPath) under the TTUIRoot layer of its UIType, later shows
    /// reuse it. Awake runs once per loaded prefab, Refresh on every show. mHindCall is set by the
    /// caller and run by the page itself.
    /// </summary>
    public abstract class TTUIPage {
        public string uiPath = string.Empty;
        public UIType type = UIType.Normal;
        public UIMode mode = UIMode.DoNothing;
        public UICollider collider = UICollider.None;
        public GameObject gameObject;
        public Transform transform;
        public OptionalSingleParams mHindCall;

        private object m_data;
        public object data { get { return m_data; } }

        private static Dictionary<System.Type, TTUIPage> m_allPages = new Dictionary<System.Type, TTUIPage>();

        protected TTUIPage(UIType type, UIMode mode, UICollider collider) {
            this.type = type;
            this.mode = mode;
            this.collider = collider;
        }

        public virtual void Awake(GameObject go) {
        }

        public virtual void Refresh() {
        }

        public virtual void Hide() {
            gameObject.SetActive(false);
        }

        public static void ShowPage<T>() where T : TTUIPage, new() {
            ShowPage<T>(null);
        }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new() {
            TTUIPage page;
            if (!m_allPages.TryGetValue(typeof(T), out page)) {
                page = new T();
                m_allPages[typeof(T)] = page;
            }
            page.m_data = pageData;
            page.Show();
        }

        /// <summary>
        /// The page instance, or null when the page was never shown.
        /// </summary>
        public static T GetPage<T>() where T : TTUIPage {
            TTUIPage page;
            m_allPages.TryGetValue(typeof(T), out page);
            return page as T;
        }

        public static bool CheckIsShowing<T>() where T : TTUIPage {
            T page = GetPage<T>();
            return page != null && page.gameObject != null && page.gameObject.activeSelf;
        }

        /// <summary>
        /// A prefab destroyed with its scene compares equal to null and is loaded again.
        /// </summary>
        private void Show() {
            if (gameObject == null) {
                GameObject go = Object.Instantiate(Resources.Load(uiPath)) as GameObject;
                Transform layer = TTUIRoot.Instance.normalRoot;
                if (type == UIType.Fixed) {
                    layer = TTUIRoot.Instance.fixedRoot;
                } else if (type == UIType.PopUp) {
                    layer = TTUIRoot.Instance.popupRoot;
                }
                go.transform.SetParent(layer, false);
                gameObject = go;
                transform = go.transform;
                Awake(go);
            }
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            Refresh();
        }
    }
}
