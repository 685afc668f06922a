/*
 * A singleton that maps integer event ids to multicast callback delegates. The EventID overloads
 * cast to int, so they share one table with the int overloads. Listeners are added or removed per
 * id. Dispatch invokes every handler for the id in subscription order and records which id is
 * currently being dispatched.
 */
using System.Collections.Generic;

namespace Utility
{
    public class EventManager : Singleton<EventManager>
    {
        public delegate void OnEventCallBack(params object[] obj);

        /// <summary>
        /// One combined delegate per id; the key is dropped when its last handler is removed.
        /// </summary>
        Dictionary<int, OnEventCallBack> m_callBackDict = new Dictionary<int, OnEventCallBack>();
        private EventID m_curEventId;
        public EventID curEventId { get { return this.m_curEventId; } }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        public void AddEventListener(EventID eventID, OnEventCallBack callBack)
        {
            if (m_callBackDict.ContainsKey((int)eventID) == false)
            {
                m_callBackDict.Add((int)eventID, callBack);
            }
            else
            {
                // Removing the callback before adding it keeps any handler from appearing twice.
                // For example, adding the same handler twice leaves it in the invocation list only
                // once.
                m_callBackDict[(int)eventID] -= callBack;
                m_callBackDict[(int)eventID] += callBack;
            }
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        public void AddEventListener(int eventID, OnEventCallBack callBack)
        {
            if (m_callBackDict.ContainsKey(eventID) == false)
            {
                m_callBackDict.Add(eventID, callBack);
            }
            else
            {
                m_callBackDict[eventID] -= callBack;
                m_callBackDict[eventID] += callBack;
            }
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEventListener(EventID eventID, OnEventCallBack callBack)
        {
            if (m_callBackDict.ContainsKey((int)eventID))
            {
                m_callBackDict[(int)eventID] -= callBack;
                // Subtracting the last handler leaves null, and the id is then removed from the
                // table.
                if (m_callBackDict[(int)eventID] == null || m_callBackDict[(int)eventID].GetInvocationList() == null)
                {
                    m_callBackDict.Remove((int)eventID);
                }
            }
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEventListener(EventID eventID)
        {
            // Drops every handler for the id at once.
            if (m_callBackDict.ContainsKey((int)eventID))
                m_callBackDict.Remove((int)eventID);
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEventListener(int eventID, OnEventCallBack callBack)
        {
            if (m_callBackDict.ContainsKey(eventID))
            {
                m_callBackDict[eventID] -= callBack;
                if (m_callBackDict[eventID] == null || m_callBackDict[eventID].GetInvocationList() == null)
                {
                    m_callBackDict.Remove(eventID);
                }
            }
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        public void DispatchEvent(EventID eventID, params object[] obj)
        {
            if (m_callBackDict.ContainsKey((int)eventID) && null != m_callBackDict[(int)eventID])
            {
                // Set before invoking, so handlers can read curEventId. A nested dispatch
                // overwrites it, and the value stays set after the dispatch returns.
                m_curEventId = eventID;
                // Handlers run in subscription order, and an exception in one handler stops the
                // handlers after it.
                m_callBackDict[(int)eventID](obj);
            }
        }

        public void DispatchEvent(int eventID, params object[] obj)
        {
            if (m_callBackDict.ContainsKey(eventID) && null != m_callBackDict[eventID])
            {
                // Any int is cast, including values that EventID does not define.
                m_curEventId = (EventID)eventID;
                m_callBackDict[eventID](obj);
            }
        }

        public void DispatchEvent()
        {

        }

        public override void Dispose()
        {
            // Removes every listener for every id.
            m_callBackDict.Clear();
        }


        public static EventManager GetInstance()
        {
            return Instance;
        }


    }

}
