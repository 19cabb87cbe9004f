/*
 * Turns off camera dragging, moves a dropped item to this bin's position over 0.3 s, then calls
 * itemsGot on it.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
    public void trashObject (GameObject trashedObject)
    {
        SoundManager._instance.trashSound(1f);
        BitBenderGames.MobileTouchCamera.Instance.setDragMode(false);
        LeanTween.move(trashedObject, transform.position, 0.3f).setOnComplete(() => {
            trashedObject.GetComponent<Item>().itemsGot();
        });
    }
}
