/*
 * Runs a loading screen that persists across scenes. Init pauses scaled time, picks the target
 * scene and plays a fade-in. Once EndFadeIn runs, Update counts up to 69 and loads the scene. The
 * sceneLoaded callback then lets it count on to 100, play the fade-out and restore time, and
 * EndFadeOut hides the object.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using UnityEngine.Purchasing.MiniJSON;
#pragma warning restore CS0618 // Type or member is obsolete
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingControl : MonoBehaviour {
	public static LoadingControl Instance;
	public float speedRotation;
	public Transform ImgRotation;
	public Text textLoading;
	public Animator anim;
	public string nameScenes;
	bool iscountIn, iscountOut;
	private float currentLoad;
	// Use this for initialization
	void Awake () {
		// Surviving the scene load lets this same instance keep counting and fade out in the new
		// scene.
		DontDestroyOnLoad (this.gameObject);
		Instance = this;
	}

	void OnEnable(){
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDisable(){
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void Start () {
		Init ();
	}

	public void Init(string screenName = null){
		gameObject.SetActive (true);
		// Update still runs with timeScale at 0, and the counting below is per frame, so the pause
		// does not stop it.
		Time.timeScale = 0;
		// A non-empty name passed in wins, and otherwise the saved turgameplay flag chooses
		// between the two default scenes.
		if (screenName != null && screenName != string.Empty) {
			
			nameScenes = screenName;
		}
		else if (PlayerPrefs.GetInt ("turgameplay") == 1) {
			nameScenes = "MainMenu";
		}
		else {
			nameScenes = "mapTur";
		}
		anim.Play ("loadingfadein", 0, 0);
		iscountIn = false;
		iscountOut = false;
		textLoading.text = 0 + "%";
	}

	void EndFadeIn(){
		iscountIn = true;
		currentLoad = 0;
	}
	void EndFadeOut(){
		gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		ImgRotation.Rotate (new Vector3(0,0,speedRotation));
		if (iscountIn) {
			// Each frame adds one percent, capped at 70, and the load fires on reaching 69, about
			// 69 frames after EndFadeIn.
			currentLoad = Mathf.MoveTowards (currentLoad, 70, 1);
				textLoading.text = ((int)currentLoad) + "%";
			if (currentLoad >= 69) {
				iscountIn = false;
				SceneManager.LoadScene (nameScenes);
			}
		} else if (iscountOut) {
			currentLoad = Mathf.MoveTowards (currentLoad, 100, 1);
			textLoading.text = ((int)currentLoad) + "%";
			// Counting resumes from the 69 left before the load, so it takes 30 frames to reach 99
			// before snapping to 100.
			if (currentLoad >= 99) {
				iscountOut = false;
				currentLoad = 100;
				textLoading.text = ((int)currentLoad) + "%";
				anim.Play("loadingfadeout",0,0);
				Time.timeScale = 1;
			}
		}
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode){
		iscountOut = true;
	}

}
