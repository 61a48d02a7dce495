/*
 * Picks a graphics quality tier from memory size and screen resolution at startup. It then waits
 * for a permission before loading the first gameplay scene. If a savegame key from an older or the
 * current version exists, the permission counts as granted. Otherwise the request UI stays visible
 * and its button asks the permission granter. After permission is granted, a key is stored, an
 * activity indicator starts, and a coroutine polls for a test resource every half second before
 * loading scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class QualitySetter : MonoBehaviour
{
    public GameObject objRequest;
    public const string keyOld = "savegame13";
    public const string keyNew = "savegame15";

    void Awake ()
    {
        Debug.Log("QualitySetter: Awake()");

        // system settings
        if ( SystemInfo.systemMemorySize < 400 || Mathf.Max( Screen.height, Screen.width) < 800)
        {
            SetQualityLevel("low");
        }
        else if ( SystemInfo.systemMemorySize < 800 || Mathf.Max( Screen.height, Screen.width) < 1200)
        {
            SetQualityLevel( "medium");
        }
        else {
            SetQualityLevel( "high");
        }

        objRequest.SetActive(true);
        if (PlayerPrefs.HasKey(keyNew) || PlayerPrefs.HasKey(keyOld))
        {
            OnPermit(true);
        }
        else 
        {
            objRequest.SetActive(true);
        }
    }

    // called by ui
    public void OnClick ()
    {
        // Subscribes before asking, so the answer reaches OnPermit. OnPermit unsubscribes again,
        // so repeated clicks do not stack handlers.
        NoodlePermissionGranter.PermissionRequestCallback += OnPermit;
        NoodlePermissionGranter.GrantPermission();
        objRequest.SetActive(false);
    }

    // called by NoodlePermissionGranter
    public void OnPermit ( bool _permit)
    {
        NoodlePermissionGranter.PermissionRequestCallback -= OnPermit;

        if ( _permit)
        {
            Handheld.SetActivityIndicatorStyle( AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();
            objRequest.SetActive(false);

            // Storing this key makes later starts skip the permission request.
            PlayerPrefs.SetInt(keyNew, 1);

            StartCoroutine(Load());
        }
        else 
        {
            objRequest.SetActive(true);
        }
    }
    
    private void SetQualityLevel( string _level)
    {
        Debug.Log("QualitySetter: SetQualityLevel(" + _level+")");
        string[] qNames = QualitySettings.names;
        
        for(int i=0; i<qNames.Length; i++)
        {
            // Quality names must match exactly. If no level has the name _level, the current level
            // stays.
            if( _level.CompareTo( qNames[i])==0)
            {
                QualitySettings.SetQualityLevel(i);
                break;
            }
        }
    }

    private IEnumerator Load()
    {
        Debug.Log("QualitySetter:  Load()");

        bool testResourceLoaded = false;
        // Keeps trying every half second until Resources can load the test asset; only then is the
        // scene loaded.
        while( !testResourceLoaded)
        {
            if (Resources.Load("test") != null)
            {
                testResourceLoaded = true;
            }
            else 
            {
                Debug.Log("QualitySetter: test not found yet");
            }
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0);

        Debug.Log("QualitySetter: LoadLevel(1)");

        SceneManager.LoadScene(1);
    }
}
