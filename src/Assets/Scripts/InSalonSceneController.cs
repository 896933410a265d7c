/*
 * Runs the in-salon scene. Awake picks the client, and Start begins the music, a greeting phrase
 * and the lights. Each frame, Update drags one shared UI image, which stands for an accessory,
 * between the panel buttons and the character. A drag that starts on a panel button
 * (SetAccesorySprite) is placed on release by CheckAccessoryInPers or SetAccessoryInEmptPers,
 * matched by sprite name, or else sent back by BackAccessoryInPanelStand. An item tapped off the
 * character (SetAccesorySpriteBack) goes back through BackAccessoryInPanelBack. Instrument presses
 * arrive through a static event and, on a first play, give one-time voice hints and finger
 * animations. FinishLevel keeps the finished client across the scene load, walks it out and loads
 * the next scene.
 */
using DG.Tweening;
using OBTAVEL_Tutorials;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drag state lives in standAccessory, backAccessory, currentAccessoryTag and startButton. The two
/// pickup methods each set one mode flag and clear the other, so at most one mode is set at a time.
/// </summary>
public class InSalonSceneController : MonoBehaviour {

	/// <summary>
	/// Target that the finished client walks to in FinishLevel.
	/// </summary>
	public GameObject endPos;

	public Transform btnFinish;
	public GameObject explosionPrefab;
	public GameObject light;
	public GameObject light2;
	/// <summary>
	/// Three bottom-panel buttons, indexed 0 to 2, each needing a ButtonsAccesoryDown component;
	/// SetImgAccesoryForButtonsDown sets their icons by the client's sex.
	/// </summary>
	public List<GameObject> buttonsAccesories;

	/// <summary>
	/// Finger positions for the tutorial: InitFingers reads indexes 0 to 3 of array and 0 to 1 of
	/// array2, so these must hold at least four and two entries.
	/// </summary>
	public Transform[] array;
    public Transform[] array2;

	public Sprite imgHats;
	public Sprite imgCravats;
	public Sprite imgBants;
    public Sprite imgBusi;
    public Sprite imgGlassesGirls;
    public Sprite imgGlassesBoys;
	
	
	/// <summary>
	/// Copied from the client in Awake and used by SetImgAccesoryForButtonsDown to choose which
	/// icon set the buttons show.
	/// </summary>
	public Sex sexClient;


	/// <summary>
	/// Clip names picked at random by RandPhrase: one start clip in Start, and one idle clip from
	/// Update whenever playPhrase allows it.
	/// </summary>
	private string[] startSounds = new string[4] { "hp-12", "hp-13", "hp-14", "hp-15" };
	private string[] randSounds = new string[10] { "hp-44", "hp-45", "hp-46", "hp-47", "hp-48", "hp-49", "hp-50", "hp-51", "hp-52", "hp-53" };
	/// <summary>
	/// Clip played when an accessory lands on the character; it is not restarted while it is still
	/// playing.
	/// </summary>
	private string setCloth = "primerka";

    /// <summary>
    /// Points at whichever button list CheckAccessoryInPers chose last; it shares that list rather
    /// than copying it.
    /// </summary>
    private List<GameObject> currentListOfAccessory;

    /// <summary>
    /// Button lists for the three accessory groups, replaced by the SetCurrentButtons methods and
    /// chosen by tag ("Busi", "Bant", "Glasses") when an accessory is placed or returned.
    /// </summary>
    private List<GameObject> buttonsBusiCravats;
    private List<GameObject> buttonsBantsHats;
    private List<GameObject> buttonsGlasses;

    private static InSalonSceneController instance;
    /// <summary>
    /// Created only by InitFingers, which Awake calls only before the tutorial has been played;
    /// OnStartScroll and GetHintForInstrument check tutorialPlayed before touching them.
    /// </summary>
    private FingerTutorial fingerTutorial;
    private FingerTutorial finger0;
    private FingerTutorial finger15;
    private FingerTutorial finger16;
    /// <summary>
    /// Tag of the accessory being dragged, set when a drag starts and used on release to pick the
    /// button and character lists.
    /// </summary>
    private string currentAccessoryTag;


    private AHaracterController client;

	private Vector3 startAccessoryPos;
	
	/// <summary>
	/// Panel button the current drag came from. If it is still non-null on release, the accessory
	/// was not placed, and Update sends it back to the panel.
	/// </summary>
	GameObject startButton;
	/// <summary>
	/// Shared UI Image taken from ComponentsController in Start; it is the visible dragged item and
	/// follows the pointer while the button is held.
	/// </summary>
	GameObject currentAccessory;
	GameObject finger;
	GameObject explosion;
	
	/// <summary>
	/// Seconds since the last idle phrase; it keeps counting while playPhrase is false.
	/// </summary>
	float timer;

