using UnityEngine;
using UnityEngine.UI;

public class ScoreCollectin : MonoBehaviour {

	public static int score;

	// Use this for initialization
	void Start () {
		score = 0;
	}
		
	// Update is called once per frame
	void Update () {
		
        // Levels count from 1, so CurrentLevel indexes the target array at CurrentLevel − 1.
        GetComponent<Text>().text = string.Empty + score + "/" + GameLoader.LevelFinishNeedShoot[(GameLoader.CurrentLevel-1)];
	}
}
