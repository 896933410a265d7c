/*
 * Spawns the current client from a Resources prefab at "Clients/<currentClient>", doing nothing if
 * none is found. Awake keeps the first instance as the singleton and any later one destroys its
 * own object; unused assets are unloaded on disable.
 */
using UnityEngine;

public class RandomCharacterSelectionInSalon : MonoBehaviour
{
	private static RandomCharacterSelectionInSalon instance;

	[HideInInspector]
	public GameObject client;
	[HideInInspector]
	public GameObject createdPerson;
	
	AHaracterController person;
	string pathClients = "Clients";

	public static RandomCharacterSelectionInSalon Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		if (instance == null)
			instance = this;
		else
			DestroyImmediate(gameObject);
	}



	public void SetClient()
	{
		pathClients = "Clients/" + MainGameController.Instance.currentClient.ToString();

		Object prefab = Resources.Load(pathClients);

		if (prefab != null)
		{
			client = Instantiate(prefab, MainGameController.Instance.clientPos, Quaternion.identity) as GameObject;

			// These positions replace clientPos; HrinoBoy stands 0.6 units higher than other
			// clients.
			if (prefab.name.Equals("HrinoBoy"))
			{
				client.transform.position = new Vector3(0.31f, -5f, 0f);
			}
			else
			{
				client.transform.position = new Vector3(0.31f, -5.6f, 0f);
			}
		}
	}

	private void OnDisable()
	{
		Resources.UnloadUnusedAssets();
	}
}