	/// <summary>
	/// Counts every instrument press, repeats included.
	/// </summary>
	public int countTakenInstruments = 0;

	/// <summary>
	/// Set by CanPlayPhrase and cleared when Update plays an idle phrase, so each idle phrase needs
	/// another instrument press first.
	/// </summary>
	bool playPhrase;
	bool elixirUp;
	/// <summary>
	/// First-use markers for the tutorial hints; once one is set, a later press of that instrument
	/// plays no hint.
	/// </summary>
	bool shampoo;
	bool shower;
	bool towel;
	bool dryer;
	bool comb;
	bool scissors;
	bool shawe;
	bool grow;
	bool screw;
	bool straight;
	bool paint;
	bool elixir;

	bool backAccessory;
	bool standAccessory;

	/// <summary>
	/// First-use markers for the three accessory groups' hints.
	/// </summary>
	bool bantAccessory;
	bool busiAccessory;
	bool glassAccessory;

	/// <summary>
	/// Set by FinishLevel; from then on Update ignores all input.
	/// </summary>
	bool finishGame;

	public static InSalonSceneController Instance {
		get {
			return instance;
		}
	}

	void Awake() {

		// Only the first controller sets up; a duplicate is destroyed at once, so Instance keeps
		// pointing at the first.
		if (instance == null) {

			instance = this;
            currentListOfAccessory = new List<GameObject>();

            buttonsBusiCravats = new List<GameObject>();
            buttonsBantsHats = new List<GameObject>();
            buttonsGlasses = new List<GameObject>();

			// Cleared at scene start; FinishLevel sets it once the client is done.
			MainGameController.Instance.finishedClient = null;

			// SetClient must run before the client is read on the next line.
			RandomCharacterSelectionInSalon.Instance.SetClient ();

			client = RandomCharacterSelectionInSalon.Instance.client.gameObject.GetComponent<AHaracterController>();

			sexClient = client.sex;

			// Finger tutorials are built only on a first play; after that, their fields stay null.
			if (!MainGameController.Instance.tutorialPlayed) {
                InitFingers();
            }
			
		} else {

			DestroyImmediate (gameObject);
		}
	}
	
	/// <summary>
	/// Started by name from PlayFingerOK. It hides the tap finger, plays one clip, shows the tap
	/// for the returned length plus half a second, then raises activateButtons. StopAllCoroutines
	/// in GetHintForInstrument or FinishLevel can cut it short, and then activateButtons is not
	/// raised.
	/// </summary>
	IEnumerator FingerTutorial() {

		yield return new WaitForSeconds(0.5f);

		AudioPlayer.Instance.Stop();
		StopPlayFingerTap();

		float delay = AudioPlayer.Instance.Play("hp-33");
        fingerTutorial.Play();

        yield return new WaitForSeconds (delay +0.5f);

        fingerTutorial.Stop();

		if (activateButtons != null) {

			activateButtons ();
		}
	}


	void Start() {

		AudioPlayer.Instance.Stop ();

		AudioController.ReleaseStreams ();
		AudioController.PlayMusic ("Loop 6 song");


		// Greets the player with one of the four start clips, chosen at random.
		float randPhraseTime = RandPhrase(startSounds);

		// Start runs before the first Update, so the drag image is set before Update first moves
		// it.
		currentAccessory = ComponentsController.Instance.Accessory;

		SetImgAccesoryForButtonsDown ();

		// The lights switch on two seconds after the scene starts.
		DOVirtual.DelayedCall (2f, delegate () {

			LiteOn(true);

		});
	}

	/// <summary>
	/// Static events hold a reference to this instance, so OnDisable removes the same handlers.
	/// </summary>
	void OnEnable() {

		InstrumentButtonsController.buttonPressedType += GetHintForInstrument;

        ScrollingController.startScroll += OnStartScroll;
   	}

	void OnDisable() {

		InstrumentButtonsController.buttonPressedType -= GetHintForInstrument;
        ScrollingController.startScroll -= OnStartScroll;
     }
	


