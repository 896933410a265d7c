using DG.Tweening;
using FenveFen;

public static class PrototypeHelpers
{
    // switch to the scene after the delay
    public static void ChangeLevel(Scenes scene, float delay = 0)
    {
        DOVirtual.DelayedCall(delay, () =>
        {
            SceneLoader.Instance.SwitchToScene(scene);
        });
    }
}
