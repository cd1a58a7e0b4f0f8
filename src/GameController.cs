/*
 * Runs one round of a vehicle game: each frame it reads a health slider to detect the wreck, adds
 * up the score, plays timed game-over and exit sequences, and links UI buttons to ads, Google Play
 * Games leaderboards and achievements, analytics and store pages. Awake loads the stored high
 * score and activates Play Games before Start authenticates the user and turns off control on
 * every Player-tagged car. Update starts GameOver when damage reaches 100, and starts GameExit
 * when Escape is pressed. hiScore is shared by Awake, GameOver and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour
{
    public Slider healthBarSlider;
    /// <summary>
    /// Mirrors the slider value each frame; it stops updating once it reaches 100.
    /// </summary>
    public float damage = 0f;
    /// <summary>
    /// Replaced in Start by the result of a tag search, so anything assigned in the Inspector is
    /// discarded.
    /// </summary>
    public GameObject [] objects;
    GameObject activeObject;
    public int activeObjectIdx;
    public Camera mainCamera;
    public Vector3 cameraOffset = new Vector3 (0, 1f, 0);
    public int finalScore;
    public Text scoreText, hiScoreText;
    /// <summary>
    /// Set in Awake and raised only in GameOver.
    /// </summary>
    int hiScore;
    private bool selectScreen = true;
    private ExplodeCar explode;
    public GoogleAnalyticsV3 googleAnalytics;
    public GameObject rueda1Col, rueda2Col;
    public GameObject bigSmoke;
	public GameObject panelGameOver, panelGame, panelMore, panelRecord, panelExit;
	public GameObject loadingTextGame, loadingTextMenu;
    private RCCCarChange resetCar;
    private static System.Action<bool> gc;
    void Awake () {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run any positive score
        // counts as a record.
        hiScore = PlayerPrefs.GetInt("HiScore");
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
    }

    void Start ()
    {
       
       Social.localUser.Authenticate((bool success) => {
		         if (success) {
		             Debug.Log("Authenticated!");
		         } else {
		             Debug.Log("Failed to authenticate");
		         }});
        googleAnalytics.LogScreen("RC Monster AND");
        AdmobAd.Instance().LoadInterstitialAd(true);
        AdmobAd.Instance().HideBannerAd();
        // Every Player-tagged car starts uncontrollable and ignores input until canControl is set
        // back to true.
        objects = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject item in objects)
        {
            item.GetComponent<RCCCarControllerV2>().canControl = false;
        }
    }
	
	void Update ()
    {
        // Once damage reaches 100 this guard stops reading the slider, so GameOver starts only
        // once. For example, a value of 85 turns the bar red and shows smoke but does not end the
        // round.
        if (damage < 100) {
            damage = healthBarSlider.value;
            if (damage > 70) {
                healthBarSlider.fillRect.GetComponentInChildren<Image>().color = Color.red;
                bigSmoke.SetActive(true);
                if (damage == 100) {
                    panelGame.SetActive (false);
                    StartCoroutine(GameOver());
                }
            }
        }
        // Escape follows the same ad-then-exit-panel sequence as QuitBtn.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdmobAd.Instance().ShowInterstitialAd();
            // Loads the next interstitial straight after showing one, so a later call has an ad
            // ready.
            AdmobAd.Instance().LoadInterstitialAd(true);
            StartCoroutine(GameExit());
        }
    }
    public void AddScore(int newScoreValue) {
        finalScore += newScoreValue;
        UpdateScore();
    }
    void UpdateScore()
    {
        scoreText.text = "Score: " + finalScore;
    }

    public IEnumerator GameOver() {
        // The LogroMotor flag in PlayerPrefs makes this achievement report happen once per device.
        if(PlayerPrefs.GetInt("LogroMotor")==0){
            PlayerPrefs.SetInt("LogroMotor",1);
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {
                });
        }
        monsterCar.GetComponent<RCCCarControllerV2>().canControl = false;

        // Turns the camera's yaw to 150 degrees and keeps its current pitch and roll.
        mainCamera.transform.rotation = Quaternion.Euler( mainCamera.transform.eulerAngles.x, 150, mainCamera.transform.eulerAngles.z);
        panelGame.SetActive (false);
        yield return new WaitForSeconds(1f);
        rueda1Col.SetActive(false);

        AdmobAd.Instance().ShowBannerAd();
        yield return new WaitForSeconds(2f);
		panelGameOver.SetActive (true);
        panelMore.SetActive (true);
        // Only a strictly higher score is saved. For example, with hiScore 120 a finalScore of 120
        // shows no record panel.
        if(finalScore > hiScore) {
            hiScore = finalScore;

			hiScoreText.text = finalScore.ToString();
            PlayerPrefs.SetInt("HiScore", hiScore);
            yield return new WaitForSeconds(1f);
			panelRecord.SetActive (true);
			Social.ReportScore(hiScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
   		 });
        }

	
    }
public void YesBtn(){

	Application.Quit();
}
public void StayBtn(){
	
	panelExit.SetActive (false);
	panelMore.SetActive (false);

AdmobAd.Instance().HideBannerAd();
}
public void QuitBtn(){
	AdmobAd.Instance().ShowInterstitialAd();
	AdmobAd.Instance().LoadInterstitialAd(true);
	StartCoroutine(GameExit());
}
public IEnumerator GameExit(){

	// The two-second wait gives the interstitial time to appear before the exit panel opens.
	yield return new WaitForSeconds(2f);
	AdmobAd.Instance().ShowBannerAd();
	panelExit.SetActive (true);
	panelMore.SetActive (true);

	
}
public void StartBackBtnGame(){

	AdmobAd.Instance().ShowBannerAd();
	AdmobAd.Instance().ShowInterstitialAd();
	AdmobAd.Instance().LoadInterstitialAd(true);
	StartCoroutine(BackBtnGame());
	
}
public void StartBackBtnMenu(){

	AdmobAd.Instance().ShowBannerAd();
	AdmobAd.Instance().ShowInterstitialAd();
	AdmobAd.Instance().LoadInterstitialAd(true);
	StartCoroutine(BackBtnMenu());
}
IEnumerator BackBtnGame()
{
	loadingTextGame.SetActive(true);
	yield return new WaitForSeconds(2f);
	    // Loads the scene at build index 0.
	    AsyncOperation async = Application.LoadLevelAsync(0);
        if(async.isDone)
        {
            loadingTextGame.SetActive(false);
        }

  
        // Yielding the operation suspends this coroutine until the scene load finishes.
        yield return async;
    
}
IEnumerator BackBtnMenu()
{
	// Does the same as BackBtnGame but shows the menu loading text instead.
	loadingTextMenu.SetActive(true);
	yield return new WaitForSeconds(2f);
	    AsyncOperation async = Application.LoadLevelAsync(0);
        if(async.isDone)
        {
            loadingTextMenu.SetActive(false);
        }
        yield return async;
    
}
 public void BtnScores(){
 GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
    }  

 public void BtnAchievements(){
	Social.ShowAchievementsUI();
    } 
public void  btnRate () {


        Application.OpenURL("market://details?id=com.example.rcmonster");
    }

public void  BtnFb () {

        Application.OpenURL("https://www.facebook.com/example.studio.page");
    }

public void  BtnRc () {


        // Each click is logged with a value of 1.
        googleAnalytics.LogEvent("InGameHouseAds_AND", "Clic", "RC1", 1); // Quantity of click


        Application.OpenURL("market://details?id=com.example.rc");
    }

public void  BtnRc2 () {

        googleAnalytics.LogEvent("InGameHouseAds_AND", "Clic", "RC2", 1); // Quantity of click
        Application.OpenURL("market://details?id=com.example.rc2");
    }
public void  BtnMoto () {

        googleAnalytics.LogEvent("InGameHouseAds_AND", "Clic", "MTX", 1); // Quantity of click
        Application.OpenURL("market://details?id=com.example.motorbike");
    }
public void  BtnPool () {

        googleAnalytics.LogEvent("InGameHouseAds_AND", "Clic", "POOL", 1); // Quantity of click
        Application.OpenURL("market://details?id=com.example.pool");
    }
public void  BtnParking () {

        googleAnalytics.LogEvent("InGameHouseAds_AND", "Clic", "PARKING", 1); // Quantity of click
        Application.OpenURL("market://details?id=com.example.parking");
    }
     /// <summary>
     /// GameOver turns off control on this car and leaves the other Player cars untouched.
     /// </summary>
     public GameObject monsterCar;
}