	void Update () {

		if(!finishGame) {

			// Pointer position in world space, flattened to z 0 for the 2D overlap tests.
			Vector3 tPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tPos.z = 0f;

			timer += Time.deltaTime;

			// An idle phrase needs both more than 20 seconds on the timer and playPhrase. For
			// example, if the timer is already at 30 when playPhrase turns true, the phrase plays
			// on the next frame and the timer restarts at 0.
			if(timer > 20f && playPhrase) {

				playPhrase = false;
				PlayRandPhrase();
				
				timer = 0f;
			}
			

			if (Input.GetMouseButtonDown (0)) {

				// Clicks over UI are ignored; a touch passes its finger id, a mouse passes -1.
				if (!EventSystem.current.IsPointerOverGameObject (Input.touchCount > 0 ? Input.GetTouch (0).fingerId : -1)) {

					// Only colliders on the layer picked by the fixed layer mask are hit.
					Collider2D[] tHitList = Physics2D.OverlapPointAll(tPos, 1024	);

					if (tHitList.Length > 0) {

						// Only the first collider is checked; its first active child is the worn
						// item that gets taken off and dragged.
						foreach (Collider2D target in tHitList) {

							for (int i = 0; i < target.transform.childCount; i++) {

								if (target.gameObject.transform.GetChild (i).gameObject.activeInHierarchy) {

									SetAccesorySpriteBack (target.gameObject.transform.GetChild (i).gameObject);

									break;
								}
							}

							break;
						}
					}
				}
			}
			

			// While the button is held, the drag image follows the pointer every frame, even when
			// it is hidden.
			if (Input.GetMouseButton(0)) {

				currentAccessory.transform.position = tPos;
			}

			if (Input.GetMouseButtonUp(0)) {

				// Release of a panel drag: on a slot with the matching tag, first try the swap,
				// then the empty-slot placement; if neither matches by sprite, the accessory goes
				// back.
				if(standAccessory) {

					Collider2D[] tHitList = Physics2D.OverlapPointAll(tPos, 1024	);

					if (tHitList.Length > 0) {

						foreach (Collider2D target in tHitList) {

							// SetAccessoryInEmptPers runs only when CheckAccessoryInPers returns
							// false. Both clear startButton on success, so the checks below return
							// only an accessory that was not placed.
							if (target.gameObject.tag.Equals(currentAccessoryTag) && !CheckAccessoryInPers (currentAccessoryTag) && !SetAccessoryInEmptPers (currentAccessoryTag)) {

								BackAccessoryInPanelStand (currentAccessoryTag);

								break;
							}
						}

						// A startButton that is still set means no hit placed the accessory, for
						// example a drop on a collider with another tag.
						if (startButton != null) {

							BackAccessoryInPanelStand (currentAccessoryTag);
						}

					} else {

						// With no hit at all, a panel drag is returned; if no button started the
						// drag, the image is just hidden.
						if (startButton != null) {

							BackAccessoryInPanelStand (currentAccessoryTag);

						} else {

							HideAccesory();
						}
					}
				}

				// A worn item taken off always goes back to the panel, wherever it is released.
				if(backAccessory) {
					
					BackAccessoryInPanelBack (currentAccessoryTag);
				}
			}
		}
	}


	/// <summary>
	/// Builds four finger sequences after FingerManager.Init: a tap on array2[1] used by the
	/// FingerTutorial coroutine, and fifteen taps that cycle through array 0 to 3 three times and
	/// then 0, 1, 2. It also builds a ten-loop tap on array[3] used for the elixir and one left
	/// swipe from array2[0].
	/// </summary>
	private void InitFingers() {

        FingerManager.Init();

        fingerTutorial = new FingerTutorial(new Tap(array2[1].position).SetLoops(-1));

        finger0 = new FingerTutorial(new Tap(array[0].position).SetLoops(-1),
                                     new Tap(array[1].position).SetLoops(-1),
                                     new Tap(array[2].position).SetLoops(-1),
                                     new Tap(array[3].position).SetLoops(-1),
                                     new Tap(array[0].position).SetLoops(-1),
                                     new Tap(array[1].position).SetLoops(-1),
                                     new Tap(array[2].position).SetLoops(-1),
                                     new Tap(array[3].position).SetLoops(-1),
                                     new Tap(array[0].position).SetLoops(-1),
                                     new Tap(array[1].position).SetLoops(-1),
                                     new Tap(array[2].position).SetLoops(-1),
                                     new Tap(array[3].position).SetLoops(-1),
                                     new Tap(array[0].position).SetLoops(-1),
                                     new Tap(array[1].position).SetLoops(-1),
                                     new Tap(array[2].position).SetLoops(-1));

        finger15 = new FingerTutorial(new Tap(array[3].position).SetLoops(10));

        finger16 = new FingerTutorial(new Swipe(array2[0], Directions.Left)).SetLoops(1);
    }

    /// <summary>
    /// Any scroll during a first play stops the elixir finger.
    /// </summary>
    private void OnStartScroll(bool scroll) {

        if (!MainGameController.Instance.tutorialPlayed) {

            StopPlayFingerElixir();
        }
    }

    /// <summary>
    /// Starts the fifteen-step tap sequence; each later PlayFingerTap shows the finger and moves it
    /// one step on.
    /// </summary>
    public void PlayFingerTapFirst() {

        finger0.Play();
    }

    public void PlayFingerTap() {

        finger0.Show();
        finger0.NextStep();
    }

