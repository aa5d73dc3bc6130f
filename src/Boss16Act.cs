/*
 * Drives a boss enemy through a timed cycle of two alternating attack patterns, reacts to hits
 * with damage, knockback and hp-based phase changes, and plays a death sequence. FixedUpdate reads
 * attack_flug, attack_time, conflict and the dead flags each physics step, moves the transform
 * along transform.right and sets animator triggers. OnTriggerEnter2D lowers hp and sets conflict;
 * the StopHitParticle coroutine it starts later clears conflict and applies the phase changes or
 * marks death. Public methods such as Change_attack_flug, Attack_flug_change_4 and Attack2_end
 * advance the attack state, and PlayFlow chains coroutines that clear pickups, pause the stage and
 * start a Fungus flowchart block.
 */
using UnityEngine;
using System.Collections;

public class Boss16Act : MonoBehaviour {

	public float speed = 0.01f;
	/// <summary>
	/// ori_speed, ori_attack_speed and ori_attack2_speed are overwritten in Start; the phase
	/// changes scale from these baselines, so repeated hits set the same speed instead of
	/// compounding.
	/// </summary>
	private float ori_speed = 0.01f;

	private float ori_attack_speed = 0.021f;
	private float attack_speed = 0.021f;

	private float ori_attack2_speed = 0.03f;
	private float attack2_speed = 0.03f;

	public float hp = 5.0f;
	/// <summary>
	/// Captured in Start from the Inspector hp; the phase thresholds in StopHitParticle divide it.
	/// </summary>
	private float ori_hp;

	private Animator animator;

	public int coin_count = 1;
	public int coin_plus = 1;

	/// <summary>
	/// Attack state: 0 idle/retreat/advance cycle, 1 ranged attack, 2 walk to x 180, 3 wait, 4
	/// approach knight_pos, 5 Attack2 while walking to x 180. Starting at 1 means the first pattern
	/// runs without a draw.
	/// </summary>
	private int attack_flug = 1;
	private int before_attack_flug = 1;
	/// <summary>
	/// Also 2 after a Sword or Skill hit (strong knockback) and 3 after Fire (no knockback, normal
	/// behaviour continues); StopHitParticle resets it to 0.
	/// </summary>
	private int conflict = 0;  //0:無し 1:敵接触後のマイナス移動
	/// <summary>
	/// Counts up in FixedUpdate; Change_attack_flug drops it to -5 or -3 to time the next cycle.
	/// </summary>
	private float attack_time = 0.0f;

	public GameObject bumb;
	public GameObject bumbFog;
	private bool back_flug = false;
	private bool damege_flug = false;

	/// <summary>
	/// boom_cnt is how many extra Attack triggers pattern 1 gets (0, 1 or 2 by phase);
	/// boom_fire_cnt counts those already used.
	/// </summary>
	private int boom_cnt = 0;
	private int boom_fire_cnt = 0;

	/// <summary>
	/// dead_flug starts the walk to the death spot; dead_finish lets Dead_act run only once.
	/// </summary>
	private bool dead_flug = false;
	private bool dead_finish = false;

	public GameObject boom_point;
	public GameObject boom_point2;

	/// <summary>
	/// Knight x sampled when pattern 2 is drawn; pattern 4 homes on this fixed value, not the live
	/// position.
	/// </summary>
	private float knight_pos;

	// Use this for initialization
	void Start () {
		// Looked up in children, so the animated sprite can sit on a child object.
		animator = gameObject.transform.GetComponentInChildren<Animator>();
		ori_hp = hp;
		ori_speed = speed;
		ori_attack_speed = attack_speed;
		ori_attack2_speed = attack2_speed;
	}
	

