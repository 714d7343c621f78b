/*
 * Holds references to a Loading object and a car transform; Start and Update are empty.
 */
using UnityEngine;

public class LoadingAnimate : MonoBehaviour
{
    public Loading loading;
    public RectTransform car;

    void Start ()
    {
        
    }
	
	void Update ()
    {
	}
}
