/*
 * Turns the gem to 180 degrees on y over 2 seconds at a linear rate, yoyo-looping forever.
 */
using UnityEngine;
using DG.Tweening;
public class GemRotater : MonoBehaviour
{
    public GameObject collisionEffect;


    void Start()
    {
        transform.DORotate(new Vector3(0, 180, 0), 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
