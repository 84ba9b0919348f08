using UnityEngine;

/// <summary>
/// End-of-battle input and timeout: any finger release or five seconds on screen leaves the scene,
/// to stage select in mode 0 and mode select otherwise; the return button leaves to mode select.
/// </summary>
public class EndEvents : MonoBehaviour
{
    public Camera rayCamera;

    private bool isClickReturn = false;

    private bool isClickNext = false;

    public AudioControl ac;

    public GameObject audioBrain;

    private float time = 0;
    // Use this for initialization
    void Start()
    {
        System.GC.Collect();
        // Reuses the persistent AudioBrain from an earlier scene if one exists; only when none is
        // found is a new one loaded and kept across scene loads, so music control is never
        // duplicated.
        if (ac == null)
        {
            audioBrain = GameObject.Find("AudioBrain(Clone)");
            if (audioBrain != null)
                ac = audioBrain.GetComponent<AudioControl>();
            else
            {
                audioBrain = Instantiate(Resources.Load("BGM/AudioBrain")) as GameObject;
                ac = audioBrain.GetComponent<AudioControl>();
                DontDestroyOnLoad(audioBrain);
                Resources.UnloadUnusedAssets();
            }
        }

        // Runs on both paths, so ac must be non-null here; a missing prefab or component would
        // throw.
        ac.initAC();
        ac.play("BGM");
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // time is never reset, so once five seconds pass LoadLevel is requested every frame until
        // the scene unloads.
        if (time >= 5)
        {
            if (Brain.gameMode == (int)Brain.GameMode.Story)
            {
                Application.LoadLevel("SelectLevel");
            }
            else
            {
                Application.LoadLevel("ModelSelect");
            }
        }

    }

    #region OnFinger
    void OnEnable()
    {
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Only records which button was pressed; the scene change waits for finger up.
    /// </summary>
    private void OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        Ray ray = rayCamera.ScreenPointToRay(fingerPos);
        RaycastHit hitInfo = new RaycastHit();
        if (Physics.Raycast(ray, out hitInfo))
        {
            GetClickReturnString(hitInfo.collider.gameObject);
            GetClickNextString(hitInfo.collider.gameObject);
        }
    }

    private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
       

        if (isClickReturn)
        {
            Application.LoadLevel("ModelSelect");
            isClickReturn = false;
            return;
        }

        if (isClickNext)
        {
            if (Brain.gameMode == (int)Brain.GameMode.Story)
            {
                Application.LoadLevel("SelectLevel");
            }
            else
            {
                Application.LoadLevel("ModelSelect");
            }
            isClickNext = false;
        }

        // Runs on every finger up but the return button's, whether or not a button was hit, so
        // any tap leaves the screen; after the next button this is a second LoadLevel of the same
        // level.
        if (Brain.gameMode == (int)Brain.GameMode.Story)
        {
            Application.LoadLevel("SelectLevel");
        }
        else
        {
            Application.LoadLevel("ModelSelect");
        }
    }

    private void GetClickReturnString(GameObject nameObject)
    {
        if (nameObject.name == "End_Return")
        {
            isClickReturn = true;
        }
    }

    private void GetClickNextString(GameObject nameObject)
    {
        if (nameObject.name == "End_MuBan")
        {
            isClickNext = true;
        }
    }

    #endregion
}
