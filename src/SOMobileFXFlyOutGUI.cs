/*
 * Plays the linked object's animation, then destroys this object two seconds later.
 */
using UnityEngine;

public class SOMobileFXFlyOutGUI : SOmobileFX_Abstract
{

    public GameObject animatedObject;

    public void FlyOutEnded()
    {
        animatedObject.animation.Play();
        Destroy(this.gameObject, 2f);
    }
}