    /// <summary>
    /// Hides the finger only while it is playing, so a call with no active tap does nothing.
    /// </summary>
    public void StopPlayFingerTap() {

        if (finger0.IsPlaying) {

            finger0.Hide();
    }
    }

    /// <summary>
    /// The tap finger is hidden first, so the swipe is the only finger shown.
    /// </summary>
    public void PlayFingerSwipe() {

		StopPlayFingerTap ();

        finger16.Play();
	}

	public void PlayFingerOK() {

        StartCoroutine("FingerTutorial");
	}

	public void PlayFingerElixir() {

        finger15.Play();
	}

	public void StopPlayFingerElixir() {

        finger15.Stop();
	}



	/// <summary>
	/// Spawns a new explosion and plays its particles, then raises tapOnElixir; the explosion field
	/// keeps only the latest instance.
	/// </summary>
	public void PlayExplosionAndSetHairstyle () {

		explosion = Instantiate (explosionPrefab);
		explosion.GetComponent<ParticleSystem>().Play();

		if(tapOnElixir != null) {

			tapOnElixir();
		}
	}

	private void LiteOn(bool on) {

		light.SetActive (on);
		light2.SetActive (on);
	}

	/// <summary>
	/// Slot 0 gets cravats or busi, slot 1 hats or bants, slot 2 the matching glasses. A Sex value
	/// other than male or female leaves the icons unchanged.
	/// </summary>
	private void SetImgAccesoryForButtonsDown() {

		if (sexClient == Sex.male) {

			buttonsAccesories [0].GetComponent<ButtonsAccesoryDown> ().SetChildImg (imgCravats);
			buttonsAccesories [1].GetComponent<ButtonsAccesoryDown> ().SetChildImg (imgHats);
            buttonsAccesories[2].GetComponent<ButtonsAccesoryDown>().SetChildImg(imgGlassesBoys);
        }

		if (sexClient == Sex.female) {

            buttonsAccesories[0].GetComponent<ButtonsAccesoryDown>().SetChildImg(imgBusi);
            buttonsAccesories [1].GetComponent<ButtonsAccesoryDown> ().SetChildImg (imgBants);
            buttonsAccesories[2].GetComponent<ButtonsAccesoryDown>().SetChildImg(imgGlassesGirls);
        }
	}

    /// <summary>
    /// The old list is emptied, and the field then holds the caller's list itself, so later Clear
    /// calls here also empty the caller's list.
    /// </summary>
    public void SetCurrentButtonsBusiCravats (List <GameObject> childs)
    {
        buttonsBusiCravats.Clear();
        buttonsBusiCravats = childs;
    }

     public void SetCurrentButtonsBantsHats (List <GameObject> childs)
    {
        buttonsBantsHats.Clear();
        buttonsBantsHats = childs;
    }

    public void SetCurrentButtonsGlasses(List<GameObject> childs) {

        buttonsGlasses.Clear();
        buttonsGlasses = childs;
    }

    /// <summary>
    /// Clearing a group also drops startButton, so a drag in progress is no longer returned by the
    /// startButton checks in Update.
    /// </summary>
    public void ClearCurrentButtonsBusiCravats () {

        ClearStartButton();
        buttonsBusiCravats.Clear();
    }

        public void ClearCurrentButtonsBantsHats () {

            ClearStartButton();
            buttonsBantsHats.Clear();
    }

    public void ClearCurrentButtonsGlasses () {

        ClearStartButton();
            buttonsGlasses.Clear();
    }

	public void ClearStartButton () {

		startButton = null;
	}

    /// <summary>
    /// Swap step for a panel drag released on the character. Each shown item with the tag is taken
    /// off, and the panel buttons marked standIn are reactivated. The item is put back only if its
    /// sprite name equals the dragged sprite's name, and only then is true returned. For example,
    /// with hat A worn and hat B dragged, A is removed and its button returns, the names differ,
    /// and SetAccessoryInEmptPers then puts B on. An unknown tag finds no items.
    /// </summary>
    private bool CheckAccessoryInPers (string tagAccessory) {

        List<GameObject> clientAccessory = new List<GameObject>();

        switch (tagAccessory) {

                case "Busi":

				        currentListOfAccessory = buttonsBusiCravats;
				        clientAccessory = client.KravatsBusi;
				
                    break;
                case "Bant":

				        currentListOfAccessory = buttonsBantsHats;
				        clientAccessory = client.HatsBants;
				
                    break;
                case "Glasses":

                        currentListOfAccessory = buttonsGlasses;
                        clientAccessory = client.Glasses;

                    break;
        }

      
				foreach (GameObject item in clientAccessory) {

					// Only items currently shown count; hidden ones are left to
					// SetAccessoryInEmptPers.
					if(item.gameObject.tag.Equals(tagAccessory) && (item.gameObject.activeInHierarchy)) {
				

						item.SetActive (false);

					if(currentListOfAccessory != null && currentListOfAccessory.Count > 0) {

						foreach (GameObject button in currentListOfAccessory) {

							if (button.gameObject.GetComponent<AccessoryController> ().standIn) {
						
								button.gameObject.GetComponent<AccessoryController> ().standIn = false;
								button.gameObject.GetComponent<AccessoryController> ().ActivateButton ();
							}
						}
					}

						// Matching is by sprite name: the panel image against the character item's
						// SpriteRenderer.
						if(item.gameObject.GetComponent<SpriteRenderer>().sprite.name == currentAccessory.GetComponent<Image>().sprite.name) {

							if(!AudioPlayer.Instance.IsSoundPlaying(setCloth)) {

								AudioPlayer.Instance.Play(setCloth);
							}

							item.SetActive (true);

						// The source button is marked standIn so that a later swap or removal can
						// find it and reactivate it.
						if(startButton != null) {

							startButton.gameObject.GetComponent<AccessoryController> ().standIn = true;
							ClearStartButton();
						}

							HideAccesory();

							standAccessory = false;
							return true;
						}
					}
				}
		return false;
    }
    
