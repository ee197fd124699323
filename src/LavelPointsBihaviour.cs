/*
 * Drives route selection for the bus game. On Awake it hides the gameplay objects, prepares an
 * opaque copy of the curtain colour and unlocks level buttons from PlayerPrefs flags
 * "Lavel"+index. PanelOn either shows the level panel and freezes time, or jumps straight to the
 * static levelToLoad through ChoiceButton. ChoiceButton places the car on the chosen route and
 * sets state 2. NextPoint sets state 1. Update consumes each state once and resets it to 0, so
 * state is the handoff between the public calls and the frame loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class LavelPointsBihaviour : MonoBehaviour {
    public static LavelPointsBihaviour instance;

    public Image imageCurtain;

    public Transform[] tPoints;
    public GameObject[] objGameElements;
    public int iterator;
    public int currentLevel;
    public int state; //0 - wait, 1 - next point, 2 - to start point

    private bool levelReloaded;
    private Color col1, col2;
    private float k;
    /// <summary>
    /// Static, so it survives a scene reload. -1 makes PanelOn show the panel; any other value
    /// makes PanelOn load that route directly.
    /// </summary>
    public static int levelToLoad = -1;
    public Transform tPlayerCar;
    private RCCCarControllerV2 carController;
    private Rigidbody rig;

    public MarkersBihaviour markBih;
    public Button[] buttonsLavel;
    public Image[] imagesLavels;
    public GameObject objPanelLevels;

    public GameObject[] level;
    public BasSttnBih[] startStations;

    void Awake()
    {
        instance = this;
        carController = tPlayerCar.GetComponent<RCCCarControllerV2>();
        rig = tPlayerCar.GetComponent<Rigidbody>();
        levelReloaded = false;
        OffGameElements();
        col1 = imageCurtain.color;
        // Same colour as the curtain but fully opaque. PanelOn applies it, and Update lerps toward
        // it by k.
        col2 = new Color(col1.r, col1.g, col1.b, 1);

        // The first route is always open. The loop then opens each route whose saved flag is 1, so
        // at least nine buttons and images are expected.
        buttonsLavel[0].interactable = true;
        imagesLavels[0].enabled = false;
        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("Lavel" + i) == 1)
            {
                buttonsLavel[i].interactable = true;
                imagesLavels[i].enabled = false;
            }
        }
    }

    void Update()
    {
        if (state == 1)
        {
            imageCurtain.color = Color.Lerp(col1, col2, k);
            // Keeps the fraction k of the current velocity's distance to zero each time it runs.
            // With k = 1 it stops the car outright.
            rig.velocity = Vector3.Lerp(rig.velocity, Vector3.zero, k);
            // iterator becomes the next route index; past the last route there is no button to unlock.
            iterator++;
            PlayerPrefs.SetInt("Lavel" + iterator, 1);
            if (iterator < buttonsLavel.Length)
            {
                buttonsLavel[iterator].interactable = true;
                imagesLavels[iterator].enabled = false;
            }
            state = 0;
            // Time stays frozen until ChoiceButton sets timeScale back to 1.
            Time.timeScale = 0;
        }

        // Set by ChoiceButton. On the next frame the curtain is hidden, and the gameplay objects
        // and car control come back.
        if (state == 2)
        {
            imageCurtain.color = Color.Lerp(col1, col2, k);
            state = 0;
            imageCurtain.enabled = false;
            OnGameElements();
            carController.enabled = true;
        }
    }

    void OffGameElements()
    {
        foreach(var r in objGameElements) {
            r.SetActive(false);
        }
    }

    void OnGameElements()
    {
        foreach (var r in objGameElements) {
            r.SetActive(true);
        }
    }

    [ContextMenu("NextPoint")]
    public void NextPoint()
    {
        // Only accepted while waiting, so a second call before Update runs cannot advance iterator
        // twice.
        if (state == 0)
        {
            state = 1;
            OffGameElements();
            carController.enabled = false;
        }
    }

    public Vector3 GetBusPosition()
    {
        return tPoints[iterator].position;
    }

    public Quaternion GetBusRotation()
    {
        return tPoints[iterator].rotation;
    }

    /// <summary>
    /// i indexes tPoints, level and startStations alike, so all three arrays must line up by route.
    /// </summary>
    public void ChoiceButton(int i)
    {
        // Cleared so that a later PanelOn shows the panel instead of reloading this route.
        levelToLoad = -1;
        iterator = i;
        tPlayerCar.position = tPoints[iterator].position;
        tPlayerCar.rotation = tPoints[iterator].rotation;
        currentLevel = i;
        level[i].SetActive(true);
        markBih.SetIterMark(iterator);
        // Objects tagged "car" within 7 units of the start point are destroyed so the bus does not
        // spawn into them.
        var cols = Physics.OverlapSphere(tPoints[iterator].position, 7);
        foreach (var col in cols)
        {
            if (col.tag == "car") Destroy(col.gameObject);
        }
        objPanelLevels.SetActive(false);
        startStations[iterator].ReactionOn();
        state = 2;
        Time.timeScale = 1;
    }

    public void PanelOn()
    {
        if (levelToLoad == -1)
        {
            imageCurtain.enabled = true;
            OffGameElements();
            carController.enabled = false;
            imageCurtain.color = col2;
            // k = 1 makes Update's lerps land fully on col2 and zero velocity.
            k = 1;
            objPanelLevels.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            // Values past the last route wrap around; for example, 9 becomes route 0.
            if (levelToLoad > 8) levelToLoad = 0;
            ChoiceButton(levelToLoad);
            imageCurtain.enabled = false;
            carController.enabled = true;
            objPanelLevels.SetActive(false);
        }
        PlayerCar.resetRoll = true;
    }
}
