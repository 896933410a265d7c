/*
 * On click, resets time scale, kills every DOTween tween, sets firstPlay and reloads the current
 * scene through SceneLoader.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RestartLevelButton : ButtonClickHandler
{
    protected override void OnButtonClick()
    {
        Time.timeScale = 1;
        DOTween.KillAll();
        MainGameController.Instance.firstPlay = true;
        if (MainGameController.Instance.finishedClient != null)
        {
            GameObject finishedClient = MainGameController.Instance.finishedClient;
            // This delayed call is created after KillAll, so that call does not remove it; it
            // destroys the captured client 0.2 seconds later.
            DOVirtual.DelayedCall(0.2f, () =>
            {
                DestroyImmediate(finishedClient);
                MainGameController.Instance.finishedClient = null;
            });
        }
        SceneLoader.Instance.SwitchToScene(SceneLoader.Instance.GetCurrentScene());
    }
}