    /// <summary>
    /// Return after an item is taken off the character: each button of the group that is marked
    /// standIn or reports an inactive child is unmarked and reactivated, and startButton is
    /// cleared.
    /// </summary>
    private void BackAccessoryInPanelBack (string tagAccessory) {

        HideAccesory();

        List<GameObject> parentButtons = new List<GameObject>();

        switch (tagAccessory) {

                case "Busi":

				        parentButtons = buttonsBusiCravats;
				
                    break;
                case "Bant":

                        parentButtons = buttonsBantsHats;
				
                    break;
                case "Glasses":

                        parentButtons = buttonsGlasses;

                    break;
        }
                
				foreach (GameObject item in parentButtons) {


					if(item.gameObject.GetComponent<AccessoryController>() != null) {

						if (item.gameObject.GetComponent<AccessoryController> ().standIn || !item.gameObject.GetComponent<AccessoryController>().IsChildActive()) {

							ClearStartButton();

							item.gameObject.GetComponent<AccessoryController> ().standIn = false;
							item.gameObject.GetComponent<AccessoryController> ().ActivateButton ();

							standAccessory = false;
						}
					}
				}
    }
	
    
	
	/// <summary>
	/// Return for a panel drag that was not placed: only buttons that are not marked standIn and
	/// report an inactive child are reactivated, so buttons marked standIn by a placement stay
	/// disabled.
	/// </summary>
	private void BackAccessoryInPanelStand (string tagAccessory) {

        HideAccesory();

        List<GameObject> parentButtons = new List<GameObject>();

        switch (tagAccessory) {

                case "Busi":

				        parentButtons = buttonsBusiCravats;
				
                    break;
                case "Bant":

                        parentButtons = buttonsBantsHats;
				
                    break;
                case "Glasses":

                        parentButtons = buttonsGlasses;

                    break;
        }

				foreach (GameObject item in parentButtons) {


					if(item.gameObject.GetComponent<AccessoryController>() != null) {

						if (!item.gameObject.GetComponent<AccessoryController> ().standIn && !item.gameObject.GetComponent<AccessoryController>().IsChildActive()) {

							ClearStartButton();

							item.gameObject.GetComponent<AccessoryController> ().standIn = false;
							item.gameObject.GetComponent<AccessoryController> ().ActivateButton ();

							standAccessory = false;
						}
					}
				}
    }
    
    /// <summary>
    /// Placement step: shows the character item with the dragged tag whose sprite name matches the
    /// dragged sprite, whether or not it was shown before, with the same bookkeeping as a
    /// successful swap. Returns false when no item matches, and Update then returns the accessory
    /// to the panel.
    /// </summary>
    private bool SetAccessoryInEmptPers (string tagAccessory) {

        List<GameObject> clientAccessory = new List<GameObject>();

        switch (tagAccessory) {

                case "Busi":

				        clientAccessory = client.KravatsBusi;
				
                    break;
                case "Bant":

				        clientAccessory = client.HatsBants;

                    break;
                case "Glasses":

                        clientAccessory = client.Glasses;
                    break;
        }

					foreach (GameObject item in clientAccessory) {

					if(item.gameObject.tag.Equals(tagAccessory)) {
				

						
							if(item.gameObject.GetComponent<SpriteRenderer>().sprite.name == currentAccessory.GetComponent<Image>().sprite.name) {

							if(!AudioPlayer.Instance.IsSoundPlaying(setCloth)) {

								AudioPlayer.Instance.Play(setCloth);
							}

								item.SetActive (true);

							if(startButton != null) {

								startButton.gameObject.GetComponent<AccessoryController> ().standIn = true;
								ClearStartButton();
							}

								HideAccesory();

								standAccessory = false;
								return true;
							}
					}
				}

		return false;
    }
	
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so a ten-entry array gives an index from 0
	/// to 9; the array must not be empty. Returns what AudioPlayer.Play returns, which other
	/// callers use as a wait time.
	/// </summary>
	private float RandPhrase(string[] massPhrases) {

		int randomPhrace = Random.Range(0, massPhrases.Length);
				
		return AudioPlayer.Instance.Play(massPhrases[randomPhrace]);
		
	}
	
