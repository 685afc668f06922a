using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Base of the scene's service objects: PreInit on Awake, RenderUpdate every frame and
    /// LogicUpdate on the fixed step.
    /// </summary>
    public class Entity : MonoBehaviour
    {
        protected void Awake()
        {
            PreInit();
        }

        protected void Update()
        {
            RenderUpdate();
        }

        protected void FixedUpdate()
        {
            LogicUpdate();
        }

        protected virtual void PreInit()
        {
        }

        protected virtual void RenderUpdate()
        {
        }

        protected virtual void LogicUpdate()
        {
        }
    }
}
