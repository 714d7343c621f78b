using UnityEngine;
using GameDataEditor;

/// <summary>
/// One scene of the picker: its SceneData record, its prices as shown, and its highlight.
/// </summary>
public class _SceneButton : MonoBehaviour
{
    public GDESceneDataData data;
    public string needCoin;
    public string needMoney;
    public Behaviour outLine;
    public GameObject outlineExtra;

    public void LoadData(string key)
    {
        Main.Sington().GetGameData().TryGetCustom(key, out data);
        needCoin = data.money.ToString();
        needMoney = data.usd;
    }
}
