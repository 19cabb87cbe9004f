/*
 * Moves a spawned coin along a spline toward its target, shows the amount as text, and destroys
 * itself when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BezierEffectAnimation : MonoBehaviour
{
    private delegate void onCompletedTweeningDelegate();
    Camera Cam;
    [SerializeField] Image bezierSprite;
    [SerializeField] Text bezierText;
    RectTransform CanvasRect;
    Vector3[] path;
    static onCompletedTweeningDelegate onCompletedTweening;
    System.Action myAction;

    // Use this for initialization
    void Start()
    {

        onCompletedTweening = Tweeingcompleted;
        myAction = onCompletedTweening.Invoke;
    }

    public void CreateBezierObject(RectTransform canvasRect_, Camera MainCam, Vector3 StartPos, Vector3 MidPos1, Vector3 MidPos2, Vector3 MidPos3, Vector3 MidPos4, Vector3 MidPos5, Vector3 endPos,
          Sprite img = null, int txt = 1)
    {

        CanvasRect = canvasRect_;
        Cam = MainCam;
        bezierText.text = txt.ToString();
        // The StartPos argument is replaced by the object's own position, so the curve starts
        // where the object was spawned.
        StartPos = gameObject.transform.position;
       
        // LeanTween splines use the first and last points only as control points, so start and end
        // are repeated to make the motion begin and end exactly on them.
        path = new Vector3[] { StartPos, StartPos,MidPos1,MidPos2,MidPos2, MidPos3, MidPos4, MidPos5, endPos, endPos };
        // Waits 0.5 s, then travels for 2.0 s with easing at both ends, and on completion
        // Tweeingcompleted destroys the object.
        LeanTween.moveSpline(gameObject, path, 2.0f).setDelay(0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(Tweeingcompleted);
    }

    //-------------------------------------------------- Tweeing Completed -------------------------------------------------

    public void Tweeingcompleted()
    {
        
            Destroy(gameObject);

       
    }
}
