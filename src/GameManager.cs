/// <summary>
/// The game's shared state. A plain class made on first use, so its values outlive a scene reload.
/// </summary>
public class GameManager {

	static GameManager instance;

	public static GameManager Instance {
		get {
			if (instance == null) {
				instance = new GameManager ();
			}
			return instance;
		}
	}

	// Levels are 1-based.
	public int currentLevel = 1;
	public int damagePlayer, countGoodsCollision, sulphateCounter, selectedMode, truckColor;
	public float timerTime;
	public bool allGoodsDroped, isCarShake, FuelEmpty, pauseG, winG, overG, activeLevels, pauseStatus, gameoverStatus;
	public bool startTimer, isTheifCaught, gameFreeMode, Rewardvideo, collideWithPort, steeringStatus, nextlevel, helpEnable;
}
