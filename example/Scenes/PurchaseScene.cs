/*
 * Builds the purchase scene in code. A canvas holds the dialog, whose DataManager gets the
 * "Purchase" phrases. Inside the dialog, a panel holds a blocker, a Close button and a Buy button,
 * each wired to a dialog method. The dialog is then handed to the scene controller.
 */
using FenveFen;
using FenveFen.PurchaseDialogue;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The offer to remove the ads: a dialog with its phrase, a blocker to tap away, close and buy.
public static class PurchaseScene
{
    public static void Create()
    {
        Build.Camera();
        Build.Object("EventSystem").Add<EventSystem>();
        Transform canvas = Build.Canvas();

        GameObject go = Build.UI("PurchaseDialogue", canvas, 0f, 0f, typeof(PurchaseDialogueUIEx), typeof(DataManager));
        // DataManager.GetPhrase later picks from this list the clip whose language matches the
        // system language, or null if none matches.
        go.GetComponent<DataManager>().phrases = Assets.Phrases("Purchase");
        PurchaseDialogueUIEx dialog = go.GetComponent<PurchaseDialogueUIEx>();
        dialog.data_manager = go.GetComponent<DataManager>();
        dialog.pannel = Build.UI("Pannel", go.transform, 0f, 0f).GetComponent<RectTransform>();
        // The blocker is a child of the panel, not of the canvas.
        dialog.blocker = Build.UI("Blocker", dialog.pannel, 0f, 0f, typeof(Image), typeof(CanvasBlocker));
        Build.Button("Close", dialog.pannel, 400f, 300f).onClick.AddListener(dialog.CloseDialogue);
        Build.Button("Buy", dialog.pannel, 0f, -300f).onClick.AddListener(dialog.Purchase);

        Build.Object("PurchaseSceneController").Add<PurchaseSceneController>().Set("dialog", dialog);
    }
}
