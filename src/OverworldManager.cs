/*
 * Drives the overworld intro and its fades. Start hides both buttons, finds the main camera, and
 * starts a coroutine that raises the StateManager fade-in event and turns on explore mode. Two and
 * a half seconds later, that coroutine activates the radio. From then on, Update calls ZoomOut
 * every frame, which eases the camera toward endPos while look is true. The fade handlers are
 * hooked to StateManager's events only while this component is enabled.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OverworldManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag is shared by every instance and readable from other scripts; Explore
    /// sets it, and nothing here clears it.
    /// </summary>
    public static bool exploreMode = false;

    public bool initScene = true;

    private float fadSpd = 3f;
    public Image fadeGraphic;
    public GameObject startBTN;
    public GameObject exploreBTN;

    private float waitTime;
    private WaitForSeconds wait;

    public bool look;

    public int mainMenuIndex;

    [Header("Move Points")]
    public Transform defPos;
    public Transform endPos;

    [Header("Lerp Values")]
    private float lerpScaleTime;
    private float lerpTime = 1f;
    private float lerpSpeed = 3f;

    //value to store the percentage of the lerp
    private float percentage;

    [Header("Radio")]
    public Transform radioTransform;

    private GameObject cam;

    void OnEnable()
    {

        // Subscribing here and unsubscribing in OnDisable keeps StateManager from calling into
        // this component while it is disabled.
        StateManager.fadeIn += InFade;
        StateManager.fadeOut += OutFade;
    }

    void OnDisable()
    {
        StateManager.fadeIn -= InFade;
        StateManager.fadeOut -= OutFade;
    }

    // Start is called before the first frame update
    void Start()
    {
        waitTime = 2.5f;

        wait = new WaitForSeconds(waitTime);

        startBTN.SetActive(false);
        exploreBTN.SetActive(false);
        look = false;

        // Found by tag. ZoomOut uses it every frame while look is true.
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        StartCoroutine(StartScene());
    }

    // Update is called once per frame
    void Update()
    {
        ZoomOut();
    }

    IEnumerator StartScene()
    {
        while (initScene)
        {
            // Fade-in and the zoom start together; the radio is activated only after the wait.
            StateManager.OnFadeIn();
            Explore();
            yield return wait;
            radioTransform.SendMessage("Activate");
            // Clearing the flag ends the while loop, so its body runs once per coroutine.
            initScene = false;
            StopCoroutine("StartScene");
        }
    }

    void OutFade()
    {
        // The alpha is read before the tween starts, so the first call only begins fading to
        // opaque over 3 seconds; the scene loads on a later call made once alpha is at least 0.9.
        float currentAlpha = fadeGraphic.color.a;

        fadeGraphic.DOFade(1, fadSpd);

        if(currentAlpha >= 0.9f)
        {
            SceneManager.LoadScene(mainMenuIndex);
        }
        
    }

    void InFade()
    {
        fadeGraphic.DOFade(0, fadSpd);
    }

    public void Play()
    {
        startBTN.SetActive(false);
        exploreBTN.SetActive(false);
        GameToggle.active = true;
    }

    public void Explore()
    {
        startBTN.SetActive(false);
        exploreBTN.SetActive(false);
        look = true;    
        exploreMode = true;
    }

    public void ZoomOut()
    {
        if (look)
        {
            //increase the timer
            lerpScaleTime += Time.deltaTime * lerpSpeed;
            // With lerpSpeed 3 and lerpTime 1, the timer reaches its cap after about a third of a
            // second of frames.
            if (lerpScaleTime >= lerpTime)
            {
                lerpScaleTime = lerpTime;
            }

            // percentage is the current time / total time
            percentage = lerpScaleTime / lerpTime;

            // Each axis moves a fraction of deltaTime times 5 of the remaining angle per frame;
            // LerpAngle takes the shorter way around the 360-degree wrap.
            Vector3 newRotation = new Vector3(Mathf.LerpAngle(cam.transform.rotation.eulerAngles.x, endPos.rotation.eulerAngles.x, Time.deltaTime * 5), Mathf.LerpAngle(cam.transform.rotation.eulerAngles.y, endPos.rotation.eulerAngles.y, Time.deltaTime * 5), Mathf.LerpAngle(cam.transform.rotation.eulerAngles.z, endPos.rotation.eulerAngles.z, Time.deltaTime * 5));
            cam.transform.eulerAngles = newRotation;
            // The factor climbs from 0 to 0.125 and is applied to the current position, so the
            // camera closes a share of the remaining distance each frame.
            cam.transform.position = Vector3.Lerp(cam.transform.position, endPos.position, lerpScaleTime / 8);

            // stop lerp
            if (lerpScaleTime >= lerpTime)
            {
                // lerpScaleTime is not reset, so setting look true again runs just one more frame
                // before stopping.
                look = false;
            }
        }
        
    }
}
