/*
 * Counts down from the time given to SetTimer and shows the remaining fraction on timeImage. When
 * 20 seconds are left it pauses the game, mutes audio and shows the player's rew object. At zero
 * time or zero hp it stops and calls gGame's Lose1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LavelTimerBihaviur : MonoBehaviour {
    public static LavelTimerBihaviur instance;

    public Image timeImage;
    bool timerWork;
    float startTime;
    public float currTime;
    public float timeToAdd = 5f;
    bool flag;

    void Awake()
    {
        instance = this;
        flag = true;
    }

    void Update()
    {
        if (timerWork)
        {
            currTime -= Time.deltaTime;
            // For example, a start of 120 with 30 left gives a fill of 0.25.
            timeImage.fillAmount = currTime / startTime;
            // flag is set only in Awake, so this pause happens once per object, even after
            // Resurrection.
            if (currTime <= 20 && flag) {
                gGame.instance.SetPause(true);
                AudioListener.volume = 0;
                PlayerCar.Instance.rew.SetActive(true);
                flag = false;
            }
            if (currTime <= 0 || PlayerCar.Instance.hp <= 0)
            {
                timerWork = false;
                gGame.instance.Lose1();
            }
        }
    }

    public void SetTimer(float startTime)
    {
        // Without an image assigned the timer is not started.
        if (timeImage != null)
        {
            timeImage.fillAmount = 1f;
            this.startTime = currTime = startTime;
            timerWork = true;
        }
    }

    public void AddBusStationTime()
    {
        currTime += timeToAdd;
    }

    [ContextMenu("Resurected")]
    public void Resurrection()
    {
        timerWork = true;
        // A start of 120 resumes at 30 seconds.
        currTime = startTime * 0.25f;
        timeImage.fillAmount = currTime / startTime;
    }
}
