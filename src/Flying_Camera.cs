/*
 * Moves a camera each frame toward whichever transform is the current mount, and shows one canvas
 * per menu. Start reads the "UINumber" preference to choose the visible canvas and starting mount.
 * setMount, activate and deactivate make their changes through coroutines after fixed delays.
 * GameManager also writes currentMount and allcanvas directly.
 */
using UnityEngine;
using System.Collections;

public class Flying_Camera : MonoBehaviour
{

    public Transform currentMount;

    public int currentTarget;

    public Transform[] alltarget;

    public GameObject[] allcanvas;

    [HideInInspector]
    public int i = 0;

    public float speedFactor = 0.1f;


    public void Start()
    {
        for (int i = 0; i < allcanvas.Length; i++)
        {
            allcanvas[i].SetActive(false);
        }

        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first launch opens
        // canvas 0 at mount 0.
        currentTarget = PlayerPrefs.GetInt("UINumber");

        allcanvas[currentTarget].SetActive(true);

        // Only values 0 to 4 pick a mount, each the alltarget entry of the same index; any other
        // value leaves currentMount as set in the Inspector.
        if (currentTarget == 0)
        {
            currentMount = alltarget[0];
        }
        else if (currentTarget == 1)
        {
            currentMount = alltarget[1];
        }
        else if (currentTarget == 2)
        {
            currentMount = alltarget[2];
        }
        else if (currentTarget == 3)
        {
            currentMount = alltarget[3];
        }
        else if (currentTarget == 4)
        {
            currentMount = alltarget[4];
        }
    }

    void Update()
    {   
        // Each frame covers a fixed tenth of the remaining gap, so the approach slows as it nears
        // and depends on frame rate: 10 units away becomes 9 after one frame and 8.1 after two.
        transform.position = Vector3.Lerp(transform.position, currentMount.position, speedFactor);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentMount.rotation, speedFactor);
    }

    public void setMount(Transform newMount)
    {
        StartCoroutine(changemount(newMount));
    }

    IEnumerator changemount(Transform new_Mount)
    {
        yield return new WaitForSeconds(2.1f);

        this.currentMount = new_Mount;
    }

    public void deactivate(GameObject other)
    {
        StartCoroutine(_deactivate(other));
        Debug.Log(other.name);
    }

    public void activate(GameObject other)
    {
        StartCoroutine(_activate(other));
        Debug.Log(other.name);
    }

    /// <summary>
    /// The 3 second delay is 0.1 s longer than _activate's 2.9 s, so when both start together the
    /// new object appears just before the old one hides.
    /// </summary>
    public IEnumerator _deactivate(GameObject other)
    {
        yield return new WaitForSeconds(3f);

        other.SetActive(false);
    }

    public IEnumerator _activate(GameObject other)
    {
        yield return new WaitForSeconds(2.9f);

        other.SetActive(true);
    }
}
