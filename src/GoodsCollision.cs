/*
 * Counts goods that land on ground tagged TerrainGround and sets
 * GameManager.Instance.allGoodsDroped once enough have fallen for the current level, which
 * GameLogicScript's Update turns into game over. Start resets both shared values, so every goods
 * object clears the count when it starts.
 */
using UnityEngine;

public class GoodsCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameManager.Instance.countGoodsCollision = 0;
		GameManager.Instance.allGoodsDroped = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

		void OnCollisionEnter (Collision other) {
			// Retagging to Untagged makes each goods object count once. The needed count is 1 on
			// level 1, 2 on level 2, 3 on levels 3 to 5, 4 on levels 6 to 8 and 5 from level 9;
			// the equality test fires only at that exact count.
			if (other.gameObject.CompareTag("TerrainGround") && this.gameObject.tag == "goods") {
			this.gameObject.tag = "Untagged";
			GameManager.Instance.countGoodsCollision = GameManager.Instance.countGoodsCollision + 1;
		
				if (GameManager.Instance.currentLevel == 1 ) {
					GameManager.Instance.allGoodsDroped = true;
				} else if (GameManager.Instance.currentLevel == 2 ) {
					Debug.Log ("Enter in Current Level 2");
					if (GameManager.Instance.countGoodsCollision == 2) {
						GameManager.Instance.allGoodsDroped = true;
					}
				}else if (GameManager.Instance.currentLevel >= 3 && GameManager.Instance.currentLevel <= 5 ) {
					if (GameManager.Instance.countGoodsCollision == 3) {
						GameManager.Instance.allGoodsDroped = true;
					}
				}
				else if (GameManager.Instance.currentLevel >= 6 && GameManager.Instance.currentLevel <= 8 ) {
					if (GameManager.Instance.countGoodsCollision == 4) {
						GameManager.Instance.allGoodsDroped = true;
					}
				} else if (GameManager.Instance.currentLevel >= 9 ) {
					if (GameManager.Instance.countGoodsCollision == 5) {
						GameManager.Instance.allGoodsDroped = true;
					}
				} 
			}	
	 }
}
