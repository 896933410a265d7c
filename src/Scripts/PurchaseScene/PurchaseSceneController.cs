/*
 * Opens the purchase dialogue when the scene starts; closing it or buying both add 5 to a shared
 * client counter and load the OutSalon scene.
 */
using FenveFen;
using UnityEngine;

public class PurchaseSceneController:MonoBehaviour
{
    [SerializeField] private PurchaseDialogueUIEx dialog;
    void Start()
    {
        dialog.OpenDialogue();
        MainGameController.Instance.finishedClient = null;
    }

    void OnEnable()
    {
        PurchaseDialogueUIEx.dialogClosed += OnDialogClosed;
        PurchaseDialogueUIEx.purchase += OnPurchase;
    }
 
    /// <summary>
    /// Handlers leave the static events here, so a disabled or destroyed controller no longer
    /// reacts to later dialogues.
    /// </summary>
    void OnDisable()
    {
        PurchaseDialogueUIEx.dialogClosed -= OnDialogClosed;
        PurchaseDialogueUIEx.purchase -= OnPurchase;
    }

    void OnDialogClosed()
    {
        GoToNextScene();
    }

    void OnPurchase()
    {
        GoToNextScene();
    }

    private void GoToNextScene()
    {
        MainGameController.Instance.countClientToCompare += 5;
        PrototypeHelpers.ChangeLevel(Scenes.OutSalon);
    }
}
