/*
 * Runs a timed scene on load: audio is reset, music starts and shared flags are set. The first
 * visit plays one clip and leaves for the salon queue after it; later visits chain delayed calls
 * through a key drop before a closing clip leads outside.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class AuntCatSceneController : MonoBehaviour
{
	public Animator animatorHippi;
	public Animator animatorCat;

	void Start()
	{
		AudioPlayer.Instance.Stop();
		AudioController.ReleaseStreams();

		AudioController.PlayMusic("Loop 6 song");
		AudioController.SetMusicVolume(1f);
		MainGameController.Instance.myltPlayed = true;
		MainGameController.Instance.finishedClient = null;

		if (MainGameController.Instance.firstPlayAuntCat)
        {
			float length = AudioPlayer.Instance.Play("hp-3");
			// Cleared so every later load takes the key-drop branch.
			MainGameController.Instance.firstPlayAuntCat = false;
			PrototypeHelpers.ChangeLevel(FenveFen.Scenes.ShowQueueInSalon, length + 2);
		}
        else
        {
			animatorHippi.SetTrigger("Idle");
			float length = AudioPlayer.Instance.Play("hp-5");
			DOVirtual.DelayedCall(length, () =>
			{
				DropKey();
				DOVirtual.DelayedCall(4, () =>
				{ 
					// Play returns the clip length, so the scene changes one second after that
					// clip ends.
					PrototypeHelpers.ChangeLevel(FenveFen.Scenes.OutSalon, AudioPlayer.Instance.Play("hp-6") + 1);
				});
			});
		}
	}

	void DropKey()
	{
		animatorCat.SetTrigger("Key");
		DOVirtual.DelayedCall(3, () =>
		{
			animatorHippi.SetTrigger("TakeKeys");
		});
	}

	IEnumerator Worry()
	{
		while (true)
		{
			animatorHippi.SetTrigger("Worry");
			yield return new WaitForSeconds(10);
		}
	}
}
