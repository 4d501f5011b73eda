/*
 * Drives the bike's per-frame visuals and cash bonuses from the RealisticMotorcycleController on
 * the same object: brake light and exhaust, speedometer needle and bar, a headlight flash,
 * camera-dependent rider models and wind, and money rewards. Start caches components and derives
 * bonus amounts from the saved bike index, so Update relies on it having run first. Update reads
 * motorScript every frame; while death is set, speed, headlight-click and wheelie handling stop,
 * but a bonus label already fading still finishes and pays. Bonus labels fade in and then out, and
 * their money goes to OneTupGUI only when the fade ends.
 */
using UnityEngine;

public class DopFishki : MonoBehaviour
{
	private RealisticMotorcycleController motorScript;
	private SystemLanguage lang;
	public ParticleEmitter normalExhaustGas;
	public GameObject brakeLight;
	private Transform speedArrow;
	private Vector3 rotatioStrelki;
	public Light front_Fara;
	private float timeLighting;
	public UILabel labValueSpeed;
	public UISprite barSpeed;
	public SmoothFollow mainCam;
	public GameObject borisOnMoto;
	public GameObject rukiRule;
	public GameObject particleWind; 	
	private ParticleSystem pWind;
	private Color curColor;
	public UILabel labPlusMaxSpeed;
	public UILabel labPlusSblizhenie;
	private float timerShow1;
	private float timerShow2;
	private float curAlpha1;
	private float curAlpha2;
	private bool showPlusMS;
	private bool showPlusSbl;
	private Color curColorPlus1;
	private Color curColorPlus2;
	private int plusMoneyMS;
	private int plusMoneySbl;
	private bool goUp1 = true;
	private bool goUp2 = true;
	private float timeOnMaxSpeed;
	private int num_Moto;
	public bool death;
	private float speedOfmaxspeed;
	public UILabel labPlusVilli;
	private Transform _tform;
	private float plusVilli;
	private bool villi;
	private float koeffPlusVilly;
	private bool curDvig;