	void FixedUpdate () {

		// Nothing moves while the stage manager's pause flag is set; PlayFlow2 sets it.
		if(!GameObject.Find("SceneManager").GetComponent<StageBossManger>().pause){
			if(dead_flug){
				// A dying boss heads for the local x band -110 to -80: below -110 it steps along
				// +transform.right with Back, above -80 the other way with Front, and inside the
				// band Dead_act runs.
				if(transform.localPosition.x < -110.0f){
					if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Move2")){
						animator.SetTrigger("Back");
					}
					transform.position += transform.right * speed;
				}else if(transform.localPosition.x > -80.0f){
					if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Move")){
						animator.SetTrigger("Front");
					}
					transform.position += transform.right * speed * -1;
				}else if(!dead_finish) {
					dead_finish = true;
					Dead_act();
				}
			}else if(GameObject.Find("SceneManager").GetComponent<StageBossManger>().hp > 0.0f && hp > 0.0f){
				attack_time += Time.deltaTime;
				if(attack_time > 3.0f){
					if(attack_flug == 0){
						//攻撃抽選
						attack_flug = Random.Range(1,3);

						// Random.Range with ints excludes the upper bound, so draws are 1 or 2,
						// and this loop forces a change. Trace: after 1 the draw must be 2; 2 runs
						// through 3, 4, 5 back to 0, so the next draw must be 1, and the patterns
						// strictly alternate.
						while(attack_flug == before_attack_flug){
							attack_flug = Random.Range(1,3);
						}

						before_attack_flug = attack_flug;

						if(attack_flug == 2){
							knight_pos = GameObject.Find("Knight").transform.localPosition.x;
						}
					}
				}else if(attack_time > -1.4f){
					back_flug = true;
				}


				if(conflict == 0 || conflict == 3){
					// Timeline after a reset to -5: idle until -1.5, retreat from -1.4 to 0,
					// advance at attack2_speed from 0 to 3, then a new pattern is drawn. Steps
					// stay within local x -390 to 180.
					if(attack_flug == 0){  //後退~移動
						if(attack_time > 0){
							speed = attack2_speed;
							if(animator.GetCurrentAnimatorStateInfo(0).IsName("Move")){
								// The step sign follows localScale.x being exactly -1 or 1; any
								// other scale takes the else branch.
								if(transform.localScale.x == -1){
									if(transform.localPosition.x < 180.0f){
										transform.position += transform.right * speed;
									}
								}else{
									if(transform.localPosition.x > -390.0f){
										transform.position += transform.right * speed * -1;
									}
								}
							}else{
								animator.SetTrigger("Front");
							}
						}else if(back_flug){
							if(animator.GetCurrentAnimatorStateInfo(0).IsName("Move2")){
								if(transform.localScale.x == 1){
									if(transform.localPosition.x < 180.0f){
										transform.position += transform.right * speed;
									}
								}else{
									if(transform.localPosition.x > -390.0f){
										transform.position += transform.right * speed * -1;
									}
								}
							}else{
								animator.SetTrigger("Back");
							}
						}else if(attack_time < -1.5f){
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
								animator.SetTrigger("Idle");
							}
						}
					}else if(attack_flug == 1){  //遠距離まで移動~攻撃~戻る
						if(animator.GetCurrentAnimatorStateInfo(0).IsName("Attack")){
						}else{
							// Fires only inside the 165–190 band; at 190 or more it walks with
							// Front, at 165 or less with Back, so it settles into the band first.
							// No movement happens while Attack plays.
							if(transform.localPosition.x < 190.0f && transform.localPosition.x > 165.0f){ 
								if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Attack")){
									animator.SetTrigger("Attack");
								}
							}else if(transform.localPosition.x > 180.0f){
								if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Move")){
									animator.SetTrigger("Front");
								}
								if(transform.localScale.x == -1){
									if(transform.localPosition.x < 180.0f){
										transform.position += transform.right * speed;
									}
								}else{
									if(transform.localPosition.x > -390.0f){
										transform.position += transform.right * speed * -1;
									}
								}
							}else if(transform.localPosition.x < 180.0f){
								if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Move2")){
									animator.SetTrigger("Back");
								}
								if(transform.localScale.x == 1){
									if(transform.localPosition.x < 180.0f){
										transform.position += transform.right * speed;
									}
								}else{
									if(transform.localPosition.x > -390.0f){
										transform.position += transform.right * speed * -1;
									}
								}
							}
						}
					}else if(attack_flug == 2){  //前進~炎ブレス攻撃
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Move2")){
							animator.SetTrigger("Back");
						}

						// Walks along +right until local x reaches 180, then parks in state 3 and
						// triggers High; state 3 does nothing until Attack_flug_change_4 is
						// called.
						if(transform.localPosition.x < 180.0f){
							transform.position += transform.right * speed;
						}else{
							attack_flug = 3;
							animator.SetTrigger("High");
						}
					}else if(attack_flug == 3){
					}else if(attack_flug == 4){
						// Stops within 10 units of knight_pos; e.g. knight_pos 0 plays Down
						// anywhere in (-10, 10).
						if(transform.localPosition.x < knight_pos + 10.0f && transform.localPosition.x > knight_pos - 10.0f){
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Down")){
								animator.SetTrigger("Down");
							}
						}else if(transform.localPosition.x > knight_pos){
							if(transform.localScale.x == -1){
								transform.position += transform.right * speed;
							}else{
								transform.position += transform.right * speed * -1;
							}
						}else if(transform.localPosition.x < knight_pos){
							if(transform.localScale.x == 1){
								if(transform.localPosition.x < knight_pos){
									transform.position += transform.right * speed;
								}
							}else{
								if(transform.localPosition.x > -390.0f){
									transform.position += transform.right * speed * -1;
								}
							}
						}
					}else if(attack_flug == 5){ //近距離爆弾攻撃
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Attack2")){
							animator.SetTrigger("Attack2");
						}

						// After reaching x 180, Change_attack_flug returns to the cycle with
						// attack_time -3, a shorter wait than the -5 after pattern 1.
						if(transform.localPosition.x < 180.0f){
							transform.position += transform.right * speed;
						}else{
							Change_attack_flug();
						}
					}
				}else if(conflict == 1){
					// Knight-contact knockback: twice speed per step plus a small
					// frame-time-scaled Translate, capped at x 277 only when localScale.x is 1.
					if(transform.localScale.x == 1){
						if(transform.localPosition.x < 277){
							transform.Translate (Vector3.right * (speed * Time.deltaTime));
							transform.position += transform.right * speed * 2;
						}
					}else{
						transform.Translate (Vector3.left * (speed * Time.deltaTime));
						transform.position += transform.right * speed * 2 * -1;
					}
				}else if(conflict == 2){
					// Sword and Skill knock back harder: 4× speed when facing 1 (capped at 277),
					// 7× otherwise.
					if(transform.localScale.x == 1){
						if(transform.localPosition.x < 277.0f){
							transform.position += transform.right * speed * 4;
						}
					}else{
						transform.position += transform.right * speed * 7 * -1;
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Knight" || col.tag == "Fire" || col.tag == "Sword" ||  col.tag == "Skill"){
			int point_a = 0;
			int point_m = 0;
			int point_c = 0;

			// Stats come from whichever stage manager component SceneManager carries; if neither,
			// all three stay 0.
			if(GameObject.Find ("SceneManager").GetComponent<StageManger>() != null){
				point_a = GameObject.Find ("SceneManager").GetComponent<StageManger>().point_a;
				point_m = GameObject.Find ("SceneManager").GetComponent<StageManger>().point_m;
				point_c = GameObject.Find ("SceneManager").GetComponent<StageManger>().point_c;
			}else if(GameObject.Find ("SceneManager").GetComponent<StageBossManger>() != null){
				point_a = GameObject.Find ("SceneManager").GetComponent<StageBossManger>().point_a;
				point_m = GameObject.Find ("SceneManager").GetComponent<StageBossManger>().point_m;
				point_c = GameObject.Find ("SceneManager").GetComponent<StageBossManger>().point_c;
			}
			// cri_plus is a percent bonus rounded up: point_c 500 with cri_plus 20 becomes 500 +
			// ceil(100) = 600.
			if(PlayerPrefs.GetInt("cri_plus",0) > 0){
				point_c = point_c + Mathf.CeilToInt(point_c * (PlayerPrefs.GetInt("cri_plus",0) * 0.01f));
			}

			// point_c 600 gives cri 6; a uniform roll in 1–100 is at or below 6 about 5 times in
			// 99, and then damage is multiplied by a random 5 to 10.
			float cri = point_c / 100.0f;
			float dice = 1.0f;
			if(UnityEngine.Random.Range (1.0f, 100.0f) <= cri){
				dice = UnityEngine.Random.Range (5.0f, 10.0f);
			}

			// Knight contact deals a flat 1 × dice; Fire point_m/100, Sword 3 × point_m/100, Skill
			// 3 × point_a/100. E.g. Sword with point_m 200 removes 6 hp before the critical
			// multiplier.
			if(col.tag == "Knight"){
				back_flug = true;
				conflict = 1;
				hp = hp - ((1 * 1) * dice);
			}else if(col.tag == "Fire"){
				conflict = 3;

				hp = hp - ((1 * point_m / 100.0f) * dice);
			}else if(col.tag == "Sword"){
				conflict = 2;

				hp = hp - ((3 * point_m / 100.0f) * dice);
			}else if(col.tag == "Skill"){
				conflict = 2;

				hp = hp - ((3 * point_a / 100.0f) * dice);

				GameObject.Find ("SceneManager").GetComponent<StageBossManger>().Sword_hit();
			}

			//基礎何倍かの判定
			if(dice > 1){
				PlayCriticalParticle();
			}

			// PlayHitParticle also starts StopHitParticle, where conflict is cleared and death or
			// phase changes apply, so hp reaching 0 takes effect only after that delay.
			PlayHitParticle();
		}
	}

	public void PlayCriticalParticle(){
		// Critical hits also shake the camera.
		GameObject.Find("Camera").GetComponent<CameraShake>().shake = 0.5f;
		
		GameObject _particle = Resources.Load("Prefabs/Critical") as GameObject;
		Vector3 pos = transform.position;
		pos.y = pos.y + 0.5f;
		
		if(transform.localScale.x == 1){
			pos.x = pos.x - 0.1f;
		}else{
			pos.x = pos.x + 0.2f;
		}
		
		GameObject obj =  Instantiate(_particle,pos, transform.rotation) as GameObject ;
		obj.transform.parent=GameObject.Find("CharacterPanel").transform;
	}

	public void PlayFireParticle(){
		StartCoroutine("StopFireParticle");
	}

	IEnumerator StopFireParticle(){
		yield return new WaitForSeconds(1f);
	}

	public void PlayHitParticle(){
		GameObject _particle = Resources.Load("Prefabs/Ray") as GameObject;
		Vector3 pos = transform.position;
		pos.y = pos.y + 0.1f;
		
		if(transform.localScale.x == 1){
			pos.x = pos.x - 0.4f;
		}else{
			pos.x = pos.x + 0.4f;
		}
		
		GameObject obj =  Instantiate(_particle,pos, transform.rotation) as GameObject ;
		
		obj.transform.parent=GameObject.Find("CharacterPanel").transform;
		StartCoroutine("StopHitParticle");
	}

	/// <summary>
	/// Knockback ends 0.15 s after a Sword or Skill hit and 0.3 s after any other.
	/// </summary>
	IEnumerator StopHitParticle(){
		float wait_second = 0.1f;
		if(conflict == 2){
			wait_second = 0.15f;
		}else{
			wait_second = 0.3f;
		}
		yield return new WaitForSeconds(wait_second);
		conflict = 0;

		// Checked lowest first: with ori_hp 5, below about 1.43 gives boom_cnt 2, 1.8× speeds and
		// DamageEff; below about 2.94 gives boom_cnt 1 and 1.3×.
		if(hp <= 0.0f){
			if(!dead_flug){
				dead_flug = true;
			}
		}else if(hp < ori_hp / 3.5f){
			//形態変化BOOM!!
			transform.FindChild("DamageEff").gameObject.SetActive(true);
			boom_cnt = 2;
			attack_speed = ori_attack_speed * 1.8f;
			attack2_speed= ori_attack2_speed * 1.8f;
		}else if(hp < ori_hp / 1.7f){
			boom_cnt = 1;
			attack_speed = ori_attack_speed * 1.3f;
			attack2_speed= ori_attack2_speed * 1.3f;
		}
		
	}

	void Dead_act(){

		// Forced back to 1 so the Dead animation plays at normal rate.
		if(animator.speed != 1.0f){
			animator.speed = 1.0f;
		}

		// The Dead-state check keeps coins, slow motion and the trigger from repeating.
		if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Dead")){
			for(int i=0; i<coin_count; i++){
				GameObject _coin = Resources.Load("Prefabs/Coin") as GameObject;
				GameObject obj =  Instantiate(_coin, transform.position, transform.rotation) as GameObject ;
					
				// coin_count coins spawn at the boss position, each carrying coin_plus.
				obj.GetComponent<CoinAct>().coin_plus = coin_plus;
					
				obj.transform.parent=GameObject.Find("CharacterPanel").transform;
			}

			Time.timeScale = 0.1f;
			StartCoroutine("wait2sec");
			animator.SetTrigger("Dead");
			GetComponent<AudioSource>().enabled = true;
		}
	}
	
	IEnumerator wait2sec() {
		// Uses real time because WaitForSeconds would be stretched tenfold by the 0.1 timeScale;
		// after 2 real seconds normal speed returns.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + 2) {
			yield return null;
		}

		Time.timeScale = 1;
	}
	
	public void Bumb_act(){
		// Fog then bomb spawn at boom_point, parented under CharacterPanel; Bumb_act2 does the
		// same at boom_point2.
		GameObject obj3 =  Instantiate(bumbFog, boom_point.transform.position, boom_point.transform.rotation) as GameObject ;
		obj3.transform.parent=GameObject.Find("CharacterPanel").transform;
		GameObject obj =  Instantiate(bumb, boom_point.transform.position, boom_point.transform.rotation) as GameObject ;
		obj.transform.parent=GameObject.Find("CharacterPanel").transform;
	}

	public void Bumb_act2(){
		GameObject obj3 =  Instantiate(bumbFog, boom_point2.transform.position, boom_point2.transform.rotation) as GameObject ;
		obj3.transform.parent=GameObject.Find("CharacterPanel").transform;
		GameObject obj =  Instantiate(bumb, boom_point2.transform.position, boom_point2.transform.rotation) as GameObject ;
		obj.transform.parent=GameObject.Find("CharacterPanel").transform;
	}

	public void Change_attack_flug(){
		// Pattern 1 retriggers Attack while boom_fire_cnt < boom_cnt: with boom_cnt 2 the first
		// two calls fire again and the third ends it, resetting the counter, attack_time to -5 and
		// speed to attack_speed.
		if(attack_flug == 1){
			if(boom_cnt > boom_fire_cnt){
				animator.SetTrigger("Attack");
				boom_fire_cnt ++;
			}else{
				boom_fire_cnt = 0;
				attack_flug = 0;
				attack_time = -5.0f;
				back_flug = false;
				speed = attack_speed;
			}
		}else if(attack_flug == 5){
			attack_flug = 0;
			attack_time = -3.0f;
			back_flug = false;
			speed = attack_speed;
		}
	}

	public void PlayFlow(){
		// Runs only while the stage manager hp is above zero; the Knight's BoxCollider2D is
		// switched off at once so its trigger contacts stop.
		if(GameObject.Find ("SceneManager").GetComponent<StageBossManger>().hp > 0.0f){
			StartCoroutine("before_PlayFlow");
			GameObject.FindGameObjectWithTag("Knight").GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	IEnumerator before_PlayFlow(){
		yield return new WaitForSeconds(0.3f);
		// After 0.3 s each Coin-tagged object is collected through CoinAct or ItemAct, whichever
		// it has.
		GameObject[] coins  = GameObject.FindGameObjectsWithTag("Coin");
		foreach(GameObject _coin in coins){
			if(_coin.GetComponent<CoinAct>() != null){
				_coin.GetComponent<CoinAct>().Pick_clear();
			}else if(_coin.GetComponent<ItemAct>() != null){
				_coin.GetComponent<ItemAct>().Pick_clear();
			}
		}

		StartCoroutine("PlayFlow2");
	}

	IEnumerator PlayFlow2(){
		yield return new WaitForSeconds(1f);
		//無敵ならFlow実行しない
		if(GameObject.Find ("SceneManager").GetComponent<StageBossManger>().hp > 0.0f){
			// Pausing also freezes FixedUpdate here; BlockPanel is shown.
			GameObject.Find ("SceneManager").GetComponent<StageBossManger>().pause = true;
			GameObject.Find ("UIRoot2").transform.Find ("BlockPanel").gameObject.SetActive(true);
			StartCoroutine("PlayFlow_act");
		}
	}

	IEnumerator PlayFlow_act(){
		// After 2 more seconds camera audio is turned off and the Start block of the
		// Flowchart16_end flowchart runs.
		yield return new WaitForSeconds(2f);

		GameObject.Find ("UIRoot2/Camera").GetComponent<AudioSource>().enabled=false;
		GameObject.Find ("FlowObj").transform.FindChild("Flowchart16_end").GetComponent<Fungus.Flowchart>().ExecuteBlock("Start");

	}
	
	IEnumerator GameSuccess(){
		yield return new WaitForSeconds(1f);
		GameObject.Find ("SceneManager").GetComponent<StageBossManger>().GameSuccess();
	}

	/// <summary>
	/// Moves state 3 to 4 so FixedUpdate starts homing on knight_pos.
	/// </summary>
	public void Attack_flug_change_4(){
		attack_flug = 4;
	}

	/// <summary>
	/// Moves to state 5, the Attack2 walk to x 180.
	/// </summary>
	public void Attack2_end(){
		attack_flug = 5;
	}
}
