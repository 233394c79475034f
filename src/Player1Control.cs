/*
 * Drives the first player character: Init builds its stats from a Resources asset, saved progress
 * in PlayerPrefs and the equipped gear, and Spawn resets it and walks it in from past the camera
 * until OutSpawn hands over control. Each frame DoUpdate turns keyboard or joystick input into
 * animator parameters and calls MoveMent, which box-casts before moving, clamps the position and
 * drags the camera along. The private On/Out/Change methods set playerState, currentAnim, the
 * count latches and the physics layer; most Out and Change steps act only when their name argument
 * matches currentAnim. Incoming damage goes through hit, hitKnockDownPlayer, hitNor and Stun,
 * which apply evasion, armor, element counter and reflect. Outgoing hits go through hitNormalE and
 * hitKnockDown, which size damage with GetCurDamage, roll crits and build up healing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player1Control : PlayerControl {
	/// <summary>
	/// Footprint for every BoxCast in MoveMent: the cast is centred at this box's transform
	/// position plus its offset, using its size.
	/// </summary>
	public  BoxCollider2D       box;
	/// <summary>
	/// Input direction for this frame; per axis a held key wins, otherwise the joystick value is
	/// used.
	/// </summary>
	private Vector3       _move;
	/// <summary>
	/// Direction fixed when the dash starts (input, or facing if there is none); MoveMent uses it
	/// instead of _move while playerState is dash.
	/// </summary>
	private Vector3       speedmove;
	/// <summary>
	/// Forward lunge speed during an attack; AddSpeedAttack sets it to 1, MoveMent shrinks it by
	/// 20% per frame, and OnRun, OnIdle, OnAttack and Stun set it back to 0.
	/// </summary>
	private float         speedAttack;
	/// <summary>
	/// Name of the move in progress; GetCurDamage prices hits from it, and most Out/Change handlers
	/// ignore calls whose name does not match it.
	/// </summary>
	private string        currentAnim;
	/// <summary>
	/// Holds currentAnim while stunned so OutStun can put it back.
	/// </summary>
	private string        lastAnim;
	/// <summary>
	/// countRun and countIdle are one-shot latches: OnRun and OnIdle act only while their own latch
	/// is 0 and each clears the other's, so the state is entered once per change.
	/// </summary>
	private int           countRun;
	private int           countIdle;
	/// <summary>
	/// Hits taken in a row while in the hit state; at 2 or more, the next hit asks for knockdown.
	/// </summary>
	private int           countHit;
	public  Spine.Unity.SkeletonAnimator skeAnim;
	public  BaseInventory wp, armor, ring, accessory;
	/// <summary>
	/// Each cooldownTime field holds the Time.time after which that action may start again; 0 means
	/// it is ready at once.
	/// </summary>
	private float cooldownTimeSk1;
	private float cooldownTimeSk2;
	private float cooldownTimeSk3;
	private float cooldownTimeDash;
	public  hitNormalE hitNormal;
	/// <summary>
	/// True for one second after a knockdown ends; the hit handlers and Stun return before any
	/// damage while it is set.
	/// </summary>
	bool    canHitAttack;
	/// <summary>
	/// Set only by OnSkill for skill3, and while set MoveMent carries the character forward during
	/// that skill; CreateSkill3 and HS clear it.
	/// </summary>
	private bool    moveSkill;
	/// <summary>
	/// Walk-in target and speed chosen by Spawn and used by DoUpdate while playerState is spawn.
	/// </summary>
	private Vector3 moveToSpawn;
	private float   speedmoveSpawn;
	/// <summary>
	/// Order matters here: cooldowns and damage are read at the saved levels first, then gear
	/// modifiers are applied on top. The levelChar and skill levels index the asset arrays
	/// directly, so they must be within those arrays' bounds.
	/// </summary>
	public override void Init(string namePlayer) {
		base.Init(namePlayer);
		cooldownTimeSk1 = 0;
		cooldownTimeSk2 = 0;
		cooldownTimeSk3 = 0;
		cooldownTimeDash = 0;
		canHitAttack = false;
		playerBase      = Resources.Load ("Database/Player/" + namePlayer) as PlayerBase;
		// Progress is stored as JSON under the player name; with no saved entry a new BasePlayer
		// is used.
		if (PlayerPrefs.HasKey (namePlayer)) {
			basePlayer = JsonUtility.FromJson<BasePlayer> ( PlayerPrefs.GetString (namePlayer) );
		} else {
			basePlayer = new BasePlayer();
		}
		// The weapon's list index picks the attachment, offset by one: index 0 gives "sword1",
		// index 2 gives "sword3". The slot is set before skeAnim.Initialize(true) re-initializes
		// the skeleton.
		if (basePlayer.idWeapon != string.Empty && basePlayer.idWeapon != null) {
			skeAnim.skeletonDataAsset.GetSkeletonData(  true ).FindSlot("sword").attachmentName = "sword" + (InventoryDatabase.Instance.getIndexWepon (basePlayer.idWeapon) + 1);
		} else {
			skeAnim.skeletonDataAsset.GetSkeletonData(  true ).FindSlot("sword").attachmentName = "sword" ;
		}
		skeAnim.Initialize (true);
		elementCharacter = playerBase.ElementCharacter;
		// Character stats come from levelChar; both passive skills always use their first level
		// entry.
		Hp = playerBase.ArrayHp [basePlayer.levelChar];
		Damage = playerBase.ArrayDamage [basePlayer.levelChar];
		Armor = playerBase.ArrayArmor [basePlayer.levelChar];
		coolDownSkill1 = playerBase.valueSkillActive [0].valueSkill [basePlayer.levelSkill1].CoolDown;
		coolDownSkill2 = playerBase.valueSkillActive [1].valueSkill [basePlayer.levelSkill2].CoolDown;
		coolDownSkill3 = playerBase.valueSkillActive [2].valueSkill [basePlayer.levelSkill3].CoolDown;
		cooldownPassiveSkill1 = playerBase.valueSkillPassive [0].valueSkill [0].CoolDown;
		cooldownPassiveSkill2 = playerBase.valueSkillPassive [1].valueSkill [0].CoolDown;

		damageSkill1 = playerBase.valueSkillActive [0].valueSkill [basePlayer.levelSkill1].Value;
		damageSkill2 = playerBase.valueSkillActive [1].valueSkill [basePlayer.levelSkill2].Value;
		damageSkill3 = playerBase.valueSkillActive [2].valueSkill [basePlayer.levelSkill3].Value;
		damagePassiveSkill1 = playerBase.valueSkillPassive [0].valueSkill [0].Value;
		damagePassiveSkill2 = playerBase.valueSkillPassive [1].valueSkill [0].Value;


		// Each gear slot is a linear scan by id where a later match overwrites an earlier one; if
		// the id is set but not found, the field keeps whatever it held before.
		if (basePlayer.idWeapon == string.Empty || basePlayer.idWeapon == null) {
			wp = null;
		} else {
			for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count;i++ ) {
				if (InventoryDatabase.Instance.listWeapon.listInventory [i].id == basePlayer.idWeapon) {
					wp = InventoryDatabase.Instance.listWeapon.listInventory [i];
				}
			}
		}
		if (basePlayer.idArmor == string.Empty || basePlayer.idArmor == null) {
			armor = null;
		} else {
			for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count;i++ ) {
				if (InventoryDatabase.Instance.listArmor.listInventory [i].id == basePlayer.idArmor) {
					armor = InventoryDatabase.Instance.listArmor.listInventory [i];
				}
			}
		}
		if (basePlayer.idRing == string.Empty || basePlayer.idRing == null) {
			ring = null;
		} else {
			for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count;i++  ) {
				if (InventoryDatabase.Instance.listRing.listInventory [i].id == basePlayer.idRing) {
					ring = InventoryDatabase.Instance.listRing.listInventory [i];
				}
			}
		}
		if (basePlayer.idAccessory == string.Empty || basePlayer.idAccessory == null) {
			accessory = null;
		} else {
			for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count;i++ ) {
				if (InventoryDatabase.Instance.listAccessory.listInventory [i].id == basePlayer.idAccessory) {
					accessory = InventoryDatabase.Instance.listAccessory.listInventory [i];
				}
			}
		}

		valueInventory = InventoryDatabase.Instance.GetValueInventory (wp, armor, ring, accessory);

		//cooldown -1s
		if (valueInventory.cooldown1s != 0) {
			coolDownSkill1 --;
			coolDownSkill2 --;
			coolDownSkill3 --;
			cooldownPassiveSkill1 --;
			cooldownPassiveSkill2 --;
		}
		coolDownSkill1 = coolDownSkill1 * (100 - valueInventory.cooldown) / 100;
		coolDownSkill2 = coolDownSkill2 * (100 - valueInventory.cooldown) / 100;
		coolDownSkill3 = coolDownSkill3 * (100 - valueInventory.cooldown) / 100;
		cooldownPassiveSkill1 = cooldownPassiveSkill1 * (100 - valueInventory.cooldown) / 100;
		cooldownPassiveSkill2 = cooldownPassiveSkill2 * (100 - valueInventory.cooldown) / 100;

		// The percentage applies to the base value, not to the flat bonus. Example: Damage 100,
		// constant 10, increaseDamagePer 20 gives 100 + 10 + 20 = 130.
		Damage = Damage + valueInventory.increaseDamageConstant + Damage * (valueInventory.increaseDamagePer / 100f) ;
		// Per-level bonuses use levelChar + 1, so a character at level index 0 counts as level 1.
		Armor = Armor + valueInventory.armorConstant + Armor * (valueInventory.armorPer / 100f) + valueInventory.armorPerLv * (basePlayer.levelChar + 1);
		Hp = Hp + valueInventory.HpConstant + Hp * (valueInventory.hpPer / 100f)  + valueInventory.hpPerLv * (basePlayer.levelChar + 1);
		// Current health starts full, so the bar is set to ratio 1.
		_hp = Hp;
		GameManager.Instance.canvasUi.hpplayer.Change (1);
	}
	/// <summary>
	/// Calling Init again re-reads save and gear, so stats always reflect the latest data. The
	/// character is placed at camera x plus sizeScreen.x minus 1 and walks 4 units further right.
	/// Index 0 dashes in at speed 4; any other index runs in at 3.5.
	/// </summary>
	public override void Spawn (int index) {
		countRun = 0;
		countIdle = 0;
		Init ("player1");
		Vector3 pos = new Vector3 (GameManager.Instance.camControl.transform.position.x + GameManager.Instance.sizeScreen.x - 1, 0, 0);    
		transform.position = pos;
		animator.SetInteger ("move", 1);
		gameObject.SetActive (true);
		if (index == 0) {
			animator.Play ("dash",0,0);
			moveToSpawn = new Vector3 (GameManager.Instance.camControl.transform.position.x + GameManager.Instance.sizeScreen.x - 1 + 4, 0, 0);
			speedmoveSpawn = 4f;
		} else {
			animator.Play ("run",0,0);
			moveToSpawn = new Vector3 (GameManager.Instance.camControl.transform.position.x + GameManager.Instance.sizeScreen.x - 1 + 4, 0, 0);
			speedmoveSpawn = 3.5f;
		}
	}
	/// <summary>
	/// Returns the animator to a neutral idle by clearing every action flag, and restores the
	/// "player" layer. It starts the per-second regeneration coroutine only when the gear grants
	/// it.
	/// </summary>
	public void OutSpawn () {
		animator.Play ("idle");
		animator.SetBool ("spawn", true);
		playerState = PlayerState.idle;
		animator.SetInteger ("move", 0);
		animator.SetBool ("canoutattack", false);
		animator.SetBool ("hit", false);
		animator.SetBool ("skill", false);
		animator.SetBool ("knockdown", false);
		animator.SetBool ("outskill", false);
		animator.SetBool ("dash", false);
		animator.SetBool ("canoutskill", false);
		animator.SetBool ("canoutdash", false);
		gameObject.layer = LayerMask.NameToLayer ("player");
		if (GameManager.Instance.waveDetails.typePlay != WaveDetails.TypePlay.tur) {
			GameManager.Instance.StartCoolDown ();
		}
		if (valueInventory.heallingPerSecond > 0) {
			StartCoroutine (HeallingPerSeconds ());
		}
	}
	/// <summary>
	/// Restores half of Hp after the neutral reset, then fires the skill3 effect 0.1 above the
	/// animator position as a knockdown blast around the player.
	/// </summary>
	public override void HS () {
		base.HS ();
		OutSpawn ();
		_hp = Hp / 2;
		GameManager.Instance.canvasUi.hpplayer.Change (_hp / Hp);
		Transform t = PoolPlayer.Instance.CreatePlayer ("skill3Player1");
		t.GetComponent<HitKnockDown> ().Init (gameObject, null, string.Empty);
		t.transform.position = animator.transform.position + new Vector3(0, 0.1f, 0);
		GameManager.Instance.camControl.PushsizeCame();
		moveSkill = false;
    }
    protected override void DoStart () {
        base.DoStart ();
	}
	/// <summary>
	/// While spawning, input is ignored and the early return skips MoveMent. Speed is doubled by
	/// the / 0.5, so 4 becomes 8 units per second. MoveTowards never overshoots, so the equality
	/// test does end the walk-in.
	/// </summary>
	protected override void DoUpdate () {

		base.DoUpdate ();
		if (playerState == PlayerState.spawn) {
			animator.SetInteger ("move", 1);
			transform.position = Vector3.MoveTowards (transform.position, moveToSpawn, speedmoveSpawn / 0.5f * Time.smoothDeltaTime);
			if (transform.position == moveToSpawn) {
				OutSpawn ();
			}
			return;
		}
		// A beats D and S beats W when both are held.
		if (Input.GetKey (KeyCode.A)) {
			_move.x = -1;
		} else if (Input.GetKey (KeyCode.D)) {
			_move.x = 1;
		} else {
			_move.x = JoyStickOfMe.Instance.GetDirection().x;
		}
		if (Input.GetKey (KeyCode.S)) {
			_move.y = -1;
		} else if (Input.GetKey (KeyCode.W)) {
			_move.y = 1;
		} else {
			_move.y = JoyStickOfMe.Instance.GetDirection().y;
		}
		// Each key press raises an animator flag and each release clears it; the animator's own
		// transitions then decide whether the action starts.
		if (Input.GetKeyDown (KeyCode.J)) {
			OnAttackBt ();
		} else if (Input.GetKeyUp (KeyCode.J)) {
			OutAttackBt ();
		}
		if (Input.GetKeyDown (KeyCode.U)) {
			OnSkillBt (0);
		} else if (Input.GetKeyUp (KeyCode.U)) {
			OutSkillBt ();
		}
		if (Input.GetKeyDown (KeyCode.I)) {
			OnSkillBt (1);
		} else if (Input.GetKeyUp (KeyCode.I)) {
			OutSkillBt ();
		}
		if (Input.GetKeyDown (KeyCode.O)) {
			OnSkillBt (2);
		} else if (Input.GetKeyUp (KeyCode.O)) {
			OutSkillBt ();
		}
		if (Input.GetKeyDown (KeyCode.K)) {
			OnDashBt ();
		} else if (Input.GetKeyUp (KeyCode.K)) {
			OutDashBt ();
		}
		// During a dash the locked direction replaces live input, so steering is ignored until the
		// dash ends.
		if (playerState != PlayerState.dash) {
			MoveMent (_move);
		} else {
			MoveMent (speedmove);
		}

	}
	/// <summary>
	/// Stun blocks all movement and facing changes, but the move parameter, clamping and camera
	/// follow below still run. Idle only turns to face the input. Run and dash move. Attack lunges
	/// with speedAttack, and skill3 slides while moveSkill is set.
	/// </summary>
	private void MoveMent (Vector3 move) {
		if (!isStun) {
			if (playerState == PlayerState.idle) {
				if (move.x > 0) {
					transform.eulerAngles = Vector3.zero;
				} else if (move.x < 0) {
					transform.eulerAngles = new Vector3 (0, 180, 0);
				}
			}
			if (playerState == PlayerState.run || playerState == PlayerState.dash) {
				if (move.x > 0) {
					transform.eulerAngles = Vector3.zero;
				} else if (move.x < 0) {
					transform.eulerAngles = new Vector3 (0, 180, 0);
				}
				// The step is probed with a box cast against layer mask 2048 at the destination.
				// If the full step is blocked it tries x alone, then y alone, so the character
				// slides along obstacles instead of stopping.
				move = Vector3.Normalize (move);
				// The cast probes moveTo but the body moves moveTo / 3. Example: speed 1, 0.02 s
				// frame, running gives moveTo 0.06 and a step of 0.02; a dash doubles both.
				Vector3 moveTo = move * Time.deltaTime * speed * 3 * ((playerState == PlayerState.dash)? 2 : 1);
				RaycastHit2D hit;
				hit = Physics2D.BoxCast (box.transform.position + new Vector3 (box.offset.x, box.offset.y, 0) + moveTo, box.size, 0, Vector2.zero, 0, 2048);
				if (hit.collider == null) {
					rb2d.position += new Vector2 (moveTo.x, moveTo.y) / 3;
				} else {
					hit = Physics2D.BoxCast (box.transform.position + new Vector3 (box.offset.x, box.offset.y, 0) + new Vector3 (moveTo.x, 0, 0), box.size, 0, Vector2.zero, 0, 2048);
					if (hit.collider == null) {
						rb2d.position += new Vector2 (moveTo.x, 0) / 3;
					} else {
						hit = Physics2D.BoxCast (box.transform.position + new Vector3 (box.offset.x, box.offset.y, 0) + new Vector3 (0, moveTo.y, 0), box.size, 0, Vector2.zero, 0, 2048);
						if (hit.collider == null) {
							rb2d.position += new Vector2 (0, moveTo.y) / 3;
						}
					}
				}
			} else if (playerState == PlayerState.attack) {
				if (speedAttack != 0) {
					// Sign of transform.right.x is +1 facing right and -1 when turned 180 degrees,
					// so the lunge always goes the way the character faces.
					Vector3 moveTo = new Vector3 (speedAttack * Mathf.Sign (transform.right.x), 0, 0) * Time.smoothDeltaTime * speed * 3 ;
					RaycastHit2D hit;
					hit = Physics2D.BoxCast(box.transform.position + new Vector3(box.offset.x, box.offset.y, 0) + moveTo, box.size, 0, Vector2.zero, 0, 2048);
					if (hit.collider == null)
					{
						rb2d.position += new Vector2(moveTo.x, moveTo.y)/3;
					}
					// Decays by 20% per frame: 1, 0.8, 0.64, and so on.
					speedAttack = Mathf.Lerp (speedAttack, 0, 0.2f);
				}
			} else if (moveSkill && playerState == PlayerState.skill && currentAnim == "skill3") {
				// Mathf.Sign(2 * x) has the same sign as x, so this slides one unit of speed
				// forward in the facing direction.
				Vector3 moveTo = new Vector3 (Mathf.Sign(2 * transform.right.x), 0, 0) * Time.smoothDeltaTime * speed * 3 ;
				RaycastHit2D hit;
				hit = Physics2D.BoxCast(box.transform.position + new Vector3(box.offset.x, box.offset.y, 0) + moveTo, box.size, 0, Vector2.zero, 0, 2048);
				if (hit.collider == null)
				{
					rb2d.position += new Vector2(moveTo.x, moveTo.y)/3;
				}
			}
		}
		// The move parameter follows the vector passed in, so during a dash it tracks speedmove
		// rather than the keys.
		if (move.x != 0 || move.y != 0) {
			animator.SetInteger ("move", 1);
		} else {
			animator.SetInteger ("move", 0);
		}

		// X is kept inside the camera clamp range, pulled in by sizeScreen.x at each end; Y is
		// kept between -2.2 and 0.8.
		rb2d.position = new Vector3 (Mathf.Clamp(rb2d.position.x, GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x),Mathf.Clamp(rb2d.position.y, -2.2f, 0.8f), 0);
        // Within 0.2 units the camera snaps to the player's x; otherwise it eases 6% of the gap
        // per call. Either way it is clamped to the camera range, with y at 0 and z at -100.
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(GameManager.Instance.camControl.transform.position.x, GameManager.Instance.camControl.transform.position.y)) <= 0.2f)
        {
			GameManager.Instance.camControl.transform.position = new Vector3 (Mathf.Clamp(rb2d.position.x, GameManager.Instance.camControl.clampx[0] , GameManager.Instance.camControl.clampx[1]), 0, -100);
        }
        else
        {
            GameManager.Instance.camControl.transform.position = Vector3.Lerp(GameManager.Instance.camControl.transform.position, new Vector3(rb2d.position.x, 0, -100), 0.06f);
			GameManager.Instance.camControl.transform.position = new Vector3 (Mathf.Clamp(GameManager.Instance.camControl.transform.position.x , GameManager.Instance.camControl.clampx[0], GameManager.Instance.camControl.clampx[1]), 0, -100);

        }
		// Z is set to y so characters lower on screen sit nearer a camera at z -100.
		animator.transform.position =new  Vector3 (rb2d.position.x, rb2d.position.y, rb2d.position.y);
	}
	/// <summary>
	/// Plays only while running; integer Random.Range excludes the upper bound, so variants 0 to 4.
	/// </summary>
	private void OpenSoundFootStep () {
		if (currentAnim == "run") {
			PoolAudio.Instance.CreatePlayer ("footsteppl", Random.Range(0,5));
		}
	}
	/// <summary>
	/// Slash effects are parented to the animator and pushed slightly along z, negative for slash1
	/// and slash3 and positive for slash2, scaled by facing sign. Slash1 uses a random sound from 0
	/// to 2; slash2 and slash3 use fixed sounds 3 and 4.
	/// </summary>
	private void CreateSlash1 () {
		Transform slash = PoolPlayer.Instance.CreatePlayer ("slash1");
		slash.parent = animator.transform;
		slash.localEulerAngles = Vector3.zero;
		slash.localPosition = new Vector3 (0, 0, -Mathf.Sign(slash.right.x) * 0.05f);
		PoolAudio.Instance.CreatePlayer ("hitfresh", Random.Range(0, 3));
	}
	private void CreateSlash2 () {
		Transform slash = PoolPlayer.Instance.CreatePlayer ("slash2");
		slash.parent = animator.transform;
		slash.localEulerAngles = Vector3.zero;
		slash.localPosition = new Vector3 (0, 0, Mathf.Sign(slash.right.x) * 0.05f);
		PoolAudio.Instance.CreatePlayer ("hitfresh",  3);
	}
	private void CreateSlash3 () {
		Transform slash = PoolPlayer.Instance.CreatePlayer ("slash3");
		slash.parent = animator.transform;
		slash.localEulerAngles = Vector3.zero;
		slash.localPosition = new Vector3 (0, 0, -Mathf.Sign(slash.right.x) * 0.05f);
		PoolAudio.Instance.CreatePlayer ("hitfresh",  4);
	}
	/// <summary>
	/// Does nothing during spawn or while the run latch is set; it also cancels any attack lunge.
	/// </summary>
	private void OnRun () {
		if (countRun == 0) {
			if (_move.x != 0 || _move.y != 0) {
				if (playerState != PlayerState.spawn) {
					countRun = 1;
					countIdle = 0;
					playerState = PlayerState.run;
					speedAttack = 0;
					currentAnim = "run";
				}
			}
		}
	}
	private void OnIdle () {
		if (countIdle == 0) {
			if (_move.x == 0 && _move.y == 0 && playerState != PlayerState.spawn) {
				
				countIdle = 1;
				countRun = 0;
				playerState = PlayerState.idle;
				speedAttack = 0;
				currentAnim = "idle";
			}
		}
	}
	/// <summary>
	/// The button only raises the animator flag; OnAttack does the state change.
	/// </summary>
	public override void OnAttackBt () {
		animator.SetBool ("isattackbt", true);
	}
	public override void OutAttackBt () {
		animator.SetBool ("isattackbt", false);
	}
	/// <summary>
	/// Faces the input, blocks chaining until ChangeCanAttack reopens it, and sets healling to 0 so
	/// the next landed hit may add healing once.
	/// </summary>
	private void OnAttack (string value) {
		if (_move.x > 0) {
			transform.eulerAngles = Vector3.zero;
		} else if (_move.x < 0) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		}
		animator.SetBool ("canattack", false);
		animator.SetBool ("canoutattack", false);
		playerState = PlayerState.attack;
		speedAttack = 0f;
		healling = 0;
		currentAnim = value;
	}

	private void AddSpeedAttack () {
		speedAttack = 1;
	}
	/// <summary>
	/// Ignored unless the name still matches currentAnim, so a call left over from an interrupted
	/// move cannot reopen chaining.
	/// </summary>
	private void ChangeCanAttack (string value) {
		if (currentAnim == value) {
			animator.SetBool ("canattack", true);
		}
	}
	/// <summary>
	/// Besides allowing the exit, it reopens both latches so OnRun or OnIdle can fire again.
	/// </summary>
	private void ChangeCanoutAttack (string value) {

		if (currentAnim == value) {
			animator.SetBool ("canoutattack", true);
			countRun = 0;
			countIdle = 0;
		}
	}
	/// <summary>
	/// After an attack, picks run or idle from the current input and forces that animation.
	/// </summary>
	private void OutAttack (string value) {
		if (currentAnim == value) {
			if (_move.x != 0 || _move.y != 0) {
				OnRun ();
				animator.Play ("run");
			} else {
				OnIdle ();
				animator.Play ("idle");
			}
		}
	}
	/// <summary>
	/// Evasion is a roll: evadePer 15 skips about 15% of hits entirely. Damage is reduced by Armor,
	/// then scaled by element. Example: 50 damage, Armor 10 gives 40; a favourable counter gives 50
	/// and an unfavourable one 30. Damage at or below 0 leaves health alone but is still shown as
	/// text.
	/// </summary>
	public override void hit (float damage, EnemyControl e) {
		if (valueInventory.evadePer > 0 && Random.Range (0f, 100f) < valueInventory.evadePer) {

			Debug.Log ("ne");
			return;
		}
		base.hit (damage, e);
		if (canHitAttack) {
			return;
		}
		GameManager.Instance.canvasUi.Hit ();
		damage = damage - Armor;
		if (e != null) {

			// A counter of more than 0 takes 25% extra damage. Less than 0 takes 25% less, unless
			// the gear sets decreaseElementDamage.
			int bonusCouter = GameManager.Instance.GetCounter (e.elementChar, elementCharacter);
			if (bonusCouter > 0) {
				damage *= 1.25f;
			} else if (bonusCouter < 0) {
				if (valueInventory.decreaseElementDamage == 0) {
					damage *= 0.75f;
				}
			}
		}
		if (damage > 0) {
			_hp -= damage;
		}

		GameManager.Instance.CreateTextHpPlayer (posHp.position, damage);
		GameManager.Instance.canvasUi.hpplayer.Change (_hp / Hp);
		// With health left: flash white, reflect, and pick a reaction. A third hit in a row while
		// already in the hit state knocks down, unless notKnockDown is set, which resets the count
		// instead. Otherwise notHitAnim suppresses the hit animation. At 0 or below the die
		// animation plays and the layer changes.
		if (_hp > 0) {
			FillPhaseColor = Color.white;
			StopCoroutine ("ChangeColor");
			StartCoroutine ("ChangeColor");
			if (valueInventory.reflectDamage > 0) {
                if (e != null)
                {
                    // Reflect uses the damage after armor and element. Example: 40 taken with
                    // reflectDamage 25 sends 10 back, without a crit.
                    e.Hit(damage * valueInventory.reflectDamage / 100, false, this);
                }
			}
			if (!isStun) {
				if (playerState == PlayerState.hit) {
					if (countHit >= 2) {
						if (valueInventory.notKnockDown == 0) {
							animator.SetBool ("knockdown", true);
						} else {
							countHit = 0;
						}
					} else {
						if ( valueInventory.notHitAnim == 0) {
							animator.Play ("hit", 0, 0);
						}
					}
				} else {
					if (valueInventory.notHitAnim == 0) {
						
						animator.SetBool ("hit", true);
					}
				}
			}
		} else {
			animator.Play ("die", 0, 0);
			gameObject.layer = LayerMask.NameToLayer ("playerskill");
		}
	}
	/// <summary>
	/// Same damage steps as hit, but it always asks for knockdown unless notKnockDown is set. It
	/// first restores animator speed, which Stun sets to 0, so the knockdown can play.
	/// </summary>
	public override void hitKnockDownPlayer (float damage, EnemyControl e) {
		if (valueInventory.evadePer > 0 && Random.Range (0f, 100f) < valueInventory.evadePer) {

			Debug.Log ("ne");
			return;
		}
		base.hitKnockDownPlayer (damage, e);
		if (canHitAttack) {
			return;
		}
		GameManager.Instance.canvasUi.Hit ();
		damage = damage - Armor;
		if (e != null) {
			
			int bonusCouter = GameManager.Instance.GetCounter (e.elementChar, elementCharacter);
			if (bonusCouter > 0) {
				damage *= 1.25f;
			} else if (bonusCouter < 0) {
				if (valueInventory.decreaseElementDamage == 0) {
					damage *= 0.75f;
				}
			}
		}
		if (damage > 0) {
			_hp -= damage;
		}
		GameManager.Instance.CreateTextHpPlayer (posHp.position, damage);
		GameManager.Instance.canvasUi.hpplayer.Change (_hp / Hp);
		if (_hp > 0) {
			FillPhaseColor = Color.white;
			StopCoroutine ("ChangeColor");
			StartCoroutine ("ChangeColor");
			if (valueInventory.reflectDamage > 0) {
				if (e != null)
				{
					e.Hit(damage * valueInventory.reflectDamage / 100, false, this);

				}
			}
			if (animator.speed == 0) {
				animator.speed = 1;
			}
			if (valueInventory.notKnockDown == 0) {
				animator.SetBool ("knockdown", true);
			}
		} else {
			animator.Play ("die", 0, 0);
			gameObject.layer = LayerMask.NameToLayer ("playerskill");
		}
	}
	/// <summary>
	/// canHitAttack is tested before base.hitNor runs here, unlike hit. This path only flashes
	/// white: no reflect and no hit or knockdown reaction.
	/// </summary>
	public override void hitNor (float damage, EnemyControl e) {
		if (valueInventory.evadePer > 0 && Random.Range (0f, 100f) < valueInventory.evadePer) {
			
			Debug.Log ("ne");
			return;
		}
		if (canHitAttack) {
			return;
		}
		base.hitNor (damage, e);
		GameManager.Instance.canvasUi.Hit ();
		damage -= Armor;
		if (e != null) {

			int bonusCouter = GameManager.Instance.GetCounter (e.elementChar, elementCharacter);
			if (bonusCouter > 0) {
				damage *= 1.25f;
			} else if (bonusCouter < 0) {
				if (valueInventory.decreaseElementDamage == 0) {
					damage *= 0.75f;
				}
			}
		}
        if (damage > 0)
        {
            _hp -= damage;
        }
        GameManager.Instance.CreateTextHpPlayer (posHp.position, damage);
		GameManager.Instance.canvasUi.hpplayer.Change (_hp / Hp);
		if (_hp > 0) {
			if (canHitAttack) {
				return;
			}
			FillPhaseColor = Color.white;
			StopCoroutine ("ChangeColor");
			StartCoroutine ("ChangeColor");
		} else {
			animator.Play ("die", 0, 0);
			gameObject.layer = LayerMask.NameToLayer ("playerskill");

		}
	}
	/// <summary>
	/// base.Stun runs before the evasion roll. On a stun that lands, the animator freezes at speed
	/// 0 and OutStun is scheduled after time seconds. Cancelling any pending OutStun first means a
	/// new stun restarts the timer instead of ending early.
	/// </summary>
	public override void Stun (float damage, float time, EnemyControl e) {
		base.Stun (damage, time, e);
		if (valueInventory.evadePer > 0 && Random.Range (0f, 100f) < valueInventory.evadePer) {
			Debug.Log ("ne");
			return;
		}
		if (canHitAttack) {
			return;
		}
		damage = damage - Armor;
		if (e != null) {

			int bonusCouter = GameManager.Instance.GetCounter (e.elementChar, elementCharacter);
			if (bonusCouter > 0) {
				damage *= 1.25f;
			} else if (bonusCouter < 0) {
				if (valueInventory.decreaseElementDamage == 0) {
					damage *= 0.75f;
				}
			}
		}
        if (damage > 0)
        {
            _hp -= damage;
        }
        GameManager.Instance.canvasUi.Hit();
        GameManager.Instance.CreateTextHpPlayer (posHp.position, damage);
		GameManager.Instance.canvasUi.hpplayer.Change (_hp / Hp);
		if (_hp > 0) {
			FillPhaseColor = Color.white;
			StopCoroutine ("ChangeColor");
			StartCoroutine ("ChangeColor");
			animator.speed = 0;
			CancelInvoke ("OutStun");
			Invoke ("OutStun", time);
			isStun = true;
			lastAnim = currentAnim;
			currentAnim = "stun";
			speedAttack = 0;

		} else {
			animator.Play ("die", 0, 0);
			gameObject.layer = LayerMask.NameToLayer ("playerskill");
		}
	}
	/// <summary>
	/// Undoes Stun: unfreezes the animator and puts back the saved move name.
	/// </summary>
	private void OutStun () {
		animator.speed = 1;
		isStun = false;
		currentAnim = lastAnim;
	}
	/// <summary>
	/// Acts only if the hit animation is still the current move. It clears the hit count and the
	/// latches and allows attacking again.
	/// </summary>
	private void OutHit () {
		if (currentAnim == "hit") {
            countHit = 0;
            countIdle = 0;
            countRun = 0;
			animator.SetBool ("canattack", true);
			animator.SetBool ("canoutattack", false);
			animator.SetBool ("hit", false);
		}
	}
	/// <summary>
	/// Shows the lose screen on the game canvas.
	/// </summary>
	private void CallLose () {
		GameManager.Instance.canvasUi.Lose ();
	}
	/// <summary>
	/// Forces the die animation and moves to the "playerskill" layer after the base handling.
	/// </summary>
	public override void CallDie () {
		base.CallDie ();
		animator.Play ("die", 0, 0);
		gameObject.layer = LayerMask.NameToLayer ("playerskill");
	}
	/// <summary>
	/// Counts each entry into the hit state; hit() compares this count against 2, and OutHit,
	/// OutKnockdown, OutSkill and OnDash reset it.
	/// </summary>
	private void OnHit () {
		countHit++;
		playerState = PlayerState.hit;
		currentAnim = "hit";
	}
	/// <summary>
	/// The "knockdown" layer is kept until OutKnockdown puts back "player".
	/// </summary>
	private void OnKnockDown () {
		playerState = PlayerState.knockdown;
		currentAnim = "knockdown";
		gameObject.layer = LayerMask.NameToLayer ("knockdown");
	}
	/// <summary>
	/// After getting up the player ignores damage for one second: canHitAttack is set now and
	/// ChangeCanHitAttack clears it via Invoke.
	/// </summary>
	private void OutKnockdown () {
        if (currentAnim == "knockdown")
        {
            canHitAttack = true;
            Invoke("ChangeCanHitAttack", 1f);
            countHit = 0;
            countIdle = 0;
            countRun = 0;
            animator.SetBool("canattack", true);
            animator.SetBool("canoutattack", false);
            animator.SetBool("hit", false);
            animator.SetBool("knockdown", false);
			gameObject.layer = LayerMask.NameToLayer ("player");
        }

	}
    private void ChangeCanHitAttack()
    {
        canHitAttack = false;
    }
	/// <summary>
	/// Only raises the skill request when that skill's cooldown has passed; the cooldown itself
	/// starts in OnSkill, when the skill actually begins.
	/// </summary>
	public override void OnSkillBt (int indexSkill) {
		switch (indexSkill) {
		case 0:
			if (cooldownTimeSk1 < Time.time) {
                animator.SetInteger("indexskill", indexSkill);
                animator.SetBool ("skill", true);
			}
			break;
		case 1:
			if (cooldownTimeSk2 < Time.time) {
                animator.SetInteger("indexskill", indexSkill);
                animator.SetBool ("skill", true);
			}
			break;
		case 2:
			if (cooldownTimeSk3 < Time.time) {
                animator.SetInteger("indexskill", indexSkill);
                animator.SetBool ("skill", true);
			}
			break;
		}
	}
	public override void OutSkillBt () {
		animator.SetBool ("skill", false);
	}
	/// <summary>
	/// Starts the matching cooldown and its UI fade, with fadeCooldowns slots 0 to 2 for the skills
	/// and 3 for dash. It also clears healling so the skill's first hit may add healing. During the
	/// skill the "playerskill" layer is used; OutSkill restores "player". An unknown name starts no
	/// cooldown but still enters the skill state.
	/// </summary>
	private void OnSkill (string value) {
		switch (value) {
		case "skill1":
			cooldownTimeSk1 = Time.time + coolDownSkill1;
			GameManager.Instance.fadeCooldowns [0].Change (coolDownSkill1);
            moveSkill = false;
			break;
		case "skill2":
			cooldownTimeSk2 = Time.time + coolDownSkill2;
			GameManager.Instance.fadeCooldowns [1].Change (coolDownSkill2);
            moveSkill = false;
			break;
		case "skill3":
			cooldownTimeSk3 = Time.time + coolDownSkill3;
			GameManager.Instance.fadeCooldowns [2].Change (coolDownSkill3);
            moveSkill = true;
			break;
		}
		animator.SetBool ("skill", false);
		healling = 0;
		animator.SetBool ("canoutskill", false);
		playerState = PlayerState.skill;
		animator.SetBool ("outskill", false);
		gameObject.layer = LayerMask.NameToLayer ("playerskill");
		currentAnim = value;
	}
	private void ChangeCanOutSkill () {
		animator.SetBool ("canoutskill", true);
	}
	/// <summary>
	/// Ignored unless the skill name still matches, so an interrupted skill's exit cannot reset a
	/// newer move.
	/// </summary>
	private void OutSkill (string value) {
		if ( currentAnim == value) {
            countHit = 0;
            countIdle = 0;
            countRun = 0;
            animator.SetBool("canattack", true);
            animator.SetBool("canoutattack", false);
            animator.SetBool("hit", false);
            animator.SetBool("knockdown", false);
			animator.SetBool ("outskill", true);
			gameObject.layer = LayerMask.NameToLayer ("player");
		}
	}
	/// <summary>
	/// The dash request is raised only when the two-second dash cooldown has passed.
	/// </summary>
	public override void OnDashBt () {
		if (cooldownTimeDash < Time.time) {
			animator.SetBool ("dash", true);
		}
	}
	public override void OutDashBt () {
		animator.SetBool ("dash", false);
	}
	/// <summary>
	/// Ends the dash outside spawn: allows exit, restores the "player" layer, clears hit and
	/// knockdown flags, then forces run or idle from input if the dash is still current.
	/// </summary>
	private void ChangeCanDash () {
        if (playerState != PlayerState.spawn)
        {
            animator.SetBool("canoutdash", true);
            gameObject.layer = LayerMask.NameToLayer("player");
            animator.SetBool("hit", false);
            animator.SetBool("knockdown", false);
            if (currentAnim == "dash")
            {
                if (_move.x != 0 || _move.y != 0)
                {
                    OnRun();
                    animator.Play("run");
                }
                else
                {
                    OnIdle();
                    animator.Play("idle");
                }
            }
        }
	}
	/// <summary>
	/// Cooldown is a fixed 2 seconds, shown in fadeCooldowns slot 3. The "dash" layer is used until
	/// ChangeCanDash. Direction is the current input, or transform.right, which is (1,0,0) or
	/// (-1,0,0), when there is none.
	/// </summary>
	private void OnDash () {
        if (playerState != PlayerState.spawn)
        {
            cooldownTimeDash = Time.time + 2;
            animator.SetBool("dash", false);
            scrollMax++;
            GameManager.Instance.fadeCooldowns[3].Change(2);
            currentAnim = "dash";
            playerState = PlayerState.dash;
            animator.SetBool("canoutdash", false);
            animator.SetBool("canattack", true);
            animator.SetBool("canoutattack", false);
            countHit = 0;
            countIdle = 0;
            countRun = 0;
			PoolAudio.Instance.CreatePlayer ("playerdodge",  Random.Range(0, 3));
            gameObject.layer = LayerMask.NameToLayer("dash");
            if (_move.x != 0 || _move.y != 0)
            {
                speedmove = _move;
            }
            else
            {
                speedmove = transform.right;
            }
        }
    }
    /// <summary>
    /// Hits and pickups need the target on the same depth band: player y minus target y must lie
    /// within areaExactly[0] to areaExactly[1]. Example: band -0.3 to 0.3, player -1.0 and enemy
    /// -1.2 gives 0.2, which passes.
    /// </summary>
    private bool CheckExactly (Vector3 e) {
        if (transform.position.y - e.y >= playerBase.areaExactly [0]) {
            if (transform.position.y - e.y <= playerBase.areaExactly [1]) {
                return true;
            }

        }
        return false;
    }
    /// <summary>
    /// Same band test with the band given by the caller; when trs is given, its y replaces the
    /// player's.
    /// </summary>
    private bool CheckExactly (Vector3 e, float MinY, float MaxY, Transform trs = null) {
        if (trs == null) {
            if (transform.position.y - e.y >= MinY) {
                if (transform.position.y - e.y <= MaxY) {
                    return true;
                }

            }
            return false;
        } else {
            if (trs.position.y - e.y >= MinY) {
                if (trs.position.y - e.y <= MaxY) {
                    return true;
                }

            }
			return false;
        }
    }

    /// <summary>
    /// Shakes the camera once while isShake is false. A crit multiplies by 1.5 plus
    /// critDamagePer/100 and adds a flat bonus. Example: 100 with no percent bonus and constant 10
    /// gives 160. Crits pass 0, 0 instead of the hit's index and count. Every landed hit also
    /// applies a burn of damage times passive1's value over 500, so 100 with value 50 gives 10.
    /// </summary>
    public void hitNormalE (ValueCheckKnockCustomPlayer1 e) {
        if (CheckExactly(e.e.transform.position))
        {
            if (!isShake)
            {
                isShake = true;
                GameManager.Instance.camControl.Shake(0, GameManager.Instance.camControl.shakeRate * 2);
                GameManager.Instance.camControl.PushsizeCame();
            } 
            if (Random.Range(0f, 100f) < valueInventory.critChance)
            {
                e.e.Hitnormal (GetCurDamage (e.namskill) * (1.5f + valueInventory.critDamagePer/100) + valueInventory.critDamageConstant, true, this, 0, 0);
            } else {
                e.e.Hitnormal(GetCurDamage(e.namskill), false, this, e.indexDamage, e.countDamage);
            }
			e.e.HitFireTime ( GetCurDamage (e.namskill) * playerBase.valueSkillPassive [0].valueSkill [0].Value / 500f, 5, this);

			// Healing is accrued only while healling is 0, so one swing or skill adds it once;
			// OnAttack and OnSkill zero it for the next one.
			if (healling == 0) {
                if (valueInventory.heallingConstant > 0)
                {
                    healling += valueInventory.heallingConstant;
                }
                if (valueInventory.heallingPerHealth != 0)
                {
                    healling += Hp * valueInventory.heallingPerHealth / 100f;
                }
            }
			countHitAtk++;
        }
    }
    /// <summary>
    /// Same as hitNormalE without the camera shake; a landed skill2 hit also notifies the game
    /// manager through CallSumHit.
    /// </summary>
    public void hitKnockDown (ValueCheckKnockCustomPlayer1 e) {
        if (CheckExactly(e.e.transform.position))
        {
            if (Random.Range(0f, 100f) < valueInventory.critChance)
            {
                e.e.HitKnockdown (GetCurDamage (e.namskill) * (1.5f + valueInventory.critDamagePer/100) + valueInventory.critDamageConstant, true, this, 0, 0);
            } else {
                e.e.HitKnockdown(GetCurDamage(e.namskill), false, this, e.indexDamage, e.countDamage);
            }
			e.e.HitFireTime (GetCurDamage (e.namskill) * playerBase.valueSkillPassive [0].valueSkill [0].Value / 500f, 5, this);
			if (healling == 0) {
                if (valueInventory.heallingConstant > 0)
                {
                    healling += valueInventory.heallingConstant;
                }
                if (valueInventory.heallingPerHealth != 0)
                {
                    healling += Hp * valueInventory.heallingPerHealth / 100f;
                }
            }

			countHitAtk++;
            if (e.namskill == "skill2")
            {
                GameManager.Instance.CallSumHit();

            }
        }
    }
    /// <summary>
    /// Uses the band and optional position carried by the hit itself instead of the character's
    /// areaExactly; healing accrues only when this hit lands.
    /// </summary>
    public void hitKnockDown (ValueCheckKnockCustomPlayer value) {

		if (CheckExactly (value.e.transform.position, value.miny, value.maxy, value.pos)) {
            if (Random.Range(0f, 100f) < valueInventory.critChance)
            {
				value.e.HitKnockdown (GetCurDamage (value.namskill) * (1.5f + valueInventory.critDamagePer/100) + valueInventory.critDamageConstant, true, this, 0, 0);
            }
            else
            {
                value.e.HitKnockdown(GetCurDamage(value.namskill), false, this, value.indexDamage, value.countDamage);
            }

			value.e.HitFireTime (GetCurDamage (value.namskill) * playerBase.valueSkillPassive [0].valueSkill [0].Value / 500f, 5, this);
			countHitAtk++;
			if (value.namskill == "skill2" ) {
                GameManager.Instance.CallSumHit();

            }

        if (healling == 0) {
            if (valueInventory.heallingConstant > 0)
            {
				healling += valueInventory.heallingConstant;
            }
            if (valueInventory.heallingPerHealth != 0)
            {
				healling += Hp * valueInventory.heallingPerHealth / 100f;
            }
        }
		}
    }
    /// <summary>
    /// First converts accumulated dealt damage into healing: heallingPerDamage 10 and sumDamage 300
    /// add 30, and sumDamage is cleared. Health is then raised and capped at Hp. healling itself is
    /// not cleared here, so each call while below Hp adds it again until OnAttack or OnSkill zeroes
    /// it.
    /// </summary>
    public void Healling () {
        if (valueInventory.heallingPerDamage > 0 && sumDamage > 0) {
            healling += valueInventory.heallingPerDamage * sumDamage / 100f;
            sumDamage = 0;
        }
        if (_hp < Hp && healling > 0) {
            _hp += healling;
            if (_hp > Hp)
            {
                _hp = Hp;
            }
            GameManager.Instance.CreateTextHpHealling(transform.position, healling);
            GameManager.Instance.canvasUi.hpplayer.Change(_hp / Hp);

        }
	}
	/// <summary>
	/// Heals heallingPerSecond once a second, capped at Hp, by starting a fresh copy of itself
	/// after each wait. The chain stops once playerState is die when a copy begins.
	/// </summary>
	private IEnumerator HeallingPerSeconds () {
        if (playerState != PlayerState.die)
        {
            yield return new WaitForSeconds(1);
            if (_hp < Hp && playerState != PlayerState.die)
            {
                _hp += valueInventory.heallingPerSecond;
                if (_hp > Hp)
                {
                    _hp = Hp;
                }
                GameManager.Instance.CreateTextHpHealling(center.position, valueInventory.heallingPerSecond);
                GameManager.Instance.canvasUi.hpplayer.Change(_hp / Hp);

            }
            StartCoroutine (HeallingPerSeconds ());
        }
    }
	/// <summary>
	/// Spawns a knockdown hit box at the player's position, tagged with the given move name for
	/// damage lookup.
	/// </summary>
	private void CreateBoxKnock(string name = null) {
		Transform t = PoolPlayer.Instance.CreatePlayer ("boxhitknockdown");
        t.position = transform.position;
		t.GetComponent<HitKnockDown> ().Init(gameObject, null, name);
    }
	/// <summary>
	/// Skill1 and skill2 effects are given the animator transform so they follow the character;
	/// skill3 is placed once, 0.1 above it. Each push also shakes or zooms the camera and plays a
	/// sound.
	/// </summary>
	private void CreateSkill1 () {
        Transform t = PoolPlayer.Instance.CreatePlayer("skill1Player1");
        t.GetComponent<HitKnockDown>().Init(gameObject, animator.transform, "skill1");
		GameManager.Instance.camControl.Shake (1, 0.15f);
        GameManager.Instance.camControl.PushsizeCame();
		PoolAudio.Instance.CreatePlayer ("playerskillexp", 0);
    }
    private void CreateSkill2()
    {
		Transform t = PoolPlayer.Instance.CreatePlayer("skill2Player1");
		t.GetComponent<HitKnockDown>().Init(gameObject, animator.transform, "skill2");
		GameManager.Instance.camControl.Shake(1, GameManager.Instance.camControl.shakeRate * 6);
        GameManager.Instance.camControl.PushsizeCame();
		PoolAudio.Instance.CreatePlayer ("playerskillexp", 1);
	}
    private void CreateSkill3()
    {
		Transform t = PoolPlayer.Instance.CreatePlayer("skill3Player1");
		t.GetComponent<HitKnockDown>().Init(gameObject, null, "skill3");
        t.transform.position = animator.transform.position + new Vector3(0, 0.1f, 0);
        GameManager.Instance.camControl.PushsizeCame();
        moveSkill = false;

    }
    private void ChangeMoveSkill()
    {
    }
    /// <summary>
    /// Passes the move name to the hitNormal component before its hits are checked.
    /// </summary>
    private void InitHit(string name)
    {
        hitNormal.Init(name);

    }
    /// <summary>
    /// Multiplier per move: attack2 is 110%, attack3 is 130%, and skills scale by their value as a
    /// percentage. Unknown names give a flat 1.
    /// </summary>
    private float GetCurDamage (string value = null) {
		// With no name the current move is priced. Example: Damage 100, damageSkill1 200,
		// increaseSkillDamage 20 gives 100 * 2 * 1.2 = 240.
		if (value == null) {
			switch (currentAnim) {
			case "attack1":
				return  Damage;

			case "attack2":
				return Damage * 1.1f ;
			case "attack3":
				return Damage * 1.3f ;
			case "skill1" :
				return Damage * (damageSkill1 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "skill2":
				return Damage * (damageSkill2 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "skill3":
				return Damage * (damageSkill3 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "passive1":
                    return Damage * (damagePassiveSkill1 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "passive2":
				return Damage * (damagePassiveSkill2 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			default:
				return 1;
			}

		} else {
			switch (value) {
			case "attack1":
				return Damage;

			case "attack2":
				return Damage * 1.1f;
			case "attack3":
				return Damage * 1.3f;
			case "skill1" :
				return Damage * (damageSkill1 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "skill2":
				return Damage * (damageSkill2 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "skill3":
				return Damage * (damageSkill3 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "passive1":
				return Damage * (damagePassiveSkill1 / 100) * (1 + valueInventory.increaseSkillDamage / 100f);
			case "passive2":
				return Damage * (damagePassiveSkill2 / 100)  * (1 + valueInventory.increaseSkillDamage / 100f);
			default:
				return 1;
			}
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping. Gold and boxes are collected only when their
	/// parent, not the trigger itself, is within the player's depth band.
	/// </summary>
	private void OnTriggerStay2D(Collider2D collision){
		if (collision.tag == "gold") {
			if (CheckExactly(collision.transform.parent.position)) {
				collision.transform.parent.gameObject.GetComponent<GoldInMap> ().Collect ();
			}
		}
		if (collision.tag == "box") {
			if (CheckExactly(collision.transform.parent.position)) {
				collision.transform.parent.gameObject.GetComponent<BoxInGameControl> ().Colloct ();
			}
		}
	}

}
