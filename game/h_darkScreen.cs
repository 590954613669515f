/*
 * Plays a fade animation on an object that is kept across scene loads. Update starts the fade once
 * per level, 0.5 seconds after load or 4.5 seconds in the loading scene, while fadeInAllowed
 * holds. Setting the static sceneExit flag from elsewhere cross-fades to the reverse animation.
 */
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class h_darkScreen : MonoBehaviour
{
    [System.NonSerialized]
    public static bool sceneExit;
    [System.NonSerialized]
    public static bool fadeInAllowed;
    [System.NonSerialized]
    public static bool fadeLock;
    private bool animOnce=true;
    private int fadeOnce;
    static h_darkScreen()
    {
    }
    public virtual void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        Vector3 position = transform.position;
        position.y = 0;
        transform.position = position;
    }
    public virtual void Start()
    {
        fadeInAllowed = true;

        if (System.Convert.ToDouble(((Array)saveGame.PlayerOptions[32])[1]) <= 0)
        {
            renderer.enabled = false;
        }
    }

    public virtual void Update()
    {
        float startTime = Time.timeSinceLevelLoad;
        // Because the object outlives each load, the first half second of every level rearms the
        // once-only flags so the fade plays again.
        if (!(startTime >= 0.5f))
        {
            animOnce = true;
            fadeLock = false;
            fadeOnce = 0;
        }
        if ((Application.loadedLevelName == "Loading_scene"))
        {
            if ((startTime > 4.5f) && animOnce && fadeInAllowed)
            {
                animation.Play("dark_screen_animCloser");
                animOnce = false;
            }
        }

        else if ((startTime > 0.5f) && animOnce && fadeInAllowed)
        {
            animation.Play("dark_screen_animCloser");
            animOnce = false;
        }
        if (sceneExit)
        {
            // sceneExit is cleared at once so the cross-fade starts a single time, not every
            // frame.
            animation.CrossFade("dark_screen_animCloserBack", 0.3f);
            sceneExit = false;
            fadeLock = true;
            fadeOnce = 1;
        }
        return;
    }

    public virtual void Main()
    {
    }

}
