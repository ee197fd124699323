/*
 * Runs the bus shop. The selected bus index iterBus is static and saved under "iterBus", and the
 * balance is saved under "money". Next and Prev cycle through purchases with wraparound. Display
 * shows the matching bus model and either the buy panel with its price or the play button.
 * GetMoney checks the balance and deducts a cost. BuyBus and SelectColor both spend through it.
 * LateUpdate calls Display every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GBMusic;

public class MagazinController : MonoBehaviour
{
    public int countMoney;
    public static int iterBus;
    public static bool loadShop;
    public int selectedColor;
    public static TypeBas currType;

    public static MagazinController instance = null;

    public Purchase[] purchases;

    public GameObject btnPlay;
    public GameObject panelBuy;
    public GameObject panelMenu;
    public GameObject panelMagazin;
    public Text textMoney;
    public Text textPrice;
    public GameObject[] objBus;
    public PlayerCar playerCar;
    public Text[] colorTexts;
    public Image[] colors;

    public int startMoney;
    public int paidVersionStartMoney;

    void Awake()
    {
        // Static, so other scenes can read the chosen bus; it is restored from the saved value.
        iterBus = PlayerPrefs.GetInt("iterBus", 0);
        instance = this;
        for (int i = 0; i < purchases.Length; i++)
        {
            purchases[i].Initializate(i);
        }
        // startMoney applies only when no balance has been saved yet.
        countMoney = PlayerPrefs.GetInt("money", startMoney);
        textMoney.text = countMoney.ToString();
        Display();
    }

    /// <summary>
    /// Unity calls this after a scene load. If loadShop was set beforehand, the menu panel is
    /// swapped for the shop.
    /// </summary>
    public void OnLevelWasLoaded( int i)
    {
        print("Level " + i + " loaded");
        if (loadShop)
        {
            LoadShop();
        }
    }

    public void Start()
    {
        Display();
        Time.timeScale = 1.0f;
    }

    public void Update()
    {
    }

    public void LoadShop()
    {
        print("Load shop");
        if (loadShop)
        {
            // Reset so the shop opens only once per request.
            loadShop = false;
            panelMenu.SetActive(false);
            panelMagazin.SetActive(true);
        }
    }

    public void ChangeBusModel()
    {
        for (int i = 0; i < objBus.Length; i++)
        {
            objBus[i].SetActive(false);
        }
        // iterBus wraps by purchases.Length but indexes objBus, so objBus needs at least as many
        // entries.
        objBus[iterBus].SetActive(true);
    }

    public void Next()
    {
        iterBus++;
        // For example, with 4 purchases, Next from index 3 goes to 0.
        if (iterBus > (purchases.Length - 1)) iterBus = 0;
        PlayerPrefs.SetInt("iterBus", iterBus);
        Display();
        ChangeBusModel();
    }

    public void Prev()
    {
        iterBus--;
        if (iterBus < 0) iterBus = (purchases.Length - 1);
        PlayerPrefs.SetInt("iterBus", iterBus);
        Display();
        ChangeBusModel();
    }

    void InvisibleAll()
    {
        for (int i = 0; i < objBus.Length; i++)
            objBus[i].SetActive(false);
    }

    public void SelectColor(int colorNumber)
    {
        // A colour already owned is selected at no cost. Otherwise colorPrice is charged and the
        // colour is bought and selected.
        if (purchases[iterBus].boughtColors[colorNumber] == true)
        {
            print("Select " + colorNumber + " color");
            purchases[iterBus].selectedColor = colorNumber;
            playerCar.ChangeBusColor();
            // The choice is stored per bus under "Bus<index>_selectedColor".
            PlayerPrefs.SetInt("Bus" + iterBus + "_selectedColor", colorNumber);

        }
        else
        {
            if (GetMoney(purchases[iterBus].colorPrice) == true)
            {
                print("Buy " + colorNumber + " color");
                purchases[iterBus].BuyColor(colorNumber);
                Display();
                playerCar.ChangeBusColor();
                PlayerPrefs.SetInt("Bus" + iterBus + "_selectedColor", colorNumber);
            }
        }
    }

    public void BuyBus()
    {
        // A bus already owned is never charged again.
        if (purchases[iterBus].isBought == true) return;
        if (GetMoney(purchases[iterBus].price) == true)
        {
            print("Buy " + iterBus + " bus");
            purchases[iterBus].BuyBus();
            Bought();
            Display();
            ChangeBusModel();
        }
    }

    public void Display()
    {
        InvisibleAll();
        objBus[iterBus].SetActive(true);
        if (purchases[iterBus].isBought == true)
        {
            panelBuy.SetActive(false);
            btnPlay.SetActive(true);
        }
        else
        {
            panelBuy.SetActive(true);
            btnPlay.SetActive(false);
            textPrice.text = purchases[iterBus].price.ToString();
        }
    }

    public bool GetMoney(int i)
    {
        // A price equal to the balance is allowed and leaves 0. When the balance is short, nothing
        // changes and false is returned.
        if (i <= countMoney)
        {
            GBNHZshow.Instance.ShowNow();
            countMoney -= i;
            PlayerPrefs.SetInt("money", countMoney);
            textMoney.text = countMoney.ToString();
            return true;
        }
        else return false;
    }

    public void Bought()
    {
        Display();
    }

    /// <summary>
    /// Only the field and the label change here. The saved "money" value is rewritten on the next
    /// successful GetMoney.
    /// </summary>
    public void Reward(int i)
    {
        countMoney += i;
        textMoney.text = countMoney.ToString();
    }

    public void Play()
    {
        SceneManager.LoadScene("game");
    }

    public void Back()
    {
        SceneManager.LoadScene("menu");
    }

    [ContextMenu("PlayerPrefsDelAll")]
    public void PlayerPrefsDelAll()
    {
        PlayerPrefs.DeleteAll();
    }


    /// <summary>
    /// Keeps the model and panels in step with iterBus and ownership every frame.
    /// </summary>
    private void LateUpdate()
    {
        Display();
    }

}
