/*
 * Gives derived components cached access to their own CanvasGroup, Image, Collider and Animator:
 * each getter calls GetComponent on first use and reuses the result.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the game's components: the components they use most, fetched once and cached.
/// </summary>
public class FootballBehaviour : MonoBehaviour
{
    #region Fields

    private CanvasGroup mCanvasGroup;
    private Image mImage;
    private Collider mCollider;
    private Animator mAnimator;

    #endregion

    #region Properties

    public CanvasGroup CanvasGroup
    {
        // Unity's overloaded != treats a destroyed component as null, so a destroyed or absent
        // component makes every call repeat GetComponent (which then gives null).
        get { return mCanvasGroup != null ? mCanvasGroup : (mCanvasGroup = GetComponent<CanvasGroup>()); }
    }

    public Image Image
    {
        get { return mImage != null ? mImage : (mImage = GetComponent<Image>()); }
    }

    public Transform Transform
    {
        get { return transform; }
    }

    public Collider Collider
    {
        get { return mCollider != null ? mCollider : (mCollider = GetComponent<Collider>()); }
    }

    public Animator Animator
    {
        get { return mAnimator != null ? mAnimator : (mAnimator = GetComponent<Animator>()); }
    }

    #endregion
}
