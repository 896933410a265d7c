using UnityEngine;

// The scenes in the build, each made by the Create of its builder in Scenes/.
public static class SceneBuilders
{
    public static void Register()
    {
        World.RegisterScene("Menu", Menu.Create);
        World.RegisterScene("AuntCat", AuntCat.Create);
        World.RegisterScene("ShowQueueInSalon", ShowQueueInSalon.Create);
        World.RegisterScene("OutSalon", OutSalon.Create);
        World.RegisterScene("InSalon", InSalon.Create);
        World.RegisterScene("PayScene", PayScene.Create);
        World.RegisterScene("PurchaseScene", PurchaseScene.Create);
        World.RegisterScene("HippiLevel", HippiLevel.Create);
        World.RegisterScene("OutInStreet", OutInStreet.Create);
        World.RegisterScene("OutInStreet2", OutInStreet2.Create);
    }
}
