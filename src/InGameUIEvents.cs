using UnityEngine;

/// <summary>
/// The run's screen: lives, gaps passed, the flash, game over, and the level scrolling left
/// while the fish can swim.
/// </summary>
public class InGameUIEvents : MonoBehaviour {
	public UILabel lifeLabel;
	public UILabel obstacleLabel;
	public UILabel gameOverScore;
	public GameObject tapToSwim;
	public GameObject splashWhite;
	public GameObject gameOverPanel;
	public UISpriteAnimation heartBreakAnim;
	public Transform level;
	public GameObject planktonPrefab;
	public float speed = 2.0f;
	public float speedUp = 0.5f;
	// Distance ahead of the fish, which stays near x -3.46, where plankton appears.
	public float planktonX = 6.0f;

	public int ObstacleCount { get; private set; }

	private GameObject plankton;

	void Update(){
		if(Game.Instance.inGameState == InGameState.FishCanSwim)
			level.localPosition += Vector3.left * speed * Time.deltaTime;
	}

	public void UpdateScore(int life){
		lifeLabel.text = life.ToString();
	}

	public void UpdateObstacle(int count){
		ObstacleCount = count;
		obstacleLabel.text = count.ToString();
	}

	public void StartSwim(){
		tapToSwim.SetActive(false);
	}

	public void FastenTheMove(){
		speed += speedUp;
	}

	public void SpawnPlankton(){
		plankton = (GameObject)Instantiate(planktonPrefab);
		plankton.transform.parent = level;
		plankton.transform.position = new Vector3(planktonX, 0, 0);
	}

	public void GetPlankton(){
		Destroy(plankton);
	}

	public void SplashWhite(bool on){
		splashWhite.SetActive(on);
	}

	public void GameOver(){
		gameOverScore.text = ObstacleCount.ToString();
		gameOverPanel.SetActive(true);
	}
}
