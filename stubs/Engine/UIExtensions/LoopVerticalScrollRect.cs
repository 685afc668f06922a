// Stand-in for the Unity UI Extensions loop scroll rect (LoopVerticalScrollRect): a vertical list that
// fills its cells through mProvideDataCallFun. The content's first child is the cell template; the
// list keeps one cell per row from the refill offset to totalCount (extra cells are hidden, not
// destroyed) and hands each cell with its row index to the callback.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : ScrollRect
    {
        public int totalCount;

        public Action<Transform, int> mProvideDataCallFun;

        private readonly List<Transform> mCells = new List<Transform>();
        private int mFirstIndex;

        /// <summary>
        /// Rebuilds the rows from offset to the end.
        /// </summary>
        public void RefillCells(int offset = 0)
        {
            mFirstIndex = Mathf.Max(0, offset);
            RefreshCells();
        }

        /// <summary>
        /// Rebuilds the rows so the last one shows; with every row laid out, that is all of them
        /// from offset.
        /// </summary>
        public void RefillCellsFromEnd(int offset = 0)
        {
            RefillCells(offset);
        }

        /// <summary>
        /// Fills the shown cells again with the current data and count.
        /// </summary>
        public void RefreshCells()
        {
            if (content == null || (mCells.Count == 0 && content.childCount == 0))
            {
                return;
            }
            if (mCells.Count == 0)
            {
                mCells.Add(content.GetChild(0));
            }
            int rows = Mathf.Max(0, totalCount - mFirstIndex);
            while (mCells.Count < rows)
            {
                mCells.Add(Object.Instantiate(mCells[0].gameObject, content).transform);
            }
            for (int i = 0; i < mCells.Count; i++)
            {
                bool shown = i < rows;
                mCells[i].gameObject.SetActive(shown);
                if (shown && mProvideDataCallFun != null)
                {
                    mProvideDataCallFun(mCells[i], mFirstIndex + i);
                }
            }
        }
    }
}
