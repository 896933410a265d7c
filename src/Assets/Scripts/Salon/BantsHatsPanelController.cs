using System.Collections.Generic;
using UnityEngine;

public class BantsHatsPanelController : APanelController {

	//Скрипт прицеплен к AccessoryPanel

	//Если ClientSex Female то грузить Bants, а если Male то грузить Shlaps
	public Sprite[] imgHats, imgBants;
	public Transform childHolder;

	public List<GameObject> buttonsBantsHats;

	/// <summary>
	/// Buttons are gathered in Awake so the list is filled before Start assigns sprites.
	/// </summary>
	private void Awake () {
		buttonsBantsHats = new List<GameObject>();
		InitChilds();

	}
	void Start()
	{
		LoadResources(InSalonSceneController.Instance.sexClient);

	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Matches the unsubscribe in OnDisable, so re-enabling never adds ShowPanel twice.
		InstrumentButtonsController.buttonPressedBants += ShowPanel;

	}

	public override void OnDisable()
	{
		base.OnDisable();
		InstrumentButtonsController.buttonPressedBants -= ShowPanel;
	}

	//лист кнопок шляпы через Set передаем в InSalonSceneController
	void InitChilds()
	{
		int countChilds = childHolder.transform.childCount;
		for (int i = 0; i < countChilds; i++)
		{

			buttonsBantsHats.Add(childHolder.transform.GetChild(i).gameObject);
		}

		InSalonSceneController.Instance.SetCurrentButtonsBantsHats(buttonsBantsHats);
	}

	#region Change button sprite
	//Загружаем в зависимости от пола клиента, штаны или шляпы в сциск
	//и закрепляем каждый спрайт за кнопкой из списка buttonsBantsHats

	void LoadResources(Sex clientSex)
	{


		string bants = "Accessory/girls/bants";
		string hats = "Accessory/boys/shlaps";
		if (clientSex == Sex.female)
		{
			
			
			imgBants = Resources.LoadAll<Sprite>(bants);

			// Sprites go to buttons by index, so the folder needs at least as many sprites as
			// childHolder has children, or this throws.
			for (int i = 0; i < buttonsBantsHats.Count; i++)
			{
				buttonsBantsHats[i].GetComponent<AccessoryController>().SetChildImg(imgBants[i]);
			}
		}
		else
		{
			
			imgHats = Resources.LoadAll<Sprite>(hats);
			for (int i = 0; i < buttonsBantsHats.Count; i++)
			{
				buttonsBantsHats[i].GetComponent<AccessoryController>().SetChildImg(imgHats[i]);
			}

		}


	}

	#endregion

	public override void Deactivate()
	{

		
		// Cleared first so the controller keeps no list of destroyed buttons.
		InSalonSceneController.Instance.ClearCurrentButtonsBantsHats();
	
		Destroy(gameObject);
	}

}
