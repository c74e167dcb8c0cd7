/*
 * Controls the menu scene: it keeps the screen awake, and on Escape it waits 1.5 s and then
 * switches the flying camera to canvas and mount 3. If the camera is already at mount 3, it goes
 * back instead to the panel whose index is saved under "UINumber", which setMenuNumber writes.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

    public Flying_Camera flyingCamera;

    public Animator[] anim;

    public AudioSource bttn;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Time scale carries over between scene loads, and gameplay can leave it at 0, so it is
        // reset here.
        Time.timeScale = 1;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log(PlayerPrefs.GetInt("UINumber"));

            StartCoroutine(warning());
        }
    }

    IEnumerator warning()
    {
        yield return new WaitForSeconds(1.5f);

        // Escape toggles: away from mount 3 it hides every canvas and shows canvas 3, and at mount
        // 3 it runs the cancel path.
        if (flyingCamera.currentMount != flyingCamera.alltarget[3])
        {
            for (int i = 0; i < flyingCamera.allcanvas.Length; i++)
            {
                flyingCamera.allcanvas[i].SetActive(false);
            }
            flyingCamera.allcanvas[3].SetActive(true);
            flyingCamera.currentMount = flyingCamera.alltarget[3];
        }
        else
        {
            StartCoroutine(_warning_cancel());
        }

    }

    public void warning_cancel()
    {
        bttn.Play();

        StartCoroutine(_warning_cancel());
    }

    IEnumerator _warning_cancel()
    {       
        // Sets "In" on every animator at once, then waits 1.5 s before swapping the mount and
        // canvases.
        animationreverse(1);

        yield return new WaitForSeconds(1.5f);

        Debug.Log(PlayerPrefs.GetInt("UINumber"));

        // The saved index must be valid in both alltarget and allcanvas, since the same value
        // indexes each.
        flyingCamera.currentMount = flyingCamera.alltarget[PlayerPrefs.GetInt("UINumber")];
        flyingCamera.allcanvas[PlayerPrefs.GetInt("UINumber")].SetActive(true);
        flyingCamera.allcanvas[3].SetActive(false);
    }

    public void Quit_app()
    {
        bttn.Play();

        Application.Quit();
    }


    public void setMenuNumber(int i = 0)
    {
        PlayerPrefs.SetInt("UINumber", i);
    }

    public void animationreverse(int In)
    {
        for (int i = 0; i < anim.Length; i++)
        {
            anim[i].SetInteger("In", In);
        }
    }

}
