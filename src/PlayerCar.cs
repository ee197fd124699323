/*
 * Drives the player's bus alongside a separate car controller. Each frame it reads speed, shows
 * the passenger count, sets engine pitch, restores a saved anti-roll value after it has been
 * zeroed, and rights the bus if it stays on its side. Hard collisions play a sound, cost hit
 * points and count toward a penalty. Passengers move from a new list to a riding list; ExitBus
 * acts once per station, totals money at the last one, and starts a coroutine that lets riders
 * leave one by one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RCCCarControllerV2))]
public class PlayerCar : MonoBehaviour
{
    //для логики
    private static PlayerCar _instance;
    /// <summary>
    /// Lazily found singleton; Awake also assigns it, so FindObjectOfType runs only if Instance is
    /// read before this Awake.
    /// </summary>
    public static PlayerCar Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerCar>();
            }
            return _instance;
        }
    }

    public GameObject[] busModels; //модельки для каждого класса автобуса
    public GameObject rew;
    public Transform doorPos; //место выхода

    //для визуала
    public MeshRenderer[] meshRenderers;
    public AudioSource audioEngine;
    public AudioSource audioCrash;
    public Rigidbody rig;
    public AudioClip[] crashClips;
    public float crashTimeGap = 2f; //интервал между авариями

    //для персонажей
    public List<PiplBihaviour> people; //сам список
    public List<PiplBihaviour> newPassengers;
    public Material mater; //для изменения материала автобуса

    public GameObject busesContainer;
    [HideInInspector]
    public BasSttnBih currentStation;
    BasSttnBih prevStation = null;

    float lastSpeed = 0;
    int crashCount = 0;
    float lastCrash;

    RCCCarControllerV2 carController;

    /// <summary>
    /// -10 is a sentinel meaning no tip-over recheck is pending; otherwise it holds the time of the
    /// recheck.
    /// </summary>
    float badRotationTime = -10;
    float advertPause;

    float antiRoll;
    /// <summary>
    /// Static so other code can request an anti-roll restore; Update clears it once the value is
    /// put back.
    /// </summary>
    public static bool resetRoll = false;
    int countResetRollFrames = 0;

    public float hp; //устойчивость автобуса к разрушениям
    public Image hpbar;

    bool flag;

    public Text pass;

    public int money = 0;
    public int penalty = 0;
    public int total = 0;

    public Text moneyt, penaltyt, totalt; //тексты для панели уровня

    void Awake()
    {
        _instance = this;
        flag = true;
    }

    void Start()
    {
        //устаовка начальной статистики
        pass.text = "0";
        hp = 100;
        hpbar.fillAmount = hp / 100;
        Time.timeScale = 1;

        people = new List<PiplBihaviour>();
        newPassengers = new List<PiplBihaviour>();
        rig = gameObject.GetComponent<Rigidbody>();
        lastSpeed = rig.velocity.magnitude;

        carController = GetComponent<RCCCarControllerV2>();
        // Saved so it can be written back after the controller's antiRoll has been set to 0.
        antiRoll = carController.antiRoll;

        ChangeBusModel(); //включение текущей модели автобуса
    }

    //смена модели автобуса
    public void ChangeBusModel()
    {
        for (int i = 0; i < busModels.Length; i++)
        {
            busModels[i].SetActive(false);
        }
        // MagazinController.iterBus must be a valid index into busModels, or this throws.
        busModels[MagazinController.iterBus].SetActive(true);
    }

    //смена цвета автобуса
    public void ChangeBusColor()
    {
        mater = MagazinController.instance.purchases[MagazinController.iterBus].colors[MagazinController.instance.purchases[MagazinController.iterBus].selectedColor];
        // Renderers are collected again on each call, so children added under the container later
        // are recolored too.
        meshRenderers = busesContainer.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            meshRenderers[i].material = mater;
        }
    }

    void Update()
    {
        lastSpeed = rig.velocity.magnitude;
        pass.text = (people.Count + newPassengers.Count).ToString();
        // Pitch rises linearly from 0.5 at rest to 1.5 at speed 20 and above; speed 10 gives 1.0.
        audioEngine.pitch = 0.5f + Mathf.Clamp(lastSpeed, 0, 20) / 20;
        advertPause -= Time.deltaTime;

        // Restores only after more than 5 Update calls with antiRoll at 0 and resetRoll set; the
        // counter persists across frames.
        if (carController.antiRoll == 0 && resetRoll)
        {
            print("<b>RESET ROLL</b> " + antiRoll);
            countResetRollFrames++;
            if (countResetRollFrames > 5)
            {
                carController.antiRoll = antiRoll;
                resetRoll = false;
                countResetRollFrames = 0;
            }
        }

        // Two phases: CheckRotation schedules a recheck one second later, and AwaitRotate performs
        // it.
        if (badRotationTime == -10)
        {
            CheckRotation();
        }
        else
        {
            AwaitRotate();
        }
    }

    //если автобус в перевернутом состоянии
    void CheckRotation()
    {
        // A right axis whose y is beyond ±0.8 points mostly up or down, so the bus lies on its
        // side.
        if (transform.right.y > .8f || transform.right.y < -.8f)
        {
            badRotationTime = Time.time + 1;
        }
    }

    void AwaitRotate()
    {
        if (Time.time < badRotationTime) return;
        // Still on its side: stood back on its wheels on its heading.
        if (transform.right.y > .8f || transform.right.y < -.8f)
            transform.rotation = Quaternion.LookRotation(new Vector3(transform.forward.x, 0, transform.forward.z));
        // Reset even if upright, so CheckRotation resumes next frame.
        badRotationTime = -10;
    }

    //на случай автокатастроф
    void OnCollisionEnter(Collision col)
    {
        // Counts a crash only above speed 5, against anything not tagged "piple", and more than
        // crashTimeGap seconds after the last; with the default 2, hits 1.5 s apart count once.
        if (lastSpeed > 5 && col.gameObject.tag != "piple" && Time.time - lastCrash > crashTimeGap) //учитываем временной интервал
        {
            print("Crash");
            lastCrash = Time.time;
            // Volume scales with speed and is full at 30.
            audioCrash.volume = Mathf.Clamp01(lastSpeed / 30);
            audioCrash.PlayOneShot(crashClips[Random.Range(0, crashClips.Length)]);
            GameController.instance.Crash();
            // Each crash costs 3 hp; hp is not clamped here.
            hp -= 3;
            hpbar.fillAmount = hp / 100;
            crashCount++;
        }
    }

    //при вылете с моста
    public void OffCarScript()
    {
        carController.enabled = false;
    }

    //если обратно попали на трассу
    public void OnCarScript()
    {
        carController.enabled = true;
    }

    //перемещение вошедших в автобусе пассажиров в список рус пассажиров
    public void FlushNewPassengers()
    {
        // Moves from the front, so riders keep their boarding order.
        while (newPassengers.Count != 0)
        {
            people.Add(newPassengers[0]);
            newPassengers.RemoveAt(0);
        }
    }

    //выход пассажиров на остановке, итоги при окончании трассы
    public void ExitBus()
    {
        // Only the first call per station acts; repeated calls at the same station do nothing.
        if (prevStation != currentStation)
        {
            prevStation = currentStation;
            if (currentStation.flagLast)
            {

                //расчет итогов
                money = (people.Count + newPassengers.Count) * 20 + 400;
                penalty = crashCount * 5;
                total = money - penalty;

                //вывод итогов
                {
                    moneyt.text = money.ToString();
                    penaltyt.text = penalty.ToString();
                    totalt.text = total.ToString();

                    //отдача денег
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", MagazinController.instance.startMoney) + total);
                }
                
                gGame.instance.flag = true;
            }
            // Passengers also leave at the last station, after the totals.
            StartCoroutine(PassengersExit());
        }
    }

    //выход пассажиров по плавной настяке
    IEnumerator PassengersExit()
    {
        // A removal shifts the list, so i-- rechecks the same index; each exit is followed by a
        // 0.25 s pause, and passengers whose ExitBus returns false stay.
        for (int i = 0; i < people.Count; i++)
        {
            if (people[i].ExitBus())
            {
                people.Remove(people[i]);
                i--;
                yield return new WaitForSeconds(0.25f);
            }
        }
    }
}
