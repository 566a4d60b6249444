/*
 * Handles the ship's boundary trigger. Touching a Wall object ends the battle through
 * GameOver(false). When an enemy or asteroid leaves the trigger, its parent goes back to the
 * "star" pool. Unless it is a resource asteroid, has already collided, or the battle type is 1004
 * or 1002, the exit also shakes the screen, plays the failure sound, may show a first-time guide,
 * explodes the asteroid and pushes the asteroid wall with type 2. A skill ball that leaves is sent
 * back to its stored start position and set moving again.
 */
using System;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

/// <summary>
/// 仅仅供战舰战斗使用
/// </summary>
public class Done_Destory_Ship_Boundary : MonoBehaviour
{
	public Done_GameController gameController;
	public GameObject spaceArc;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Wall")) {
			gameController.GameOver (false);
		}
	}

	private void OnTriggerExit (Collider other)
	{
		if (other.tag.Equals ("Enemy") || other.tag.Equals ("Asertoid")) {
			PoolManager.Pools ["star"].Despawn (other.transform.parent);
			
			// Both flags are read from the Done_DestroyByContact on the exiting object's parent,
			// so asteroids without that component cannot take this branch.
			if (other.transform.parent.GetComponent<Done_DestroyByContact> () != null
				&& !other.transform.parent.GetComponent<Done_DestroyByContact> ().rescourceTag
				&& !other.transform.parent.GetComponent<Done_DestroyByContact> ().collisionTag
				&& gameController.battleType != ConstantManager.STEALTHBATTLEMODE
				&& gameController.battleType != ConstantManager.STRIKEBATTLEMODE) {

				if (!transform.GetComponent<ScreenShake> ().isshakeCamera) {
					transform.GetComponent<ScreenShake> ().isshakeCamera = true;
				}
				gameController._getusserObj.GetComponent<GetObjUse> ().soundManager.PlaySound ("Collisionfailure");

				if (PlayerData.GetInstance ().IsFirstGuide && PlayerData.GetInstance ().IsFirstDevice) {
					PlayerData.GetInstance ().IsFirstDevice = false;
					if (ES3.KeyExists (ConstantManager.FIRSTCHALLENGE)) {
						gameController.ShowGuideMessage (1002);
					}
				}

				if (other.transform.parent.GetComponent<Done_DestroyByContact> () != null) {
					other.transform.parent.GetComponent<Done_DestroyByContact> ().ExplosionSelf ();
				}
				gameController.SetAsterioidWallMoveByType (2);
			}
		}

		// Skill balls are reused rather than despawned, by restoring the oriPosition kept in
		// Done_skill_ball_destory.
		if (other.tag.Equals ("SkillBall")) {
			Debug.LogError ("SkillBall===SkillBall===SkillBall");
			Transform stoneBlock = other.transform.parent;
			stoneBlock.localPosition = stoneBlock.GetComponent<Done_skill_ball_destory> ().oriPosition;
			stoneBlock.GetComponent<Done_Mover> ().AsteroidStartMove ();
		}
	}
}
