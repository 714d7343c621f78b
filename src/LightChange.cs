/*
 * Cycles the attached Light's colour red, green and blue at 0.5 s each. The sequence loops forever
 * in yoyo mode, so it plays back through the colours before running forward again.
 */
using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour
{
    private Light slight;

    void Start ()
    {
        slight = GetComponent<Light>();
        var sq = DOTween.Sequence();
        sq.Append(slight.DOColor(Color.red, 0.5f));
        sq.Append(slight.DOColor(Color.green, 0.5f));
        sq.Append(slight.DOColor(Color.blue, 0.5f));
        sq.SetLoops(-1, LoopType.Yoyo);

    }
	
	void Update () {
	
	}
}
