/*
 * Handles what a pooled asteroid does when it hits something. Once boomTag is set, hitting a
 * Shield, or a skill object for a plain asteroid, plays an explosion from the "star" pool, adds
 * one shield energy and recycles the asteroid. Hitting the Player always vibrates and plays a
 * sound. An armed, non-resource asteroid also pushes the wall, shakes the screen and hides one
 * health light, while a resource asteroid, or one not yet armed, is counted as collected.
 * GenerateScale, GenerateBoom and StarBoom form a timed chain that grows the asteroid, arms it and
 * then blows it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;
//碰撞了会爆炸的陨石或寄生炸弹脚本
public class Done_DestroyByContact : MonoBehaviour
{
	//爆炸物体
	public GameObject explosion;
	//碰到飞机的爆炸特效
	public GameObject playerExplosion;
	//分值
	public int scoreValue;
	private Done_GameController gameController;

	public bool explosionTag;//是否已经爆炸过了
	public bool boomTag;
	//陨石归来时导致陨石变大
	public bool rescourceExpandTag;
	//资源陨石
	public bool rescourceTag;
	//自动爆炸
	public bool selfBoomTag;
	//对墙体伤害触发
	public bool extraDamageTag;//额外伤害撞击触发

	public bool collisionTag;//发生了碰撞的陨石Tag
	public GameObject explosionObj;
	//小行星类型 简略
	public int asteroidType;
	//小行星速度
	public float BeltSpeed;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");

		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<Done_GameController> ();

		}

		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
		ChangeExplosionType ();
	}

	public void ChangeExplosionType ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");

		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<Done_GameController> ();

		}

		string startStr = "meteorolite";
		string endStr = "_explosion_small";

		// The key is built as "meteorolite" + 1 + "_explosion_small", which gives
		// "meteorolite1_explosion_small". The scale is then copied onto that pool prefab, which
		// all asteroids share, so each spawned explosion takes its own asteroid's scale again.
		explosion = PathologicalGames.PoolManager.Pools ["star"].prefabs [startStr + 1 + endStr].gameObject;
		explosion.transform.localScale = transform.localScale;
	}
		
	/// <summary>
	/// Explosions the self.
	/// </summary>
	public void ExplosionSelf ()
	{
		if (explosion != null) {
			// Random.Range(0, 0) returns 0, so this scale tween has zero length and only serves to
			// run the spawn and despawn callback through DOTween.
			transform.DOScale (transform.localScale, UnityEngine.Random.Range (0, 0))
				.OnComplete (() => {
				Transform expt = PoolManager.Pools ["star"].Spawn (explosion, transform.position, transform.rotation, transform.parent);										
				expt.localScale = transform.localScale;
				PoolManager.Pools ["star"].Despawn (expt, 1);
						
				//回收
				if (PoolManager.Pools ["star"].IsSpawned (transform)) {
					PoolManager.Pools ["star"].Despawn (transform);
				}			
			});
		} else {
			//回收
			if (PoolManager.Pools ["star"].IsSpawned (transform)) {
				PoolManager.Pools ["star"].Despawn (transform);
			}
		}

	}

	void OnCollisionEnter (Collision other)
	{
		// Boundary colliders never trigger explosions or collection.
		if (other.transform.CompareTag ("Boundary")) {
			return;
		}
		 
		//护盾碰撞与资源碰撞触发
		if (boomTag) {
			// Shield hits always count. Skill-object hits count only for asteroids that are
			// neither resources nor extra-damage ones, so those two kinds are not recycled by
			// skill objects.
			if (other.transform.CompareTag ("Shield")
				|| (other.transform.CompareTag ("ExtraSkillObj")
				&& !rescourceTag
				&& !extraDamageTag)) {//额外伤害，撞上墙体与护盾都不能回收，一次伤害归零时撞击护盾回收，
				//尝试先出现动画，再删掉
				if (explosion != null) {
					Transform expt = PoolManager.Pools ["star"].Spawn (explosion, transform.position, transform.rotation, transform.parent);										
					expt.localScale = transform.localScale;
					PoolManager.Pools ["star"].Despawn (expt, 1);

				}
			
				gameController._getusserObj.GetComponent<GetObjUse> ().soundManager.PlaySound ("collisderSucced");
				//攻击护盾陨石挡
				gameController.CollectShieldEnergy (1);
				if (rescourceExpandTag) {
					gameController.SetAsterioidWallMoveByType (1);
				}
				//回收
				if (PoolManager.Pools ["star"].IsSpawned (transform)) {
					PoolManager.Pools ["star"].Despawn (transform);	
				}

				//碰到碰撞体陨石
				if (PlayerData.GetInstance ().IsFirstGuide && PlayerData.GetInstance ().IsFirstStoneGuide) {
					PlayerData.GetInstance ().IsFirstStoneGuide = false;
					gameController.ShowGuideMessage (1001);
				}
			}

		}

		//直接撞上飞机引发的爆炸
		if (other.transform.CompareTag ("Player")) {
			//震动
			if (PlayerData.GetInstance ().VibrateStatus) {
				Handheld.Vibrate ();
			}
			gameController._getusserObj.GetComponent<GetObjUse> ().soundManager.PlaySound ("Collisionfailure");
			if (PlayerData.GetInstance ().IsFirstGuide && PlayerData.GetInstance ().IsFirstShipGuide) {
				PlayerData.GetInstance ().IsFirstShipGuide = false;

				gameController.ShowGuideMessage (1003);
			}
						
			// Only armed, non-resource asteroids damage the ship. Every other Player hit takes the
			// else branch and is counted as a collected resource.
			if (!rescourceTag && boomTag) {
				if (extraDamageTag) {
					Debug.Log ("名字:" + transform.name);
				} 
				gameController.SetAsterioidWallMoveByType (1);
				//开始震动动画
				if (gameController._leftHitSize > 0) {//飞机的血量
					if (!gameController.transform.Find ("ShipHpBoundary").GetComponent<ScreenShake> ().isshakeCamera) {
						gameController.transform.Find ("ShipHpBoundary").GetComponent<ScreenShake> ().isshakeCamera = true;
					}
					//消除血量
					if (other.transform.Find ("ship_small") != null
				    && other.transform.Find ("ship_small").Find ("Light_small") != null
				    && other.transform.Find ("ship_small").Find ("Light_small").childCount > gameController._leftHitSize) {

						other.transform.Find ("ship_small").Find ("Light_small").
							GetChild (gameController._leftHitSize).gameObject.SetActive (false);
						gameController._leftHitSize--;

						//震动
						if (PlayerData.GetInstance ().VibrateStatus) {
							Handheld.Vibrate ();
						}
					}
				}
				// This explosion is spawned at a fixed 90-degree X rotation, not at the asteroid's
				// rotation, and returns to the pool after one second.
				Transform expt = PoolManager.Pools ["star"].Spawn (explosion, transform.position, Quaternion.Euler (new Vector3 (90, 0, 0)), transform.parent);								
				expt.localScale = transform.localScale;
				PoolManager.Pools ["star"].Despawn (expt, 1);
				//回收
				if (PoolManager.Pools ["star"].IsSpawned (transform)) {
					PoolManager.Pools ["star"].Despawn (transform);
				}
			} else {
				gameController.AllRescoureCollectCount ();
				//回收
				if (PoolManager.Pools ["star"].IsSpawned (transform)) {
					PoolManager.Pools ["star"].Despawn (transform);
				}
			}

		}
	}

	/// <summary>
	/// Waits one second, then arms the given hazard's boomTag and deactivates that hazard's object.
	/// </summary>
	IEnumerator SetExplosionShow (GameObject myHazard)
	{
		//假设数据是在1S 显示
		yield return new WaitForSeconds (1);
		//爆炸判定
		myHazard.GetComponent<Done_DestroyByContact> ().boomTag = true;
		myHazard.GetComponent<Rigidbody> ().gameObject.SetActive (false);
	}


	/// <summary>
	/// Generates the scale.
	/// </summary>
	void GenerateScale ()
	{
		//1.5-2
		float tempSca = UnityEngine.Random.Range (1.5f, 2);
		// The factor falls between 1.5 and 2, so the first growth reaches a uniform scale of 0.45
		// to 0.6 in 0.5 s. GenerateBoom then grows it to 0.8 over 1 s.
		transform.GetComponent<Transform> ().DOScale (new Vector3 (0.3f * tempSca, 0.3f * tempSca, 0.3f * tempSca), 0.5f)
			.OnComplete (GenerateBoom);
	}

	void GenerateBoom ()
	{
		transform.GetComponent<Transform> ().DOScale (new Vector3 (0.8f, 0.8f, 0.8f), 1f)
			.OnComplete (() => {
			StartCoroutine (StarBoom ());
		});
	}

	/// <summary>
	/// Stars the son boom.
	/// </summary>
	/// <returns>The boom.</returns>
	IEnumerator StarBoom ()
	{
		//爆炸后伤害1
		transform.GetComponent<Done_DestroyByContact> ().collisionTag = true;
		transform.GetComponent<Done_DestroyByContact> ().extraDamageTag = true;

		transform.GetComponent<Done_DestroyByContact> ().boomTag = true;

		// Because the flags above are set first, during this 0.8 s wait leaving the ship boundary
		// brings no penalty, skill objects stop collecting the asteroid, and touching the ship
		// does damage.
		yield return new WaitForSeconds (0.8f);
		Transform expt = PoolManager.Pools ["star"].Spawn (explosion, transform.position, transform.rotation, transform.parent);								
		expt.localScale = transform.localScale;
		PoolManager.Pools ["star"].Despawn (expt, 1);
		PoolManager.Pools ["star"].Despawn (transform);
	}
}
