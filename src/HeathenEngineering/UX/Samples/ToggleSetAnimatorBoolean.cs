using UnityEngine;

namespace HeathenEngineering.UX.Samples
{
    /// <summary>
    /// Forwards a toggle's bool to an animator parameter.
    /// </summary>
    public class ToggleSetAnimatorBoolean : MonoBehaviour
    {
        public Animator animator;
        public string booleanName;

        public void SetBoolean(bool value)
        {
            // booleanName must match a bool parameter on the animator's controller.
            animator.SetBool(booleanName, value);
        }
    }

}
