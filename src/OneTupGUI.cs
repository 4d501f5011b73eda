/*
 * Shows the running distance, the best distance and the money in UI labels, with money stored
 * under moneyMoto in PlayerPrefs. Other scripts set scores and call PlusMoney through the static
 * Instance assigned in Start.
 */
using UnityEngine;

public class OneTupGUI : MonoBehaviour {

    public static OneTupGUI Instance;

	public UILabel labScores;
	public UILabel labBestScores;
    public UILabel labMoney;

	public int scores;//сюда будем получать из движения машины

	public int best_sc;//лучший результат
    public int money;//кол-во полученной валюты


    void Start()
    {
        Instance = this;

        best_sc = PlayerPrefs.GetInt("best_dists");//присваиваем рекорд лучший в переменную рекорда
        labBestScores.text = "" + best_sc;

        money = PlayerPrefs.GetInt("moneyMoto");
        labMoney.text = "" + money;
    }

	void Update () {

        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
		{
			
			labScores.text = scores + " m";

            // Reread every Play frame so totals saved by PlusMoney appear on the label.
            money = PlayerPrefs.GetInt("moneyMoto");
            labMoney.text = "" + money;
		}


		
	}

    /// <summary>
    /// Adds to the saved total rather than the field, so the PlayerPrefs value stays the source.
    /// </summary>
    public void PlusMoney(int rub)
    {
        money = PlayerPrefs.GetInt("moneyMoto");
        money += rub;
        PlayerPrefs.SetInt("moneyMoto", money);
    }
}
