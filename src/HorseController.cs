using UnityEngine;

/// <summary>
/// Drives a horse through its Rigidbody along its forward direction. Each Run speeds the player's
/// horse up towards topSpeed; after manage_speed it eases back to cruiseSpeed. A rival with AI set
/// keeps aiSpeed on its own. Otherwise nothing moves before start, and the horse stops when start
/// turns false.
/// </summary>
public class HorseController : MonoBehaviour
{
    // GamePlay paints the speed bar red above 9: the top speed lies above it, the cruising speed below.
    public float topSpeed = 12f;

    public float cruiseSpeed = 6f;

    public float aiSpeed = 8f;

    public float acceleration = 1f;

    public float deceleration = 2f;

    [HideInInspector]
    public bool start;

    [HideInInspector]
    public bool AI;

    [HideInInspector]
    public bool AvoidCollision;

    private bool easing;

    private Rigidbody body;

    void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // GamePlay sets only AI on the rivals at GO, and start on the player's horse.
        if (AI)
        {
            body.velocity = transform.forward * aiSpeed;
        }
        else if (!start)
        {
            body.velocity = new Vector3(0, 0, 0);
        }
        else if (easing && body.velocity.magnitude > cruiseSpeed)
        {
            body.velocity = transform.forward * Mathf.Max(body.velocity.magnitude - deceleration * Time.deltaTime, cruiseSpeed);
        }
    }

    public void Run()
    {
        if (start)
        {
            easing = false;

            body.velocity = transform.forward * Mathf.Min(body.velocity.magnitude + acceleration, topSpeed);
        }
    }

    public void manage_speed()
    {
        easing = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the player's horse, whose first child is tagged "player", counts the gates it passes.
        if (other.tag == "barrier" && transform.GetChild(0).tag == "player")
        {
            PlayerPrefs.SetInt("barrier", PlayerPrefs.GetInt("barrier") + 1);

            ((TaskUpdate)FindObjectOfType(typeof(TaskUpdate))).UpdateStatus();
        }
    }
}
