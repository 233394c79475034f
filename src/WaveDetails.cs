/*
 * Spawns enemy waves as this object moves right. When its x reaches a wave's minPosCamera, Update
 * starts that wave once and widens the camera limit. Each CallCreate1 pass starts one mini-wave:
 * it adds the mini-wave's enemy count to countE, launches a coroutine per slot, and schedules the
 * next mini-wave after that one's timeDelay. checkEnemy must be called for each enemy removed;
 * when countE reaches 0 it cancels the pending timer and advances at once. Past the last mini-wave
 * with countE at 0, the next wave is armed, or after the final wave the game is flagged as won.
 * Each wave may also drop a box on a randomly chosen kill.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveDetails : MonoBehaviour {

	public enum TypePlay {
		normal,def,tur
	}
	/// <summary>
	/// Assigned in Start rather than Awake.
	/// </summary>
	public static WaveDetails Instance;
	public List<ListChest> infoChest =new List<ListChest>();
	public List<ListMission> infoMission=new List<ListMission>();
	public List<ListRewarded> infoRewarded=new List<ListRewarded>();
	public List<GameObject> EnemyList = new List<GameObject>();
	public List<int> enemyElement = new List<int>();
	public WaveManager waveManager;
	private int indexWave;
	private int indexMiniWave;
	/// <summary>
	/// Enemies counted when their mini-wave starts but not yet reported through checkEnemy.
	/// </summary>
	private int countE;
	/// <summary>
	/// Kills remaining before a box is dropped in the current wave.
	/// </summary>
	private int indexCreate;
	/// <summary>
	/// Holds the pending CreateMiniWaveNext so checkEnemy can cancel it.
	/// </summary>
	Coroutine coroutine;

	/// <summary>
	/// While true, Update stops checking positions, so each wave triggers only once.
	/// </summary>
	private bool isCreate;
	private bool createBox;
	public float mapIndex;
	public TypePlay typePlay;
	// Use this for initialization
	void Start () {
		Instance = this;
		indexWave = 0;
		indexMiniWave = 0;
		countE = 0;
		isCreate = false;
	}
	void CreateEnemy (int id,float hpScale,float scaleDamage,float scaleShield,float scaleGold,float scaleSpeed) {
		// The pool is asked for the enemy by its prefab's name in EnemyList.
		Transform t = PoolPlayer.Instance.CreateE (EnemyList [id].name);
		t.GetComponent<EnemyControl> ().Init (hpScale,scaleShield,scaleGold,scaleSpeed,scaleDamage);
	}
	void Update () {
		if (!isCreate) {
			if (indexWave < waveManager.ListWave.Count) {
				if (transform.position.x >= waveManager.ListWave [indexWave].minPosCamera) {
					isCreate = true;
					GameManager.Instance.canvasUi.go.SetActive (false);
					// Raises the camera's right limit to the wave's max as soon as the wave
					// triggers.
					GameManager.Instance.camControl.clampx [1] = waveManager.ListWave [indexWave].maxPosCamera;
					CallCreate ();
				}
			}
		}
	}

	/// <summary>
	/// Optionally waits timeDelaySpawn, then spawns countE enemies. With a nonzero rate and more
	/// than one enemy, it spawns one every timeRateSpawn seconds, waiting after the last one too.
	/// Otherwise it spawns them all in the same frame. The two outer branches differ only in that
	/// first wait.
	/// </summary>
	System.Collections.IEnumerator CreateSlot(Slot sl)
	{
		if (sl.timeDelaySpawn != 0) {
			yield return new WaitForSeconds (sl.timeDelaySpawn);
			if(sl.timeRateSpawn != 0 && sl.countE >1){

				for (int i = 0; i < sl.countE; i++) {
					CreateEnemy (sl.idE, sl.scaleHp, sl.scaleDamage, sl.scaleShield, sl.scaleGold, sl.scaleSpeed);
					yield return new WaitForSeconds (sl.timeRateSpawn);
				}
			}else{
				for (int i = 0; i < sl.countE; i++) {
					CreateEnemy (sl.idE, sl.scaleHp, sl.scaleDamage, sl.scaleShield, sl.scaleGold, sl.scaleSpeed);	
				}
			}
		} else {
			if(sl.timeRateSpawn != 0 && sl.countE >1){
				
				for (int i = 0; i < sl.countE; i++) {
					CreateEnemy (sl.idE, sl.scaleHp, sl.scaleDamage, sl.scaleShield, sl.scaleGold, sl.scaleSpeed);
					yield return new WaitForSeconds (sl.timeRateSpawn);
				}
			}else{
				for (int i = 0; i < sl.countE; i++) {
					CreateEnemy (sl.idE, sl.scaleHp, sl.scaleDamage, sl.scaleShield, sl.scaleGold, sl.scaleSpeed);	
				}
			}
		}

	}

	void CreateMiniWaveNow(MiniWave miniWave)
	{
		for (int i = 0; i < miniWave.listSlot.Count; i++) {
				
			// Every slot runs as its own coroutine, so slots in a mini-wave spawn in parallel.
			StartCoroutine (CreateSlot (miniWave.listSlot [i]));
		}
	}

	System.Collections.IEnumerator CreateMiniWaveNext (float timeDelay){
		yield return new WaitForSeconds (timeDelay);
		// On the timer path, the next mini-wave starts even if enemies from the current one are
		// still alive.
		indexMiniWave++;
		CallCreate ();
	}

	void CallCreate()
	{
		StartCoroutine (CallCreate1());
	}
	System.Collections.IEnumerator CallCreate1()
	{
		if (indexWave < waveManager.ListWave.Count) {	
			// The box decision is made once per wave, at its first mini-wave. A box is guaranteed
			// when countBox is 0 on the last wave; otherwise Random.Range(0,100) < 70 gives a 70%
			// chance.
			if (indexMiniWave == 0) {
				if (GameManager.Instance.countBox == 0 && indexWave == waveManager.ListWave.Count-1) {
					createBox = true;
					int enemyTotal = 0;
					for (int i = 0; i < waveManager.ListWave [indexWave].listMiniWave.Count; i++) {
						for (int j = 0; j < waveManager.ListWave [indexWave].listMiniWave [i].listSlot.Count; j++) {
							enemyTotal += waveManager.ListWave [indexWave].listMiniWave [i].listSlot [j].countE;
						}
					}
					// The target is drawn over the whole wave's enemies. For example, slots of 3
					// and 2 give enemyTotal 5 and indexCreate 0–4.
					indexCreate = Random.Range (0, enemyTotal);
				}else if(Random.Range(0,100)<70){
					createBox = true;
					int enemyTotal =0;
					for (int i = 0; i < waveManager.ListWave [indexWave].listMiniWave.Count; i++) {
						for (int j = 0; j < waveManager.ListWave [indexWave].listMiniWave [i].listSlot.Count; j++) {
							enemyTotal += waveManager.ListWave [indexWave].listMiniWave [i].listSlot [j].countE;
						}
					}
					indexCreate = Random.Range(0, enemyTotal);
				}else{
					createBox = false;
				}
			}
			// Both branches do the same work, except this one waits the wave's timeDelay before
			// the first mini-wave.
			if (waveManager.ListWave [indexWave].timeDelay != 0) {
				GameManager.Instance.camControl.clampx [0] = waveManager.ListWave [indexWave].minPosCamera;
				if (indexMiniWave < waveManager.ListWave [indexWave].listMiniWave.Count) {
					for (int i = 0; i < waveManager.ListWave[indexWave].listMiniWave[indexMiniWave].listSlot.Count;i++) {
						// Added before any spawn or delay, so every enemy in this mini-wave must
						// be reported before the wave can advance.
						countE += waveManager.ListWave [indexWave].listMiniWave [indexMiniWave].listSlot [i].countE;
					}
					// The wave's delay comes before its first mini-wave only.
					if (indexMiniWave == 0) {
						yield return new WaitForSeconds (waveManager.ListWave [indexWave].timeDelay);
					}

					CreateMiniWaveNow (waveManager.ListWave [indexWave].listMiniWave [indexMiniWave]);
					
					// A timer for the next mini-wave is set only if one exists; the last mini-wave
					// advances only through checkEnemy.
					if (indexMiniWave + 1 < waveManager.ListWave [indexWave].listMiniWave.Count) {
						coroutine=StartCoroutine (CreateMiniWaveNext (waveManager.ListWave [indexWave].listMiniWave [indexMiniWave+1].timeDelay));
					}
				} else {
					// Reached once indexMiniWave has run past the last mini-wave; the wave ends
					// only when countE is also 0.
					if (countE <= 0) {
						indexWave++;
						if (indexWave < waveManager.ListWave.Count) {
							Debug.Log ("Next Wave|");
							PoolAudio.Instance.CreateFx ("go");
							GameManager.Instance.canvasUi.go.SetActive (true);
							GameManager.Instance.camControl.clampx [1] = waveManager.ListWave [indexWave].maxPosCamera;
							indexMiniWave = 0;
							countE = 0;
							// Clearing isCreate re-arms Update to watch for the next wave's
							// minPosCamera.
							isCreate = false;
						} else {
							// Final wave cleared: the win is flagged now, and the win screen
							// appears 3 seconds later through CallWin.
							GameManager.Instance.wingame = 1;
							GameManager.Instance.canvasUi.txtWin.SetActive (true);
							GameManager.Instance.endGame = true;
							Invoke ("CallWin", 3f);
						}
					}
				}
			} else {
				GameManager.Instance.camControl.clampx [0] = waveManager.ListWave [indexWave].minPosCamera;
				if (indexMiniWave < waveManager.ListWave [indexWave].listMiniWave.Count) {
					for (int i = 0; i < waveManager.ListWave[indexWave].listMiniWave[indexMiniWave].listSlot.Count;i++) {
						countE += waveManager.ListWave [indexWave].listMiniWave [indexMiniWave].listSlot [i].countE;
					}
					CreateMiniWaveNow (waveManager.ListWave [indexWave].listMiniWave [indexMiniWave]);

					if (indexMiniWave + 1 < waveManager.ListWave [indexWave].listMiniWave.Count) {
						coroutine=StartCoroutine (CreateMiniWaveNext (waveManager.ListWave [indexWave].listMiniWave [indexMiniWave+1].timeDelay));
					}
				} else {
					if (countE <= 0) {
						indexWave++;
						if (indexWave < waveManager.ListWave.Count) {
							GameManager.Instance.canvasUi.go.SetActive (true);
							Debug.Log ("Next Wave");
							PoolAudio.Instance.CreateFx ("go");
							GameManager.Instance.camControl.clampx [1] = waveManager.ListWave [indexWave].maxPosCamera;
							indexMiniWave = 0;
							countE = 0;
							isCreate = false;
						} else {
							GameManager.Instance.wingame = 1;
							GameManager.Instance.canvasUi.txtWin.SetActive (true);
							GameManager.Instance.endGame = true;
							Invoke ("CallWin", 3f);
						}
					}
				}
			}
		} else {
			// Runs if CallCreate is invoked after indexWave has already passed the last wave.
			GameManager.Instance.wingame = 1;
			GameManager.Instance.canvasUi.txtWin.SetActive (true);
			GameManager.Instance.endGame = true;
			Invoke ("CallWin", 3f);
		}
	}

	void CallWin(){
		GameManager.Instance.canvasUi.Win ();
	}

	public void checkEnemy (Transform t) {
		// When countE hits 0, the pending timer is stopped first, so indexMiniWave is not advanced
		// twice.
		countE--;
		if (countE <= 0) {
			if (coroutine != null) {
				StopCoroutine (coroutine);
			}
			indexMiniWave++;
			CallCreate ();
		}
		if (createBox) {
			// Decrements before the check. With indexCreate 3, the kills leave 2, 1, then 0, so
			// the box drops at the third kill; 0 or 1 both drop it at the first kill.
			indexCreate--;
			if (indexCreate <= 0) {
				GameManager.Instance.CreateBox (t);
				createBox = false;
			}
		}
	}

}