	private void PlayRandPhrase() {

		RandPhrase(randSounds);
	}
	
	
	/// <summary>
	/// Idle phrases are allowed only after the tutorial has been played once.
	/// </summary>
	private void CanPlayPhrase() {

		if (MainGameController.Instance.tutorialPlayed) {

			playPhrase = true;
		}
	}
	
	private void KillTween() {

		// The argument is a tween id: every tween with id 1 is killed.
		DOTween.Kill (1);
	}
	
	/// <summary>
	/// Ends the scene. finishGame stops input, coroutines stop, levelFinished is raised and the
	/// counters are updated. The client is kept across the scene load, walks to endPos after one
	/// second, and three seconds later the OutSalon scene loads, four seconds after the call.
	/// </summary>
	public void FinishLevel() {

		Resources.UnloadUnusedAssets ();

		finishGame = true;

		// Stops the hint chains, the finger coroutine and any screenshot; the DOVirtual delayed
		// calls below are tweens and still run.
		StopAllCoroutines ();
		
		if(levelFinished != null) {
			
			levelFinished();
		}

		float delayTime = 2f;

		MainGameController.Instance.countClient += 1;
		MainGameController.Instance.tutorialPlayed = true;
		MainGameController.Instance.firstPlay = false;

		MainGameController.Instance.finishedClient = RandomCharacterSelectionInSalon.Instance.client;

		// Keeps the client object through the scene change, since finishedClient refers to it
		// afterwards.
		DontDestroyOnLoad (MainGameController.Instance.finishedClient);

		MainGameController.Instance.finishedClient.GetComponent<AHaracterController>().DestroyHairComponents();
		MainGameController.Instance.finishedClient.GetComponent<AHaracterController>().SetEyesInStartPosDestroyEyesConstr();


		// delayTime - 1f is 1 second; the inner call then waits 3 more.
		DOVirtual.DelayedCall (delayTime - 1f, delegate () {

			MainGameController.Instance.finishedClient.GetComponent<AHaracterController>().GoToPos (endPos, false);

			DOVirtual.DelayedCall (3f, delegate () {

				PrototypeHelpers.ChangeLevel (FenveFen.Scenes.OutSalon);
			});
		});
	}
	

	/// <summary>
	/// Starts a panel drag, but only if the button reports an active child. It disables the button,
	/// remembers it in startButton, and places the drag image at the button's start position at
	/// full scale. It copies the sprite of the button's first child so the release can match it by
	/// name.
	/// </summary>
	public void SetAccesorySprite (GameObject dragableAccessory) {

		if(dragableAccessory.gameObject.GetComponent<AccessoryController>().IsChildActive()) {

			backAccessory = false;
			standAccessory = true;

			// Kills any tween with id 2 before the drag image is reused.
			DOTween.Kill (2);
			currentAccessoryTag = dragableAccessory.gameObject.tag;

			Vector3 accSartPosition = dragableAccessory.gameObject.GetComponent<AccessoryController>().GetStartPos().position;

			dragableAccessory.gameObject.GetComponent<AccessoryController> ().DeactivateButton ();
			
			startButton = dragableAccessory.gameObject;
			
			startAccessoryPos = accSartPosition;
			currentAccessory.gameObject.transform.position = accSartPosition;
			
			
			currentAccessory.gameObject.transform.localScale = Vector3.one;
			currentAccessory.gameObject.GetComponent<Image>().enabled = true;

			currentAccessory.gameObject.GetComponent<Image>().sprite = dragableAccessory.gameObject.transform.GetChild(0).GetComponent<Image>().sprite;
		}
	}

	/// <summary>
	/// Starts taking an item off the character: the worn item is hidden, and the drag image takes
	/// its sprite and world position, so the item appears lifted in place.
	/// </summary>
	public void SetAccesorySpriteBack (GameObject dragableAccessory) {

		standAccessory = false;
		backAccessory = true;

		DOTween.Kill (2);
		currentAccessoryTag = dragableAccessory.gameObject.tag;

		Vector3 accSartPosition = dragableAccessory.transform.position;

		currentAccessory.gameObject.GetComponent<Image>().sprite = dragableAccessory.gameObject.GetComponent<SpriteRenderer>().sprite;
		dragableAccessory.gameObject.SetActive (false);

		currentAccessory.gameObject.transform.position = accSartPosition;
		
		
		currentAccessory.gameObject.transform.localScale = Vector3.one;
		currentAccessory.gameObject.GetComponent<Image>().enabled = true;
	}

