using UnityEngine;
using UnityEngine.UI;
using FenveFen;
using AdmobAdLib;

// just use GoToSceneButton component on this button to make it active for current target scene

[RequireComponent(typeof(Button))]
public class GoToSceneButton : ButtonClickHandler {

    public Scenes target; 

    override protected void OnButtonClick()
    {
        // go to target scene
        SceneLoader.Instance.SwitchToScene(target);
    }

    
}
