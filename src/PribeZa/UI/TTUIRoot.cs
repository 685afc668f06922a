/*
 * Builds a singleton UI root the first time Instance is read. It attaches itself to the canvas at
 * "GameMainCamera/Canvas" and adds three full-size child canvases, each with its own sorting
 * order: normal at 0, fixed at 250 and popup at 500. As a result, popups draw above fixed UI, and
 * fixed UI draws above normal pages. OnDestroy clears the static reference, so the next read of
 * Instance rebuilds the root and its sub-canvases.
 */
namespace PribeZa.UI {
    using UnityEngine;
    using UnityEngine.UI;


    public class TTUIRoot : MonoBehaviour {
        public static TTUIRoot Instance {
            get {
                if (null == m_Instance) {
                    InitRoot();
                }
                return m_Instance;
            }
        }
    
        static TTUIRoot m_Instance = null;
    
        public Transform root;
        public Transform fixedRoot;
        public Transform normalRoot;
        public Transform popupRoot;
        public Camera uiCamera;
    
        static void InitRoot() {
    		// Needs that path to exist in the loaded scene at the moment Instance is first read.
    		GameObject goRoot = GameObject.Find("GameMainCamera/Canvas");

            m_Instance = goRoot.AddComponent<TTUIRoot>();
            m_Instance.root = goRoot.transform;
    
            // The order of creation only sets sibling order. What is drawn on top comes from the
            // sortingOrder values passed in.
            GameObject subRoot = CreateSubCanvasForRoot(goRoot.transform, 250);
            subRoot.name = "FixedRoot";
            m_Instance.fixedRoot = subRoot.transform;
    
            subRoot = CreateSubCanvasForRoot(goRoot.transform,0);
            subRoot.name = "NormalRoot";
            m_Instance.normalRoot = subRoot.transform;
    
            subRoot = CreateSubCanvasForRoot(goRoot.transform, 500);
            subRoot.name = "PopupRoot";
            m_Instance.popupRoot = subRoot.transform;
        }
    
        /// <summary>
        /// Creates one stretched child canvas on the UI layer that sorts independently of its
        /// parent.
        /// </summary>
        static GameObject CreateSubCanvasForRoot(Transform root, int sort) {
            GameObject goSubCanvas = new GameObject("canvas");
            goSubCanvas.transform.SetParent(root,false);
            goSubCanvas.layer = LayerMask.NameToLayer("UI");
    
            Canvas canvas = goSubCanvas.AddComponent<Canvas>();
    
            RectTransform rectTrans = goSubCanvas.GetComponent<RectTransform>();
            // Both calls leave zero insets and zero size. Widening the anchors to 0..1 afterwards
            // makes the canvas fill its parent exactly.
            rectTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rectTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            rectTrans.anchorMin = Vector2.zero;
            rectTrans.anchorMax = Vector2.one;
    
            // Without overrideSorting, a nested canvas ignores its own sortingOrder. The "Main"
            // sorting layer must be defined in the project.
            canvas.overrideSorting = true;
            canvas.sortingLayerName = "Main";
            canvas.sortingOrder = sort;
    
            rectTrans.localScale = Vector2.one;
            // Each nested canvas needs its own GraphicRaycaster, or its buttons get no pointer
            // events.
            goSubCanvas.AddComponent<GraphicRaycaster>();
    
            return goSubCanvas;
        }
    
        void OnDestroy() {
            m_Instance = null;
        }
    }
}
