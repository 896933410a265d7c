namespace FenveFen
{
    // the value's name is the scene's name
    public enum Scenes
    {
        Menu,
        AuntCat,
        ShowQueueInSalon,
        OutSalon,
        InSalon,
        OutInStreet,
        OutInStreet2,
        PurchaseScene,
        PayScene,
        HippiLevel
    }
}
