using System.Collections.Generic;
using UnityEngine;

public class BusiCravatsPanelController : APanelController {

	//Скрипт прицеплен к AccessoryPanel

	//Если ClientSex Female то грузить Busi, а если Male то грузить Cravats
	public Sprite[] imgCravats, imgBusi;
	public Transform childHolder;

	public List<GameObject> buttonsBusiCravats;

	private void Awake()
	{
		buttonsBusiCravats = new List<GameObject>();
		InitChilds();
	}
	void Start()
	{
		LoadResources(InSalonSceneController.Instance.sexClient);

	}

	public override void OnEnable()
	{
		base.OnEnable();
		InstrumentButtonsController.buttonPressedBusi += ShowPanel;

	}

	public override void OnDisable()
	{
		base.OnDisable();
		InstrumentButtonsController.buttonPressedBusi -= ShowPanel;
	}

	//через Set передаем лист кнопок в InSalonSceneController
	void InitChilds()
	{
		int countChilds = childHolder.transform.childCount;
		for (int i = 0; i < countChilds; i++)
		{

			buttonsBusiCravats.Add(childHolder.transform.GetChild(i).gameObject);
		}
		InSalonSceneController.Instance.SetCurrentButtonsBusiCravats(buttonsBusiCravats);
	}

	#region Change button sprite
	//Загружаем в зависимости от пола клиента, полосатые галстуки или бабочки в лист
	//и закрепляем каждый спрайт за кнопкой из списка buttonsBusiCravats
	void LoadResources(Sex clientSex)
	{


		string busi = "Accessory/girls/busi";
		string cravats = "Accessory/boys/cravats";
		if (clientSex == Sex.female)
		{
			
			imgBusi = Resources.LoadAll<Sprite>(busi);

			for (int i = 0; i < buttonsBusiCravats.Count; i++)
			{

				buttonsBusiCravats[i].GetComponent<AccessoryController>().SetChildImg(imgBusi[i]);
			}
		}
		else
		{
		
			imgCravats = Resources.LoadAll<Sprite>(cravats);
			for (int i = 0; i < buttonsBusiCravats.Count; i++)
			{
				buttonsBusiCravats[i].GetComponent<AccessoryController>().SetChildImg(imgCravats[i]);
			}

		}


	}

	#endregion

	public override void Deactivate()
	{
		
		InSalonSceneController.Instance.ClearCurrentButtonsBusiCravats();
	
		Destroy(gameObject);
	}

}
