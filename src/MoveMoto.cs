/*
 * Tracks the player's distance on z as the score, mutes engine audio on pause or crash, and ends
 * the run a few seconds after a crash. Trigger contacts drive the rest. Enemy cars and offStena
 * walls start the crash, plusSbl markers count close passes, and money pickups add currency scaled
 * by the bike index and driving mode. GameOver saves the best distance and shows the lost screen
 * and an ad.
 */
using UnityEngine;

public class MoveMoto : MonoBehaviour {

    public AdMobBannerInterstitial AdInterst;
    public RagdollController plreg;

    public bool mayRun = true;
    bool curDvig;
	
    public GameObject mainMoto;
    
    public GameObject plAnim;//пока временно


    private Transform tform;
	
    public float timer;
    float pointA;
    float pointB;
    public float dis;
    public int scores;
	
	

    public AudioClip audioGetMoney;
    public AudioSource audioPl;
    public DopFishki dopFishe4ki;
    int num_Moto;

    void Start(){
		 tform = transform;
         // Starting z; the score counts distance from here.
         pointA = transform.position.z;
		if(UserSettings.SoundEnabled){
			audioPl.audio.mute = false;
		}else{
			audioPl.audio.mute = true;
		}
        num_Moto = PlayerPrefs.GetInt("ChoosenCar");
        curDvig = PlayerPrefsX.GetBool("CurrentDvig");
    }



	void LateUpdate ()
	{
            //меняется счёт дистанции в длину
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            pointB = tform.position.z;

            dis = Mathf.Abs(pointA - pointB);
            // Truncated to whole metres, e.g. 123.7 becomes 123.
            scores = (int)dis;
            OneTupGUI.Instance.scores = scores;
            if (mayRun)
            {
                if (UserSettings.SoundEnabled)
                {
                    audioPl.audio.mute = false;
                }
            }
            else
            {
                audioPl.audio.mute = true;
            }

        }
            
        
        //--------------------------------------
            timer -= Time.deltaTime;
            // A crash sets timer to 3. Once it falls into this window, GameOver runs and timer
            // jumps to -0.1, which keeps falling and never re-enters the window.
            if(timer >= 0.01f && timer <= 0.9f){
            timer = -0.1f;
            GameOver();
            }

    }

    void Update(){
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause && UserSettings.SoundEnabled)
        {
            audioPl.audio.mute = true;
        }
    }


	public void GameOver(){
        
            if (PlayerPrefs.GetInt("best_dists") < (int)dis)
            {
                PlayerPrefs.SetInt("best_dists", (int)dis);
            }
			
			NGameMenu.Instance.OnLost();
            AdInterst.ShowBanner();

	

	
	}






    void OnTriggerEnter(Collider col){

        if (col.CompareTag("enemy") || col.CompareTag("offStena")){
            mayRun = false;
            dopFishe4ki.death = true;
            mainMoto.GetComponent<RealisticMotorcycleController>().enabled = false;
            plAnim.transform.parent = null;
            plreg.death = true;
            
            

            
            // Makes the collider that was hit solid from here on.
            col.isTrigger = false;
            timer = 3.0f;

        }



        if (col.CompareTag("plusSbl"))
        {
            // Untagging counts each close-pass marker once.
            col.tag = "Untagged";
            dopFishe4ki.ShowPlusSblizhenie();
            ResultRaundControl.Instance.sumObgons++;
        }
        


        if(col.CompareTag("money")){
            float plusMon = 10; 
            switch (col.gameObject.name)
            {
                case "m_50(Clone)":
                    plusMon = 10;
                    break;
                case "m_100(Clone)":
                    plusMon = 20;
                    break;
                case "m_500(Clone)":
                    plusMon = 50;
                    break;
                case "m_1000(Clone)":
                    plusMon = 70;
                    break;
                case "m_5000(Clone)":
                    plusMon = 100;
                    break;
                // Unknown names credit a random 10 to 99 at once and still add the base 10 below.
                default: OneTupGUI.Instance.PlusMoney(Random.Range(10, 100));
                    break;
            }
            // Adds half the base per bike index, then 15 percent when CurrentDvig is false, e.g.
            // m_100 on bike 2: 20 + 20 = 40, then 46.
            plusMon = plusMon * 0.5f * num_Moto + plusMon;
            if (!curDvig)
            {
                plusMon += plusMon * 0.15f;
            }
            OneTupGUI.Instance.PlusMoney((int)plusMon);
            SoundPlayer.Instance.Play(audioGetMoney.name);
            
            
            Destroy(col.gameObject);
        }
		
	}


}
