using UnityEngine;

/// <summary>
/// Hashes of the animator parameters, computed once.
/// </summary>
public static class AnimatorStrings
{
    /// <summary>
    /// Each name must match an animator parameter exactly; StringToHash does not check that the
    /// parameter exists.
    /// </summary>
    public static readonly int hash_t_ANIMATE = Animator.StringToHash("t_ANIMATE");
    public static readonly int hash_t_RESET = Animator.StringToHash("t_RESET");
    public static readonly int hash_b_GOOUT = Animator.StringToHash("b_GOOUT");
    public static readonly int hash_b_DISABLE = Animator.StringToHash("b_DISABLE");
    public static readonly int hash_t_HIDE = Animator.StringToHash("t_HIDE");
    public static readonly int hash_t_SHOW = Animator.StringToHash("t_SHOW");
}
