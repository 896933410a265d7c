/*
 * Keeps a single scene-wide instance, and Awake destroys any later duplicate at once. RandChoise
 * spawns a random client prefab whose type differs from MainGameController.lastClient and sends it
 * to the table. The three finished-client methods take MainGameController.finishedClient, locate
 * the "start_pos" and "end_pos" scene objects, and set its scale and position before starting a
 * walk. SetClient loads the prefab for currentClient from Resources.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class RandomCharacterSelection : MonoBehaviour
{
	private static RandomCharacterSelection instance;

	public List<GameObject> listPersons = new List<GameObject>();
	[HideInInspector]
	public GameObject client;
	[HideInInspector]
	public GameObject createdPerson;
	AHaracterController person;

	int lastIndexForChoise;
	int startIndexForChoise;

	GameObject startPos;
	GameObject endPos;

	string pathClients = "Clients";

	public static RandomCharacterSelection Instance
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

	// Рандом выбор пассажиров
	public void RandChoise()
	{
		int index;
		// Repeats the draw until personType differs from lastClient, so listPersons needs at least
		// two types for the loop to end.
		do
		{
			index = Random.Range(0, listPersons.Count);
			person = listPersons[index].gameObject.GetComponent<AHaracterController>();
		} while (MainGameController.Instance.lastClient == person.personType);
		createdPerson = Instantiate(listPersons[index]);
		createdPerson.transform.position = new Vector3(4.75f, -3.41f);
		// Reassigned to the clone's component, so MoveToTable acts on the spawned object, not the
		// prefab.
		person = createdPerson.GetComponent<AHaracterController>();
		MainGameController.Instance.currentClient = person.personType;
		MainGameController.Instance.lastClient = person.personType;
		person.MoveToTable();
	}

	// Инстанс клиента из магазина
	public void InstantiateFinishedClientInSalon()
	{
		// Stops every running tween before the client is repositioned.
		DOTween.KillAll();
		startPos = GameObject.Find("start_pos");
		endPos = GameObject.Find("end_pos");
		client = MainGameController.Instance.finishedClient;
		// A negative x scale mirrors the sprite horizontally. Here the client starts at end_pos
		// and walks to start_pos, while the out-of-salon methods go the other way.
		client.transform.localScale = new Vector3(-1.5f, 1.5f, 1f);
		client.transform.position = endPos.transform.position;

		person = client.gameObject.GetComponent<AHaracterController>();
		person.GoToPosOutSalon(startPos);
	}

	// Инстанс клиента из магазина
	public void InstantiateFinishedClientOutSalon()
	{
		startPos = GameObject.Find("start_pos");
		endPos = GameObject.Find("end_pos");
		client = MainGameController.Instance.finishedClient;
		client.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		client.transform.position = startPos.transform.position;

		person = client.gameObject.GetComponent<AHaracterController>();
		person.GetInCar(endPos);
	}

	// Инстанс клиента из магазина
	public void InstantiateFinishedClientOutSalon2()
	{
		startPos = GameObject.Find("start_pos");
		endPos = GameObject.Find("end_pos");
		client = MainGameController.Instance.finishedClient;
		client.transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
		client.transform.position = startPos.transform.position;

		person = client.gameObject.GetComponent<AHaracterController>();
		person.GoToPos(endPos, true);
	}

	public void SetClient()
	{
		pathClients = "Clients/" + MainGameController.Instance.currentClient.ToString();

		// Resources.Load returns the prefab asset itself, so the positions below are set on that
		// asset. It returns null when nothing matches the path, and then nothing changes.
		client = Resources.Load<GameObject>(pathClients);

		if (client != null)
		{
			if (client.name.Equals("HrinoBoy"))
			{
				client.transform.position = new Vector3(0.31f, -5f, 0f);
			}
			else client.transform.position = new Vector3(0.31f, -5.6f, 0f);

			Debug.Log("SETCLIENT FINISH");
		}
	}

	/// <summary>
	/// Returns the same list object, so changes made by a caller affect RandChoise.
	/// </summary>
	public List<GameObject> GetListPersons()
	{
		return listPersons;
	}
}
