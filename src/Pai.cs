/*
 * Pulses this renderer's own material instance to half grey and back forever with sine easing. In
 * the editor it draws a red gizmo sphere of radius 5 while the static show flag is set.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour
{
    public Material mat;

    static bool show = true;

    void Start ()
    {
        mat = GetComponent<Renderer>().material;

        mat.DOColor(Color.white*0.5f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

    }
	
	void Update () {
	
	}

    void OnDrawGizmos()
    {
        if (show == false) return;
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 5);

    }
}
