namespace milaTor.Widget
{
    /// <summary>
    /// Widget ids for WidgetManager; UnlockBuy and levelSelect also name tweens.
    /// </summary>
    public enum WidgetName
    {
        UnlockBuy,
        levelSelect,
        popShopInMenu,
        popShopInGame,
        SettingPanel_W,
        DailyPanel_W
    }
}