	/// <summary>
	/// Only the Image is disabled; the object still follows the pointer while the button is held.
	/// </summary>
	private void HideAccesory() {

		currentAccessory.gameObject.GetComponent<Image>().enabled = false;
	}
	
	/// <summary>
	/// Stops every clip that the hint methods and FingerTutorial can play, so a new hint never
	/// plays over an old one.
	/// </summary>
	private void StopPhrases () {

		AudioPlayer.Instance.Stop ("hp-16");
		AudioPlayer.Instance.Stop ("hp-17");
		AudioPlayer.Instance.Stop ("hp-18");
		AudioPlayer.Instance.Stop ("hp-19");
		AudioPlayer.Instance.Stop ("hp-20");
		AudioPlayer.Instance.Stop ("hp-21");
		AudioPlayer.Instance.Stop ("hp-22");
		AudioPlayer.Instance.Stop ("hp-23");
		AudioPlayer.Instance.Stop ("hp-24");
		AudioPlayer.Instance.Stop ("hp-25");
		AudioPlayer.Instance.Stop ("hp-26");
		AudioPlayer.Instance.Stop ("hp-27");
		AudioPlayer.Instance.Stop ("hp-28");
		AudioPlayer.Instance.Stop ("hp-29");
		AudioPlayer.Instance.Stop ("hp-30");
		AudioPlayer.Instance.Stop ("hp-31");
		AudioPlayer.Instance.Stop ("hp-32");
		AudioPlayer.Instance.Stop ("hp-33");
	}

	/// <summary>
	/// Two-part hint: the second clip starts one second after the first one's returned length.
	/// Started by name, so StopAllCoroutines cancels the second part.
	/// </summary>
	IEnumerator InstrumentHintShampoo () {

		float delay = AudioPlayer.Instance.Play ("hp-16");

		yield return new WaitForSeconds (delay + 1f);

		AudioPlayer.Instance.Play ("hp-17");
	}

	IEnumerator InstrumentHintTowel () {

		float delay = AudioPlayer.Instance.Play ("hp-20");

		yield return new WaitForSeconds (delay + 1f);

		AudioPlayer.Instance.Play ("hp-21");
	}

	IEnumerator InstrumentHintPaint () {

		float delay = AudioPlayer.Instance.Play ("hp-29");

		yield return new WaitForSeconds (delay + 1f);

		AudioPlayer.Instance.Play ("hp-30");
	}

	IEnumerator InstrumentHintShower () {

		float delay = AudioPlayer.Instance.Play ("hp-18");

		yield return new WaitForSeconds (delay + 1f);

		AudioPlayer.Instance.Play ("hp-19");
	}

	/// <summary>
	/// Waits for the spoken hint plus one second, then plays the elixir finger; the delay is passed
	/// in as the StartCoroutine argument.
	/// </summary>
	IEnumerator InstrumentHintInGrow (float delay) {

		yield return new WaitForSeconds (delay + 1f);

		PlayFingerElixir ();
	}

	/// <summary>
	/// Handles instrument presses. Every press counts, and from the third press on each press calls
	/// CanPlayPhrase. On a first play, each instrument gives its hint only once: the OK finger
	/// stops, earlier clips and coroutines stop, and the new hint plays. Example: with the tutorial
	/// already played, the third press sets playPhrase, and Update speaks once the timer passes 20
	/// seconds.
	/// </summary>
	private void GetHintForInstrument (Instruments instrument) {

		countTakenInstruments += 1;

		if (countTakenInstruments >= 3) {

			CanPlayPhrase ();
		}

		if (!MainGameController.Instance.tutorialPlayed) {

			switch (instrument) {

                case Instruments.shampoo:

                        if (!shampoo) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        shampoo = true;

                           StopPhrases();
                           // This also ends a running FingerTutorial coroutine, hint chain or
                           // screenshot.
                           StopAllCoroutines ();

                           StartCoroutine ("InstrumentHintShampoo");

                       }

                break;
                        

                
                
                case Instruments.shower:

                        if (!shower) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        shower = true;

                           StopPhrases();
                           StopAllCoroutines ();

                           StartCoroutine ("InstrumentHintShower");

                       }

                break;
                
                
                
                case Instruments.towel:

                        if (!towel) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                           towel = true;

                           StopPhrases();
                           StopAllCoroutines ();

                           StartCoroutine ("InstrumentHintTowel");

                       }

                break;
			

