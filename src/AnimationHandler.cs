/*
 * Unity component whose one private method, playAnimation, does nothing when called.
 */
using UnityEngine;

public class AnimationHandler : MonoBehaviour {

    void playAnimation()
    {
    }
}
