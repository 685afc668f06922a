/*
 * Lays out the active children of a RectTransform in one left-to-right row, each sized like
 * m_RelativeRect, then resizes this rect to fit the row. Resize runs from Start or from the
 * context menu. It makes two passes: the first sizes and measures the children, and the second
 * places them once this rect's new size is known.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class AutoSizeLayout : UIBehaviour
{

    public bool m_FixHorizontal;
    public bool m_FixVertical;
    public RectTransform m_RelativeRect;

    protected override void Start()
    {
        base.Start();
        Resize();
    }

    [ContextMenu("Resize")]
    public void Resize()
    {
        // Nothing happens unless horizontal fixing is on and a reference rect is set, so
        // m_FixVertical alone has no effect.
        if (m_FixHorizontal && m_RelativeRect != null)
        {
            Rect relative = m_RelativeRect.rect;
            RectTransform selfTransform = transform as RectTransform;
            float fixedWidth = 0;
            float fixedHeight = 0;
            int childCount = transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Every child must be a RectTransform, or the cast gives null and the next line
                // throws. Inactive children are skipped here and in the placing pass.
                RectTransform child = transform.GetChild(i) as RectTransform;
                if (child.gameObject.activeSelf)
                {
                    child.anchorMin = new Vector2(0, 1);
                    child.anchorMax = new Vector2(0, 1);
                    child.pivot = new Vector2(0, 1);
                    child.sizeDelta = relative.size;
                    fixedWidth += relative.width;
                    fixedHeight = Mathf.Max(fixedHeight, relative.height);
                }
            }

            Rect self = selfTransform.rect;
            Vector2 sizeDelta = Vector2.zero;
            if (m_FixVertical)
            {
                sizeDelta.y = fixedHeight - self.height;
            }
            if (m_FixHorizontal)
            {
                sizeDelta.x = fixedWidth - self.width;
            }
            // Moving both offsets by half grows or shrinks the rect around its middle. With three
            // 100-wide children and a 200-wide rect, sizeDelta.x is 100, each side moves out 50,
            // and the width becomes 300.
            selfTransform.offsetMin -= sizeDelta * 0.5f;
            selfTransform.offsetMax += sizeDelta * 0.5f;

            // The rect is read again because the offsets just changed it, and placing starts at
            // its new top-left corner.
            self = selfTransform.rect;
            Vector2 pos = new Vector2(self.xMin, self.yMax);
            for (int i = 0; i < childCount; i++)
            {
                RectTransform child = transform.GetChild(i) as RectTransform;
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = pos;
                    pos.x += relative.width;
                }
            }
        }
    }
}