                case Instruments.dryer:
				
                        if (!dryer) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                            dryer = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
                          AudioPlayer.Instance.Play ("hp-22");
			
                      }

                break;
			

                
                
                
                case Instruments.comb:
					
                        if (!comb) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                            comb = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
                             AudioPlayer.Instance.Play ("hp-23");
				
                        }

                break;
			

                
                
                case Instruments.scissors:
				
                        if (!scissors) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                            scissors = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
					
                          // Scissors and shave both pass their clip length to
                          // InstrumentHintInGrow, which then shows the elixir finger.
                          float delay = AudioPlayer.Instance.Play ("hp-24");
					
                           StartCoroutine ("InstrumentHintInGrow", delay);
					
                        }

                break;
			

                
                
                case Instruments.shawe:
					
                        if (!shawe) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                            shawe = true;

                           StopPhrases();
                           StopAllCoroutines ();
				

                           float delay = AudioPlayer.Instance.Play ("hp-25");
				
                            StartCoroutine ("InstrumentHintInGrow", delay);
				
                        }

                break;
			

                
                
                case Instruments.grow:
					
                        if (!grow) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        grow = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
                            AudioPlayer.Instance.Play ("hp-26");
				
                        }

                break;
			
                
                case Instruments.screw:
				
                        if (!screw) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        screw = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
                            AudioPlayer.Instance.Play ("hp-27");
				
                        }

                break;

                
                
                case Instruments.straight:
					
                        if (!straight) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                            straight = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
					
                            AudioPlayer.Instance.Play ("hp-28");
				
                        }

                break;
			
                
                case Instruments.paint:
		
                        if (!paint) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        paint = true;

                           StopPhrases();
                           StopAllCoroutines ();

                           StartCoroutine ("InstrumentHintPaint");

                       


                       }

                break;
                        
			
                
                case Instruments.elixir:
		
                          if (!elixir) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        elixir = true;

                           StopPhrases();
                           StopAllCoroutines ();

                           AudioPlayer.Instance.Play ("hp-31");
                        }

                break;
			

                
                
                
                // All three accessory groups share one hint clip, but each group has its own
                // first-use flag.
                case Instruments.accesoryBant:
			
                        if (!bantAccessory) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        bantAccessory = true;

					
                           StopPhrases();
                           StopAllCoroutines ();
					
                            AudioPlayer.Instance.Play ("hp-32");
				
                       }

                break;
			

                
                
                
                case Instruments.accessoryBusi:
			
                        if (!busiAccessory) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                        busiAccessory = true;

                        
                           StopPhrases();
                           StopAllCoroutines ();
				
                            AudioPlayer.Instance.Play ("hp-32");
				
                        }

                break;
			

               
                
                
                
                case Instruments.accessoryGlasses:
			
                        if (!glassAccessory) {

                            if (fingerTutorial.IsPlaying) {

                                fingerTutorial.Stop();
                            }

                    glassAccessory = true;

                           StopPhrases();
                           StopAllCoroutines ();
				
                            AudioPlayer.Instance.Play ("hp-32");
				
                        }

                break;

            }
		}
	}
	
	
	public void ScreenShort() {

		StartCoroutine (TakeScrShot ());
	}

	/// <summary>
	/// Waits for the end of the frame so that ReadPixels copies the finished frame; the texture is
	/// destroyed once it is encoded.
	/// </summary>
	IEnumerator TakeScrShot() {

		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);

		// The name uses the hour and the unpadded minute: at 14:05 it is screenshot-14-5.png, so
		// shots within the same minute share a name and the older file at the destination is
		// deleted.
		string fileName = string.Format("{0}-{1}-{2}.{3}", "screenshot", System.DateTime.Now.Hour, System.DateTime.Now.Minute, "png");

		string origin = System.IO.Path.Combine(Application.persistentDataPath, fileName);

		Debug.Log ("Save start in" + origin);

		System.IO.File.WriteAllBytes(origin, bytes);

		string destination = "/mnt/sdcard/Pictures/" + fileName;

		// The file is moved from persistentDataPath to a fixed pictures folder only if the write
		// produced it.
		if (System.IO.File.Exists (origin)) {

			if (System.IO.File.Exists (destination)) {

				System.IO.File.Delete (destination);
			}

			System.IO.File.Move (origin, destination);

			Debug.Log ("Save DONE !!!!!!!!");
		}
	}

	/// <summary>
	/// Static events, invoked only after a null check: levelFinished by FinishLevel, tapOnElixir by
	/// PlayExplosionAndSetHairstyle, activateButtons at the end of the FingerTutorial coroutine.
	/// </summary>
	public static event Callback dropAccessory;

	public static event Callback levelFinished;

	public static event Callback tapOnElixir;

	public static event Callback activateButtons;
}