	void Start ()
	{
		_tform = transform;
		//ЕСЛИ ЯЗЫК РУССКИЙ ЗАПИСЫВАЕМ ТО ЧТО НАДО
		lang = Application.systemLanguage;
		motorScript = GetComponent<RealisticMotorcycleController>();
		speedArrow = GameObject.FindGameObjectWithTag("speedArrow").transform;
		rotatioStrelki = speedArrow.localEulerAngles;
		//НОМЕР МОТОЦИКЛА
		num_Moto = PlayerPrefs.GetInt("ChoosenCar");
		curDvig = PlayerPrefsX.GetBool("CurrentDvig");
		//ОТКЛЮЧАЕМ ФАРУ
		front_Fara.enabled = false;
		pWind = particleWind.GetComponent<ParticleSystem>();
		curColor = pWind.startColor;
		//ВОЗВРАЩАЕМ ЦВЕТ И АЛЬФУ
		curColorPlus1 = labPlusMaxSpeed.color;
		curColorPlus2 = labPlusSblizhenie.color;
		goUp1 = true;
		goUp2 = true;
		//ПЕРЕМЕННЫЕ ЗАВИСЯЩИЕ ОТ ТИП И НОМЕРА МОТОЦИКЛА
		plusMoneyMS = 5 * num_Moto + 10;
		plusMoneySbl = 10 * num_Moto + 20;

		//ЗАПОЛНЕНИЕ НАДПИСЕЙ МАКС.СКОРОСТИ И ОПАНО СБЛИЖЕНИЯ НА ЯЗЫКЕ ИГРЫ
		if (lang == SystemLanguage.Russian)
		{
			labPlusMaxSpeed.text = "+ " + plusMoneyMS + "$ (Максимальная скорость)";
			labPlusSblizhenie.text = "+ " + plusMoneySbl + "$ (Опасное сближение)";
		}
		else
		{
			labPlusMaxSpeed.text = "+ " + plusMoneyMS + "$ (High speed)";
			labPlusSblizhenie.text = "+ " + plusMoneySbl + "$ (Close overtaking)";
		}
		koeffPlusVilly = 3 + num_Moto * 2;
	}
	void Update()
	{
		if (motorScript.brakingNow)
		{
			brakeLight.SetActive(true);
			normalExhaustGas.emit = false;
		}
		else
		{
			brakeLight.SetActive(false);
			normalExhaustGas.emit = true;
		}
		// The needle yaw starts at 220 degrees and adds 1.5 per speed unit, so a speed of 100
		// gives 370.
		rotatioStrelki.y = 220 + Mathf.Abs(motorScript.Speed * 1.5f);
		speedArrow.localEulerAngles = rotatioStrelki;

		//ЕСЛИ ТАЙМЕР НЕ НОЛЬ
		if (timeLighting > 0)
		{
			timeLighting -= Time.deltaTime;
			// A 1.5 s timer gives on for the first 0.5 s, off for the next 0.5 s, then on again;
			// frames landing exactly on 1 or 0.5 keep the previous state.
			if (timeLighting > 1)
			{
				front_Fara.enabled = true;
			}
			if (timeLighting < 1 && timeLighting > 0.5f)
			{
				front_Fara.enabled = false;	
			}
			if (timeLighting < 0.5f && timeLighting > 0)
			{
				front_Fara.enabled = true;
			} 
		}
		else
		{
			front_Fara.enabled = false;
		}
		//СПИДОМЕТР
		if (!death)
		{
			if (ButtonsControl.Instance.clickFara)
			{
				// Clearing the flag makes one press trigger only one flash and one raycast.
				ButtonsControl.Instance.clickFara = false;
				timeLighting = 1.5f;

				// The ray starts 1 unit up and 3 ahead in world axes and runs 100 units along
				// world +Z; only a first hit tagged enemy makes that car call Perestroisa.
				RaycastHit hit;

				// ПРОВЕРКА ЕСЛИ УДАРИЛИ РЕЙКАСТОМ ПЕРЕД МОТОЦИКЛОМ ТО ПЕРЕСТРАИВАЕМСЯ
				if (Physics.Raycast(transform.position + new Vector3(0,1,3), Vector3.forward, out hit, 100) && hit.collider.CompareTag("enemy"))
				{
					hit.collider.gameObject.GetComponent<CarBotMove>().Perestroisa();
				}
			}
			labValueSpeed.text = motorScript.Speed.ToString("N0");
			//ОПРЕДЕЛЯЕМ ПЛАВНОЕ ЗАПОЛНЕНИЕ ИНДИКАТОРА СКОРОСТИ
			speedOfmaxspeed = motorScript.Speed / motorScript.maxSpeed;
			// This ratio also sets the wind alpha and the high-speed threshold below.
			barSpeed.fillAmount = speedOfmaxspeed;

			//ЕСЛИ ВИД ОТ ПЕРВОГО ЛИЦА ВКЛЮЧАЕМ РУКИ И УСИЛЕННЫЙ ВЕТЕР
			if (mainCam.cam == 1)
			{
				borisOnMoto.SetActive(false);
				rukiRule.SetActive(true);
				particleWind.SetActive(true);
				// Wind alpha peaks at 0.1 at maxSpeed.
				curColor.a = speedOfmaxspeed * 0.1f;
				pWind.startColor = curColor;				
			}
			else
			{
				rukiRule.SetActive(false);
				particleWind.SetActive(false);
				borisOnMoto.SetActive(true);
			}
//ЕСЛИ ЕДЕМ НА МАКС СКОРОСТИ В БЫСТРОЕ ПЕРЕДВИЖЕНИЕ ТО БОНУС(ПЛЮС К КОШЕЛЬКУ)
			if (speedOfmaxspeed >= 0.93f)
			{
				// Time counts only while at 93 percent of maxSpeed or more; dropping below resets
				// it, so each 6 unbroken seconds gives one bonus.
				timeOnMaxSpeed += Time.deltaTime;
				if (timeOnMaxSpeed >= 6.0f)
				{
					ShowPlusMaxSpeed();
					timeOnMaxSpeed = 0;
					ResultRaundControl.Instance.sumMaxSpeed += 6; 
				}
			}
			else
			{
				timeOnMaxSpeed = 0;
			}
			// In two-way traffic the lanes left of the road's middle are oncoming.
			if (!curDvig && _tform.position.x < 0)
			{
				ResultRaundControl.Instance.sumEzdaVstrechka += Time.deltaTime;
			}
			// Pitch between -35 and -10 degrees counts as a wheelie; the reward grows while it
			// lasts.
			if (_tform.eulerAngles.x > 325 && _tform.eulerAngles.x < 350) //EДЕМ НА ЗАДНЕМ КОЛЕСЕ
			{
				villi = true;
				plusVilli += koeffPlusVilly * Time.deltaTime;
				labPlusVilli.enabled = true;
				if (lang == SystemLanguage.Russian)
				{
					labPlusVilli.text = "+ " + plusVilli.ToString("N0") + "$ (Трюк Вилли)";
				}
				else
				{
					labPlusVilli.text = "+ " + plusVilli.ToString("N0") + "$ (Wheelie)";
				} 	
				} 	
				else  
			{
				if (villi == true)
				{
					villi = false;
					// The reward is paid once, truncated to an int, when the pitch leaves that
					// range.
					OneTupGUI.Instance.PlusMoney((int)plusVilli); 		
					plusVilli = 0;	
					labPlusVilli.enabled = false;
				}
			}
		}
		else
		{
			rukiRule.SetActive(false);
			particleWind.SetActive(false);
			borisOnMoto.SetActive(true);
		}
		// ПРЕДСТАВЛЕНИЕ ПЛЮСОВ ДЕНЕГ ЗА РАЗЛИЧНЫЕ ТРЮКИ
		if (showPlusMS == true)
		{
			labPlusMaxSpeed.enabled = true;
			// Alpha rises for about one second and then falls for about one second; money is paid
			// when the timer returns to 0, and goUp1 is reset for the next show.
			if (timerShow1 < 1.0f && goUp1 == true)
			{
				timerShow1 += Time.deltaTime;
				curColorPlus1.a += Time.deltaTime;
			}
			else
			{
				goUp1 = false;
			}
			if (goUp1 == false)
			{
				if (timerShow1 > 0)
				{
					timerShow1 -= Time.deltaTime;
					curColorPlus1.a -= Time.deltaTime;
				}
				else
				{
					showPlusMS = false;
					OneTupGUI.Instance.PlusMoney(plusMoneyMS);
					goUp1 = true;
				} 
			}
			labPlusMaxSpeed.color = curColorPlus1;
		}
		else
		{
			labPlusMaxSpeed.enabled = false;
		}
		// Same fade-and-pay sequence as above, for the overtaking label.
		if (showPlusSbl == true)
		{
			labPlusSblizhenie.enabled = true;
			if (timerShow2 < 1.0f && goUp2 == true)
			{
				timerShow2 += Time.deltaTime;
				curColorPlus2.a += Time.deltaTime;
			}
			else
			{
				goUp2 = false;
			}
			if (goUp2 == false)
			{
				if (timerShow2 > 0)
				{
					timerShow2 -= Time.deltaTime;
					curColorPlus2.a -= Time.deltaTime;
				}
				else
				{
					showPlusSbl = false;
					OneTupGUI.Instance.PlusMoney(plusMoneySbl);
					goUp2 = true;
				} 
			}
			labPlusSblizhenie.color = curColorPlus2;
		}
		else
		{
			labPlusSblizhenie.enabled = false;
		}
	}
	void ShowPlusMaxSpeed()
	{
		showPlusMS = true;
	}
	/// <summary>
	/// Public so other code can award the overtaking bonus; a call during a running fade adds no
	/// second payment.
	/// </summary>
	public void ShowPlusSblizhenie()
	{
		showPlusSbl = true;
	}
}
