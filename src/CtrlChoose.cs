/*
 * Shows one marker in yess for the control type saved under the "CtrlType" preference. Each Choose
 * method saves 0, 1 or 2 and then redraws.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
    public GameObject[] yess;
    public int nowChoose = 0;
    void Start() {
        nowChoose = PlayerPrefs.GetInt("CtrlType" , 0);
       
        Freash();
    }

    public void Freash() {
        for (int i = 0 ; i < yess.Length ; i++) {
            yess[i].SetActive(false);
        }
        // The saved value is read back here, so the marker matches what was stored. It must be a
        // valid index into yess.
        nowChoose = PlayerPrefs.GetInt("CtrlType" , 0);
        yess[nowChoose].SetActive(true);
    }

    public void Choose1() {
        nowChoose = 0 ; PlayerPrefs.SetInt("CtrlType" , nowChoose);
        Freash();
    }

    public void Choose2() {
        nowChoose = 1; PlayerPrefs.SetInt("CtrlType" , nowChoose);
        Freash();
    }

    public void Choose3() {
        nowChoose = 2; PlayerPrefs.SetInt("CtrlType" , nowChoose);
        Freash();
    }
}
