/*
 * Switches a set of UI Image and RawImage components between a gray look and normal. It assigns
 * gray-capable materials once and after that only changes their tint colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGray : MonoBehaviour {

    [SerializeField]
    private Image[] uiImages;
    [SerializeField]
    private RawImage[] uiRawImages;

    private Material mMaterial;

    /// <summary>
    /// 设置UI灰阶
    /// </summary>
    /// <param name="isTrue">Is true.</param>
    public void SetGrayBy(bool isTrue)
    {
        // Materials are loaded and assigned only on the first call; later calls change only
        // colours. If Resources.Load finds nothing, mMaterial stays null and the load is tried
        // again on the next call.
        if (mMaterial == null)
        {
            mMaterial = Resources.Load("AlriZa_DefaultETC1-UI-RChannelAsGray") as Material;
            if (uiImages != null)
            {
                for (int i = 0; i < uiImages.Length; i++)
                {
                    uiImages[i].material = mMaterial;
                }
            }
            if (uiRawImages != null)
            {
                // RawImages get a separate material loaded into the same field, so after the first
                // call mMaterial holds the RawImage material whenever that array is set.
                mMaterial = Resources.Load("AlriZa_UI-RChannelAsGray") as Material;
                for (int j = 0; j < uiRawImages.Length; j++)
                {
                    uiRawImages[j].material = mMaterial;
                }
            }
        }

        if (uiImages != null)
        {
            for (int i = 0; i < uiImages.Length; i++)
            {
                if (isTrue)
                {
                    // Gray sets the red component of the tint to 0 and leaves green, blue and
                    // alpha at 1, while false restores plain white; how that tint shows as gray
                    // depends on the shader of the loaded material.
                    uiImages[i].color = new Color(0, 1, 1);
                }
                else
                {
                    uiImages[i].color = new Color(1, 1, 1);
                }
            }
        }
        if (uiRawImages != null)
        {
            for (int i = 0; i < uiRawImages.Length; i++)
            {
                if (isTrue)
                {
                    uiRawImages[i].color = new Color(0, 1, 1);
                }
                else
                {
                    uiRawImages[i].color = new Color(1, 1, 1);
                }
            }
        }
    }
}
